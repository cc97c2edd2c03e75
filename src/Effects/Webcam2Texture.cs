/*
 * Starts the default webcam when at least one device exists and shows its feed through the
 * assigned ScreenOverlay's texture. The webcam is stopped when the component is destroyed.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;


public class Webcam2Texture : MonoBehaviour
{	
	WebCamTexture webcamTexture;
	public ScreenOverlay screenOverlay;
	public GameObject director;

	// Use this for initialization
	void Start ()
	{
		if (WebCamTexture.devices.Length > 0) {
			webcamTexture = new WebCamTexture ();
			webcamTexture.Play ();
			screenOverlay.texture = webcamTexture;
		} 

	}

	void OnDestroy ()
	{
		// Stays null when Start found no device, so there is nothing to stop.
		if (webcamTexture != null) {
			webcamTexture.Stop ();
		}
	}

	public RenderTexture rt;
	Texture2D tx;
	Color[,] _lastSample;
	public Texture2D debugTx;
	public Renderer debugView;

	Vector3 change = Vector3.zero;
	// Update is called once per frame
	public void Update ()
	{
		if (webcamTexture == null){ return; }
	}
}
