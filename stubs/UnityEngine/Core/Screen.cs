// Stand-in for UnityEngine.Screen and UnityEngine.SystemInfo: fixed plain values (a 1080x1920 portrait phone-sized screen).
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Portrait = 1,
        Landscape = 3,
        AutoRotation = 5
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static Resolution currentResolution => new Resolution { width = 1080, height = 1920, refreshRate = 60 };
        /// <summary>
        /// Setting orientation in this stub leaves width and height at 1080 and 1920. On a rotating
        /// device Unity swaps them.
        /// </summary>
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool fullScreen { get; set; } = true;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
    }

    public enum OperatingSystemFamily
    {
        Other = 0
    }

    public static class SystemInfo
    {
        public static string deviceModel => "StandIn Device";
        public static string deviceName => "standin";
        public static string operatingSystem => "Android OS 11 / API-30";
        public static OperatingSystemFamily operatingSystemFamily => OperatingSystemFamily.Other;
    }
}
