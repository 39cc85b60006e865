// Stand-in for NUI's text shadow (Tizen.NUI.TextShadow): a shadow's colour, offset and blur, kept
// and given as the property map a text label takes ("color", "offset", "blurRadius").
namespace Tizen.NUI
{
    public class TextShadow
    {
        public TextShadow(Color color, Vector2 offset, float blurRadius)
        {
            Color = color;
            Offset = offset;
            BlurRadius = blurRadius;
        }

        public TextShadow(PropertyMap propertyMap)
        {
            Color color = new Color();
            if (propertyMap?.Find("color")?.Get(color) == true)
            {
                Color = color;
            }
            if (propertyMap?.Find("offset")?.Value is Vector2 offset)
            {
                Offset = offset;
            }
            if (propertyMap?.Find("blurRadius")?.Get(out float blurRadius) == true)
            {
                BlurRadius = blurRadius;
            }
        }

        public Color Color { get; } = new Color(0, 0, 0, 1);

        public Vector2 Offset { get; } = new Vector2(0, 0);

        public float BlurRadius { get; }

        public static PropertyValue ToPropertyValue(TextShadow shadow)
        {
            PropertyMap map = new PropertyMap();
            if (shadow != null)
            {
                map.Add("color", new PropertyValue(shadow.Color));
                map.Add("offset", new PropertyValue(shadow.Offset));
                map.Add("blurRadius", new PropertyValue(shadow.BlurRadius));
            }
            return new PropertyValue(map);
        }
    }
}
