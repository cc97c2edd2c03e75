/*
 * Full-screen pixelation effect. Each rendered frame it pushes pixel width and height to the
 * material and blits the source through it. It can first ease pixelWidth down toward 1 or up
 * toward 60, and lerpToMax takes over by clearing lerpToOne.
 */
using UnityEngine;

public sealed class PixelPostProcess : PostProcessBase 
{
	PixelPerfectCamera ppcamera;
	Camera camera;
	public bool lerpToOne = false;
	public bool lerpToMax = false;

	public float pixelWidth = 16f;
	public float pixelHeight = 16f;

	void Awake()
	{
		shader = Shader.Find("ImageEffects/PixelPostProcess");
	}

	void Start()
	{
		material.SetFloat("_PixWidth", pixelWidth);
		material.SetFloat("_PixHeight", pixelHeight);

		ppcamera = FindObjectOfType<PixelPerfectCamera>();
		if (ppcamera!=null)
		{
			material.SetFloat("_CameraZoom", Mathf.Pow(2f, 0f));		//we need this for our unscaling plx
		}

		camera = gameObject.GetComponent<Camera>();
	}

	void Update()
	{
	}
	
	void OnRenderImage(RenderTexture source, RenderTexture destination) 
	{
		if (lerpToOne){
			// Truncating before the lerp drops about one pixel per frame. At 60 fps, 16 becomes
			// 14.9, then 14, and so on.
			pixelWidth = Mathf.Lerp((int)pixelWidth, 1f, 0.4f * Time.deltaTime);
		}
		if (lerpToMax){
			lerpToOne =false;
			pixelWidth = Mathf.Lerp((int)pixelWidth, 60f, 3f * Time.deltaTime);

		}
		material.SetFloat("_PixWidth", pixelWidth);
		material.SetFloat("_PixHeight", pixelHeight);
		material.SetFloat("_CameraZoom", Mathf.Pow(2f, 0f));		//we need this for our unscaling plx
		Graphics.Blit (source, destination, material);        
	}

}
