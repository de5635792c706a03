using UnityEngine;

/// <summary>
/// The menu's sounds, on the menu camera: plays clip number id on the camera's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip[] clips;

	public void PlaySound(int id, float volumen){
		GetComponent<AudioSource>().clip = clips[id];
		GetComponent<AudioSource>().volume = volumen;
		GetComponent<AudioSource>().Play();
	}
}
