/*
 * Builds in code the object trees for boot, the menu and the first level, placing children at
 * local offsets through the Child helpers. Register gives Host the menu and level builders by
 * name. It must run before any frame, since Host.Frame runs each pending load through that table
 * and an unregistered name throws. Builders that wire references create their root inactive and
 * activate it last, so the behaviours' Awake and OnEnable see the fields already set.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

/// <summary>
/// The scenes that Unity would load, built in code as the scripts expect them; art is a blank
/// placeholder. Public, so that tests build the same scenes.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.AddScene(GMBase.MENU, BuildMenu);
		Host.AddScene(GameManager.LEVEL_01, BuildLevel01);
	}

	/// <summary>
	/// The controls manager with the four keyboard profiles, as the inspector sets it, and the
	/// GameStarter that loads the menu.
	/// </summary>
	public static void BuildBoot()
	{
		BuildControls("Keyboard1Profile", "Keyboard2Profile", "Keyboard3Profile", "Keyboard4Profile");
		new GameObject("GameStarter").AddComponent<GameStarter>();
	}

	public static ControlsManager BuildControls(params string[] profiles)
	{
		// Inactive first: AddComponent on an active object wakes a behaviour at once, so both
		// managers would Awake before inControlManager and customProfiles are set; SetActive(true)
		// at the end wakes them in the order they were added.
		GameObject controls = new GameObject("_ControlsManager");
		controls.SetActive(false);
		InControlManager inControl = controls.AddComponent<InControlManager>();
		ControlsManager manager = controls.AddComponent<ControlsManager>();
		manager.inControlManager = inControl;
		manager.customProfiles.AddRange(profiles);
		controls.SetActive(true);
		return manager;
	}

	public static void BuildMenu()
	{
		GameObject root = new GameObject(GMBase.MENU);
		root.SetActive(false);
		root.AddComponent<AddSceneOnLoad>();
		MenuController controller = root.AddComponent<MenuController>();
		MenuNavigation nav = root.AddComponent<MenuNavigation>();
		controller.nav = nav;

		controller.teamLogo = Child(root, "TeamLogo", 0, 1).AddComponent<Image>();
		controller.logoText = Label(root, "LogoText", "presents", 0, -1);

		GameObject panels = Child(root, "Panels", 0, 0);
		controller.panelManager = panels.AddComponent<UIPanelManager>();

		GameObject title = Panel(panels, "TitleScreen");
		MenuNavigation.NavigationRow row = new MenuNavigation.NavigationRow();
		string[] items = { "Play", "Controls", "Credits", "Quit" };
		for (int i = 0; i < items.Length; i++)
		{
			// Each label doubles as the method name its button invokes on the controller; y is 1.5
			// - i, so Play sits at 1.5 and Quit at -1.5.
			BetterButton button = MakeButton(title, items[i], 0, 1.5f - i);
			button.scriptWithMethod = controller;
			button.methodToInvoke = items[i];
			row.columns.Add(button.transform);
		}
		nav.rows.Add(row);
		nav.direction = MenuNavigation.NavDirection.Vertical;
		nav.buttonHighlight = Child(root, "Highlight", 0, 0).AddComponent<Image>().transform;

		GameObject controlsPanel = Panel(panels, "Controls_Panel");
		ControlsPanel controls = controlsPanel.AddComponent<ControlsPanel>();
		Label(controlsPanel, "ControlsText", "Player 1: WASD move, Q select, E back", 0, 1);
		controls.backButton = MakeButton(controlsPanel, "Controls_Back", 0, -2).gameObject;

		GameObject creditsPanel = Panel(panels, "Credits_Panel");
		CreditsPanel credits = creditsPanel.AddComponent<CreditsPanel>();
		GameObject scrollView = Child(creditsPanel, "CreditsScroll", 0, 0);
		credits.scroll = scrollView.AddComponent<AutoScroll>();
		credits.scroll.scrollView = scrollView.AddComponent<ScrollRect>();
		Label(scrollView, "CreditsText", "Programming\nArt\nMusic\n\nThanks for playing", 0, 0);
		credits.version = Label(creditsPanel, "Version", string.Empty, 2, -2);
		credits.backButton = MakeButton(creditsPanel, "Credits_Back", 0, -2).gameObject;

		controller.aButton = Prompt(root, "A_Prompt", "Select", -2);
		controller.bButton = Prompt(root, "B_Prompt", "Back", 2);

		root.SetActive(true);
	}

	public static void BuildLevel01()
	{
		// This root is never deactivated, so each behaviour wakes as soon as it is added, before
		// the components added after it exist.
		GameObject root = new GameObject(GameManager.LEVEL_01);
		root.AddComponent<AddSceneOnLoad>();

		GameObject bgCamera = Child(root, "BG_Camera", 0, 0);
		bgCamera.AddComponent<Camera>();
		bgCamera.AddComponent<BGCameraHandler>();
		bgCamera.AddComponent<AudioListener>();
		bgCamera.AddComponent<AudioListenerHandler>();
	}

	#region Helpers
	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		// Setting the parent registers the child with it, so activation and Host.Screen reach the
		// child, and localPosition becomes an offset from the parent.
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Panel(GameObject panels, string name)
	{
		GameObject panel = Child(panels, name, 0, 0);
		// Panels start inactive, so activating the menu root skips them, and their behaviours wake
		// only once something activates them, as UIPanelManager.BringIn does by name.
		panel.SetActive(false);
		return panel;
	}

	static Text Label(GameObject parent, string name, string text, float x, float y)
	{
		Text label = Child(parent, name, x, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static BetterButton MakeButton(GameObject parent, string name, float x, float y)
	{
		BetterButton button = Child(parent, name, x, y).AddComponent<BetterButton>();
		Label(button.gameObject, "Text", name, 0, 0);
		return button;
	}

	/* An on-screen A or B prompt: text and one icon for each kind of input */
	static BetterButton Prompt(GameObject root, string name, string text, float x)
	{
		BetterButton button = Child(root, name, x, -3).AddComponent<BetterButton>();
		Label(button.gameObject, "Text", text, 0, 0);
		// Both icons share one offset, to the left of the prompt text.
		Child(button.gameObject, "Btn_Controller", -0.5f, 0).AddComponent<Image>();
		Child(button.gameObject, "Btn_Keyboard", -0.5f, 0).AddComponent<Image>();
		return button;
	}
	#endregion
}
