using UnityEngine;
/// <summary>
/// The tutorial's hint icons, on the object TutorIconControl. stateTu is the tutorial's step: 1 when
/// this control starts, the upgrade step. ScriptGUIMainGame moves it on and asks for icons.
/// </summary>
public class ScriptTutorialIconControl : MonoBehaviour {
	public static int stateTu;
	public GameObject[] icons;
	
	void Start(){
		stateTu = 1;
	}
	
	/// <summary>
	/// Shows icon n and hides the one shown before.
	/// </summary>
	void activeIcon(int n){
		foreach(GameObject icon in icons)
			icon.active = false;
		icons[n].active = true;
	}
}
