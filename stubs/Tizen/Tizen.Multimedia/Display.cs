// Stand-in for Tizen.Multimedia.Display: the window a player shows its video on. The NUI window is
// taken as an object, as this project can't see the NUI stand-in.
namespace Tizen.Multimedia
{
    public class Display
    {
        public Display(object window)
        {
            Window = window ?? throw new System.ArgumentNullException(nameof(window));
        }

        public object Window { get; }
    }
}
