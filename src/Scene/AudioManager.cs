/*
 * Static helpers for one-shot sound effects, loading clips by name from Resources under SoundFx.
 * Null clips are ignored.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

public static void PlaySfx(AudioClip clip, Vector3 position) {
        if(clip == null) return;
        float pausedTimeScale = Time.timeScale;
        // timeScale is forced to 1 only for the call and then restored, for example back to 0
        // while paused.
        Time.timeScale = 1f;
        AudioSource.PlayClipAtPoint(clip, position);
        Time.timeScale = pausedTimeScale;
        return;
    }
    
    public static void PlaySfx(string sfxName, Vector3 position) {
        AudioClip clip = Resources.Load("SoundFx/"+sfxName) as AudioClip;
        PlaySfx(clip, position);
	}

	public static void PlaySfx(string sfxName) {
        // Without a position, the sound plays at the main camera.
        PlaySfx(sfxName, Camera.main.transform.position);
	}

	public static void PlaySfxOnGameObject(AudioClip clip, GameObject gameObject){ 
		if(clip == null) return;
		float pausedTimeScale = Time.timeScale;
		Time.timeScale = 1f;
		
		//creamo componete sound
		AudioSource aSrc = gameObject.GetComponent<AudioSource>();
		if (!aSrc) {
			aSrc = gameObject.AddComponent<AudioSource>();
		}
		
		aSrc.clip = clip;
		aSrc.spatialBlend = 0f; //2d
		aSrc.volume = .5f;
		aSrc.Play();
		Time.timeScale = pausedTimeScale;
		return;
	}

	public static void PlaySfxOnGameObject(string sfxName, GameObject gameObject) {
		AudioClip clip = Resources.Load("SoundFx/"+sfxName) as AudioClip;
		PlaySfxOnGameObject (clip, gameObject);
	}
}
