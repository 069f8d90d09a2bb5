using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays Unity's part: boots the game, then runs frames from commands on standard input until
/// the game quits or the input ends.
/// </summary>
static class Program
{
	static void Main()
	{
		Scenes.Register();
		Scenes.BuildBoot();

		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;

			switch (words[0])
			{
				case "press":
					List<KeyCode> keys = new List<KeyCode>();
					KeyCode key;
					for (int i = 1; i < words.Length; i++)
					{
						if (Enum.TryParse(words[i], out key))
							keys.Add(key);
						else
							Console.WriteLine("Unknown key: " + words[i]);
					}
					// Down for one frame, then up for one, so that the next press is a new one.
					Host.Frame(keys.ToArray());
					Host.Frame();
					break;
				case "wait":
					float seconds;
					if (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						Host.Wait(seconds);
					else
						Console.WriteLine("wait takes a number of seconds");
					break;
				case "click":
					if (words.Length < 2 || !Host.Click(words[1]))
						Console.WriteLine("Nothing to click by that name");
					Host.Frame();
					break;
				case "show":
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "-- {0:0.00} s --", Time.time));
					Console.Write(Host.Screen());
					break;
				default:
					Console.WriteLine("Commands: press KEY..., wait SECONDS, click NAME, show");
					break;
			}
		}

		if (Host.HasQuit)
			Console.WriteLine("Application.Quit: the run ends.");
		else
			Application.Quit();
	}
}
