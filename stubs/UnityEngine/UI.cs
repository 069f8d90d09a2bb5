// Stand-in for UnityEngine.UI: Text, Image, Button with its click event, and ScrollRect; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> mListeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			mListeners.Add(call);
		}

		public void RemoveAllListeners()
		{
			mListeners.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in mListeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	[RequireComponent(typeof(RectTransform))]
	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public bool interactable = true;
		public Image image;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : MonoBehaviour
	{
		/// <summary>
		/// 1 at the top, 0 at the bottom.
		/// </summary>
		public float verticalNormalizedPosition = 1;
	}
}
