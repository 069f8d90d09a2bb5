/*
 * Defines a second InControl keyboard profile for desktop platforms, sharing Return and Escape
 * with the others but using R, Y, V and N for the actions and T, F, G, H as the left stick; it has
 * no right-stick mapping.
 */
using UnityEngine;
using InControl;

// @cond nodoc
public class Keyboard2Profile : UnityInputDeviceProfile
{
	public Keyboard2Profile()
	{
		Name = "Keyboard2";
		Meta = "A simple keyboard profile appropriate for platformers and such.";
		
		SupportedPlatforms = new[]
		{
			"Windows",
			"Mac",
			"Linux"
		};
		
		// Same unit sensitivity and zero lower dead zone as the other keyboard profiles.
		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;
		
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
				Handle = "R Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.R )
			},
			new InputControlMapping
			{
				Handle = "Y Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.Y )
			},
			new InputControlMapping
			{
				Handle = "V Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.V )
			},
			new InputControlMapping
			{
				Handle = "N Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.N )
			}
		};
		
		AnalogMappings = new[]
		{
			new InputControlMapping
			{
				// Negative key first: F gives -1 and H gives +1 on X, while G gives -1 and T gives
				// +1 on Y.
				Handle = "Arrow Keys X",
				Target = InputControlType.LeftStickX,
				Source = KeyCodeAxis( KeyCode.F, KeyCode.H )
			},
			new InputControlMapping
			{
				Handle = "Arrow Keys Y",
				Target = InputControlType.LeftStickY,
				Source = KeyCodeAxis( KeyCode.G, KeyCode.T )
			}
		};
	}
}
// @endcond
