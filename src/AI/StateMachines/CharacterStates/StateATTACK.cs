using UnityEngine;

public class StateATTACK : AbstractStateMachineState  {

	public StateATTACK(StateMachine sm) : base(sm){
		stateMachine = sm;
	}

	public override void EnterState (){
		//entramos en estado ATTACK
		StateType = CharacterStateType.ATTACK;

		// Begin runs before the handler is attached, so ProcessAttack only fires on action frames
		// raised after the attack has started.
		character.controller.currentAttack.Begin(character.view);

		character.controller.currentAttack.OnActionFrame+=ProcessAttack;

	}

	public override void StateUpdate (){
		//el ataque (bool)del controler esta en false, ya no ataka nadie vamos a dar el estado a idle
		character.controller.currentAttack.Update(character.view);
		// Once the attack animation stops, the state returns to IDLE, and ExitState then ends and
		// clears the attack.
		if (!character.controller.currentAttack.isCurrentAnimationPlaying) {
			stateMachine.SetState (CharacterStateType.IDLE);
		}
	}

	public override void ExitState (){
		character.controller.currentAttack.End(character.view);
		// Cleared after End, so entering ATTACK again needs a newly assigned currentAttack.
		character.controller.currentAttack = null;
	}

	public override void ProcessInputEvent(InputEvent e){

	}

	Ray pugnoRay;
	RaycastHit[] pugnoHit;
	Character pugnoTarget;

	public void ProcessAttack(AttackInstance attack){

		Vector3 lookDir = character.controller.lookDirection;

		// A zero look direction is rebuilt from the sprite's x scale, so the sprite's facing
		// decides the punch direction, and x scale is then reset to ±1.
		if (lookDir == Vector3.zero) {
			//look direction viene mal alinea
			lookDir = Vector3.right * character.view.sprite.transform.localScale.x;
			character.controller.lookDirection = lookDir;
			//de paso dale giro
			character.view.sprite.transform.localScale=new Vector3(Mathf.Sign(lookDir.x),1.1547f,1);

		}

		pugnoRay = new Ray (character.transform.position, lookDir);
		// RaycastAll returns every collider within 1.5 units, not just the nearest, so one attack
		// can strike several characters. The hit order is not sorted by distance.
		pugnoHit = Physics.RaycastAll (pugnoRay,1.5f);
		Debug.DrawRay (character.transform.position, lookDir, Color.red, 2f);

		if (pugnoHit.Length > 0) {
			for(int i = 0;i < pugnoHit.Length;i++){
				//hay algo aputado aqui-
				pugnoTarget = pugnoHit[i].collider.GetComponent<Character>();
				//no linda ni yo mismo
				if(pugnoTarget != null && pugnoTarget != character){
					pugnoTarget.stateMachine.CurrentState.ToSTRIKEN(character,character.hitbox.OnHitInflicted(character,new HitEventArgs(attack.definition,HitResult.HIT),pugnoTarget),pugnoTarget);
					//ponemos la animacion de golpear (por si queremos trigger algo)
					attack.TriggerAnimation(character.view,AttackDefinitionAnimation.TRIGGER.OnHit);
					// The hit sound is set and restarted for each target struck, so several hits
					// in one frame play it once.
					character.view.audio.clip = attack.definition.audioClip;
					character.view.audio.Play();
				}
			}
		} else {
			attack.TriggerAnimation(character.view,AttackDefinitionAnimation.TRIGGER.OnMiss);
			// Integer Random.Range excludes the upper bound, so this loads "whoosh0" or "whoosh1".
			AudioManager.PlaySfx("whoosh"+Random.Range(0,2));
		}
	}

	public override void ToATTACK(){


	}
}
