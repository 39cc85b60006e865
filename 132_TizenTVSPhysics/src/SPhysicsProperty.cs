using System.ComponentModel;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// This struct defines attributes of the property.
    /// 
    /// Can select the target property from x, y, width, height and opacity.
    /// The parameter of def is changed to default value when the type of each property is set to Default.
    ///
    /// There are some cases when the list item is set to fixed mode which has fixed property of width and height.
    /// In this case, use the property of List not use the property of Tile.
    /// Please use the fixed mode when the width and height of list item.
    ///<br/>
    /// ** In case of Grid layout it is apixel value, when view only 6 tile.
    ///    (include offset & padding, don't need width)
    /// +---+---+---+---+---+---+
    /// |   |   |   |   |   |   |
    /// |   |   |   |   |   |   |
    /// |   |   |   |   |   |   |
    /// +---+---+---+---+---+---+
    /// </summary>
    [Description("@So : /lib/libSPMotion.so@Function : get_size_of_SPhysicsProperty")]
    public struct SPhysicsProperty
    {
        /// <summary>
        /// X of property.
        /// </summary>
        public float X;
        /// <summary>
        /// Y of property.
        /// </summary>
        public float Y;
        /// <summary>
        /// width of property.
        /// </summary>
        public float Width;
        /// <summary>
        /// height of property.
        /// </summary>
        public float Height;
        /// <summary>
        /// opacity of property. It is from 0(None) to 255(Max).
        /// </summary>
        public float Opacity;
    }
}
