using UnityEngine;
using System;
using System.Collections.Generic;
using InControl;

/// <summary>
/// Input hub: builds one PlayerControls per player, gives gamepads out first and keyboard profiles
/// after, and merges every player's readings for code that does not care who pressed.
/// </summary>
[AddComponentMenu("Ixrebex/Utils/Input/ControlsBase")]
public class ControlsBase : MonoBehaviour
{
	private static ControlsBase mBaseInstance;

	public int iMaxPlayers = 4;

	// ===========
	// In Control
	// ===========

	public InControlManager inControlManager;

	[Serializable]
	private class DeviceData
	{
		public int deviceIndex;
		public bool isController;
		public string name = string.Empty;
		/// <summary>
		/// Position of this device's name in InControl's custom profile list, or -1 when it has
		/// none.
		/// </summary>
		public int customIndex = -1;
	}

	private bool bAnyControllerConnected;
	private int iControllers;
	private bool bUseXInput;

	public string customProfilePrefix = "Keyboard";
	public List<string> customProfiles = new List<string>();

	private List<PlayerControls> mPlayers = new List<PlayerControls>();

	//List stores device data structs (see above)
	private List<DeviceData> dData = new List<DeviceData>();

	/// <summary>
	/// Lazy singleton: reuses a scene object named "_ControlsManager", else spawns the prefab from
	/// Resources, else builds one with an InControlManager attached.
	/// </summary>
	public static ControlsBase InstanceBase
	{
		get
		{
			if (mBaseInstance == null)
			{
				GameObject go = GameObject.Find("_ControlsManager");

				if (go == null)
				{
					UnityEngine.Object prefab = ObjectManager.LoadResource("Prefabs/", "ControlsManager");
					if (prefab != null)
					{
						GameObject clone = Instantiate(prefab) as GameObject;
						clone.name = "_ControlsManager";
						mBaseInstance = clone.GetComponent<ControlsBase>();
					}
					//if it doesn't exist as a prefab in Resources, create it
					else
					{
						GameObject manager = new GameObject("_ControlsManager");
						manager.transform.position = Vector3.zero;
						manager.AddComponent<ControlsBase>();
						manager.AddComponent<InControlManager>();
						mBaseInstance = manager.GetComponent<ControlsBase>();
						mBaseInstance.inControlManager = manager.GetComponent<InControlManager>();
					}
				}
				else 
				{
					mBaseInstance = go.GetComponent<ControlsBase>();
				}
			}

			return mBaseInstance;
		}
	}

	#region Input Data

	public int MaxPlayers
	{
		get
		{
			return iMaxPlayers;
		}
		// Clamped to 1..10, so 0 becomes 1 and 12 becomes 10.
		set
		{
			//cant have less than 1
			if (value < 1)
			{
				iMaxPlayers = 1;
			}
			//no more than 10
			else if (value > 10)
			{
				iMaxPlayers = 10;
			}
			//we are clear to set
			else
			{
				iMaxPlayers = value;
			}
		}
	}

	public bool AnyControllerConnected
	{
		get
		{
			return bAnyControllerConnected;
		}
		set
		{
			bAnyControllerConnected = value;
		}
	}

	//Simple wrapper to grab InControlManager.
	public InControlManager InControl
	{
		get
		{
			if (inControlManager == null)
			{
				Debug.LogWarning("ControlsManager: Manually adding InControlManager component");
				gameObject.AddComponent<InControlManager>();
				inControlManager = gameObject.GetComponent<InControlManager>();
			}

			return inControlManager;
		}
	}

	public bool UseXInput
	{
		get
		{
			return bUseXInput;
		}
		set
		{
			bUseXInput = value;
		}
	}

	public List<PlayerControls> players
	{
		get
		{
			return mPlayers;
		}
	}

	public PlayerControls player1
	{
		get
		{
			if (players.Count > 0)
			{
				return players[0];
			}
			else
			{
				return null;
			}
		}
	}
	
	public PlayerControls player2
	{
		get
		{
			if (players.Count > 1)
			{
				return players[1];
			}
			else
			{
				return null;
			}
		}
	}
	
	public PlayerControls player3
	{
		get
		{
			if (players.Count > 2)
			{
				return players[2];
			}
			else
			{
				return null;
			}
		}
	}

	public PlayerControls player4
	{
		get
		{
			if (players.Count > 3)
			{
				return players[3];
			}
			else
			{
				return null;
			}
		}
	}

	#endregion

	#region Unity Events
	public virtual void Awake()
	{
		mBaseInstance = this;
		// Only fills InControl's profile list when it is empty, so reruns of Awake do not attach
		// the same profiles twice.
		if (InControl != null && InControl.customProfiles.Count == 0)
		{
			if (customProfiles.Count > 0)
			{
				Debug.LogWarning("ControlsManager: Manually attaching custom profiles to InputManager.");
			}

			for (int i = 0; i < customProfiles.Count; i++)
			{
				// Profile names must be full type names Type.GetType can resolve; an unresolved
				// name still goes on the list but no device is attached for it.
				Type profileType = Type.GetType(customProfiles[i]);
				if (profileType != null)
				{
					var profile = Activator.CreateInstance(profileType) as UnityInputDeviceProfile;
					InputManager.AttachDevice(new UnityInputDevice(profile));
				}
				InControl.customProfiles.Add(customProfiles[i]);
			}
		}
	}

