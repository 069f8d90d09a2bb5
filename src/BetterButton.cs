/*
 * Routes a Unity Button's clicks to a method chosen by name on another MonoBehaviour. That method
 * is called through SendMessage, with methodParameters passed as its single argument. Start caches
 * the Button and its child Text and adds one click listener. UpdateInvoke re-adds that listener
 * after the target changes. The Button is looked up again by getButton wherever a member may run
 * before Start, so those members work early. GMBase uses this class to set targets, icons and
 * interactable state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(CanvasRenderer))]
[AddComponentMenu("Ixrebex/Utils/UI/BetterButton")]
public class BetterButton : MonoBehaviour
{
	#region Publics
	public MonoBehaviour scriptWithMethod;
	public bool buttonIsInteractable = true;
	public string methodToInvoke = string.Empty;
	public UnityEngine.Object[] methodParameters;
	#endregion

	#region Privates
	private Button uButton;
	private Text uText;
	#endregion

	#region Properties
	public bool IsInteractable
	{
		get { return buttonIsInteractable; }
		// Calling getButton first lets this setter work even before Start has cached the Button.
		set { buttonIsInteractable = value;
			getButton();
			uButton.interactable = buttonIsInteractable;}
	}

	public Button uiButton
	{
		get { return uButton; }
	}

	public Text uiText
	{
		get { return uText; }
		set { uText = value; }
	}
	#endregion	
	
	#region MonoBehaviour Methods
	void Start()
	{
		getButton();

		if (uButton != null)
		{
			uButton.interactable = buttonIsInteractable;
			// The lambda reads scriptWithMethod and methodToInvoke at click time, so later changes
			// to those fields take effect without re-adding the listener.
			uButton.onClick.AddListener(() => {InvokeMethod();});
			uText = uButton.GetComponentInChildren<Text>();
		}
	}
	#endregion
	
	public void InvokeMethod()
	{
		if (scriptWithMethod != null && methodToInvoke != string.Empty)
		{
			// Unity's SendMessage reaches every MonoBehaviour on that script's GameObject that has
			// a method with this name. The array arrives as one object[] argument, which
			// GMBase.GetInt and its sibling methods can unpack.
			scriptWithMethod.SendMessage(methodToInvoke, methodParameters);
		}
	}
	
	/// <summary>
	/// Does nothing while uButton is still null, which is the case before Start unless another
	/// member has already called getButton.
	/// </summary>
	public void UpdateInvoke()
	{
		if (uButton != null)
		{
			// remove all listeners
			uButton.onClick.RemoveAllListeners();
			
			//add new listeners
			uButton.onClick.AddListener(() => {InvokeMethod();});
		}
	}
	
	public void UpdateButtonImage(Image image)
	{
		getButton();
		if (uButton != null)
			uButton.image = image;
	}
	
	void getButton()
	{
		uButton = gameObject.GetComponent<Button>();
	}

	/// <summary>
	/// Gives the button and its child text the size of the button's image. If there is no image or
	/// no RectTransform on it, the size stays (0,0), and both are shrunk to zero.
	/// </summary>
	public void UpdateRectSize()
	{
		Vector2 size = new Vector2();
		getButton();

		if (uButton != null)
		{
			uText = uButton.GetComponentInChildren<Text>();
			Image image = uButton.image;
		
			if (image != null)
			{
				RectTransform rImage = image.GetComponent<RectTransform>();
				if (rImage != null)
					 size = rImage.sizeDelta;
			}

			RectTransform rButton = uButton.GetComponent<RectTransform>();
			if (rButton != null)
				rButton.sizeDelta = size;
		}

		if (uText != null)
		{
			RectTransform rText = uText.GetComponent<RectTransform>();
			if (rText != null)
				 rText.sizeDelta = size;
		}
	}
}
