/*
 * Concrete component exposing PlayerControlsBase behaviour; it adds nothing of its own.
 */
using UnityEngine;
using InControl;

[AddComponentMenu("Ixrebex/Input/PlayerControls")]
public class PlayerControls : PlayerControlsBase {
	public PlayerControls() {
		
	}
}
