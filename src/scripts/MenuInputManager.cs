/*
 * Combines all four local input devices for menu screens. The instance accessor finds a
 * MenuInputManager in the scene or creates one. The per-device managers are created once, on Start
 * or on the first button query. The queries then OR the button states of all the devices together,
 * so any player can drive the menu.
 */
using UnityEngine;

public class MenuInputManager : MonoBehaviour
{
	//=========================================================================================
	//properties
	private static MenuInputManager _instance;
	/// <summary>
	/// Uses the manager already in the scene if there is one, otherwise creates a new object to
	/// hold it.
	/// </summary>
	public static MenuInputManager instance
	{
		get
		{
			if(_instance == null)
				_instance = (MenuInputManager)GameObject.FindObjectOfType(typeof(MenuInputManager));
			
			if(_instance == null)
				_instance = new GameObject("__MainMenuInputManager").AddComponent<MenuInputManager>();
			
			return _instance;
		}
	}


	/// <summary>
	/// Per-device managers created by InitInputs, each on its own GameObject.
	/// </summary>
	private PlayerInputManager inputKeyb1;
	private PlayerInputManager inputKeyb2;
	private PlayerInputManager inputGamePad1;
	private PlayerInputManager inputGamePad2;

	/// <summary>
	/// Adds the four devices' directions without normalizing, so two players pressing up at once
	/// give (0, 0, 2). The managers must already exist, which means Start or a button query has
	/// run.
	/// </summary>
	public Vector3 moveDirection
	{
		get{
			return 	(inputKeyb1.moveDirection) +
					(inputKeyb2.moveDirection) + 
					(inputGamePad1.moveDirection) +
					(inputGamePad2.moveDirection);
		}
	}

	//=========================================================================================
	//mono
	
	public void Start(){
		// Skipped when a button query has already created the managers.
		if(inputKeyb1 != null)
			return;
		
		InitInputs();
	}

	/// <summary>
	/// inputKeyb1 is the guard for all four managers, so they are created together exactly once.
	/// </summary>
	private void InitInputs(){
		//setup Input Manager
		if(inputKeyb1 == null){
			inputKeyb1 = PlayerInputManager.Create<PlayerInputManager_Keyboard1>();
			inputKeyb2 = PlayerInputManager.Create<PlayerInputManager_Keyboard2>();
			inputGamePad1 = PlayerInputManager.Create<PlayerInputManager_GamePadXB1>();
			inputGamePad2 = PlayerInputManager.Create<PlayerInputManager_GamePadXB2>();
		}
	}

	/// <summary>
	/// True on the frame any device presses either attack button, or when Return or Space is
	/// pressed.
	/// </summary>
	public bool ConfirmButtonDown()
	{
		InitInputs();
		return 
			(inputKeyb1.IsAttack0ButtonDown() || inputKeyb1.IsAttack1ButtonDown()) || 
			(inputKeyb2.IsAttack0ButtonDown() || inputKeyb2.IsAttack1ButtonDown()) ||
			(inputGamePad1.IsAttack0ButtonDown() || inputGamePad1.IsAttack1ButtonDown()) ||
			(inputGamePad2.IsAttack0ButtonDown() || inputGamePad2.IsAttack1ButtonDown()) ||
			Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space);
	}

	public bool BackButtonDown()
	{
		// Makes sure the managers exist, even though this check reads Unity input directly.
		InitInputs();

		// XBOX_BACK must be defined in the project's input axes.
		return Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("XBOX_BACK");
	}

}
