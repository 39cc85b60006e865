/*
 * Keeps an item's layout rectangle along with three snapshots: curr, sour and dest. It also
 * derives focus-scaled geometry from them. InitRect and SetChanges write the same values into the
 * rectangle and all snapshots, which clears any difference between them. ApplyDiff shifts them all
 * horizontally together. The remaining classes are plain holders: item and group records, plus
 * per-side lists tagged with a renderUID.
 */
namespace Tizen.TV.FLUX.Component.Extension
{
    using Component = Tizen.TV.FLUX.Component.Component;


    internal class NListItemRect
    {
        public float ItemFocusScale { set; get; } = 1.0f;
        
        public const float OriginalScaleValue = 1.0f;
        
        
        public float X { set; get; } = 0.0f;
        public float Y { set; get; } = 0.0f;
        public float Width { set; get; } = 0.0f;
        public float Height { set; get; } = 0.0f;

        public SRect curr;  // pos and size of right now
        public SRect sour;  // source
        public SRect dest;  // destination

        /// <summary>
        /// Snapshots start at zero size and position with Scale 1.0. The X, Y, Width and Height
        /// properties are already 0 from their initializers.
        /// </summary>
        internal NListItemRect()
        {
            // init with 0 
            curr.X = sour.X = dest.X = 0;
            curr.Y = sour.Y = dest.Y = 0;
            curr.Width = sour.Width = dest.Width = 0;
            curr.Height = sour.Height = dest.Height = 0;
            curr.Scale = sour.Scale = dest.Scale = 1.0f;
        }
        
        /// <summary>
        /// A null argument keeps the current value. Example: with X 10 and Width 80, SetChanges(y:
        /// 40) calls InitRect(10, 40, 80, Height).
        /// </summary>
        public void SetChanges(float? x = null, float? y = null, float? w = null, float? h = null)
        {
            float vx = (x == null) ? X : (float)x;
            float vy = (y == null) ? Y : (float)y;
            float vw = (w == null) ? Width : (float)w;
            float vh = (h == null) ? Height : (float)h;
            InitRect(vx, vy, vw, vh);
        }
        
        /// <summary>
        /// curr, sour and dest all become equal to the new rectangle, so a pending sour-to-dest
        /// change is dropped. Scale is left untouched.
        /// </summary>
        public void InitRect(float x, float y, float w, float h)
        {
            this.Set(x, y, w, h);
            curr.X = sour.X = dest.X = x;
            curr.Y = sour.Y = dest.Y = y;
            curr.Width = sour.Width = dest.Width = w;
            curr.Height = sour.Height = dest.Height = h;
        }
        
        /// <summary>
        /// Only X moves: the rectangle and all three snapshots shift by diffX. Y and sizes stay as
        /// they are.
        /// </summary>
        public void ApplyDiff(float diffX, float diffY = 0)
        {
            this.Set(X + diffX, Y, Width, Height);
            curr.X += diffX;
            sour.X += diffX;
            dest.X += diffX;
        }
        
        
        private void Set(float x, float y, float w, float h)
        {
            X = x;
            Y = y;
            Width = w;
            Height = h;
        }
        
        /// <summary>
        /// Centers the scaled width on dest.X while using the base Width. Example: Width 100, scale
        /// 1.2 gives ScaledWidth 120 and ScaledX dest.X - 10. The cast drops any fraction.
        /// </summary>
        public int ScaledX => (int)(dest.X - (ScaledWidth - Width) / 2);
        public int ScaledY => (int)(Y - (ScaledHeight - Height) / 2);
        public float ScaledWidth => Width * ItemFocusScale;
        public float ScaledDestWidth => dest.Width * ItemFocusScale;

        public float ScaledHeight => Height * ItemFocusScale;

        public override string ToString()
        {
            return string.Format("ORI[{0},{1},{2},{3}] CURR[{4},{5},{6},{7}] DEST[{8},{9},{10},{11}] ", X, Y, Width, Height, curr.X, curr.Y, curr.Width, curr.Height, dest.X, dest.Y, dest.Width, dest.Height);
        }

        /// <summary>
        /// Right, Left, Top and Bottom use the base rectangle, not the snapshots, and the int cast
        /// truncates toward zero.
        /// </summary>
        public int Right()
        {
            return ((int)(X + Width));
        }

        public int Left()
        {
            return ((int)(X));
        }
        public int Top()
        {
            return ((int)Y);
        }
        public int Bottom()
        {
            return ((int)(Y + Height));
        }

        /// <summary>
        /// Mixes dest.Width and the base Width. Example: dest.Width 120, Width 100, scale 1.0 gives
        /// dest.X - 10 + 120.
        /// </summary>
        public int ScaledRight()
        {
            return ((int)(dest.X - (ScaledDestWidth - ScaledWidth) / 2 + ScaledDestWidth));
        }
        
        /// <summary>
        /// Writes the center of dest into the caller's vector and sets Z to 0.
        /// </summary>
        public void DestCenter(ref Tizen.NUI.Vector3 vector)
        {
            vector.X = dest.X + dest.Width / 2;
            vector.Y = dest.Y + dest.Height / 2;
            vector.Z = 0;
        }


        public struct SRect
        {
            public float X;     
            public float Y;    
            public float Width; 
            public float Height;
            public float Scale;
        }
    }



    internal class NListItem
    {
        
        public int uid;

        public Component comp = null;

        public string type = null;

        public bool needFocus = false;

        public bool completeBind = false;
    }

    internal class NListGroupItem
    {
        public Component groupTitle = null;

        
        public Divider divider = null;
    }
    

    
    internal class RenderThreadItems
    {
        public int renderUID = 0;
        /// <summary>
        /// The int keys of GroupItems are separate from positions in Items.
        /// </summary>
        public System.Collections.Generic.List<ScrollableItem> Items = new System.Collections.Generic.List<ScrollableItem>();

        public System.Collections.Generic.Dictionary<int, ScrollableItem> GroupItems = new System.Collections.Generic.Dictionary<int, ScrollableItem>();        
    }

    
    internal class MainThreadItems
    {
        public int renderUID = 0;
        public System.Collections.Generic.List<NListItem> NItems = new System.Collections.Generic.List<NListItem>();

        public System.Collections.Generic.Dictionary<int, NListGroupItem> GroupItems = new System.Collections.Generic.Dictionary<int, NListGroupItem>();
    }

}
