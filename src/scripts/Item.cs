/*
 * Pickup objects that characters carry, throw, eat or break. A character that enters the trigger
 * grabs the item if it is still grabbable, unheld, allowed for the character's faction and not too
 * heavy. While the item is held, Update pins it to the grabber's free-hand track every frame. Drop
 * and Break hand the item back to physics. While the item is dropping, Update raycasts to find
 * characters to pass to OnHitCharacter, and a collision with a GROUND-tagged collider makes it a
 * resting trigger again. Subclasses change this flow by overriding Grab, Drop, Break, OnHitGround
 * and OnHitCharacter.
 */
using UnityEngine;

using static Game;

public class Item : MonoBehaviour {

	public delegate void ItemEvent(Item item);
	/// <summary>
	/// Raised from hEATED, after the eating state becomes EATED and before eatable is cleared.
	/// </summary>
	public event ItemEvent OnEated;

	//=========================================================================================
	//properties
	public FACTIONS grabbableBy = FACTIONS.NEUTRAL;

	public SpriteRenderer sprite;
	public SpriteAnimator animator;

	public Character grabberCharacter;
	public bool grabbable;
	public bool eatable;
	public bool throwable;
	public bool weapon;

	/// <summary>
	/// Set only at the end of Break and never cleared.
	/// </summary>
	private bool _broken;	
	public bool broken { 
			get{return _broken;} 
	}	

	/// <summary>
	/// Hand track the item follows while held; Grab fills it from the grabber's view, and an empty
	/// string means no hand was free.
	/// </summary>
	public string freeHandID = string.Empty;

	public float grabbableStrengthNeeded;

	public float damageMultiplierOnAttack = 1;

	/// <summary>
	/// Reduced by healthToSubtractOnAttack on each Attack; the item breaks only once it falls below
	/// zero.
	/// </summary>
	public float health = 2;
	public float healthToSubtractOnAttack = 1;

	public GameObject shadow;

	public GameObject pieces;
	public AudioClip breakSfx;

	/// <summary>
	/// Position from the last dropping frame, used to estimate the direction of travel for the hit
	/// raycast.
	/// </summary>
	private Vector3 _lastPosition;
	protected bool _dropping;
	private RaycastHit[] _hitInfo;

	private enum EATINGSTATE{
		FULL,
		EATING,
		EATED,
	}
	
	/// <summary>
	/// Changed by Eat to EATING and by hEATED to EATED.
	/// </summary>
	private EATINGSTATE eatingState;

	//=========================================================================================
	//mono
	private void Start(){
		// Missing inspector references are filled from components on the same object.
		if(sprite == null){
			sprite = gameObject.GetComponent<SpriteRenderer>();
		}
		
		if(animator == null){
			animator = gameObject.GetComponent<SpriteAnimator>();
		}
	}

	private void Update(){
		if(grabberCharacter != null){
			if(sprite != null && sprite.sortingLayerName != "Character")
				sprite.sortingLayerName = "Character";
			
			// The hand offset comes from the grabber's animation track in pixels and is converted
			// to units below.
			Vector3 offset = grabberCharacter.view.GetTrackPosition(freeHandID);
			int trackSort = grabberCharacter.view.GetTrackSort(freeHandID);

			// Higher track sort pulls the item toward the camera and up; for example, trackSort 2
			// moves z by -10 and y by +5 pixels before the division by PIXELS_FOR_UNIT.
			offset.z -= trackSort * 5;
			offset.y += trackSort * 2.5f;

			// The item is parented to the grabber's sprite so it follows that sprite's flips and
			// moves, and its local scale is reset to one.
			transform.parent = grabberCharacter.view.sprite.transform;
			transform.localPosition = offset / PixelPerfectCamera.PIXELS_FOR_UNIT;
			// The track angle is offset by 180 degrees so the item lines up with the hand.
			transform.localRotation = Quaternion.Euler(0, 0, grabberCharacter.view.GetTrackAngle(freeHandID) + 180);
			transform.localScale = Vector3.one;
		}

		// The item is in flight after Drop, which sets this flag; it stays set until a character
		// hit or OnHitGround clears it.
		if(this._dropping){
			Vector3 direction = transform.position - _lastPosition;
			_lastPosition = transform.position;
			// The ray runs backward along the last frame's motion for 1.5 units, so it covers the
			// stretch just travelled.
			_hitInfo = Physics.RaycastAll(new Ray(transform.position, -direction), 1.5f);
			if(_hitInfo.Length > 0){
				bool onHit = false;
				for(int i = 0; i < _hitInfo.Length; ++i){
					Character character = _hitInfo[i].collider.GetComponent<Character>();
					// The item's own collider is skipped so a carried character does not hit
					// itself.
					if(character != null && _hitInfo[i].collider.gameObject != gameObject){
						if(this.OnHitCharacter(character)){
							onHit = true;
						}
					}
				}	

				// Flight ends only when an OnHitCharacter override reports a hit; the base version
				// returns false, so plain items keep flying until they reach the ground.
				if(onHit){
					this._dropping = false;
				}
			}
		}
	}

	public void OnTriggerEnter(Collider collider){

		// Pickup only happens while the item is grabbable and has no holder.
		if(grabbable && grabberCharacter == null){
			Character attacker = collider.gameObject.GetComponent<Character>();

			if(attacker == null){
				return;
			}

			// NEUTRAL lets any faction grab the item; any other value lets only that faction grab
			// it.
			if((grabbableBy != FACTIONS.NEUTRAL) && (attacker.stats.faction != grabbableBy)){
				return;
			}

			// Characters weaker than grabbableStrengthNeeded cannot pick the item up.
			if(attacker.stats.strength < grabbableStrengthNeeded){
				return;
			}

			Grab(attacker);
		}
	}

