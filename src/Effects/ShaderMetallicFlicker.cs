using UnityEngine;

public class ShaderMetallicFlicker : MonoBehaviour {

	public Renderer renderer;

	public int materialIndex;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// A new metallic value between 0.1 and 0.4 each frame. materialIndex must be within the
		// renderer's materials array.
		renderer.materials [materialIndex].SetFloat ("_Metallic", Random.RandomRange (0.1f, 0.4f));
		
	}
}
