// Stand-in for InControl's device layer (InputManager, InputDevice, InputControl, InputControlType): own code written from this game's calls.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// Models a device as a map from control type to InputControl. A device adds controls for the
	/// types it maps, and a subclass's Update feeds each control a value. InputManager.Update runs
	/// every attached device's Update at most once per Time.frameCount, so WasPressed compares one
	/// frame with the frame before.
	/// </summary>
	public enum InputControlType
	{
		LeftStickX, LeftStickY, RightStickX, RightStickY,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		LeftBumper, RightBumper, LeftStickButton, RightStickButton, LeftTrigger, RightTrigger,
		Action1, Action2, Action3, Action4,
		Start, Select, Back, Menu, Pause, System,
		Button0, Button1,
	}

	public class InputControl
	{
		bool mLastState;

		public float Value { get; private set; }
		public bool IsPressed { get; private set; }

		/// <summary>
		/// Pressed at this update and not at the one before.
		/// </summary>
		public bool WasPressed
		{
			get { return IsPressed && !mLastState; }
		}

		internal void UpdateWithValue(float value)
		{
			mLastState = IsPressed;
			Value = value;
			IsPressed = value != 0;
		}
	}

	public class InputDevice
	{
		Dictionary<InputControlType, InputControl> mControls = new Dictionary<InputControlType, InputControl>();

		public string Name { get; protected set; }

		/// <summary>
		/// A type the device doesn't map gives a control that is never pressed and reads 0.
		/// </summary>
		public InputControl GetControl(InputControlType type)
		{
			InputControl control;
			return mControls.TryGetValue(type, out control) ? control : new InputControl();
		}

		protected InputControl AddControl(InputControlType type)
		{
			if (!mControls.ContainsKey(type))
				mControls[type] = new InputControl();
			return mControls[type];
		}

		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
		public InputControl LeftBumper { get { return GetControl(InputControlType.LeftBumper); } }
		public InputControl RightBumper { get { return GetControl(InputControlType.RightBumper); } }
		public InputControl LeftStickButton { get { return GetControl(InputControlType.LeftStickButton); } }
		public InputControl RightStickButton { get { return GetControl(InputControlType.RightStickButton); } }
		public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
		public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
		public InputControl RightStickX { get { return GetControl(InputControlType.RightStickX); } }
		public InputControl RightStickY { get { return GetControl(InputControlType.RightStickY); } }
		public InputControl LeftTrigger { get { return GetControl(InputControlType.LeftTrigger); } }
		public InputControl RightTrigger { get { return GetControl(InputControlType.RightTrigger); } }

		public float DPadX
		{
			get { return GetControl(InputControlType.DPadRight).Value - GetControl(InputControlType.DPadLeft).Value; }
		}

		public float DPadY
		{
			get { return GetControl(InputControlType.DPadUp).Value - GetControl(InputControlType.DPadDown).Value; }
		}

		/// <summary>
		/// No motor is here: the last two intensities are kept.
		/// </summary>
		public void Vibrate(float leftMotor, float rightMotor)
		{
			LeftVibration = leftMotor;
			RightVibration = rightMotor;
		}

		public float LeftVibration { get; private set; }
		public float RightVibration { get; private set; }

		public virtual void Update()
		{
		}
	}

	public static class InputManager
	{
		static int sLastFrame = -1;

		public static List<InputDevice> Devices = new List<InputDevice>();

		public static void AttachDevice(InputDevice device)
		{
			Devices.Add(device);
		}

		/// <summary>
		/// Updates each device once a frame, however many managers call it.
		/// </summary>
		public static void Update()
		{
			if (sLastFrame == Time.frameCount)
				return;
			sLastFrame = Time.frameCount;
			foreach (InputDevice device in Devices)
				device.Update();
		}
	}
}
