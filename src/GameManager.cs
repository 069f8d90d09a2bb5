using UnityEngine;

/// <summary>
/// The game's own manager: GMBase with the title screen controller and the first level's name.
/// </summary>
[AddComponentMenu("Ixrebex/Utils/Management/GameManager")]
public class GameManager : GMBase
{
	#region Static Properties
	/* Scene that Play loads */
	public static string LEVEL_01 = "Level_01";

	/* The GMBase instance, as a GameManager */
	public static GameManager Instance
	{
		get { return InstanceBase as GameManager; }
	}
	#endregion

	#region Variables
	// Set by MenuController.Start, read by the menu panels.
	public MenuController controller = null;
	#endregion
}
