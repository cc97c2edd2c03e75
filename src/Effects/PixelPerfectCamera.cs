/*
 * Moves and zooms the camera each LateUpdate according to the dialogue view's status. While a
 * dialogue sentence with camera type "zoom" plays, the camera eases toward the named character and
 * narrows to orthographic size 4. Otherwise it eases toward the average position of targets at
 * size 5, or 7.5 when the static zoomOut flag is set. The height never changes. The edge
 * constraints object is switched off when a zoom begins and back on once the follow zoom settles.
 */
using UnityEngine;
using System.Collections.Generic;

public class PixelPerfectCamera : MonoBehaviour {

	public const int PIXELS_FOR_UNIT = 20;
	public const float UNITS_FOR_PIXEL = 1f/PIXELS_FOR_UNIT;

	const float BACKGROUND_SPRITE_PIXELS_IN_ONE_UNITY_UNIT = 20f; 
	const float COS_30 = 0.5f;
	const float SIN_30 = 0.8660254f;
	
	public Camera ppCamera;
	Vector3 levelCentrePosition;
	public List<Transform> targets = new List<Transform>();

	public PixelCameraZoom[] cameraZoomValues;
	public static bool zoomOut=false;
	public PixelCameraZoom tempCameraZoomValue;

	public PixelPostProcess pixelFilter;

	private bool _applyContraints;
	public Vector2 _constraints = Vector2.zero;

	Vector3 _lastDelta;
	
	Vector3 snap = new Vector3(PixelPerfectCamera.PIXELS_FOR_UNIT, 17.320507f, 10);

	public DIRECTORSTATE state;
	private DIRECTORSTATE _oldState;

	public CameraEdgeConstraints edgeConstraints;

	public enum DIRECTORSTATE{
		followMidPoint	= 0
		, dialogue	= 1
	}


	/// <summary>
	/// Viewport gets width 1.25 and height equal to the screen aspect ratio, so 1920×1080 gives a
	/// height of about 1.78. ppCamera must have a target texture assigned before Awake.
	/// </summary>
	void Awake () {
		RenderTexture renderTexture = ppCamera.targetTexture;
		float width = renderTexture.width;
		float height = renderTexture.height;
		
		float zoom = 1.0f;
		
		float aspectZoom = (float)Screen.width / (float)Screen.height;
		ppCamera.rect = new Rect(0f, 0f, 1.25f, aspectZoom * zoom );

		ppCamera.ResetAspect();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		DirectorUpdate();

	}
	/// <summary>
	/// Only stores the vector and raises the flag; SceneTrigger calls this and disableConstraints.
	/// </summary>
	public void enableContraints(Vector2 constraints){
		_applyContraints = true;
		_constraints = constraints;
	}
	
	public void disableConstraints(){
		_applyContraints = false;
	}

	private void DirectorUpdate(){
		if (edgeConstraints == null) {
			edgeConstraints = FindObjectOfType<CameraEdgeConstraints>();
		}

		// Recomputed from the dialogue view every frame, so a state set from outside lasts only
		// until the next LateUpdate.
		state = Dialogueview.Instance.status == Dialogueview.DialogueStatus.PLAYING ? DIRECTORSTATE.dialogue : DIRECTORSTATE.followMidPoint;

		switch (state) {
			case DIRECTORSTATE.followMidPoint:
			StandardFollowTargets();

			break;
			case DIRECTORSTATE.dialogue:
			DialogueSentence sentence = Dialogueview.Instance.GetCurrentSentence();
			if (sentence == null) {
				// With no current sentence the camera neither moves nor zooms this frame.
				state = DIRECTORSTATE.followMidPoint;
			}else{
			
				switch(sentence.cameraType){

				case "zoom":
					GameObject character = GameObject.Find(sentence.character);
					if (character != null) {
						Vector3 targetPosition = character.transform.position;
						targetPosition.y = transform.position.y;
						targetPosition.z -= 8.23f;

						transform.position = Vector3.Lerp(transform.position, targetPosition, 5f * Time.deltaTime);
					}
			
					// This differs from the previous frame's state only on the first dialogue
					// frame. Edge constraints are therefore disabled once per zoom, and not at all
					// when marked already active.
					if (state != _oldState && edgeConstraints != null && !edgeConstraints.alreadyActive) {
						edgeConstraints.gameObject.SetActive(false);
					}

					ppCamera.orthographicSize = Mathf.Lerp(ppCamera.orthographicSize, 4f, 2f * Time.deltaTime);
					if (Mathf.Abs(ppCamera.orthographicSize - 4f) < 0.01f) {
						ppCamera.orthographicSize = 4f;
					}

					break;
				default:

					StandardFollowTargets();
					break;

				}


				break;
			}

			break;
		}
		
		_oldState = state;
	}

	private void StandardFollowTargets(bool immediate = false){
		Vector3 finalPos = Vector3.zero;
		for (int i = 0; i < targets.Count; i++) {
			Transform target = targets[i];
			finalPos += target.position;
		}
		
		// Needs at least one target, because an empty list divides by zero and makes x and z NaN.
		// Height stays put and z is pulled back by a fixed offset.
		finalPos /= targets.Count;
		finalPos.y = transform.position.y;
		finalPos.z -= 8.23f;
		
		if (!immediate) {
			// Each frame closes a fraction of the remaining gap; at 60 fps, 2f*deltaTime is about
			// 3.3%.
			transform.position = Vector3.Lerp(transform.position, finalPos, 2f * Time.deltaTime);
		} else {
			transform.position = finalPos;
		}
		
		float targetZoom = zoomOut ? 7.5f : 5f;
		ppCamera.orthographicSize = Mathf.Lerp(ppCamera.orthographicSize, targetZoom, 5f * Time.deltaTime);
		// Snapping within 0.01 ends the ease exactly on the target, and only then can edge
		// constraints come back on.
		if (Mathf.Abs(ppCamera.orthographicSize - targetZoom) < 0.01f) {
			ppCamera.orthographicSize = targetZoom;
			if (edgeConstraints != null && !edgeConstraints.gameObject.activeSelf && !edgeConstraints.alreadyActive) {
				edgeConstraints.gameObject.SetActive(true);
			}
		}
	}
}
