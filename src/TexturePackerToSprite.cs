/*
 * Looks up a named sprite's rectangle in a text file and applies it to the ManualSprite on the
 * same object. SetSprite drives the flow: GetFile finds the file by name, GetSpriteInfo stores the
 * sprite's rect line in rectInfo, and GetRect parses that line. GetRect relies on the line
 * GetSpriteInfo stored, so it runs only after a successful lookup. Loaded files are kept in
 * textFiles, so a second call with the same file name does not load it again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Ixrebex/Utils/UI/TexturePackerToSprite")]
public class TexturePackerToSprite: MonoBehaviour 
{

	private ManualSprite sprite;
	public string spriteName = string.Empty;
	public string fileName = string.Empty;
	private List<TextAsset> textFiles = new List<TextAsset>();
	/// <summary>
	/// Holds the last matching line found by GetSpriteInfo.
	/// </summary>
	private string rectInfo = string.Empty;

	public void SetSprite()
	{
		sprite = gameObject.GetComponent<ManualSprite>();

		bool success = false;
		GetSpriteInfo(out success);

		if(success)
		{
			Rect origSTUVRect = GetRect();
			Debug.Log("Updating Sprite: " + gameObject.name + ", Atlas Sprite: " + spriteName + 
				"\nInfo: x: " + origSTUVRect.x + ", y: " + origSTUVRect.y + ", w: " + origSTUVRect.width + ", h: " + origSTUVRect.height);

			Vector2 coords = new Vector2(origSTUVRect.x, origSTUVRect.y);
			Vector2 dims = new Vector2(origSTUVRect.width, origSTUVRect.height);

			// Without a ManualSprite the rect is still parsed and logged, but nothing is applied.
			if(sprite != null)
			{
				sprite.SetUVsFromPixelCoords(origSTUVRect);
				sprite.SetLowerLeftPixel(coords);
				sprite.SetPixelDimensions(dims);
			}

		}
		else
		{
			Debug.LogWarning("Unable to find information for sprite '" + spriteName + "'");
		}
	}

	private void GetSpriteInfo(out bool success)
	{
		success = false;
		TextAsset file = GetFile(fileName);
		if(file == null)
		{
			return;
		}

		// Expects the rect two lines below the line holding "<spriteName>.png" in quotes. If the
		// match is on one of the last two lines, i + 2 is out of range.
		string[] lines = file.text.Split('\n');

		// The loop does not break, so if several lines match, the last one wins.
		for(int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			// The quotes keep another sprite whose name ends with this one from matching.
			if(line.Contains("\"" + spriteName + ".png\""))
			{
				rectInfo = lines[i + 2];
				success = true;
			}
		}
	}

	private Rect GetRect()
	{
		Rect rect = new Rect(0,0,0,0);
		// Only fields 3, 5, 7 and 9 are read, and float.Parse throws if any of them is not a
		// number.
		string[] fields = rectInfo.Split(new char[] {',', ':', '{', '}'});
		for(int i = 0; i < fields.Length; i++)
		{
			rect.x = float.Parse(fields[3]);
			// y is field 5 plus the height, so 20 and 40 give 60.
			rect.y = float.Parse(fields[5]) + float.Parse(fields[9]);
			rect.width = float.Parse(fields[7]);
			rect.height = float.Parse(fields[9]);
		}

		return rect;
	}

	private TextAsset GetFile(string fileName)
	{
		TextAsset file = null;
		bool exists = false;
		for(int i = 0; i < textFiles.Count; i++)
		{
			if(textFiles[i] != null && textFiles[i].name == fileName)
			{
				file = textFiles[i];
				exists = true;
			}
		}
		
		// On a cache miss the file is loaded from the "Files/" resource folder; a null result
		// returns null.
		if(!exists)
		{
			UnityEngine.Object obj = ObjectManager.LoadResource("Files/", fileName);
			if(obj != null)
			{
				file = obj as TextAsset;
				textFiles.Add(file);
			}
		}

		return file;
	}
}
