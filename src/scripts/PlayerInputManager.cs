/*
 * Base class for the per-device input readers. Every query returns false and every tutorial
 * returns null until a subclass overrides it with the keys or buttons of one device. Create puts
 * each reader on its own new GameObject so Unity runs its Update every frame.
 */
using UnityEngine;
using static Game;

public class PlayerInputManager : MonoBehaviour {

	/// <summary>
	/// Written each frame by a subclass's Update and read as the device's movement.
	/// </summary>
	public Vector3 moveDirection = Vector3.zero;

	//--------------------------------------------------------------------------------------------
	public static T Create<T>() where T : PlayerInputManager
	{
		GameObject go;


		// The object is named "[->]" followed by the reader's type name.
		go = new GameObject("[->]" + typeof(T).ToString());
		T tObject = go.AddComponent<T>();

		return tObject;
	}

	/// <summary>
	/// Devices that do not override a query report false for that action.
	/// </summary>
	public virtual bool IsMoving()
	{
		return false;
	}

	public virtual bool IsRunButtonDown()
	{
		return false;
	}

	public virtual bool IsRunButtonUp()
	{
		return false;
	}

	public virtual bool IsSprintButtonDown()
	{
		return false;
	}

	public virtual bool IsDodgeButtonDown()
	{
		return false;
	}

	public virtual bool IsAttack0ButtonDown()
	{
		return false;
	}

	public virtual bool IsAttack1ButtonDown()
	{
		return false;
	}

	public virtual bool IsTakeButtonDown()
	{
		return false;
	}

	public virtual bool IsParryButtonDown()
	{
		return false;
	}

	public virtual bool IsParryButtonUp()
	{
		return false;
	}

	/// <summary>
	/// DestroyImmediate removes the reader's whole GameObject at once, not at the end of the frame.
	/// </summary>
	public void Destroy()
	{
		GameObject.DestroyImmediate(gameObject);
	}

	/// <summary>
	/// Tutorials default to null, meaning no tutorial is shown for that device.
	/// </summary>
	public virtual GUITutorialGroup ShowTutorial_Move(Transform target){
		return null;
	}

	public virtual GUITutorialGroup ShowTutorial_Combat(Transform target){
		return null;
	}

	public virtual GUITutorialGroup ShowTutorial_Heal(Transform target){
		return null;
	}
}
