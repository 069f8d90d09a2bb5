/*
 * Bootstraps the game on Awake. It gets or creates the GMBase instance, then optionally loads the
 * menu scene additively, depending on loadState.
 */
using UnityEngine;

[AddComponentMenu("Ixrebex/Utils/Other/GameStarter")]
public class GameStarter : MonoBehaviour
{
	public enum LoadState {None, LoadMenu};
	public LoadState loadState = LoadState.LoadMenu;
	
	void Awake ()
	{
		// The getter finds or creates the manager first; calling Awake then makes it claim the
		// static instance before any scene loads.
		GMBase.InstanceBase.Awake();
		
		switch (loadState)
		{
			case LoadState.None:
				break;
			
			case LoadState.LoadMenu:
				GMBase.InstanceBase.LoadScene(GMBase.MENU);
				break;
		}
	}
}
