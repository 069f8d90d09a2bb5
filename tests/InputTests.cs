/*
 * Checks the controls manager and its per-player reads against keys fed through Host.Frame.
 * Scenes.BuildControls makes a ControlsManager with the named profiles, and the first frame hands
 * devices to players. Each later Host.Frame(keys) holds those keys for one frame. Keyboards come
 * from the four keyboard profiles and gamepads from TestPadProfile, attached before or after the
 * build. Assertions read device names, new and held presses, axes and the warnings and errors in
 * the log.
 */
using InControl;
using UnityEngine;
using Xunit;

/// <summary>
/// ControlsBase's players and devices, PlayerControlsBase's reads and the keyboard profiles.
/// </summary>
public class InputTests : GameTest
{
	/// <summary>
	/// Builds the manager with four keyboard profiles and runs one frame, so each player has a
	/// device before the test reads it.
	/// </summary>
	static ControlsManager FourKeyboards()
	{
		ControlsManager manager = Scenes.BuildControls("Keyboard1Profile", "Keyboard2Profile", "Keyboard3Profile", "Keyboard4Profile");
		Host.Frame();
		return manager;
	}

	[Fact]
	public void KeyboardProfilesGiveEachPlayerItsOwnDevice()
	{
		ControlsManager manager = FourKeyboards();
		Assert.Same(manager, ControlsManager.Instance);
		Assert.Same(manager, ControlsBase.InstanceBase);
		Assert.Equal(4, manager.players.Count);
		Assert.Equal("Keyboard1,Keyboard2,Keyboard3,Keyboard4", string.Join(",", manager.players.ConvertAll(p => p.DeviceName)));
		// DeviceList is expected to give, for each device in order, an Input Device n header, the
		// name and a blank line.
		Assert.Equal("Input Device 0:\nKeyboard1\n\nInput Device 1:\nKeyboard2\n\nInput Device 2:\nKeyboard3\n\nInput Device 3:\nKeyboard4\n\n", manager.DeviceList());

		Host.Frame(KeyCode.Return);
		// GetA_Select is true only on the frame Return goes down. Held into a second frame, it
		// reads false.
		Assert.True(manager.GetA_Select());
		Host.Frame(KeyCode.Return);
		Assert.False(manager.GetA_Select());

		// W moves only player 1's left stick, up to 1.
		Host.Frame(KeyCode.W);
		Assert.Equal(1, manager.player1.LS_Y());
		Assert.Equal(0, manager.player2.LS_Y());

		// Calling Awake again must not add devices, so the count stays 4.
		manager.Awake();
		Assert.Equal(4, InputManager.Devices.Count);
	}

	[Fact]
	public void MergedReadsTakeAnyPlayerAndTheLastAxis()
	{
		ControlsManager manager = FourKeyboards();
		Host.Frame(KeyCode.A, KeyCode.L, KeyCode.N, KeyCode.I);
		Assert.Equal(1, manager.LS_X());
		Assert.Equal(1, manager.LS_Y());
		Assert.True(manager.GetY());
		Assert.False(manager.GetX());
		// N held into a second frame is no longer a new press, but GetY(true) reads it as held.
		// With A and L released, X is 0.
		Host.Frame(KeyCode.N);
		Assert.False(manager.GetY());
		Assert.True(manager.GetY(true));
		Assert.Equal(0, manager.LS_X());
	}

	[Fact]
	public void GamepadsGoToTheFirstPlayersAndKeyboardsAfter()
	{
		// Gamepads take the first players and keyboards fill in after. A player left without a
		// device reads NULL, and a warning is logged.
		TestPadProfile.Attach();
		ControlsManager manager = Scenes.BuildControls("Keyboard1Profile", "Keyboard2Profile");
		Host.Frame();

		Assert.True(manager.AnyControllerConnected);
		Assert.Equal("TestPad,Keyboard1,Keyboard2,NULL", string.Join(",", manager.players.ConvertAll(p => p.DeviceName)));
		Assert.True(manager.player1.DeviceIsController);
		Assert.False(manager.player2.DeviceIsController);
		Assert.Contains("Warning: ControlsManager: There are not enough devices so Player 4 does not have one.", Log);

		// Keyboards listed before a gamepad, and one keyboard with no profile on the list.
		ResetEngine();
		// Keyboard2 is attached before the build, but its profile is not on the list, so only
		// Keyboard1 gets a player, after the gamepad attached later.
		InputManager.AttachDevice(new UnityInputDevice(new Keyboard2Profile()));
		manager = Scenes.BuildControls("Keyboard1Profile");
		TestPadProfile.Attach();
		Host.Frame();
		Assert.Equal("TestPad,Keyboard1,NULL,NULL", string.Join(",", manager.players.ConvertAll(p => p.DeviceName)));
		Assert.Contains("Warning: ControlsManager: There are not enough devices so Player 3 does not have one.", Log);

		// More gamepads than players.
		ResetEngine();
		// With five gamepads for four players, the first four are expected to be used and no error
		// logged.
		for (int i = 0; i < 5; i++)
			TestPadProfile.Attach();
		manager = Scenes.BuildControls("Keyboard1Profile");
		Host.Frame();
		Assert.Equal("TestPad,TestPad,TestPad,TestPad", string.Join(",", manager.players.ConvertAll(p => p.DeviceName)));
		Assert.DoesNotContain("Error", Log);
	}

