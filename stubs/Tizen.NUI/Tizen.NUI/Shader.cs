// Stand-in for NUI's shader (Tizen.NUI.Shader): the vertex and fragment programs a renderer draws
// with, kept (nothing is compiled here).
namespace Tizen.NUI
{
    public class Shader : Animatable
    {
        public Shader(string vertexShader, string fragmentShader)
        {
            VertexShader = vertexShader;
            FragmentShader = fragmentShader;
        }

        public string VertexShader { get; }

        public string FragmentShader { get; }
    }
}
