// Stand-in for UnityEngine.Screen and UnityEngine.SystemInfo: fixed plain values (a 1080x1920 portrait phone-sized screen).
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static float dpi => 440f;
        public static Resolution currentResolution => new Resolution { width = 1080, height = 1920, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static Rect safeArea => new Rect(0f, 0f, 1080f, 1920f);
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static bool showCursor { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen) { }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { }
    }

    public enum OperatingSystemFamily
    {
        Other = 0,
        MacOSX = 1,
        Windows = 2,
        Linux = 3
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        public static string deviceModel => "StandIn Device";
        public static string deviceName => "standin";
        public static string deviceUniqueIdentifier => "0f3c6a2d9b1e4c7a8d5f2e1b3a4c5d6e";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => "Linux";
        public static OperatingSystemFamily operatingSystemFamily => OperatingSystemFamily.Linux;
        public static int systemMemorySize => 4096;
        public static int processorCount => 4;
        public static int processorFrequency => 2000;
        public static string processorType => "x86_64";
        public static int graphicsMemorySize => 1024;
        public static string graphicsDeviceName => "Null Device";
        public static string graphicsDeviceVendor => "None";
        public static string graphicsDeviceVersion => "Null";
        public static int graphicsShaderLevel => 50;
        public static bool supportsGyroscope => false;
        public static bool supportsAccelerometer => false;
        public static bool supportsVibration => false;
        public static bool supportsLocationService => false;
        public static int maxTextureSize => 4096;
        public static float batteryLevel => 1f;
    }
}
