// Stand-in for UnityEngine.Handheld, the device's video player: it logs the movie it would play.
namespace UnityEngine;

public enum FullScreenMovieControlMode { CancelOnInput = 2 }

public static class Handheld
{
    public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
    {
        Debug.Log("Handheld.PlayFullScreenMovie: " + path);
        return true;
    }
}
