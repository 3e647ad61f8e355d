// Stand-in for NGUI's label (UILabel): only its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}
