/*
 * Snaps sprite positions to a grid. AddTo puts the component on every SpriteRenderer in a
 * hierarchy and marks odd-width textures for a small x offset. While an object moves, the shader
 * gets a model-view matrix built from the snapped position with _Snapped set to 1. On the first
 * still frame the flag is cleared and the transform itself is moved onto the grid.
 */
using UnityEngine;

public class SpriteSnapper : MonoBehaviour {	
	
	static Vector3 snap = new Vector3(PixelPerfectCamera.PIXELS_FOR_UNIT, 17.320507f, 10);

	public bool addHalfX = false;

	const float BACKGROUND_SPRITE_PIXELS_IN_ONE_UNITY_UNIT = 20f;
	const float COS_30 = 0.5f;
	const float SIN_30 = 0.8660254f;


	/// <summary>
	/// Floors each axis to a step of 1/snap. With x at 1/20, x 1.23 becomes floor(24.6)/20 = 1.2,
	/// plus 0.015 when halfX.
	/// </summary>
	public static Vector3 GetSnapPosition(Vector3 position, bool halfX = false){
		return new Vector3(Mathf.Floor(position.x * snap.x)/snap.x + (halfX ? 0.015f : 0), Mathf.Floor(position.y * snap.y)/snap.y,Mathf.Floor(position.z * snap.z)/snap.z);
	}

	public static void AddTo(GameObject go){
		if (go == null) {
			return;
		}
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if(sr != null){
			SpriteSnapper ss = go.GetComponent<SpriteSnapper>();
			if(ss == null){
				ss = go.AddComponent<SpriteSnapper>();
			}
			// Odd texture widths, such as 33 pixels, get the x offset.
			if(sr.sprite != null && sr.sprite.texture.width % 2 == 1){
				ss.addHalfX = true;
			}
		}

		foreach(Transform t in go.transform){
			AddTo(t.gameObject);
		}
	}

	// Use this for initialization
	public void Start () {
		AddTo(gameObject);
		if(!Check()){
			return;
		}
	}
	
	Vector3 _currentPos;
	Vector3 _lastPos;
	float _updateTick = 0;

	Vector3 _lastcameraPosition;

	bool _wasSnapped = false;

	public void LateUpdate () {
		if(!Check()){
			return;
		}
		//last chance to update
		_currentPos = transform.position;

		if(_currentPos != _lastPos){
		
		
			if(!_wasSnapped){
				_renderer.material.SetFloat("_Snapped", 1);	//apply snapping
			}

			//Set global var of new snapped position
			_renderer.material.SetMatrix("UNITY_MATRIX_MV_SNAPPED", Camera.main.worldToCameraMatrix *
                             Matrix4x4.TRS(GetSnapPosition(_currentPos,addHalfX), transform.rotation, transform.lossyScale));
			_wasSnapped=true;
			_lastPos = _currentPos;
		}else if (_wasSnapped){
			_renderer.material.SetFloat("_Snapped", 0);	//remove snapping
			// Storing the snapped position as the last one means the next frame sees no movement
			// and does nothing.
			transform.position = GetSnapPosition(_currentPos,addHalfX);
			_lastPos = transform.position;
			_wasSnapped = false;
		}
	}


	bool _noRenderer = false;
	Renderer _renderer;
	/// <summary>
	/// Caches the renderer and permanently gives up once none is found. A disabled renderer skips
	/// snapping without being forgotten.
	/// </summary>
	bool Check()
	{
		if(_noRenderer) {
			return false;
		}
		if(_renderer == null){
			_renderer = gameObject.GetComponent<Renderer>();
		}
		if(_renderer == null){
			_noRenderer = true;
			return false;
		}
		return _renderer.enabled;
	}
}