	[Fact]
	public void StartReportsMissingDevicesAndProfiles()
	{
		// Instance is expected to create _ControlsManager with its InControl manager. With no
		// device at all, the first frame logs an error and makes no players.
		ControlsManager manager = ControlsManager.Instance;
		Assert.Same(manager, Find<ControlsManager>("_ControlsManager"));
		Assert.NotNull(manager.inControlManager);
		Host.Frame();
		Assert.Contains("Error: ControlsManager: There are no devices!", Log);
		Assert.Empty(manager.players);

		ResetEngine();
		TestPadProfile.Attach();
		manager = Scenes.BuildControls();
		// With MaxPlayers 0 and no profiles, the pad still gets one player, and setting 12 is
		// capped at 10.
		manager.MaxPlayers = 0;
		Host.Frame();
		Assert.Contains("Warning: ControlsManager: InControlManager has no custom profiles.", Log);
		Assert.Equal("TestPad", manager.player1.DeviceName);
		Assert.Single(manager.players);

		manager.MaxPlayers = 12;
		Assert.Equal(10, manager.MaxPlayers);
	}

	[Fact]
	public void SetPlayerDeviceRefusesOnceOnlyOnePlayerHasADevice()
	{
		ControlsManager manager = FourKeyboards();
		// Three players are detached with -1. Detaching the fourth would leave no device, so it is
		// refused with an error and player 1 keeps Keyboard1.
		manager.SetPlayerDevice(manager.player2, -1);
		manager.SetPlayerDevice(manager.player3, -1);
		manager.SetPlayerDevice(manager.player4, -1);
		Assert.Equal("NULL", manager.player4.DeviceName);

		manager.SetPlayerDevice(manager.player1, -1);
		Assert.Contains("Error: ControlsManager: the last device was about to be detached.", Log);
		Assert.Equal("Keyboard1", manager.player1.DeviceName);

		// Index n gives a player device n. Setting a player to its own device again only logs a
		// warning.
		manager.SetPlayerDevice(manager.player2, 1);
		Assert.Equal("Keyboard2", manager.player2.DeviceName);
		manager.SetPlayerDevice(manager.player3, 2);
		Assert.Equal("Keyboard3", manager.player3.DeviceName);
		manager.player3.SetDevice(2, true);
		Assert.Contains("Warning: PlayerControls: Player 3 is already set to device 'Keyboard3', index: 2", Log);
		// A keyboard device does not count as a controller.
		Assert.False(manager.player3.DeviceIsController);
	}

