/*
 * Defines a fourth InControl keyboard profile for desktop platforms, taking the action buttons
 * from 0, equals, semicolon and quote and the left stick from P, the brackets and minus, beside
 * the shared Return and Escape buttons.
 */
using UnityEngine;
using InControl;

// @cond nodoc
public class Keyboard4Profile : UnityInputDeviceProfile
{
	public Keyboard4Profile()
	{
		Name = "Keyboard4";
		Meta = "A simple keyboard profile appropriate for platformers and such.";
		
		SupportedPlatforms = new[]
		{
			"Windows",
			"Mac",
			"Linux"
		};
		
		// Same unscaled, dead-zone-free settings as the other keyboard profiles.
		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;
		
		// Alpha0 is the top-row zero key, not the keypad one.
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
				Handle = "0 Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.Alpha0 )
			},
			new InputControlMapping
			{
				Handle = "Equals Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.Equals )
			},
			new InputControlMapping
			{
				Handle = "Semicolon Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.Semicolon )
			},
			new InputControlMapping
			{
				Handle = "Quote Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.Quote )
			}
		};
		
		AnalogMappings = new[]
		{
			new InputControlMapping
			{
				// P gives -1 and the right bracket +1 on X; the left bracket gives -1 and minus +1
				// on Y, so minus acts as up.
				Handle = "Arrow Keys X",
				Target = InputControlType.LeftStickX,
				Source = KeyCodeAxis( KeyCode.P, KeyCode.RightBracket )
			},
			new InputControlMapping
			{
				Handle = "Arrow Keys Y",
				Target = InputControlType.LeftStickY,
				Source = KeyCodeAxis( KeyCode.LeftBracket, KeyCode.Minus )
			}
		};
	}
}
// @endcond
