/*
 * Defines an InControl keyboard profile for desktop platforms: Return and Escape feed Button0 and
 * Button1, Q, E, Z and C feed the four action buttons, WASD drives the left stick and the arrow
 * keys drive the right stick.
 */
using UnityEngine;
using InControl;

// @cond nodoc
public class Keyboard1Profile : UnityInputDeviceProfile
{
	public Keyboard1Profile()
	{
		Name = "Keyboard1";
		Meta = "A simple keyboard profile appropriate for platformers and such.";

		SupportedPlatforms = new[]
		{
			"Windows",
			"Mac",
			"Linux"
		};
		
		// Unit sensitivity and a zero lower dead zone leave the digital key values undamped.
		Sensitivity = 1.0f;
		LowerDeadZone = 0.0f;

		// Enter and Escape match the other keyboard profiles; Action1 to Action4 use keys unique
		// to this profile.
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
				Handle = "Q Key",
				Target = InputControlType.Action1,
				Source = KeyCodeButton( KeyCode.Q )
			},
			new InputControlMapping
			{
				Handle = "E Key",
				Target = InputControlType.Action2,
				Source = KeyCodeButton( KeyCode.E )
			},
			new InputControlMapping
			{
				Handle = "Z Key",
				Target = InputControlType.Action3,
				Source = KeyCodeButton( KeyCode.Z )
			},
			new InputControlMapping
			{
				Handle = "C Key",
				Target = InputControlType.Action4,
				Source = KeyCodeButton( KeyCode.C )
			}
		};

		AnalogMappings = new[]
		{
			new InputControlMapping
			{
				// KeyCodeAxis takes the negative key first, so A gives -1 and D gives +1; the Y
				// axis lists S before W, so W is up.
				Handle = "Arrow Keys X",
				Target = InputControlType.LeftStickX,
				Source = KeyCodeAxis( KeyCode.A, KeyCode.D )
			},
			new InputControlMapping
			{
				Handle = "Arrow Keys Y",
				Target = InputControlType.LeftStickY,
				Source = KeyCodeAxis( KeyCode.S, KeyCode.W )
			},
			new InputControlMapping
			{
				Handle = "Arrow Right Stick X",
				Target = InputControlType.RightStickX,
				Source = KeyCodeAxis( KeyCode.LeftArrow, KeyCode.RightArrow )
			},
			new InputControlMapping
			{
				Handle = "Arrow Right Stick Y",
				Target = InputControlType.RightStickY,
				Source = KeyCodeAxis( KeyCode.DownArrow, KeyCode.UpArrow )
			}
		};
	}
}
// @endcond
