using UnityEngine;

public class FlowerCrabSpider : MonoBehaviour
{
	public Color middleColor;
	public SpriteRenderer SpriteRenderer;

	private void Start()
	{
		// GetPixels needs a readable texture; this takes the pixel at half the array length.
		Color[] pixels = SpriteRenderer.sprite.texture.GetPixels();
		middleColor = pixels[Mathf.FloorToInt((float)pixels.Length * 1f / 2f)];
	}
}
