/*
 * Supplies one scene-wide ControlsManager: Instance returns the cached one, else reuses an object
 * named _ControlsManager, else instantiates the prefab, else builds one with an InControlManager
 * attached. Awake overwrites the cache, so whichever instance wakes becomes the current one.
 */
using UnityEngine;
using InControl;

[AddComponentMenu("Ixrebex/Input/ControlsManager")]
public class ControlsManager : ControlsBase {
	private static ControlsManager mInstance;

	public ControlsManager() {

	}

	public static ControlsManager Instance {
		get {
			if (mInstance == null) {
				GameObject controlsMgr = GameObject.Find("_ControlsManager");
				if (controlsMgr == null) {
					Object prefab = ObjectManager.LoadResource("Prefabs/", "ControlsManager");
					if(prefab != null) {
						GameObject go = Object.Instantiate(prefab) as GameObject;
						go.name = "_ControlsManager";
						
						mInstance= go.GetComponent<ControlsManager>();
					} else {
						// Fallback when no prefab loads; the InControlManager reference is
						// assigned here by hand.
						GameObject go = new GameObject("_ControlsManager");
						go.transform.position = Vector3.zero;
						go.AddComponent<ControlsManager>();
						go.AddComponent<InControlManager>();

						mInstance = go.GetComponent<ControlsManager>();
						mInstance.inControlManager = go.GetComponent<InControlManager>();
					}
				} else {
					mInstance = controlsMgr.GetComponent<ControlsManager>();
				}
			}
			
			return mInstance;
		}
	}

	public override void Awake() {
		base.Awake ();

		mInstance = this;
	}
}
