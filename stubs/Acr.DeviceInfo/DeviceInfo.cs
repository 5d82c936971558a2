// Stand-in for Acr.DeviceInfo, which no registry here serves: only the screen height that
// AdMobRenderer reads. The launcher sets it from its optional first argument.
namespace Acr.DeviceInfo
{
    public static class DeviceInfo
    {
        public static HardwareInfo Hardware { get; } = new HardwareInfo();
    }

    public class HardwareInfo
    {
        public int ScreenHeight { get; set; } = 640;
    }
}
