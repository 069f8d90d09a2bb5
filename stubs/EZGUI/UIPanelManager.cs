// Stand-in for EZ GUI's UIPanelManager: shows one child panel at a time, with no transition animation.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	/// <summary>
	/// The child with that name becomes active and the other children inactive.
	/// </summary>
	public void BringIn(string panelName)
	{
		foreach (Transform child in transform)
			child.gameObject.SetActive(child.name == panelName);
	}

	public void BringInImmediate(string panelName)
	{
		BringIn(panelName);
	}
}
