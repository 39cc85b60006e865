using Tizen.NUI;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The renderer FLUX components add to their views: a geometry drawn with a shader.
    /// </summary>
    internal class FluxRenderer : Renderer
    {
        internal FluxRenderer(Geometry geometry, Shader shader) : base(geometry, shader)
        {
        }
    }
}
