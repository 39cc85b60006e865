// Stand-in for NUI's renderer (Tizen.NUI.Renderer): a geometry drawn with a shader on a view; keeps the
// shader and the uniform values registered on it (nothing is drawn).
using System.Collections.Generic;

namespace Tizen.NUI
{
    public class Renderer : Animatable
    {
        public Renderer(Geometry geometry, Shader shader)
        {
            Geometry = geometry;
            Shader = shader;
        }

        public Geometry Geometry { get; private set; }

        public Shader Shader { get; private set; }

        public Dictionary<string, PropertyValue> Uniforms { get; } = new Dictionary<string, PropertyValue>();

        public void SetShader(Shader shader)
        {
            Shader = shader;
        }

        public int RegisterProperty(string name, PropertyValue propertyValue)
        {
            Uniforms[name] = propertyValue;
            return Uniforms.Count;
        }
    }
}