	[Fact]
	public void PlayerControlsReadEveryPadControl()
	{
		TestPadProfile.Attach();
		ControlsManager manager = Scenes.BuildControls();
		Host.Frame();
		PlayerControls pad = manager.player1;

		// Frame 1 holds Q, Z, R, V and F, which are A, X, Start, LB and LS on the pad. Their
		// new-press reads are true, and the other buttons read false even with true.
		Host.Frame(KeyCode.Q, KeyCode.Z, KeyCode.R, KeyCode.V, KeyCode.F);
		Assert.True(pad.GetA_Select() && pad.GetA() && pad.GetX() && pad.GetStart() && pad.GetLB() && pad.GetLS());
		Assert.False(pad.GetB_Select() || pad.GetB(true) || pad.GetY(true) || pad.GetSelect(true) || pad.GetRB(true) || pad.GetRS(true));
		// Frame 2 keeps those keys and adds E, C, Y, N and H. The new set reads as new presses,
		// while the first set reads only as held, with true.
		Host.Frame(KeyCode.Q, KeyCode.Z, KeyCode.R, KeyCode.V, KeyCode.F, KeyCode.E, KeyCode.C, KeyCode.Y, KeyCode.N, KeyCode.H);
		Assert.True(pad.GetB_Select() && pad.GetB() && pad.GetY() && pad.GetSelect() && pad.GetRB() && pad.GetRS());
		Assert.False(pad.GetA_Select() || pad.GetA() || pad.GetX() || pad.GetStart() || pad.GetLB() || pad.GetLS());
		Assert.True(pad.GetA(true) && pad.GetX(true) && pad.GetStart(true) && pad.GetLB(true) && pad.GetLS(true));

		// Each key gives a full 1 or -1. D is right and S down on the left stick, Equals right and
		// LeftBracket down on the right stick, T up and J left on the D-pad, and U and O pull both
		// triggers.
		Host.Frame(KeyCode.D, KeyCode.S, KeyCode.Equals, KeyCode.LeftBracket, KeyCode.T, KeyCode.J, KeyCode.U, KeyCode.O);
		Assert.Equal(new float[] { 1, -1, 1, -1, -1, 1, 1, 1 }, new float[] { pad.LS_X(), pad.LS_Y(), pad.RS_X(), pad.RS_Y(), pad.DP_X(), pad.DP_Y(), pad.LT(), pad.RT() });
		Assert.True(pad.LT_b() && pad.RT_b());
		Assert.Equal(-1, manager.DP_X());

		// Rumble is expected to reach the device, with the second value on its right motor.
		pad.SetRumble(0.25f, 0.75f);
		Assert.Equal(0.75f, InputManager.Devices[0].RightVibration);

		// A PlayerControls with no device must accept rumble, read every button as false and every
		// axis as 0.
		PlayerControls none = manager.gameObject.AddComponent<PlayerControls>();
		none.SetRumble(1, 1);
		Assert.False(none.GetA_Select() || none.GetB(true) || none.GetStart(true) || none.GetSelect() || none.LT_b());
		Assert.Equal(0, none.LS_X() + none.LS_Y() + none.RS_X() + none.RS_Y() + none.DP_X() + none.DP_Y() + none.LT() + none.RT());
	}

	[Fact]
	public void EachKeyboardProfileDrivesItsOwnPlayer()
	{
		ControlsManager manager = FourKeyboards();
		// The four actions, then right, up, left and down on the left stick.
		KeyCode[,] keys =
		{
			{ KeyCode.Q, KeyCode.E, KeyCode.Z, KeyCode.C, KeyCode.D, KeyCode.W, KeyCode.A, KeyCode.S },
			{ KeyCode.R, KeyCode.Y, KeyCode.V, KeyCode.N, KeyCode.H, KeyCode.T, KeyCode.F, KeyCode.G },
			{ KeyCode.O, KeyCode.U, KeyCode.Period, KeyCode.M, KeyCode.L, KeyCode.I, KeyCode.J, KeyCode.K },
			{ KeyCode.Alpha0, KeyCode.Equals, KeyCode.Semicolon, KeyCode.Quote, KeyCode.RightBracket, KeyCode.Minus, KeyCode.P, KeyCode.LeftBracket },
		};
		// For each player, one frame holds its four actions plus right and up. That player must
		// read every action and 1 + 1 on the stick, while the others read nothing.
		for (int p = 0; p < 4; p++)
		{
			Host.Frame(keys[p, 0], keys[p, 1], keys[p, 2], keys[p, 3], keys[p, 4], keys[p, 5]);
			for (int q = 0; q < 4; q++)
			{
				PlayerControls player = manager.players[q];
				Assert.Equal(p == q, player.GetA() && player.GetB() && player.GetX() && player.GetY() && player.GetB_Select());
				Assert.Equal(p == q ? 2 : 0, player.LS_X() + player.LS_Y());
			}
			// The next frame holds left and down, giving -1 + -1.
			Host.Frame(keys[p, 6], keys[p, 7]);
			Assert.Equal(-2, manager.players[p].LS_X() + manager.players[p].LS_Y());
		}

		// The arrows drive only player 1's right stick: left gives -1 on X and up gives 1 on Y.
		Host.Frame(KeyCode.LeftArrow, KeyCode.UpArrow);
		Assert.Equal(-1, manager.player1.RS_X());
		Assert.Equal(1, manager.player1.RS_Y());
		Assert.Equal(0, manager.player2.RS_X());
	}
}
