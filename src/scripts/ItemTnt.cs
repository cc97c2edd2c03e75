/*
 * A timed bomb that can be carried. Each time it is enabled it starts a random countdown shown on
 * a TextMesh. When the countdown ends it spawns an explosion animation, hides itself, strikes
 * every character within 2 units and destroys itself. Throwing or breaking it launches it toward
 * the object named Boss.
 */
using UnityEngine;
using System.Collections;

public class ItemTnt : Item {
	
	/// <summary>
	/// Whole seconds until the explosion, chosen in InitBomb.
	/// </summary>
	int duration;
	public TextMesh countdownText;
	int i;
	bool isExploding;
	AttackDefinition fakeAttackDef;
	HitEventArgs fakeAttack;
	Collider[] characterExploded;
	Character damagedCharacter;
	SpriteAnimator explosion;
	public SpriteAnimator explosionAnimator;

	/// <summary>
	/// Starts the countdown coroutine and builds the 100-damage attack used for the blast.
	/// </summary>
	public void InitBomb(){
		// The integer Range excludes its upper bound, so the countdown lasts 3 to 9 seconds.
		duration = Random.Range(3,10);
		StartCoroutine(Explode());
		countdownText.text = "" + duration;
		fakeAttackDef = new AttackDefinition();
		fakeAttackDef.damage = 100;
		fakeAttack = new HitEventArgs(fakeAttackDef, HitResult.HIT);
	}

	/// <summary>
	/// Runs on every enable, so a re-enabled bomb picks a new countdown and starts another
	/// coroutine.
	/// </summary>
	private void OnEnable(){
		InitBomb();
	}
	public IEnumerator Explode(){
		// The text counts down one step per second; for a duration of 3 it shows 3, 2, 1, then the
		// bomb explodes.
		for(int i=0;i<duration; i++){
			countdownText.text = "" + (duration-i);
			yield return new WaitForSeconds(1);}
		isExploding = true;
		explosion = (SpriteAnimator)Instantiate(explosionAnimator, transform.position, Quaternion.identity);
		gameObject.GetComponent<Renderer>().enabled = false;
		// Every collider within 2 units of the bomb is checked for a Character.
		characterExploded = Physics.OverlapSphere(gameObject.transform.position, 2f);
		for(int i=0; i<characterExploded.Length;i++){
			damagedCharacter = characterExploded[i].GetComponent<Character>();
			if(damagedCharacter != null) {
				// If nobody holds the bomb, the first character found in the blast is credited as
				// the attacker for all later hits.
				if (grabberCharacter == null) {
					grabberCharacter = damagedCharacter;
				}
				damagedCharacter.stateMachine.CurrentState.ToSTRIKEN(grabberCharacter, damagedCharacter.hitbox.OnHitInflicted(grabberCharacter, new HitEventArgs(fakeAttackDef, HitResult.HIT), damagedCharacter), damagedCharacter);
			}
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// Throws the bomb at the object named Boss instead of in the direction the holder faces.
	/// </summary>
	public override void Drop(){
		Vector3 dropDirection = Vector3.zero;
		
		if(grabberCharacter != null){
			grabberCharacter.view.RemoveItemFromHand(this);
			
			// The push is the unnormalized offset to Boss, so a target twice as far away gets
			// twice the force; with no holder the force is zero.
			dropDirection = GameObject.Find("Boss").transform.position - grabberCharacter.transform.position;
		}
		
		grabberCharacter = null;
		
		transform.parent = null;
		transform.localScale = Vector3.one;
		
		Rigidbody rigidbody = transform.GetComponent<Rigidbody>();
		rigidbody.isKinematic = false;
		rigidbody.useGravity = true;
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
		// No upward component is added, unlike the base Drop.
		rigidbody.AddForce((dropDirection) * 100);
		
		Collider collider = transform.GetComponent<Collider>();
		collider.isTrigger = false;
		
		gameObject.layer = LayerMask.NameToLayer("ITEM");
		
		this._dropping = true;
		
	}

	/// <summary>
	/// Breaking only throws the bomb; the countdown keeps running.
	/// </summary>
	public override void Break(){
		this.Drop();
	}
}
