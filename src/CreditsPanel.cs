using UnityEngine;
using UnityEngine.UI;
using InControl;

[AddComponentMenu("Ixrebex/UI/CreditsPanel")]
public class CreditsPanel : MonoBehaviour {
	public AutoScroll scroll;
	public Text version;
	public GameObject backButton;

	public CreditsPanel() {
		
	}

	/// <summary>
	/// Each time the panel is brought in, shows the build version with a "v" prefix and starts
	/// scrolling; the version label is optional but the scroll must be assigned.
	/// </summary>
	void OnEnable() {
		ObjectManager.Set_Active(backButton, false);

		GameManager.Instance.controller.SetSelectButtonMethod (null, string.Empty);
		GameManager.Instance.controller.SetBackButtonMethod (this, "Back");

		if(version != null) {
			version.text = "v" + GMBase.InstanceBase.Version;
		}

		scroll.canScroll = true;
	}
	
	void Update() {
		if(ControlsManager.Instance.GetB_Select()) {
			Back ();
		}
	}
	
	private void Back() {
		// Resets the scroll before leaving so the credits start from the top next time.
		scroll.Reset();
		GameManager.Instance.controller.TransitionToMainMenu();
	}
}
