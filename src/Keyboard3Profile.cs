/*
 * Defines a third InControl keyboard profile for desktop platforms, with O, U, period and M as the
 * actions and I, J, K, L as the left stick, plus the Return and Escape buttons all four keyboard
 * profiles share.
 */
using UnityEngine;
using InControl;

// @cond nodoc
public class Keyboard3Profile : UnityInputDeviceProfile
{
	public Keyboard3Profile()
	{
		Name = "Keyboard3";
		Meta = "A simple keyboard profile appropriate for platformers and such.";
		
		SupportedPlatforms = new[]
		{
			"Windows",
			"Mac",
			"Linux"
		};
		
		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;
		
		// Enter and Escape are mapped identically in every keyboard profile; only the action and
		// stick keys differ.
		ButtonMappings = new[]
		{
			new InputControlMapping
			{
				Handle = "Enter",
				Target = InputControlType.Button0,
				Source = KeyCodeButton( KeyCode.Return )
			},
			new InputControlMapping
			{
				Handle = "Escape",
				Target = InputControlType.Button1,
				Source = KeyCodeButton( KeyCode.Escape )
			},
			new InputControlMapping
			{
				Handle = "O Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.O )
			},
			new InputControlMapping
			{
				Handle = "U Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.U )
			},
			new InputControlMapping
			{
				Handle = ". Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.Period )
			},
			new InputControlMapping
			{
				Handle = "M Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.M )
			}
		};
		
		AnalogMappings = new[]
		{
			new InputControlMapping
			{
				Handle = "Arrow Keys X",
				Target = InputControlType.LeftStickX,
				Source = KeyCodeAxis( KeyCode.J, KeyCode.L )
			},
			new InputControlMapping
			{
				Handle = "Arrow Keys Y",
				Target = InputControlType.LeftStickY,
				Source = KeyCodeAxis( KeyCode.K, KeyCode.I )
			}
		};
	}
}
// @endcond
