/*
 * Wraps one InControl InputDevice for a single player and turns its buttons, sticks and triggers
 * into simple bool or float queries. ControlsBase creates one of these per player, assigns a
 * device through SetDevice, and reads iDevice and DeviceIndex to decide who still needs a device
 * or may be detached. Every query checks iDevice first, so a player with no device reads as all
 * buttons up and all axes at 0.
 */
using UnityEngine;
using InControl;

[AddComponentMenu("Ixrebex/Utils/Input/PlayerControlsBase")]
public class PlayerControlsBase : MonoBehaviour
{

	/// <summary>
	/// Null means no device is assigned; ControlsBase.Start only hands a gamepad or profile to
	/// players whose iDevice is still null.
	/// </summary>
	public InputDevice iDevice;
	
	//int for which number player this is.
	int mIndex;
	public int index
	{
		get
		{
			return mIndex;
		}
		set
		{
			mIndex = value;
		}
	}

	/// <summary>
	/// -1 means detached. ControlsBase.SetPlayerDevice counts players at -1 to refuse detaching the
	/// last active device.
	/// </summary>
	int mDeviceIndex = -1;
	public int DeviceIndex
	{
		get
		{
			return mDeviceIndex;
		}
	}
	
	public string DeviceName
	{
		get
		{
			if (iDevice != null)
			{
				return iDevice.Name;
			}
			else
			{
				// This literal also appears in SetDevice's warning when no device is attached.
				return "NULL";
			}
		}
	}

	bool mIsController;
	public bool DeviceIsController
	{
		get
		{
			return mIsController;
		}
		set
		{
			mIsController = value;
		}
	}
	
	/// <summary>
	/// deviceIndex is a position in InputManager.Devices and must be -1 or within its range; -1
	/// detaches and forces isController to false. Passing the current index only logs a warning:
	/// calling SetDevice(2, true) twice leaves the second call a no-op, and SetDevice(-1, ...) on a
	/// fresh player does the same because mDeviceIndex starts at -1.
	/// </summary>
	public void SetDevice(int deviceIndex, bool isController)
	{
		if (deviceIndex == mDeviceIndex)
		{
			Debug.LogWarning("PlayerControls: Player " + index + " is already set to device '" + DeviceName + "', index: " + mDeviceIndex);
			//exit since we are already assigned to this device
			return;
		}
		
		//assign device
		iDevice = deviceIndex == -1 ? null : InputManager.Devices[deviceIndex];
		
		//store index
		mDeviceIndex = deviceIndex;
		
		//is this player using a controller?
		mIsController = deviceIndex == -1 ? false : isController;
	}

	/// <summary>
	/// left and right go straight to the device's two motors; without a device the call does
	/// nothing.
	/// </summary>
	public void SetRumble(float left, float right)
	{
		if (iDevice != null) 
		{
			iDevice.Vibrate(left, right);
		}
	}

