// Stand-in for InControl's keyboard profiles and UnityInputDevice: own code written from this game's calls; keys are read through UnityEngine.Input.
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// Keyboard profiles pair a key source with a target control. UnityInputDevice builds one
	/// control per mapped target, and its Update pushes the current key states from
	/// UnityEngine.Input into those controls.
	/// </summary>
	public class InputControlMapping
	{
		public string Handle;
		public InputControlType Target;
		public InputControlSource Source;
	}

	public class UnityInputDeviceProfile
	{
		public string Name;
		public string Meta;
		public string[] SupportedPlatforms;
		public float Sensitivity = 1.0f;
		public float LowerDeadZone = 0.2f;
		public InputControlMapping[] ButtonMappings = new InputControlMapping[0];
		public InputControlMapping[] AnalogMappings = new InputControlMapping[0];

		class KeyCodeButtonSource : InputControlSource
		{
			public KeyCode key;

			public float GetValue(InputDevice inputDevice)
			{
				return GetState(inputDevice) ? 1.0f : 0.0f;
			}

			public bool GetState(InputDevice inputDevice)
			{
				return Input.GetKey(key);
			}
		}

		class KeyCodeAxisSource : InputControlSource
		{
			public KeyCode negative, positive;

			public float GetValue(InputDevice inputDevice)
			{
				return (Input.GetKey(positive) ? 1.0f : 0.0f) - (Input.GetKey(negative) ? 1.0f : 0.0f);
			}

			public bool GetState(InputDevice inputDevice)
			{
				return GetValue(inputDevice) != 0.0f;
			}
		}

		protected static InputControlSource KeyCodeButton(KeyCode key)
		{
			return new KeyCodeButtonSource { key = key };
		}

		protected static InputControlSource KeyCodeAxis(KeyCode negative, KeyCode positive)
		{
			return new KeyCodeAxisSource { negative = negative, positive = positive };
		}
	}

	public class UnityInputDevice : InputDevice
	{
		UnityInputDeviceProfile mProfile;

		public UnityInputDevice(UnityInputDeviceProfile profile)
		{
			mProfile = profile;
			Name = profile.Name;
			foreach (InputControlMapping mapping in profile.ButtonMappings)
				AddControl(mapping.Target);
			foreach (InputControlMapping mapping in profile.AnalogMappings)
				AddControl(mapping.Target);
		}

		/// <summary>
		/// Reads every mapping's source into its target control; an analog value under the lower
		/// dead zone reads 0, others are scaled by the sensitivity.
		/// </summary>
		public override void Update()
		{
			foreach (InputControlMapping mapping in mProfile.ButtonMappings)
				GetControl(mapping.Target).UpdateWithValue(mapping.Source.GetState(this) ? 1.0f : 0.0f);
			foreach (InputControlMapping mapping in mProfile.AnalogMappings)
			{
				float value = mapping.Source.GetValue(this);
				GetControl(mapping.Target).UpdateWithValue(System.Math.Abs(value) < mProfile.LowerDeadZone ? 0.0f : value * mProfile.Sensitivity);
			}
		}
	}
}