	public void OnCollisionEnter(Collision collision){
		if(collision.collider.tag == "GROUND"){
			this.OnHitGround();
		}
		return;
	}
	
	/// <summary>
	/// Landing turns the collider back into a kinematic trigger, so the item stops moving and a
	/// character walking into it can pick it up again through OnTriggerEnter.
	/// </summary>
	public virtual void OnHitGround(){
		
		Collider collider = transform.GetComponent<Collider>();
		collider.isTrigger = true;
		
		Rigidbody rigidbody = this.GetComponent<Rigidbody>();
		rigidbody.isKinematic = true;
		
		if(sprite != null)
			sprite.sortingLayerName = "Items";
		
		// The item moves from the ITEM layer set by Drop back to the default layer.
		gameObject.layer = 0;
		
		gameObject.transform.localRotation = Quaternion.Euler(0,0,0);
		this._dropping = false;
	}
	
	public virtual bool OnHitCharacter(Character otherCharacter){
		return false;
	}

	/// <summary>
	/// Finishes eating; the EATING state is set by Eat.
	/// </summary>
	public void hEATED(){
		eatingState = EATINGSTATE.EATED;
		
		if(OnEated != null)
			OnEated(this);
		
		eatable = false;
	}

	//=========================================================================================
	//events


	public virtual void Grab(Character grabber){
		// Asks the grabber's view for a free hand; when none is free the item stays unheld and the
		// view is not changed.
		this.freeHandID = grabber.view.GetFreeHandID();

		if(freeHandID == string.Empty){
			Debug.Log("NO FREE HANDS");
			grabberCharacter = null;
			return;
		}

		grabberCharacter = grabber;
		grabberCharacter.view.AddToItemToHand(this);
		
		if(shadow != null){
			shadow.SetActive(false);
		}
	}

	/// <summary>
	/// Starts the eating animation and marks the item as being eaten.
	/// </summary>
	public void Eat(){
		animator.Play("EATING", false);
		eatingState = EATINGSTATE.EATING;
	}

	/// <summary>
	/// Wears the item down by one use and returns its damage multiplier. With the defaults (health
	/// 2, subtract 1), health goes 1, 0, -1, so the item breaks on the third call, and that call
	/// still returns the multiplier.
	/// </summary>
	public float Attack(){
		this.health -= healthToSubtractOnAttack;

		if(health < 0){
			this.weapon = false;
			Break();
		}

		return this.damageMultiplierOnAttack;
	}

	/// <summary>
	/// Frees the item from its holder and gives it gravity and a solid collider. If a pieces object
	/// is assigned, it plays the sound, spawns the pieces in the world and destroys this object.
	/// </summary>
	public virtual void Break(){

		if(grabberCharacter != null){
			grabberCharacter.view.RemoveItemFromHand(this);
		}

		grabberCharacter = null;
		
		this.grabbable = false;
		transform.parent = null;
		transform.localScale = Vector3.one;

		Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;

		Collider collider = transform.GetComponent<Collider>();
		collider.isTrigger = false;

		if(sprite != null)
			sprite.sortingLayerName = "Items";
		
		if(this.pieces != null){
			if(this.breakSfx != null){
				AudioManager.PlaySfx(breakSfx, Camera.main.transform.position);
			}

			// The pieces are unparented first so they are not destroyed along with this object.
			pieces.transform.parent = null;
			pieces.SetActive(true);
			GameObject.Destroy(this.gameObject);
		}
		
		// Still set on a destroyed item, because Destroy only takes effect at the end of the
		// frame.
		this._broken = true;
	}

	/// <summary>
	/// Throws the item from the hand in the direction the holder faces and starts the in-flight hit
	/// checks in Update.
	/// </summary>
	public virtual void Drop(){
		Vector3 dropDirection = Vector3.zero;
		
		if(grabberCharacter != null){
			grabberCharacter.view.RemoveItemFromHand(this);

			// The sign of the sprite's x scale gives the facing: -1 throws left and +1 throws
			// right; with no holder the throw is straight up.
			dropDirection = Vector3.right * grabberCharacter.view.sprite.transform.localScale.x;
		}

		grabberCharacter = null;

		transform.parent = null;
		transform.localScale = Vector3.one;

		Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		// For example, facing right gives a force of (200, 200, 0), an upward throw at 45 degrees.
		rigidbody.AddForce((dropDirection + Vector3.up) * 200);
		
		Collider collider = transform.GetComponent<Collider>();
		collider.isTrigger = false;
		
		// The item moves to the ITEM layer while in flight; OnHitGround moves it back to the
		// default layer.
		gameObject.layer = LayerMask.NameToLayer("ITEM");

		this._dropping = true;

	}

	/// <summary>
	/// Same as Drop, but the caller supplies the horizontal push, which is added to Vector3.up
	/// before scaling by 200.
	/// </summary>
	public virtual void Drop(Vector3 force){

		grabberCharacter = null;
		
		transform.parent = null;
		transform.localScale = Vector3.one;
		
		Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		rigidbody.AddForce((force + Vector3.up) * 200);
		
		Collider collider = transform.GetComponent<Collider>();
		collider.isTrigger = false;
		
		gameObject.layer = LayerMask.NameToLayer("ITEM");

		this._dropping = true;
		
	}
}
