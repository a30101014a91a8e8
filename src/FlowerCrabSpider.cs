using UnityEngine;

public class FlowerCrabSpider : MonoBehaviour
{
	public Color middleColor;
	public SpriteRenderer SpriteRenderer;

	private void Start()
	{
		// GetPixels needs a readable texture, row by row from the bottom left; this takes the pixel at
		// the centre of the sprite's area in it.
		Color[] pixels = SpriteRenderer.sprite.texture.GetPixels();
		Vector2 middle = SpriteRenderer.sprite.textureRect.center;
		middleColor = pixels[Mathf.FloorToInt(middle.y) * SpriteRenderer.sprite.texture.width + Mathf.FloorToInt(middle.x)];
	}
}
