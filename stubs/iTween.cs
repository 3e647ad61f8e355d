// Stand-in for the iTween plug-in: only the calls this project makes. The camera fade is an object
// "iTween Camera Fade" whose renderer covers the screen; its alpha moves over game time as frames run.
using UnityEngine;
using System;
using System.Collections;

public class iTween : MonoBehaviour {
	static iTween fade;
	float from, to, time = 1, elapsed;
	
	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable();
		for(int i=0;i<args.Length;i+=2)
			hash[args[i]] = args[i+1];
		return hash;
	}
	
	// Every caller fades with time 0, so the alpha is set at once.
	public static void FadeTo(GameObject target, Hashtable args){
		target.renderer.material.color.a = Convert.ToSingle(args["alpha"]);
	}
	
	public static GameObject CameraFadeAdd(Texture2D texture){
		if(GameObject.Find("iTween Camera Fade") == null){
			GameObject cover = new GameObject("iTween Camera Fade");
			cover.AddComponent<Renderer>().material.color = Color.clear;
			fade = cover.AddComponent<iTween>();
			fade.StartCoroutine(fade.run());
		}
		fade.renderer.material.mainTexture = texture;
		return fade.gameObject;
	}
	
	public static void CameraFadeFrom(float amount, float time){
		fade.tween(amount, 0, time);
	}
	
	public static void CameraFadeTo(float amount, float time){
		fade.tween(fade.renderer.material.color.a, amount, time);
	}
	
	void tween(float from, float to, float time){
		this.from = from;
		this.to = to;
		this.time = time;
		elapsed = 0;
		renderer.material.color.a = from;
	}
	
	IEnumerator run(){
		while(true){
			yield return null;
			elapsed += Time.deltaTime;
			renderer.material.color.a = from + (to - from) * Math.Min(1, elapsed / time);
		}
	}
}
