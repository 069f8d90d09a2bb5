// Stand-in for Unity's Input, Time, Application, Resources and Debug, fed by the Host frame loop.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Host.sKeys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Host.sKeys.Contains(key) && !Host.sLastKeys.Contains(key);
		}
	}

	public static class Time
	{
		public static float smoothDeltaTime
		{
			get { return Host.Step; }
		}

		public static float time
		{
			get { return Host.sFrame * Host.Step; }
		}

		public static int frameCount
		{
			get { return Host.sFrame; }
		}
	}

	public static class Application
	{
		/// <summary>
		/// The host runs as the standalone player of the machine's own system.
		/// </summary>
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows())
					return RuntimePlatform.WindowsPlayer;
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>
		/// The scene is built at the start of the next frame.
		/// </summary>
		public static void LoadLevelAdditive(string name)
		{
			if (Host.sScenes.ContainsKey(name))
				Host.sPendingLoads.Add(name);
			else
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
		}

		public static void Quit()
		{
			foreach (MonoBehaviour behaviour in Host.sBehaviours.ToArray())
				behaviour.Call("OnApplicationQuit");
			Host.HasQuit = true;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The text file at Resources/path.* under the current directory, else null.
		/// </summary>
		public static Object Load(string path)
		{
			string folder = Path.Combine("Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder))
				return null;
			string[] files = Directory.GetFiles(folder, Path.GetFileName(path) + ".*");
			if (files.Length == 0)
				return null;
			return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(files[0]) };
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}
}
