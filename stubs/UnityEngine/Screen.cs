// Stand-in for UnityEngine.Screen: the screen size in pixels and the orientation settings.
namespace UnityEngine;

public enum ScreenOrientation { LandscapeLeft = 3, AutoRotation = 5 }

public static class Screen
{
    public static int width { get; set; } = 1920;
    public static int height { get; set; } = 1080;
    public static ScreenOrientation orientation { get; set; } = ScreenOrientation.AutoRotation;
    public static bool autorotateToPortrait { get; set; } = true;
    public static bool autorotateToPortraitUpsideDown { get; set; } = true;
}
