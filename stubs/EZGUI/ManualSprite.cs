// Stand-in for SpriteManager's ManualSprite: keeps the pixel rect, lower-left pixel and size it is given, as no renderer is here.
using UnityEngine;

public class ManualSprite : MonoBehaviour
{
	public Rect pixelCoords;
	public Vector2 lowerLeftPixel;
	public Vector2 pixelDimensions;

	public void SetUVsFromPixelCoords(Rect pxCoords)
	{
		pixelCoords = pxCoords;
	}

	public void SetLowerLeftPixel(Vector2 lowerLeft)
	{
		lowerLeftPixel = lowerLeft;
	}

	public void SetPixelDimensions(Vector2 size)
	{
		pixelDimensions = size;
	}
}
