// Stand-in for UnityEngine.Texture2D: a grid of pixel colours, row by row from the bottom left.
namespace UnityEngine;

public class Texture2D : Object
{
    Color[] pixels;

    public Texture2D(int width, int height)
    {
        this.width = width;
        pixels = new Color[width * height];
    }

    public int width { get; private set; }

    public Color[] GetPixels() { return (Color[])pixels.Clone(); }

    public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
}
