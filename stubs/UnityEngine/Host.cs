// The host's part, which Unity itself plays in a real build: the frame loop, keys, clicks, scene builders and a text view of the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public const float Step = 1.0f / 60.0f;

		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		internal static List<string> sPendingLoads = new List<string>();
		internal static HashSet<KeyCode> sKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> sLastKeys = new HashSet<KeyCode>();
		internal static HashSet<Object> sPersistent = new HashSet<Object>();
		internal static int sFrame;

		/// <summary>
		/// Set by Application.Quit; no frame runs after it.
		/// </summary>
		public static bool HasQuit;

		internal class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
			public int frame;

			/// <summary>
			/// Runs to the next yield; false once the routine has ended.
			/// </summary>
			public bool Step()
			{
				try
				{
					if (!routine.MoveNext())
						return false;
				}
				catch (Exception e)
				{
					Debug.LogError(e.ToString());
					return false;
				}
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				resumeAt = Time.time + (wait != null ? wait.mSeconds : 0);
				frame = sFrame;
				return true;
			}
		}

		public static void AddScene(string name, Action build)
		{
			sScenes[name] = build;
		}

		/// <summary>
		/// One frame of 1/60 s with these keys held: pending scene loads, Start, Update, then
		/// coroutines.
		/// </summary>
		public static void Frame(params KeyCode[] keys)
		{
			if (HasQuit)
				return;
			sFrame++;
			sKeys = new HashSet<KeyCode>(keys);

			string[] loads = sPendingLoads.ToArray();
			sPendingLoads.Clear();
			foreach (string scene in loads)
				sScenes[scene]();

			MonoBehaviour[] behaviours = sBehaviours.ToArray();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.mDestroyed && b.mAwake && !b.mStarted && b.gameObject.activeInHierarchy)
				{
					b.mStarted = true;
					b.Call("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.mDestroyed && b.mStarted && b.gameObject.activeInHierarchy)
					b.Call("Update");
			}
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.owner.mDestroyed)
					sCoroutines.Remove(co);
				else if (sCoroutines.Contains(co) && co.frame < sFrame && Time.time + 0.0001f >= co.resumeAt && !co.Step())
					sCoroutines.Remove(co);
			}
			sLastKeys = sKeys;
		}

		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / Step);
			for (int i = 0; i < frames; i++)
				Frame();
		}

		/// <summary>
		/// Clicks the Button of the active object with that name; it fires only while
		/// interactable.
		/// </summary>
		public static bool Click(string name)
		{
			GameObject go = GameObject.Find(name);
			Button button = go == null ? null : go.GetComponent<Button>();
			if (button == null || !button.interactable)
				return false;
			button.onClick.Invoke();
			return true;
		}

		/// <summary>
		/// Each active object by name, indented under its parent, with its position, text, image
		/// alpha and scroll position.
		/// </summary>
		public static string Screen()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject go in sObjects)
			{
				if (go.transform.parent == null && go.activeSelf)
					Print(go, 0, text);
			}
			return text.ToString();
		}

		static void Print(GameObject go, int depth, StringBuilder text)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			Vector3 p = go.transform.position;
			text.Append(new string(' ', depth * 2)).Append(go.name).AppendFormat(c, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z);
			Text label = go.GetComponent<Text>();
			if (label != null)
				text.AppendFormat(c, " text \"{0}\" alpha {1:0.##}", label.text.Replace("\n", " / "), label.color.a);
			Image image = go.GetComponent<Image>();
			if (image != null)
				text.AppendFormat(c, " image alpha {0:0.##}", image.color.a);
			ScrollRect scroll = go.GetComponent<ScrollRect>();
			if (scroll != null)
				text.AppendFormat(c, " scroll {0:0.##}", scroll.verticalNormalizedPosition);
			if (sPersistent.Contains(go))
				text.Append(" persistent");
			text.AppendLine();
			foreach (Transform child in go.transform.mChildren)
			{
				if (child.gameObject.activeSelf)
					Print(child.gameObject, depth + 1, text);
			}
		}

		/// <summary>
		/// Destroys every object and clears the frame count, keys and scenes, for tests.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in sObjects.ToArray())
			{
				if (go.transform.parent == null)
					Object.Destroy(go);
			}
			sObjects.Clear();
			sBehaviours.Clear();
			sCoroutines.Clear();
			sScenes.Clear();
			sPendingLoads.Clear();
			sKeys.Clear();
			sLastKeys.Clear();
			sPersistent.Clear();
			sFrame = 0;
			HasQuit = false;
		}
	}
}