	// Use this for initialization
	void Start()
	{
		//first, we should check to make sure things are going to go as smoothly as possible. Check max players is set correctly
		if (MaxPlayers <= 0)
		{
			Debug.LogError("ControlsManager: MaxPlayers is 0 or less than 0. You need at least 1 player!");
			return;
		}
		else if (MaxPlayers > 10)
		{
			Debug.LogError("ControlsManager: MaxPlayers is greater than 10. We only support a maximum of 10!");
			return;
		}

		if (InControl != null)
		{
			InControl.enableXInput = bUseXInput;
		}

		//fill the device data list with attached devices
		for (int i = 0; i < InputManager.Devices.Count; i++)
		{
			//anything in the InControl profiles is ours, set it to not be in use
			if (InputManager.Devices[i].Name.Contains(customProfilePrefix))
			{
				dData.Add(AddDeviceData(i, InputManager.Devices[i].Name, false));
			}
			//everything else is a controller
			else
			{
				iControllers++;
				dData.Add(AddDeviceData(i, InputManager.Devices[i].Name, true));

				if (!AnyControllerConnected)
				{
					AnyControllerConnected = true;
				}
			}
		}

		//if at this point there are no devices attached, then we need to log an error and return
		if (dData.Count == 0)
		{
			Debug.LogError("ControlsManager: There are no devices! Did you forget to add your custom profiles?");
			return;
		}

		//add input data to the player controls
		for (int i = 1; i <= MaxPlayers; i++)
		{
			// Player indices start at 1, so this list holds players 1..MaxPlayers at positions
			// 0..MaxPlayers-1.
			mPlayers.Add(AddInput(i));
		}

		//deal with controllers first: each gamepad, wherever it is listed, goes to the next player
		for (int i = 0, iPlayer = 0; i < dData.Count && iPlayer < mPlayers.Count; i++)
		{
			//null check
			if (dData[i].isController && mPlayers[iPlayer].iDevice == null)
			{
				mPlayers[iPlayer++].SetDevice(dData[i].deviceIndex, true);
			}
		}

		//debug
		if (InControl.customProfiles.Count == 0)
		{
			Debug.LogWarning("ControlsManager: InControlManager has no custom profiles.");
			return;
		}

		//double-check we have our custom profiles (should be done in inspector, but just in case)
		//work out what my index is
		for (int i = 0; i < dData.Count; i++)
		{
			for (int j = 0; j < InControl.customProfiles.Count; j++)
			{
				// A device matches a profile when the profile string contains the device name.
				if (InControl.customProfiles[j].Contains(dData[i].name))
				{
					dData[i].customIndex = j;
				}
			}
		}

		List<int> tmpList = new List<int>();

		//loop through by player index
		for (int i = 0; i < MaxPlayers; i++)
		{
			//check through all the devices but only if mydata is found and the custom profile index is i (player index)
			for (int j = 0; j < dData.Count; j++)
			{
				if (dData[j] != null)
				{
					//check if we have our custom profile and that this will be the right one for this player index
					if (dData[j].customIndex == i)
					{
						//the simulated list is placed in order by indices (controllers first)
						tmpList.Add(j);
					}
				}
			}
		}

		//simulated list look something like:
		//0 = profile (keyboard1 and wasd)
		//1 = profile (keyboard2 and arrows)
		//2 = controller 1
		//3 = controller 2
		//4 = controller 3

		//assign profiles
		for (int i = 0; i < MaxPlayers; i++)
		{
			//null check
			if (mPlayers[i].iDevice == null && tmpList.Count > 0)
			{
				if (i - iControllers < tmpList.Count)
				{
					// Players left without a gamepad get profiles in order: with 2 gamepads,
					// player at position 2 takes the first collected entry (2 - 2 = 0).
					mPlayers[i].SetDevice(tmpList[i - iControllers], false);
				}
				else
				{
					Debug.LogWarning("ControlsManager: There are not enough devices so Player " + mPlayers[i].index + " does not have one.");
				}
			}
		}

		//clear the list as we shouldn't need it anymore
		tmpList.Clear();
	}

	private PlayerControls AddInput(int index)
	{
		GameObject player = null;
		UnityEngine.Object prefab = ObjectManager.LoadResource("Prefabs/", "PlayerControls");

		if (prefab != null)
		{
			player = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			player.name = "_Player" + index;
			player.transform.parent = transform;
		}
		else
		{
			player = new GameObject("_Player" + index);
			player.transform.parent = transform;
			player.transform.localPosition = Vector3.zero;
			player.AddComponent<PlayerControls>();
		}

		PlayerControls playerComp = player.GetComponent<PlayerControls>();
		playerComp.index = index;

		return playerComp;
	}
	#endregion

