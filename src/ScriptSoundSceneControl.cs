using UnityEngine;
using System.Collections;
/// <summary>
/// The scene's music, on the object XSoundSceneControl.
/// </summary>
public class ScriptSoundSceneControl : MonoBehaviour {
	public AudioClip music;
	public float volume;
	
	void Start(){
		volume = GlobalVar.soundVolume;
		AudioSource.PlayClipAtPoint(music,Vector3.zero,volume);
	}
	
	/// <summary>
	/// Lowers the music to silence over a second, before the scene changes.
	/// </summary>
	void changeSceneMusicDown(){
		StartCoroutine(musicDown());
	}
	
	IEnumerator musicDown(){
		while(volume > 0){
			yield return null;
			volume = Mathf.Max(0, volume - GlobalVar.soundVolume * Time.deltaTime);
		}
	}
}
