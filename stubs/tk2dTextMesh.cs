// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh): it shows the text and colour as of the last Commit().
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	public Color color = Color.white;
	public string shownText = "";
	public Color shownColor = Color.white;
	
	public void Commit(){
		shownText = text;
		shownColor = color;
	}
}
