/*
 * Declares a class whose constructor and Foo method both have empty bodies.
 */
namespace PanelKeyAppTextResource
{
    public class SampleClass
    {
        private const string LogTag = "Tizen.TV.Library";

        public SampleClass()
        {
        }

        public void Foo()
        {
        }
    }
}
