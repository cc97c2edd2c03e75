/*
 * An item that is itself a character, so another character can carry it, throw it and hit others
 * with it. Grab and Drop also set the carried character's sprite pose and shadow. OnHitGround puts
 * the character back into its resting pose and plays its landing animation. OnHitCharacter turns a
 * thrown character into a strike against others of its own faction.
 */
using UnityEngine;

public class ItemCharacter : Item {

	/// <summary>
	/// The pose changes only when base.Grab found a free hand, which is shown by grabberCharacter
	/// being set.
	/// </summary>
	override public void Grab(Character grabber){
		base.Grab(grabber);

		if(grabberCharacter != null){
			Character victim = this.GetComponent<Character>();
			victim.view.PlayAnimation("Grabbed", true);
			// Fixed offset, tilt and stretch that show the carried character held by the grabber.
			victim.view.sprite.transform.localPosition = new Vector3(-1.16f, -1.84f, -0.51f);
			victim.view.sprite.transform.localRotation = Quaternion.Euler(0, 0, 343.24f);
			victim.view.sprite.transform.localScale = new Vector3(1f, 1.1547f, 1f);

			// The carried character's blob shadow is hidden while it is held and shown again on
			// landing.
			Transform shadowTr = victim.view.sprite.transform.FindChild("blobshadow");
			if(shadowTr != null)
				shadowTr.GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public override void Drop(){
		base.Drop();

		Character victim = this.GetComponent<Character>();
		// Moves the pose halfway toward the resting pose (y of -0.3, no rotation); OnHitGround
		// snaps it fully there.
		victim.view.sprite.transform.localPosition = Vector3.Lerp(victim.view.sprite.transform.localPosition, Vector3.up * -0.3f, 0.5f);
		victim.view.sprite.transform.localRotation = Quaternion.Lerp(victim.view.sprite.transform.localRotation, Quaternion.identity, 0.5f);
	}

	/// <summary>
	/// Breaking a carried character only drops it, so it is never destroyed.
	/// </summary>
	public override void Break(){
		this.Drop();
	}

	override public void OnHitGround(){
		base.OnHitGround();

		Debug.Log("--->HIT GROUND");
		Character victim = this.GetComponent<Character>();
		victim.view.PlayAnimation("Throwed", false);
		// Same resting pose that Drop moves halfway toward.
		victim.view.sprite.transform.localPosition = Vector3.up * -0.3f;
		victim.view.sprite.transform.localRotation = Quaternion.identity;
		
		Transform shadowTr = victim.view.sprite.transform.FindChild("blobshadow");
		if(shadowTr != null)
			shadowTr.GetComponent<SpriteRenderer>().enabled = true;
	}

	/// <summary>
	/// Returns true when the thrown character strikes someone, which ends its flight in
	/// Item.Update.
	/// </summary>
	override public bool OnHitCharacter(Character otherCharacter){ 
		base.OnHitCharacter(otherCharacter);
		Character victim = this.GetComponent<Character>();

		// Only characters of the thrown character's own faction are struck; all others are
		// ignored.
		if(victim.stats.faction != otherCharacter.stats.faction)
			return false;

		// A character that is itself being carried is not hit.
		if(otherCharacter.view.animator.IsPlaying("Grabbed"))
			return false;

		AttackDefinition hitStats = new AttackDefinition();
		// The thrown character counts as the attacker, with a fixed damage of 100.
		hitStats.damage = 100;

		otherCharacter.stateMachine.CurrentState.ToSTRIKEN(victim, victim.hitbox.OnHitInflicted(victim, new HitEventArgs(hitStats, HitResult.HIT), otherCharacter), otherCharacter);

		Debug.Log(otherCharacter + "  " + victim);
		
		AudioManager.PlaySfx("schiaffi01_b");

		// The integer Range(0, 10) gives 0 to 9, so five of the ten values (about half the hits)
		// add an apology line. Range(0, 3) picks clip suffix 0, 1 or 2.
		if(Random.Range(0, 10) < 5){
			AudioManager.PlaySfx("nuovi/ENEMY_scusaCapo0"+Random.Range(0, 3));
			Dialogueview.Instance.Speech(this.gameObject, "Scusa capo!", 0);
		}

		return true;
	}
}