	#region XInput

	private DeviceData AddDeviceData(int index, string name, bool isController)
	{
		return new DeviceData { deviceIndex = index, name = name, isController = isController };
	}

	public string DeviceList()
	{
		string dataString = string.Empty;
		
		for (int i = 0; i < dData.Count; i++)
		{
			dataString += "Input Device " + dData[i].deviceIndex + ":\n";
			dataString += dData[i].name + "\n\n";
		}

		return dataString;
	}

	#endregion

	#region Control Checks

	public bool ControllerQuit()
	{
		if (QuitSequence())
		{
			return true;
		}

		return false;
	}

	private bool QuitSequence()
	{
		//triggers and A
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				// Only the first non-null player is checked, as it returns on the first one; a
				// full pull on either trigger plus Select triggers the quit.
				return ((mPlayers[i].LT() >= 1.0f || mPlayers[i].RT() >= 1.0f) && mPlayers[i].GetSelect());
			}
		}

		return false;
	}

	/// <summary>
	/// Each merged button check is true if any player pressed it.
	/// </summary>
	public bool GetA_Select()
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetA_Select())
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetB_Select()
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetB_Select())
				{
					return true;
				}
			}
		}
		
		return false;
	}

	public bool GetA()
	{
		return GetA(false);
	}

	public bool GetA(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetA(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetB()
	{
		return GetB(false);
	}

	public bool GetB(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetB(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetX()
	{
		return GetX(false);
	}

	public bool GetX(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetX(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetY()
	{
		return GetY(false);
	}

	public bool GetY(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetY(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetStart()
	{
		return GetStart(false);
	}

	public bool GetStart(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetStart(isHeld))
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

	public bool GetSelect(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetSelect(isHeld))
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
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetLB(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetRB()
	{
		return GetRB(false);
	}

	public bool GetRB(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetRB(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetLS()
	{
		return GetLS(false);
	}

	public bool GetLS(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetLS(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool GetRS()
	{
		return GetRS(false);
	}

	public bool GetRS(bool isHeld)
	{
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].GetRS(isHeld))
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Merged axes keep the last non-zero reading in player order, so with players 1 and 3 both
	/// pushing, player 3 wins.
	/// </summary>
	public float LS_X()
	{
		float value = 0.0f;

		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].LS_X() != 0.0f)
				{
					value = mPlayers[i].LS_X();
				}
			}
		}

		return value;
	}

	public float LS_Y()
	{
		float value = 0.0f;
		
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].LS_Y() != 0.0f)
				{
					value = mPlayers[i].LS_Y();
				}
			}
		}
		
		return value;
	}

	public float RS_X()
	{
		float value = 0.0f;
		
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].RS_X() != 0.0f)
				{
					value = mPlayers[i].RS_X();
				}
			}
		}
		
		return value;
	}

	public float RS_Y()
	{
		float value = 0.0f;
		
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].RS_Y() != 0.0f)
				{
					value = mPlayers[i].RS_Y();
				}
			}
		}
		
		return value;
	}

	public float DP_X()
	{
		float value = 0.0f;
		
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].DP_X() != 0.0f)
				{
					value = mPlayers[i].DP_X();
				}
			}
		}
		
		return value;
	}

	public float DP_Y()
	{
		float value = 0.0f;
		
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i] != null)
			{
				if (mPlayers[i].DP_Y() != 0.0f)
				{
					value = mPlayers[i].DP_Y();
				}
			}
		}
		
		return value;
	}

	/// <summary>
	/// Passing -1 detaches the player's device; the count below refuses to detach the last
	/// device left.
	/// </summary>
	public void SetPlayerDevice(PlayerControls player, int deviceIndex)
	{
		int detachedPlayers = 0;

		//we always need at least one device!
		for (int i = 0; i < mPlayers.Count; i++)
		{
			if (mPlayers[i].DeviceIndex == -1)
			{
				detachedPlayers++;
			}
		}

		// With 4 players, 3 detached ones (more than 4 - 2) blocks a detach; an attach goes through.
		if (deviceIndex == -1 && detachedPlayers > mPlayers.Count - 2)
		{
			Debug.LogError("ControlsManager: the last device was about to be detached. You need at least one active device!");
			return;
		}

		// The gamepad flag comes from the device entry at this index, so deviceIndex must be
		// within the device list unless it is -1.
		player.SetDevice(deviceIndex, deviceIndex == -1 ? false : dData[deviceIndex].isController);
	}

	#endregion

	#region On Destroy
	void OnDestroy()
	{
		dData.Clear();

		for (int i = 0; i < mPlayers.Count; i++)
		{
			// Players are children of this object; they are destroyed here along with the list.
			Destroy(mPlayers[i].gameObject);
		}

		mPlayers.Clear();
	}
	#endregion

}
