/*
 * Credits screen that ignores keys for its first two seconds. After that, any key speeds time up
 * to 15 times and pixelates the screen. Update then eases time back toward normal, and once it is
 * close the main menu loads.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	/// <summary>
	/// Turned on by the EnableInput call that Start schedules through Invoke.
	/// </summary>
	bool isInputEnabled;
	bool exit;
	
	public PixelPostProcess pixels;

	/// <summary>
	/// Real time at the last frame, used because scaled time is distorted while time is sped up.
	/// </summary>
	float lastRT;

	void Start(){
		lastRT = Time.realtimeSinceStartup;
		this.Invoke("EnableInput", 2);
	}
	
	void EnableInput(){
		isInputEnabled = true;
	}
	
	void Update(){
		// Real-time frame length, which does not change with Time.timeScale.
		float deltaTime = Time.realtimeSinceStartup - lastRT;
		lastRT = Time.realtimeSinceStartup;

		if(exit){
			// When the speed-up falls to 1.8 or below, the pixel effect starts moving toward its
			// maximum.
			if(Time.timeScale <= 1.8f){
				pixels.lerpToMax = true;
			}
			// At 1.2 or below, time is reset to normal before the next scene loads, so the
			// speed-up does not carry over.
			if(Time.timeScale <= 1.2f){
				Time.timeScale = 1;
				Application.LoadLevel("MainMenuScreen");
			}
		}else{
			// The first key press after the delay starts the exit sequence once; later presses are
			// ignored.
			if(isInputEnabled && Input.anyKey){
				Time.timeScale = 15;
				pixels.pixelWidth = pixels.pixelHeight = 1;
				exit = true;
			}
		}

		// Moves a fraction of the way back to 1 each frame. For example, a 0.016 s frame moves 15
		// by 0.032 of the gap, to about 14.55, so the slowdown is fast at first and then eases
		// off.
		Time.timeScale = Mathf.Lerp(Time.timeScale, 1, deltaTime * 2);
	}
}
