using UnityEngine;

public class PlayerInputManager_Keyboard2 : PlayerInputManager {

	public void Update(){
		// The arrow vectors are added together: opposite arrows cancel, and diagonals have length
		// about 1.41 because the sum is not normalized.
		moveDirection = 	(Input.GetKey(KeyCode.UpArrow)?Vector3.forward:Vector3.zero) +
							(Input.GetKey(KeyCode.DownArrow)?Vector3.back:Vector3.zero) + 
							(Input.GetKey(KeyCode.LeftArrow)?Vector3.left:Vector3.zero) + 
							(Input.GetKey(KeyCode.RightArrow)?Vector3.right:Vector3.zero);
	}

	/// <summary>
	/// True while any arrow is held, unless opposite arrows cancel each other out.
	/// </summary>
	public override bool IsMoving(){
		return moveDirection.sqrMagnitude > 0;
	}

	/// <summary>
	/// Run starts on the RightShift press and ends on its release, so it does not clash with
	/// keyboard one's LeftShift.
	/// </summary>
	public override bool IsRunButtonDown(){
		return Input.GetKeyDown(KeyCode.RightShift);
	}
	
	public override bool IsRunButtonUp(){
		return Input.GetKeyUp(KeyCode.RightShift);
	}
	
	public override bool IsSprintButtonDown(){
		return false;
	}
	
	public override bool IsDodgeButtonDown(){
		return false;
	}
	
	public override bool IsAttack0ButtonDown(){
		return Input.GetKeyDown(KeyCode.I);
	}
	
	public override bool IsAttack1ButtonDown(){
		return Input.GetKeyDown(KeyCode.O);
	}
	
	/// <summary>
	/// Parry follows the P key: down starts it and up releases it.
	/// </summary>
	public override bool IsParryButtonDown(){
		return Input.GetKeyDown(KeyCode.P);
	}

	public override bool IsParryButtonUp(){
		return Input.GetKeyUp(KeyCode.P);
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
		return tutorial.Move_Keyb2.Show(target);
	}
	
	public override GUITutorialGroup ShowTutorial_Combat(Transform target){				
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Combat_Keyb2.Show(target);
	}

	public override GUITutorialGroup ShowTutorial_Heal(Transform target){
		GUITutorial tutorial = (GUITutorial)GameObject.FindObjectOfType(typeof(GUITutorial));
		return tutorial.Heal_Keyb2.Show(target);
	}
	
	/// <summary>
	/// The label identifies this layout among the readers.
	/// </summary>
	public override string ToString(){
		return "KEYB2";
	}
}
