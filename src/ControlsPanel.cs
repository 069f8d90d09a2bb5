using UnityEngine;
using UnityEngine.UI;
using InControl;

[AddComponentMenu("Ixrebex/UI/ControlsPanel")]
public class ControlsPanel : MonoBehaviour {
	public GameObject backButton;
	
	public ControlsPanel() {
		
	}

	/// <summary>
	/// Each time the panel is brought in, hides the on-screen back button, clears any select
	/// handler and routes the back action here.
	/// </summary>
	void OnEnable() {
		ObjectManager.Set_Active(backButton, false);

		GameManager.Instance.controller.SetSelectButtonMethod (null, string.Empty);
		GameManager.Instance.controller.SetBackButtonMethod (this, "Back");
	}

	void Update() {
		// The B button also leaves this screen, the same as the back prompt.
		if(ControlsManager.Instance.GetB_Select()) {
			Back ();
		}
	}

	private void Back() {
		GameManager.Instance.controller.TransitionToMainMenu();
	}
}
