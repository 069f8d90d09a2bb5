using System;
using System.IO;
using InControl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty engine and keeps what the game logs.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly TextWriter mConsole = Console.Out;
	readonly StringWriter mLog = new StringWriter();

	protected GameTest()
	{
		ResetEngine();
		Console.SetOut(mLog);
	}

	/// <summary>
	/// An empty engine with no devices, as at the start of a test.
	/// </summary>
	protected static void ResetEngine()
	{
		Host.Reset();
		InputManager.Devices.Clear();
		// Marks frame 0 as updated, so that frame 1 updates the devices.
		InputManager.Update();
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
	}

	protected string Log
	{
		get { return mLog.ToString(); }
	}

	/// <summary>
	/// Boots as the example does, with the intro skipped, and runs until the title is up.
	/// </summary>
	protected static void BootToTitle()
	{
		Scenes.Register();
		Scenes.BuildBoot();
		GameManager.Instance.skipMenuIntro = true;
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// The keys down for one frame, then up for one.
	/// </summary>
	protected static void Press(params KeyCode[] keys)
	{
		Host.Frame(keys);
		Host.Frame();
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}
}

/// <summary>
/// A gamepad: its name lacks "Keyboard", and keys stand in for its buttons, sticks and triggers.
/// </summary>
public class TestPadProfile : UnityInputDeviceProfile
{
	public TestPadProfile()
	{
		Name = "TestPad";
		LowerDeadZone = 0.0f;
		ButtonMappings = new[]
		{
			Map(InputControlType.Action1, KeyCode.Q), Map(InputControlType.Action2, KeyCode.E),
			Map(InputControlType.Action3, KeyCode.Z), Map(InputControlType.Action4, KeyCode.C),
			Map(InputControlType.Start, KeyCode.R), Map(InputControlType.Select, KeyCode.Y),
			Map(InputControlType.LeftBumper, KeyCode.V), Map(InputControlType.RightBumper, KeyCode.N),
			Map(InputControlType.LeftStickButton, KeyCode.F), Map(InputControlType.RightStickButton, KeyCode.H),
			Map(InputControlType.DPadUp, KeyCode.T), Map(InputControlType.DPadDown, KeyCode.G),
			Map(InputControlType.DPadLeft, KeyCode.J), Map(InputControlType.DPadRight, KeyCode.L),
			Map(InputControlType.LeftTrigger, KeyCode.U), Map(InputControlType.RightTrigger, KeyCode.O),
		};
		AnalogMappings = new[]
		{
			new InputControlMapping { Target = InputControlType.LeftStickX, Source = KeyCodeAxis(KeyCode.A, KeyCode.D) },
			new InputControlMapping { Target = InputControlType.LeftStickY, Source = KeyCodeAxis(KeyCode.S, KeyCode.W) },
			new InputControlMapping { Target = InputControlType.RightStickX, Source = KeyCodeAxis(KeyCode.Minus, KeyCode.Equals) },
			new InputControlMapping { Target = InputControlType.RightStickY, Source = KeyCodeAxis(KeyCode.LeftBracket, KeyCode.RightBracket) },
		};
	}

	static InputControlMapping Map(InputControlType target, KeyCode key)
	{
		return new InputControlMapping { Target = target, Source = KeyCodeButton(key) };
	}

	public static void Attach()
	{
		InputManager.AttachDevice(new UnityInputDevice(new TestPadProfile()));
	}
}
