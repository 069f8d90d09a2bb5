/*
 * Drives the example game through its scenes. Scenes.Register and Scenes.BuildBoot set up the
 * boot, and Host.Frame and Host.Wait advance it. GameTest's Press, Host.Click and Shown act as the
 * player and read what is up. Most tests start from BootToTitle, which skips the intro. A scene
 * counts as shown while an object of its name can be found. The controller tests attach
 * TestPadProfile first, so keys act as the gamepad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Boot, the title menu and its panels, play and quit, through the example's scenes.
/// </summary>
public class GameFlowTests : GameTest
{
	[Fact]
	public void BootBuildsTheGameManagerAndLoadsTheMenu()
	{
		Scenes.Register();
		Scenes.BuildBoot();

		// BuildBoot alone is expected to create the manager, but the menu appears only after one
		// frame, since additive loads wait for the next frame.
		Assert.Same(GameManager.Instance, Find<GameManager>("_GameManager"));
		Assert.False(Shown("Menu"));
		Host.Frame();
		Assert.True(Shown("Menu"));
	}

	[Fact]
	public void LoadStateNoneLoadsNothing()
	{
		Scenes.Register();
		GameObject go = new GameObject("Starter");
		go.SetActive(false);
		// The load state is set while the object is inactive, so the starter has it when it wakes.
		// With None, only the manager is expected, with no menu.
		go.AddComponent<GameStarter>().loadState = GameStarter.LoadState.None;
		go.SetActive(true);
		Host.Frame();

		Assert.True(Shown("_GameManager"));
		Assert.False(Shown("Menu"));
	}

	[Fact]
	public void IntroFadesTheLogoInAndOutThenShowsTheTitle()
	{
		Scenes.Register();
		Scenes.BuildBoot();
		// At 1 s the logo is still transparent. By 3.4 s it must be fully shown with its text
		// while the menu stays locked. By 6.4 s it has faded out, and the title, both prompts and
		// the menu are usable.
		Host.Wait(1.0f);
		Image logo = Find<Image>("TeamLogo");
		MenuNavigation nav = Find<MenuNavigation>("Menu");
		Assert.Equal(0, logo.color.a);

		Host.Wait(2.4f);
		Assert.Equal(1, logo.color.a);
		Assert.Equal(1, Find<Text>("LogoText").color.a);
		Assert.False(nav.canUse);
		Assert.False(Shown("TitleScreen"));
		Assert.False(Shown("A_Prompt"));

		Host.Wait(3.0f);
		Assert.Equal(0, logo.color.a);
		Assert.True(nav.canUse);
		Assert.True(Shown("TitleScreen"));
		Assert.True(Shown("A_Prompt") && Shown("B_Prompt"));
	}

	[Fact]
	public void SkipMenuIntroSkipsItOnce()
	{
		BootToTitle();
		Assert.True(Find<MenuNavigation>("Menu").canUse);
		Assert.True(Shown("TitleScreen"));
		// skipMenuIntro is expected to be cleared once used. The reload below therefore plays the
		// intro, so one frame in, the menu is locked and the title hidden.
		Assert.False(GameManager.Instance.skipMenuIntro);

		GameManager.Instance.ReloadScene(GMBase.MENU);
		Host.Frame();
		Assert.False(Find<MenuNavigation>("Menu").canUse);
		Assert.False(Shown("TitleScreen"));
	}

	[Fact]
	public void APressOrAPromptClickInvokesTheHighlightedButton()
	{
		BootToTitle();
		// Each Down moves the highlight by one button. An A press on it opens Controls, and after
		// Escape, a second Down and a click on the A prompt open Credits.
		Press(KeyCode.DownArrow);
		Press(KeyCode.Q);
		Assert.True(Shown("Controls_Panel"));

		Press(KeyCode.Escape);
		Press(KeyCode.DownArrow);
		Assert.True(Host.Click("A_Prompt"));
		Assert.True(Shown("Credits_Panel"));
	}

	[Fact]
	public void PlayDeletesTheMenuAndLoadsTheLevel()
	{
		BootToTitle();
		GameObject menu = GameObject.Find("Menu");
		// Return plays at once from the title. The menu object is destroyed, Level_01 is up and
		// quitting to the menu is allowed.
		Press(KeyCode.Return);

		Assert.True(menu == null);
		Assert.True(Shown("Level_01"));
		Assert.True(GameManager.Instance.canQuit);
		Assert.Equal("Level_01", GameManager.Instance.CurrentScene);
	}

	[Fact]
	public void ControlsPanelSwapsThePromptsAndGoesBack()
	{
		BootToTitle();
		// After the click and a frame, the panel hides the title. The A prompt dims to alpha 0.5
		// and stops taking clicks, while B stays at full alpha.
		Host.Click("Controls");
		Host.Frame();
		Assert.True(Shown("Controls_Panel"));
		Assert.False(Shown("TitleScreen") || Shown("Controls_Back"));
		Assert.Equal(0.5f, Find<BetterButton>("A_Prompt").GetComponentInChildren<Text>().color.a);
		Assert.Equal(1, Find<BetterButton>("B_Prompt").GetComponentInChildren<Text>().color.a);
		Assert.False(Find<BetterButton>("A_Prompt").IsInteractable);

		// E is expected to close the panel, bring back the title and unlock the menu.
		Press(KeyCode.E);
		Assert.True(Shown("TitleScreen"));
		Assert.False(Shown("Controls_Panel"));
		Assert.True(Find<MenuNavigation>("Menu").canUse);

		// A second visit sets the panel up again.
		Host.Click("Controls");
		// On the second visit, the B prompt click must be accepted and must bring the title back.
		Assert.True(Host.Click("B_Prompt"));
		Assert.True(Shown("TitleScreen"));
	}

	[Fact]
	public void CreditsShowTheVersionScrollAndResetOnBack()
	{
		BootToTitle();
		// The version text is expected to get a v prefix, and two seconds of scrolling to leave
		// the view at about 0.9.
		GameManager.Instance.Version = "1.2.3";
		Host.Click("Credits");
		Host.Wait(2.0f);
		ScrollRect scroll = Find<ScrollRect>("CreditsScroll");

		Assert.Equal("v1.2.3", Find<Text>("Version").text);
		Assert.InRange(scroll.verticalNormalizedPosition, 0.85f, 0.95f);

		// Escape must reset the scroll to the top, so the next visit again reaches about 0.9 after
		// two seconds.
		Press(KeyCode.Escape);
		Assert.Equal(1, scroll.verticalNormalizedPosition);
		Assert.True(Shown("TitleScreen"));

		Host.Click("Credits");
		Host.Wait(2.0f);
		Assert.InRange(scroll.verticalNormalizedPosition, 0.85f, 0.95f);
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		BootToTitle();
		// Host.HasQuit is set by Application.Quit after OnApplicationQuit runs on each behaviour.
		Host.Click("Quit");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void EscapeInALevelClearsSoundsAndReturnsToTheMenuWithoutIntro()
	{
		BootToTitle();
		GameObject menu = GameObject.Find("Menu");
		// On the title, Escape must not remove the menu.
		Press(KeyCode.Escape);
		Assert.True(menu != null);

		Host.Click("Play");
		Host.Frame();
		GameObject level = GameObject.Find("Level_01");
		// A sound object under SoundManager, which Escape from the level is expected to destroy
		// along with the level.
		GameObject music = new GameObject("Music");
		music.transform.parent = SoundManager.Instance.transform;
		AudioSource source = music.AddComponent<AudioSource>();
		Press(KeyCode.Escape);

		Assert.True(level == null && source == null);
		Assert.True(Shown("TitleScreen"));
		Assert.False(GameManager.Instance.canQuit);
		Assert.Equal(GMBase.MENU, GameManager.Instance.CurrentScene);
	}

	[Fact]
	public void ControllerQuitNeedsAFullTriggerAndSelectOnTheFirstPlayer()
	{
		// The test pad maps U and O to the left and right triggers and Y to Select. U with Y must
		// not quit, but O with Y, both on player 1, returns to the title.
		TestPadProfile.Attach();
		BootToTitle();
		Host.Click("Play");
		Host.Frame();
		GameObject level = GameObject.Find("Level_01");

		Press(KeyCode.U);
		Press(KeyCode.Y);
		Assert.True(level != null);

		Press(KeyCode.O, KeyCode.Y);
		Assert.True(level == null);
		Assert.True(Shown("TitleScreen"));
	}

	/// <summary>
	/// A root with AddSceneOnLoad, which the registry test expects to be listed in manager.scenes
	/// after a frame.
	/// </summary>
	static GameObject Scene(string name)
	{
		GameObject root = new GameObject(name);
		root.AddComponent<AddSceneOnLoad>();
		return root;
	}

	static List<string> Names(GMBase manager)
	{
		return manager.scenes.ConvertAll(s => s.name);
	}

	[Fact]
	public void SceneRegistryLoadsAndDeletesByName()
	{
		GMBase manager = GMBase.InstanceBase;
		// Only C is added to Host's scene table, so only C can be loaded by name. A, B and C exist
		// as roots.
		Host.AddScene("C", () => Scene("C"));
		GameObject a = Scene("A"), a2 = Scene("A");
		Scene("B");
		Scene("C");
		Host.Frame();
		// CurrentScene is expected to be the first one registered, A.
		Assert.Equal("A", manager.CurrentScene);

		// DeleteScene must remove every root of that name, both copies of A.
		manager.DeleteScene("A");
		Assert.True(a == null && a2 == null);
		Assert.Equal(new[] { "B", "C" }, Names(manager));

		// Reloading C is expected to replace the loaded C, leaving B, C.
		manager.ReloadScene("C");
		Host.Frame();
		Assert.Equal(new[] { "B", "C" }, Names(manager));

		// LoadAndDelete loads another C and deletes B, so C is listed twice.
		manager.LoadAndDelete("C", "B");
		Host.Frame();
		Assert.Equal(new[] { "C", "C" }, Names(manager));

		// A name missing from Host's scene table reaches the build-settings error that
		// LoadLevelAdditive logs.
		manager.LoadScene("Nowhere");
		Assert.Contains("Error: Level 'Nowhere'", Log);

		Scene("D");
		Host.Frame();
		// DeleteAllExcept keeps only D, and DeleteAll then empties the list.
		manager.DeleteAllExcept("D");
		Assert.Equal(new[] { "D" }, Names(manager));
		manager.DeleteAll();
		Assert.Empty(manager.scenes);
	}

	[Fact]
	public void PromptStateKeepsTheInputIconAndDimsInactiveText()
	{
		BootToTitle();
		BetterButton prompt = Find<BetterButton>("A_Prompt");
		Assert.False(Shown("Btn_Controller"));
		// With no gamepad, the prompt's first child Image is the keyboard icon, and the controller
		// icon is hidden.
		Assert.Same(prompt.GetComponentsInChildren<Image>()[0], prompt.uiButton.image);
		Assert.Equal("Btn_Keyboard", prompt.uiButton.image.name);

		// With overrideAlpha set, an active prompt takes fActiveAlpha, 0.8. An inactive one is
		// expected at 0.5 and not interactable.
		GameManager.Instance.overrideAlpha = true;
		GameManager.Instance.fActiveAlpha = 0.8f;
		GameManager.Instance.SetMenuButtonState(prompt, true);
		Assert.Equal(0.8f, prompt.uiText.color.a);
		Assert.True(prompt.uiButton.interactable);
		GameManager.Instance.SetMenuButtonState(prompt, false);
		Assert.Equal(0.5f, prompt.uiText.color.a);
		Assert.False(prompt.uiButton.interactable);
	}

	[Fact]
	public void PromptShowsTheControllerIconWhenAGamepadIsConnected()
	{
		// A gamepad attached before boot makes the prompt use the controller icon and hide the
		// keyboard one.
		TestPadProfile.Attach();
		BootToTitle();
		Assert.False(Shown("Btn_Keyboard"));
		Assert.Equal("Btn_Controller", Find<BetterButton>("A_Prompt").uiButton.image.name);
	}
}
