/*
 * Serves as the central game manager: a lazily found or created instance that tracks the root
 * GameObjects of additively loaded scenes and removes them by GameObject name. On Escape or a
 * controller quit it returns to the menu. Scene roots join the list through AddScene, for example
 * from AddSceneOnLoad. It also wires BetterButton targets and shows the icon and alpha for the
 * current input device. Its static helpers unpack parameter components from the object arrays that
 * buttons send.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("Ixrebex/Utils/Management/GMBase")]
public class GMBase : MonoBehaviour
{
	#region Static Properties
	#region Instance
	/* Current Instance for this GameManager */

	static GMBase mInstanceBase = null;

	/// <summary>
	/// Looks first for an object named _GameManager. Failing that, it asks ObjectManager for a
	/// GameManager prefab under Prefabs/, and as a last resort builds an empty _GameManager with a
	/// GameManager component. The result is cached until it becomes null.
	/// </summary>
	public static GMBase InstanceBase
	{
		get
		{
			if (mInstanceBase == null)
			{
				GameObject go = GameObject.Find("_GameManager");

				if (go == null)
				{
					Object prefab = ObjectManager.LoadResource("Prefabs/", "GameManager");
					if (prefab != null)
					{
						GameObject clone = Instantiate(prefab) as GameObject;
						clone.name = "_GameManager";
						mInstanceBase = clone.GetComponent<GMBase>();
					}
					else
					{
						GameObject manager = new GameObject("_GameManager");
						manager.transform.position = Vector3.zero;
						manager.AddComponent<GameManager>();

						mInstanceBase = manager.GetComponent<GMBase>();
					}
				}
				else
				{
					mInstanceBase = go.GetComponent<GMBase>();
				}
			}
			return mInstanceBase;
		}
	}
	#endregion

	#region Scenes Manager
	/* Manages Active Scenes */

	private List<GameObject> mScenes = new List<GameObject>();

	public List<GameObject> scenes
	{
		get { return mScenes; }
	}

	/* Current Scene Handler */

	public string CurrentScene
	{
		// Uses the first registered root, so this throws while no scene has registered.
		get { return mScenes[0].name; }
	}
	#endregion

	#region Default Scene Names
	/* Default scenes that are included with all projects */
	public static string MENU = "Menu";
	public static string END = "End";
	#endregion

	#region Version Number
	private string mVersion = "0.0.0";
	public string Version
	{
		get { return mVersion; }
		set { mVersion = value;}
	}
	#endregion
	#endregion

	#region Variables
	public AudioListener listener = null;
	public Camera bgCamera = null;
	public bool canQuit = true;
	public bool skipMenuIntro = false;
	#endregion

	#region MonoBehaviour Methods
	public void Awake ()
	{
		// A manager placed in a scene claims the static instance on Awake, replacing whatever the
		// getter had cached.
		mInstanceBase = this;
	}
	#endregion

	#region Update
	protected virtual void Update()
	{
		if (canQuit)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				QuitToMainMenu();
			}

			else if (ControlsManager.Instance.ControllerQuit())
			{
				QuitToMainMenu();
			}
		}
	}

	protected virtual void QuitToMainMenu()
	{
		// Roots are deleted before the menu load is requested, so the menu root that registers
		// later is not among those removed. skipMenuIntro is left set for the menu to read.
		SoundManager.Instance.ClearAllSources();
		skipMenuIntro = true;
		DeleteAll();
		LoadScene(MENU);
	}
	#endregion

	#region Scene Handling
	/* Load additive scene */

	public void LoadScene(string name)
	{
		// The load is additive, so existing objects stay; the new root joins mScenes only when it
		// calls AddScene itself.
		Application.LoadLevelAdditive(name);
	}

	/* Load & delete additive scene */

	public void LoadAndDelete(string name, string toDelete)
	{
		DeleteScene(toDelete);
		LoadScene(name);
	}

	/* Add scene to manager, doesn't load scene */

	public void AddScene(GameObject scene)
	{
		mScenes.Add(scene);
	}

	/* Delete the matching scene */

	public void DeleteScene(string name)
	{
		for (int i = 0; i < mScenes.Count; i++)
		{
			// Every root with this name is removed. Stepping i back after RemoveAt re-checks the
			// element that shifted into slot i. For [A,B,A] with "A", slot 0 is removed, B is
			// checked next, then the final A is removed, leaving [B].
			if (mScenes[i] != null && name == mScenes[i].name)
			{
				Destroy(mScenes[i]);
				mScenes.RemoveAt(i);
				i--;
			}
		}
	}

	/* Delete all additive scenes */

	public void DeleteAll()
	{
		for (int i = 0; i < mScenes.Count; i++)
		{
			// Null entries, such as roots already destroyed elsewhere, are skipped and stay in the
			// list. Destroy itself takes effect at the end of the frame.
			if (mScenes[i] != null)
			{
				Destroy(mScenes[i]);
				mScenes.RemoveAt(i);
				i--;
			}
		}
	}

	/* Delete all additive scenes except this one */

	public void DeleteAllExcept(string scene)
	{
		for (int i = 0; i < mScenes.Count; i++)
		{
			// Every root whose name differs is removed, so several roots sharing the kept name all
			// survive.
			if (mScenes[i] != null && mScenes[i].name != scene)
			{
				Destroy(mScenes[i]);
				mScenes.RemoveAt(i);
				i--;
			}
		}
	}

	/* Delete and reload scene */

	public void ReloadScene(string name)
	{
		DeleteScene(name);
		LoadScene(name);
	}
	#endregion

	#region Helpers
	public void SetButtonMethod (BetterButton button, MonoBehaviour script, string method)
	{
		if (button != null)
		{
			// Only named targets are set here; UpdateInvoke then clears the runtime listeners and
			// adds a fresh one.
			button.scriptWithMethod = script;
			button.methodToInvoke = method;
			button.UpdateInvoke();
		}
	}

	public void SetMenuButtonState(BetterButton button, bool state)
	{
		if (button != null)
		{
			// The active alpha is fActiveAlpha only when overrideAlpha is set; otherwise it is 1,
			// while inactive text always uses 0.5.
			float activeAlpha = overrideAlpha ? fActiveAlpha : 1.0f;
			float inactiveAlpha = 0.5f;
			Image controllerImage = null;
			Image keyboardImage = null;

			Text text = button.GetComponentInChildren<Text>();
			Color col = text.color;

			// Inactive icons too, as the one hidden last time may be the one needed now.
			Image[] images = button.GetComponentsInChildren<Image>(true);
			for (int i = 0; i < images.Length; i++)
			{
				if (images[i] != null)
				{
					if (images[i].name == "Btn_Controller")
						controllerImage = images[i];

					if (images[i].name == "Btn_Keyboard")
						keyboardImage = images[i];
				}
			}

			// Only the icon for the current input device is shown and becomes the button image;
			// the other one is hidden.
			if (ControlsBase.InstanceBase.AnyControllerConnected)
			{
				if (keyboardImage != null)
					ObjectManager.Set_Active(keyboardImage.gameObject, false);
				if (controllerImage != null)
					ObjectManager.Set_Active(controllerImage.gameObject, true);

				button.UpdateButtonImage(controllerImage);
			}
			else
			{
				if (controllerImage != null)
					ObjectManager.Set_Active(controllerImage.gameObject, false);
				if (keyboardImage != null)
					ObjectManager.Set_Active(keyboardImage.gameObject, true);

				button.UpdateButtonImage(keyboardImage);
			}

			if (text != null)
				text.color = new Color(col.r, col.g, col.b, state ? activeAlpha : inactiveAlpha);

			button.IsInteractable = state;
		}
	}

	public static int GetInt(object[] parameters)
	{
		return GetInt(parameters, 0);
	}

	public static int GetInt(object[] parameters, int index)
	{
		// A null or empty array yields 0. Otherwise the entry at index must be an IntParameter, or
		// the cast throws.
		if (parameters == null || parameters.Length == 0)
			return 0;
		return ((IntParameter)parameters[index]).number;
	}

	public static float GetFloat(object[] parameters)
	{
		return GetFloat(parameters, 0);
	}

	public static float GetFloat(object[] parameters, int index)
	{
		// A null or empty array yields 0, and any other entry at index must be a FloatParameter.
		if (parameters == null || parameters.Length == 0)
			return 0f;
		return ((FloatParameter)parameters[index]).number;
	}

	public static string GetString(object[] parameters)
	{
		return GetString(parameters, 0);
	}

	public static string GetString(object[] parameters, int index)
	{
		// A null or empty array yields an empty string, and any other entry at index must be a
		// StringParameter.
		if (parameters == null || parameters.Length == 0)
			return string.Empty;
		return ((StringParameter)parameters[index]).text;
	}

	public static bool GetBool(object[] parameters)
	{
		return GetBool(parameters, 0);
	}

	public static bool GetBool(object[] parameters, int index)
	{
		// A null or empty array yields false, and any other entry at index must be a
		// BoolParameter.
		if (parameters == null || parameters.Length == 0)
			return false;
		return ((BoolParameter)parameters[index]).state;
	}


	#endregion

	#region Fields

	public bool overrideAlpha = false;
	public float fActiveAlpha = 1.0f;
	#endregion

	#region MonoBehaviour Functions

	void OnDestroy ()
	{
		// Clears ObjectManager's resources and destroys all registered scene roots along with the
		// manager.
		ObjectManager.ClearResources();
		DeleteAll();
	}
	#endregion
}
