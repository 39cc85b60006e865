// Stand-in for NUI's vector primitive view (VectorPrimitiveView): a view that draws one vector shape;
// here it keeps the shape it was given (nothing is drawn).
namespace Tizen.NUI.BaseComponents
{
    internal class VectorPrimitiveView : View
    {
        public Shape Shape { get; private set; }

        public void SetShape(Shape shape)
        {
            Shape = shape;
        }
    }
}
