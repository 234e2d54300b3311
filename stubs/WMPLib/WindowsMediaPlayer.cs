// STAND-IN: Windows Media Player's COM interop (WMPLib) is not served here. This plain stand-in
// holds only what TelsaLor (Idle Player) calls, so the player's code runs; it plays nothing and
// raises no events.
namespace WMPLib
{
    public delegate void PlayStateChangeHandler(int NewState);
    public delegate void MediaErrorHandler(object pMediaObject);

    public class WindowsMediaPlayer
    {
        public string URL { get; set; } = "";
        public Controls controls { get; } = new Controls();
        public Settings settings { get; } = new Settings();
        public event PlayStateChangeHandler PlayStateChange;
        public event MediaErrorHandler MediaError;
    }

    public class Controls
    {
        public void play() { }
        public void pause() { }
        public void stop() { }
    }

    public class Settings
    {
        public int volume { get; set; } = 50;
    }
}
