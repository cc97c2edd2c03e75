/*
 * SceneManager finds or creates a SoundManager once, locates the director and camera by name, and
 * starts a new game. SceneTrigger turns its object into an invisible kinematic trigger volume that
 * runs configured actions. "OnEnable" actions run in Update once the trigger is enabled. "OnEnter"
 * actions run when a GOOD-faction Character enters. Most actions clear their flag so they fire
 * once. Kill-all checks enable or disable other triggers, letting triggers chain through a level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager : MonoBehaviour {

	public Camera mainCamera;
	public GameObject cameraDirector;

	public List<SceneTrigger> triggers = new List<SceneTrigger>();

	public SoundManager soundManager;
	private bool _initialized = false;

	void Awake(){
		Initialize();

		// A Unity object compares equal to false when it is null or destroyed.
		if(cameraDirector == false){
			cameraDirector = GameObject.Find("Director");
		}
		// Falls back from "Main Camera" to "GameCamera" only when the first gave no camera.
		if(mainCamera == null && GameObject.Find("Main Camera")){
			mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		}
		if(mainCamera == null && GameObject.Find ("GameCamera")){
			mainCamera = GameObject.Find("GameCamera").GetComponent<Camera>();
		}

	}
	// Use this for initialization
	void Start () {
		Game.instance.NewGame ();
	}


	/// <summary>
	/// Guarded so repeated calls keep the first SoundManager. EditorInit clears the guard to force
	/// a new lookup.
	/// </summary>
	public void Initialize(){
		if(_initialized){
			return;
		}
		_initialized = true;
		soundManager = FindObjectOfType<SoundManager>();
		if(!soundManager){
			soundManager = createSoundManager();
		}
	}

	public void EditorInit(){
		_initialized = false;
		Initialize();

	}
	
	// Update is called once per frame
	void Update () {
		
	}


	private SoundManager createSoundManager(){
		GameObject go = new GameObject();
		go.name="soundManager";
		return go.AddComponent<SoundManager>();
	}

}

/// <summary>
/// Requires a Renderer and a currentScene whose cameraDirector has a PixelPerfectCamera, because
/// Start uses both.
/// </summary>
[System.Serializable] 
public class SceneTrigger : MonoBehaviour {

	public SceneManager currentScene;
	
	public bool enable = false;

	private Rigidbody rigidBody;
	public float delay = 0f;
	private float _timeElapsed = 0f;
	private bool _applyDelay = false;

	[Header("Scene Parameters")]
	public bool enableCameraContraintsOnEnable = false;
	public bool enableCameraContraintsOnEnter = false;
	public Vector2 cameraConstraints = Vector2.zero;

	[Header("Objetive")]
	public bool activateNextObjectiveOnEnable = false;
	public bool activateNextObjectiveOnEnter = false;
	public string nextObjective = string.Empty;
	public NextObjective nextObjectiveGO;

	[Header("Enemigos")]
	public bool activateEnemiesOnEnter = false;
	public List<Character> enemies;

	[Header("Activar/Desactivar Triggers")]
	public bool activateTriggersOnKillAll = false;
	public bool disableCurrentTriggerOnKillAll = false;
	public List<SceneTrigger> triggersToEnable;
	public List<SceneTrigger> triggersToDisable;

	[Header("Musica")]
	public bool playMusicOnEnable = false;
	public bool playMusicOnEnter = false;	
	public AudioClip music;
	public float speedFadeIn = 0.3f;
	public float speedFadeOut = 0.2f;

	[Header("Dialogo")]
	public bool startDialogueOnEnable = false;
	public bool startDialogueOnEnter = false;
	public string dialogue;

	[Header("Fin de Escenario")]
	public bool loadSceneOnEnable = false;
	public bool loadSceneOnEnter = false;
	public string nameScene = string.Empty;

	[Header("Enable Obj/Go")]
	public bool enableObjsOnEnable = false;
	public bool enableObjsOnEnter = false;
	public List<GameObject> objsToEnable;

	[Header("Disable Obj/Go")]
	public bool disableObjsOnEnable = false;
	public bool disableObjsOnEnter = false;
	public List<GameObject> objsToDisable;

	[Header("Animations")]
	public bool playAnimationOnEnable = false;
	public bool playAnimationOnEnter = false;
	public List<Animation> animations;

	[Header("Other Parameters")]
	public bool disableCurrentTriggerOnEnter;

	// Use this for initialization
	void Start () {
		Initialize ();
		// Listed enemies stay inactive until activateEnemies runs on entry.
		for (int i = 0; i < enemies.Count; i++) {
			 enemies[i].gameObject.SetActive(false);
		}
		gameObject.GetComponent<Renderer>().enabled = false;
		currentScene.cameraDirector.GetComponent<PixelPerfectCamera>().disableConstraints();
	}

	public void Initialize(){
		// A kinematic, gravity-free body with a trigger collider lets OnTriggerEnter fire without
		// physics pushing anything.
		rigidBody = gameObject.GetComponent<Rigidbody>();
		if(!rigidBody){
			rigidBody = gameObject.AddComponent<Rigidbody>();
		}
		rigidBody.useGravity = false;
		rigidBody.isKinematic = true;
		Collider collider = gameObject.GetComponent<Collider>();
		if(!collider){
			collider = gameObject.AddComponent<BoxCollider>();
		}
		collider.isTrigger = true;
		_timeElapsed =0f;
	}

	// Update is called once per frame
	void Update () {

		if (enable) {
			//execute events
			
			//playmusic
			if(playMusicOnEnable){
				playMusic();
				playMusicOnEnable = false;
			}
			
			//playAnimations
			if (playAnimationOnEnable) {
				playAnimations();
				playAnimationOnEnable = false;
			}
			
			//dialogue
			if(startDialogueOnEnable){
				
				Dialogueview.Instance.StartDialogue(dialogue);
				startDialogueOnEnable = false;
			}
			
			//end scene, loadscene
			if(loadSceneOnEnable){
				Application.LoadLevel(nameScene);
				loadSceneOnEnable = false;
			}
			
			if (enableObjsOnEnable) {
				enableObjsOnEnable = false;
				enableObjs();
			}
			
			if (disableObjsOnEnable) {
				disableObjsOnEnable = false;
				disableObjs();
			}
			
			if (activateNextObjectiveOnEnable) {
				pointToObjective();
				activateNextObjectiveOnEnable = false;
			}
			//camera contraint 
			if (enableCameraContraintsOnEnable){
				currentScene.cameraDirector.GetComponent<PixelPerfectCamera>().enableContraints(cameraConstraints);
				enableCameraContraintsOnEnable = false;
			}


			if (_applyDelay) {
				_timeElapsed += Time.deltaTime;
				if(_timeElapsed > delay){
					delay = 0f;
				}
			}

		}

		// Checked even while the trigger is disabled. Because the flag is cleared afterward, the
		// chaining happens once.
		if (activateTriggersOnKillAll) {

			//check if our enemies are dead
			if(checkEnemiesDeath()){

				if(disableCurrentTriggerOnKillAll){
					enable = false;
				}
				
				for (int i = 0; i < triggersToEnable.Count; i++) {
					triggersToEnable[i].enable = true;
				}
				
				for (int i = 0; i < triggersToDisable.Count; i++) {
					triggersToDisable[i].enable = false;
				}
	
				activateTriggersOnKillAll = false;
			}
		}


	}

	void OnTriggerEnter(Collider collider){
		if (enable) {
			Debug.Log ("Trigger (" + gameObject.name + ") enter: " + collider.gameObject.name);
				
			// Only a Character of the GOOD faction sets off the enter actions; everything else is
			// ignored.
			if (collider.gameObject.GetComponent<Character> () && collider.gameObject.GetComponent<Character> ().stats.faction == Game.FACTIONS.GOOD) {
				//only actives if a player got inside

				//enable camera contraints
				if (enableCameraContraintsOnEnter) {
					EnableContraints();
					enableCameraContraintsOnEnter = false;
				}
				
				if (activateNextObjectiveOnEnter) {
					pointToObjective ();
					activateNextObjectiveOnEnter = false;
				}
				
				if (activateEnemiesOnEnter) {
					activateEnemies ();
					activateEnemiesOnEnter = false;
				}
				
				if (playMusicOnEnter) {
					playMusic ();
					playMusicOnEnter = false;
				}
				
				// The dialogue and scene-load flags are not cleared, so these repeat on every
				// entry unless disableCurrentTriggerOnEnter is set.
				if (startDialogueOnEnter) {
					
					Dialogueview.Instance.StartDialogue (dialogue);
				}
				
				if (loadSceneOnEnter) {
					Application.LoadLevel (nameScene);	
				}
				
				if (playAnimationOnEnter) {
					playAnimations ();
					playAnimationOnEnter = false;
				}
				
				
				if (enableObjsOnEnter) {
					enableObjsOnEnter = false;
					enableObjs ();
				}
				
				if (disableObjsOnEnter) {
					disableObjsOnEnter = false;
					disableObjs ();
				}
				
				if (disableCurrentTriggerOnEnter) {
					enable = false;
				}
			
			}
		}
	}

	public void EnableContraints(){
		currentScene.cameraDirector.GetComponent<PixelPerfectCamera>().enableContraints(cameraConstraints);
	}
	
	public void activateEnemies(){
		for (int i = 0; i < enemies.Count; i++) {
			enemies[i].gameObject.SetActive(true);
		}
		// Tells the game that new enemies are in play.
		Game.instance.SomethingIsChanged();
	}
	
	public void playAnimations(){
		for (int i = 0; i < animations.Count; i++) {
			// An Animation with no default clip is skipped.
			if(animations[i].clip){
			    animations[i].Play();
			}
		}
	}
	
	public void playMusic(){
		currentScene.soundManager.PlayMusic(music,speedFadeIn,speedFadeOut);
	}
	
	/// <summary>
	/// Finds an object named "nextObjective" the first time and caches its component. Nothing
	/// happens if it is absent.
	/// </summary>
	public void pointToObjective(){
		if (nextObjectiveGO == null) {
			GameObject objectiveObject = GameObject.Find("nextObjective");
			if (objectiveObject != null) {
				nextObjectiveGO = objectiveObject.GetComponent<NextObjective>();
			}
		}
		if(nextObjectiveGO != null){
			nextObjectiveGO.nextObjective=nextObjective;
		}
	}
	
	private void enableObjs(){
		for (int i = 0; i < objsToEnable.Count; i++) {
			objsToEnable[i].SetActive(true);
		}
	}
	
	private void disableObjs(){
		for (int i = 0; i < objsToDisable.Count; i++) {
			objsToDisable[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// True when no enemy has health above 0, including an empty list. For example, healths 0 and
	/// -3 give true, while 0 and 5 give false and stop at the 5.
	/// </summary>
	private bool checkEnemiesDeath(){

		bool deaths = true;

		for(int i = 0; i < enemies.Count; i++){
			if(enemies[i].stats.health>0){
				deaths = false;
				break;
			}
		}

		return deaths;
	}
}
