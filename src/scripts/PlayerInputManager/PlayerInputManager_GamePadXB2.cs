/*
 * Second-gamepad version of the first-gamepad reader: the same mapping, read from the XBOX2_* axes
 * and buttons, with the second gamepad's tutorial groups.
 */
using UnityEngine;


public class PlayerInputManager_GamePadXB2 : PlayerInputManager {
	
	public void Update(){
		// The Y axis is negated into Z, as for the first gamepad.
		moveDirection = new Vector3(Input.GetAxis("XBOX2_LSTICK_X"), 0, -Input.GetAxis("XBOX2_LSTICK_Y"));
	}
	
	/// <summary>
	/// Any stick reading other than exactly zero counts as moving.
	/// </summary>
	public override bool IsMoving(){
		return moveDirection.sqrMagnitude > 0;
	}
	
	public override bool IsRunButtonDown(){
		return false;
	}
	
	public override bool IsRunButtonUp(){
		return false;
	}
	
	public override bool IsSprintButtonDown(){
		return false;
	}
	
	public override bool IsDodgeButtonDown(){
		return false;
	}
	
	/// <summary>
	/// Attack0 is X and Attack1 is A on the second pad.
	/// </summary>
	public override bool IsAttack0ButtonDown(){
		return Input.GetButtonDown("XBOX2_X");
	}
	
	public override bool IsAttack1ButtonDown(){
		return Input.GetButtonDown("XBOX2_A");
	}
	
	/// <summary>
	/// Parry follows the B button: down starts it and up releases it.
	/// </summary>
	public override bool IsParryButtonDown(){
		return Input.GetButtonDown("XBOX2_B");
	}
	
	public override bool IsParryButtonUp(){
		return Input.GetButtonUp("XBOX2_B");
	}
	
	public override bool IsTakeButtonDown(){
		return false;
	}
	
	/// <summary>
	/// Each tutorial looks up the scene's GUITutorial and shows the second gamepad's group at the
	/// target.
	/// </summary>
	public override GUITutorialGroup ShowTutorial_Move(Transform target){
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Move_GamePad2.Show(target);
	}
	
	public override GUITutorialGroup ShowTutorial_Combat(Transform target){
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Combat_GamePad2.Show(target);
	}
	
	public override GUITutorialGroup ShowTutorial_Heal(Transform target){
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Heal_GamePad2.Show(target);
	}
	
	/// <summary>
	/// Same label as the first gamepad, so this label does not tell the two pads apart.
	/// </summary>
	public override string ToString(){
		return "GAMEPAD";
	}
}
