using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Title screen controller: fades the team logo in and out once, then hands input to the menu
/// navigation and keeps the on-screen A/B prompts in step with the current panel.
/// </summary>
[AddComponentMenu("Ixrebex/UI/MenuController")]
public class MenuController : MonoBehaviour
{
	//reference to the menu navigation script
	public MenuNavigation nav;
	public UIPanelManager panelManager;

	//logo and logo text
	public Image teamLogo;
	public Text logoText;

	public BetterButton aButton;
	public BetterButton bButton;

	/// <summary>
	/// Shared by the logo and its text, starts at 0 so both begin invisible; kept in 0..1 by the
	/// fade.
	/// </summary>
	float alpha;
	Color logoColour;
	Color logoTextColour;

	bool canChangeAlpha;
	bool increaseAlpha = true;
	/// <summary>
	/// Blocks menu input and prompt updates until IntroFinished runs.
	/// </summary>
	bool waiting = true;

	void Awake()
	{
		//access the GameManager singleton
		GameManager.Instance.Awake();
		// Forces both singletons to exist and set up before Start, which relies on GameManager
		// state and the merged controls.
		ControlsManager.Instance.Awake();

		//can't quit when we are here
		GameManager.Instance.canQuit = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		//set reference to this script in the manager
		GameManager.Instance.controller = this;

		//screen buttons off
		ScreenButtonState(false);

		//initialise the logo colour and disable it from rendering
		logoColour = new Color(teamLogo.color.r, teamLogo.color.g, teamLogo.color.b, alpha);
		teamLogo.color = logoColour;
		logoTextColour = new Color(logoText.color.r, logoText.color.g, logoText.color.b, alpha);
		logoText.color = logoTextColour;

		//skip intro?
		if (GameManager.Instance.skipMenuIntro)
		{
			// Skipping jumps straight to the menu with the logo left at zero alpha; the flag is
			// cleared so only this one visit skips.
			IntroFinished();
			GameManager.Instance.skipMenuIntro = false;
		}
		else
		{
			nav.canUse = false;
			//start the intro sequence
			StartCoroutine(AlphaFade());
		}
	}

	IEnumerator AlphaFade()
	{
		// One second of blank screen before the logo starts fading in.
		yield return new WaitForSeconds(1.0f);
		canChangeAlpha = true;
	}

	void Wait(float seconds)
	{
		StartCoroutine(WaitFor(seconds));
	}

	IEnumerator WaitFor(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		// Flips the fade to fading out once the hold at full alpha has elapsed.
		increaseAlpha = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//team logo & text intro animation is done in the update
		if (canChangeAlpha)
		{
			TeamLogoFade();
		}

		//if the intro part has finished, we can begin checking input and updating buttons
		if (!waiting)
		{
			CheckInput();
			UpdateButtons();
		}
	}

	void TeamLogoFade()
	{
		if (increaseAlpha)
		{
			// At 0.52 per second the logo takes about 1.9 seconds to reach full alpha and the same
			// to fade out.
			alpha += (Time.smoothDeltaTime * 0.52f);
		}
		else
		{
			alpha -= (Time.smoothDeltaTime * 0.52f);
		}

		if (alpha >= 1.0f)
		{
			alpha = 1.0f;
			// Runs every frame while alpha sits at 1, so several WaitFor coroutines can stack; the
			// first to finish starts the fade-out.
			Wait(1.0f);
		}
		if (alpha < 0.0f)
		{
			alpha = 0.0f;
			Wait(1.0f);
			// Fading below zero ends the intro; IntroFinished clears canChangeAlpha so this branch
			// does not repeat.
			IntroFinished();
		}

		//set the logo colours with the new alpha
		logoColour = new Color(teamLogo.color.r, teamLogo.color.g, teamLogo.color.b, alpha);
		teamLogo.color = logoColour;
		logoTextColour = new Color(logoText.color.r, logoText.color.g, logoText.color.b, alpha);
		logoText.color = logoTextColour;
	}

	void CheckInput()
	{
		// Any player's A press counts, but only while the navigation is usable, so panels that set
		// canUse false ignore it.
		if (ControlsManager.Instance.GetA_Select() && nav.canUse)
		{
			nav.InvokeCurrentButton();
		}
	}

	void UpdateButtons()
	{
		if (nav.canUse)
		{
			// Refreshed each frame so the A prompt always calls whatever button is currently
			// highlighted; the back prompt does nothing here.
			SetSelectButtonMethod(this, nav.GetCurrentButtonMethod());
			SetBackButtonMethod(null, string.Empty);
		}
	}

	//call this when the title intro has finished
	public void IntroFinished()
	{
		waiting = false;

		nav.canUse = true;

		ScreenButtonState(true);
		SetState(aButton, true);
		SetState(bButton, false);

		panelManager.BringInImmediate("TitleScreen");
		if (canChangeAlpha)
		{
			canChangeAlpha = false;
		}
	}

	public void Play()
	{
		GameManager.Instance.canQuit = true;
		// Quitting is allowed again once the game level is loaded.
		GameManager.Instance.LoadAndDelete(GameManager.LEVEL_01, GMBase.MENU);
	}

	public void Controls()
	{
		// Navigation is locked while a sub-panel is up; TransitionToMainMenu unlocks it and swaps
		// the prompts back.
		nav.canUse = false;
		panelManager.BringIn("Controls_Panel");
		SetState(aButton, false);
		SetState(bButton, true);
	}
	public void Credits()
	{
		nav.canUse = false;
		panelManager.BringIn("Credits_Panel");
		SetState(aButton, false);
		SetState(bButton, true);
	}
	public void Quit()
	{
		Application.Quit();
	}

	public void TransitionToMainMenu()
	{
		nav.canUse = true;
		SetState (aButton, true);
		SetState (bButton, false);
		panelManager.BringIn ("TitleScreen");
	}

	public void ScreenButtonState(bool state)
	{
		if (aButton != null)
		{
			ObjectManager.Set_Active(aButton.gameObject, state);
		}
		if (bButton != null)
		{
			ObjectManager.Set_Active(bButton.gameObject, state);
		}
	}

	public void SetState(BetterButton button, bool state)
	{
		GameManager.Instance.SetMenuButtonState(button, state);
	}

	public void SetSelectButtonMethod(MonoBehaviour script, string method)
	{
		GameManager.Instance.SetButtonMethod(aButton, script, method);
	}

	public void SetBackButtonMethod(MonoBehaviour script, string method)
	{
		GameManager.Instance.SetButtonMethod(bButton, script, method);
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
