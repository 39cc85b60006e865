// Stand-in for the Tizen player's display settings (Tizen.Multimedia.PlayerDisplaySettings).
namespace Tizen.Multimedia
{
    public class PlayerDisplaySettings
    {
        public Rotation Rotation { get; set; }
    }
}