	/// <summary>
	/// A Button: menu
	/// </summary>
	public bool GetA_Select()
	{
		// Either the Action1 mapping or the raw Button0 control counts, and only on the frame the
		// press began.
		if (iDevice != null)
		{
			//menu
			if (iDevice.Action1.WasPressed || iDevice.GetControl(InputControlType.Button0).WasPressed)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// B Button: menu
	/// </summary>
	public bool GetB_Select()
	{
		if (iDevice != null)
		{
			//menu
			if (iDevice.Action2.WasPressed || iDevice.GetControl(InputControlType.Button1).WasPressed)
			{
				return true;
			}
		}

		return false;
	}

	public bool GetA()
	{
		return GetA(false);
	}

	/// <summary>
	/// With isHeld true this reports IsPressed on every frame the button is down; with false it
	/// reports WasPressed only on the first frame. The other button overloads below follow the same
	/// rule.
	/// </summary>
	public bool GetA(bool isHeld)
	{
		if (iDevice != null)
		{
			//gameplay
			return (isHeld ? iDevice.Action1.IsPressed : iDevice.Action1.WasPressed);
		}

		return false;
	}

	public bool GetB()
	{
		return GetB(false);
	}

	public bool GetB(bool isHeld)
	{
		if (iDevice != null)
		{
			//gameplay
			return (isHeld ? iDevice.Action2.IsPressed : iDevice.Action2.WasPressed);
		}

		return false;
	}
	
	public bool GetX()
	{
		return GetX(false);
	}

	public bool GetX(bool isHeld)
	{
		if (iDevice != null)
		{
			//gameplay
			return (isHeld ? iDevice.Action3.IsPressed : iDevice.Action3.WasPressed);
		}

		return false;
	}
	
	public bool GetY()
	{
		return GetY(false);
	}

	public bool GetY(bool isHeld)
	{
		if (iDevice != null)
		{
			//gameplay
			return (isHeld ? iDevice.Action4.IsPressed : iDevice.Action4.WasPressed);
		}

		return false;
	}

	public bool GetStart()
	{
		return GetStart(false);
	}

	/// <summary>
	/// Any one of Start, Menu, Pause or System is enough, so devices that expose only one of these
	/// still register.
	/// </summary>
	public bool GetStart(bool isHeld)
	{
		if (iDevice != null)
		{
			//pause
			if (isHeld)
			{
				if (iDevice.GetControl(InputControlType.Start).IsPressed || iDevice.GetControl(InputControlType.Menu).IsPressed || iDevice.GetControl(InputControlType.Pause).IsPressed || iDevice.GetControl(InputControlType.System).IsPressed)
				{
					return true;
				}
			}
			else
			{
				if (iDevice.GetControl(InputControlType.Start).WasPressed || iDevice.GetControl(InputControlType.Menu).WasPressed || iDevice.GetControl(InputControlType.Pause).WasPressed || iDevice.GetControl(InputControlType.System).WasPressed)
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetSelect()
	{
		return GetSelect(false);
	}

	/// <summary>
	/// Select or Back counts; ControlsBase.QuitSequence pairs this with a trigger.
	/// </summary>
	public bool GetSelect(bool isHeld)
	{
		if (iDevice != null)
		{
			//back
			if (isHeld)
			{
				if (iDevice.GetControl(InputControlType.Select).IsPressed || iDevice.GetControl(InputControlType.Back).IsPressed)
				{
					return true;
				}
			}
			else
			{
				if (iDevice.GetControl(InputControlType.Select).WasPressed || iDevice.GetControl(InputControlType.Back).WasPressed)
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetLB()
	{
		return GetLB(false);
	}

	public bool GetLB(bool isHeld)
	{
		if (iDevice != null)
		{
			return (isHeld ? iDevice.LeftBumper.IsPressed : iDevice.LeftBumper.WasPressed);
		}

		return false;
	}

	public bool GetRB()
	{
		return GetRB(false);
	}

	public bool GetRB(bool isHeld)
	{
		if (iDevice != null)
		{
			return (isHeld ? iDevice.RightBumper.IsPressed : iDevice.RightBumper.WasPressed);
		}

		return false;
	}

	public bool GetLS()
	{
		return GetLS(false);
	}

	public bool GetLS(bool isHeld)
	{
		if (iDevice != null)
		{
			return (isHeld ? iDevice.LeftStickButton.IsPressed : iDevice.LeftStickButton.WasPressed);
		}

		return false;
	}

	public bool GetRS()
	{
		return GetRS(false);
	}

	public bool GetRS(bool isHeld)
	{
		if (iDevice != null)
		{
			return (isHeld ? iDevice.RightStickButton.IsPressed : iDevice.RightStickButton.WasPressed);
		}

		return false;
	}
	
	/// <summary>
	/// The axis value is returned unchanged; ControlsBase.LS_X treats exactly 0 as no input when
	/// choosing which player's value to report.
	/// </summary>
	public float LS_X()
	{
		if (iDevice != null)
		{
			return iDevice.LeftStickX.Value;
		}
		else
		{
			return 0.0f;
		}
	}
	
	public float LS_Y()
	{
		if (iDevice != null)
		{
			return iDevice.LeftStickY.Value;
		}
		else
		{
			return 0.0f;
		}
	}
	
	public float RS_X()
	{
		if (iDevice != null)
		{
			return iDevice.RightStickX.Value;
		}
		else
		{
			return 0.0f;
		}
	}
	
	public float RS_Y()
	{
		if (iDevice != null)
		{
			return iDevice.RightStickY.Value;
		}
		else
		{
			return 0.0f;
		}
	}
	
	public float DP_X()
	{
		if (iDevice != null)
		{
			return iDevice.DPadX;
		}
		else
		{
			return 0.0f;
		}
	}
	
	public float DP_Y()
	{
		if (iDevice != null)
		{
			return iDevice.DPadY;
		}
		else
		{
			return 0.0f;
		}
	}

	/// <summary>
	/// ControlsBase.QuitSequence needs this to reach 1.0, a full pull, before the quit combination
	/// counts.
	/// </summary>
	public float LT()
	{
		if (iDevice != null)
		{
			return iDevice.LeftTrigger.Value;
		}
		else
		{
			return 0.0f;
		}
	}

	public float RT()
	{
		if (iDevice != null)
		{
			return iDevice.RightTrigger.Value;
		}
		else
		{
			return 0.0f;
		}
	}

	/// <summary>
	/// Uses the trigger's own pressed state rather than comparing its value to a threshold here.
	/// </summary>
	public bool LT_b()
	{
		if (iDevice != null)
		{
			return iDevice.LeftTrigger.IsPressed;
		}
		else
		{
			return false;
		}
	}

	public bool RT_b()
	{
		if (iDevice != null)
		{
			return iDevice.RightTrigger.IsPressed;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Drops the device reference when ControlsBase.OnDestroy destroys this player's GameObject.
	/// </summary>
	void OnDestroy()
	{
		iDevice = null;
	}
}
