/*
 * Crossfades music between two looping AudioSources. PlayMusic starts the clip on source 2 when
 * source 1 is playing, otherwise on source 1, and flags the other source to fade out. Update ramps
 * volumes by deltaTime times the fade speed, clamps them at 0 or 1, and stops a source once
 * silent. Start must run before PlayMusic, because it creates the sources.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	AudioSource musicSource1;
	AudioSource musicSource2;

	bool stopping1=false;
	bool stopping2=false;
	bool play1=false;
	bool play2=false;

	float sFadeIn = .3f;
	float sFadeOut = .2f;
		
	// Use this for initialization
	void Start () {
		// An existing AudioSource is reused as source 1 with its settings untouched; only added
		// sources get volume 0 and looping.
		musicSource1 = gameObject.GetComponent<AudioSource>();
		if (!musicSource1) {
			musicSource1 = gameObject.AddComponent<AudioSource>();
			musicSource1.volume = 0f;
			musicSource1.playOnAwake = false;
			musicSource1.loop = true;
		}
		if(!musicSource2){
			musicSource2 = gameObject.AddComponent<AudioSource>();
			musicSource2.volume = 0f;
			musicSource2.playOnAwake = false;
			musicSource2.loop = true;
		}
	}

	public void setCurveFadeIn(AnimationCurve curve){
		// Sets a CustomRolloff curve on source 1 only; the fades in Update do not use it.
		musicSource1.SetCustomCurve(AudioSourceCurveType.CustomRolloff,curve);
	}

	public void PlayMusic(AudioClip clip, float speedFadeIn=1f,float speedFadeOut=1f) {
		
		sFadeIn = speedFadeIn;
		sFadeOut = speedFadeOut;

		//ya hay musica? aputalo pues
		if(musicSource1.isPlaying){
			stopping1 = true;
			stopping2 = false;

			play1 =false;
			play2 = true; 
			//empezamos la musica
			musicSource2.clip = clip;
			// The new source keeps its current volume and rises from there.
			musicSource2.Play();
		}else{
			stopping2 = true;
			stopping1= false;

			play2=false;
			play1 = true;

			//empezamos la musica
			musicSource1.clip = clip;
			musicSource1.Play();
		}
	}

	// Update is called once per frame
	void Update () {
		if (stopping1) {
			musicSource1.volume -= 1f * Time.deltaTime * sFadeOut;
			if(musicSource1.volume <= 0f){
				musicSource1.volume = 0f;
				stopping1=false;
				musicSource1.Stop();
			}
		}

		if (stopping2) {
			
			musicSource2.volume -= 1f * Time.deltaTime * sFadeOut;
			if(musicSource2.volume <= 0f){
				musicSource2.volume = 0f;
				stopping2=false;

				musicSource2.Stop();
			}
		}

		if(play1){
			// From 0 at the default speed of 0.3, full volume takes about 3.3 seconds.
			musicSource1.volume += 1f * Time.deltaTime * sFadeIn;
			if(musicSource1.volume >= 1f){
				musicSource1.volume = 1f;
				play1 = false;
			}
		}
		if(play2){
			musicSource2.volume += 1f * Time.deltaTime * sFadeIn;
			if(musicSource2.volume >= 1f){
				musicSource2.volume = 1f;
				play2 = false;
			}
		}

	}
}
