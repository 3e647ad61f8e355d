// Stand-in for the LunarAdmob ad plug-in: no ads are served here. cur is set when its object wakes,
// and HideBanner only logs that the banner is hidden.
using UnityEngine;

public class LunarAdmob : MonoBehaviour {
	public static LunarAdmob cur;
	
	void Awake(){
		cur = this;
	}
	
	public void HideBanner(){
		Debug.Log("banner hidden");
	}
}
