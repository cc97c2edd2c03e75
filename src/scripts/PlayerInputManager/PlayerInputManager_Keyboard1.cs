/*
 * Reads the left-hand keyboard layout for the first keyboard player: WASD to move, LeftShift to
 * run, R and T to attack and Y to parry. Sprint, dodge and take are always false. The tutorials
 * show this layout's groups from the scene's GUITutorial.
 */
using UnityEngine;

public class PlayerInputManager_Keyboard1 : PlayerInputManager {

	public void Update(){
		// The key vectors are added together: W with S cancels to zero, and W with D gives (1, 0,
		// 1), length about 1.41, because the sum is not normalized.
		moveDirection = 	(Input.GetKey(KeyCode.W)?Vector3.forward:Vector3.zero) +
							(Input.GetKey(KeyCode.S)?Vector3.back:Vector3.zero) + 
							(Input.GetKey(KeyCode.A)?Vector3.left:Vector3.zero) + 
							(Input.GetKey(KeyCode.D)?Vector3.right:Vector3.zero);
	}

	/// <summary>
	/// True while any movement key is held, unless opposite keys cancel each other out.
	/// </summary>
	public override bool IsMoving(){
		return moveDirection.sqrMagnitude > 0;
	}

	/// <summary>
	/// Run starts on the LeftShift press and ends on its release.
	/// </summary>
	public override bool IsRunButtonDown(){
		return Input.GetKeyDown(KeyCode.LeftShift);
	}

	public override bool IsRunButtonUp(){
		return Input.GetKeyUp(KeyCode.LeftShift);
	}

	public override bool IsSprintButtonDown(){
		return false;
	}

	public override bool IsDodgeButtonDown(){
		return false;
	}

	/// <summary>
	/// R and T are the two attacks; MenuInputManager treats either one as confirm.
	/// </summary>
	public override bool IsAttack0ButtonDown(){
		return Input.GetKeyDown(KeyCode.R);
	}

	public override bool IsAttack1ButtonDown(){
		return Input.GetKeyDown(KeyCode.T);
	}

	/// <summary>
	/// Parry follows the Y key: down starts it and up releases it.
	/// </summary>
	public override bool IsParryButtonDown(){
		return Input.GetKeyDown(KeyCode.Y);
	}

	public override bool IsParryButtonUp(){
		return Input.GetKeyUp(KeyCode.Y);
	}

	public override bool IsTakeButtonDown(){
		return false;
	}

	/// <summary>
	/// Each tutorial looks up the scene's GUITutorial and shows this keyboard's group at the
	/// target.
	/// </summary>
	public override GUITutorialGroup ShowTutorial_Move(Transform target){
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Move_Keyb1.Show(target);
	}
	
	public override GUITutorialGroup ShowTutorial_Combat(Transform target){				
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Combat_Keyb1.Show(target);
	}

	public override GUITutorialGroup ShowTutorial_Heal(Transform target){
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Heal_Keyb1.Show(target);
	}
	
	/// <summary>
	/// The label identifies this layout among the readers.
	/// </summary>
	public override string ToString(){
		return "KEYB1";
	}
}
