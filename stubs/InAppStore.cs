// Stand-in for the in-app store plug-in: billing is not rebuilt. On OpenBuy it answers a frame later
// with OpenBuyTable, its product list; it makes no purchase and never answers paid.
using UnityEngine;
using System.Collections;

public class InAppStore : MonoBehaviour {
	void OpenBuy(){
		StartCoroutine(answer());
	}
	
	IEnumerator answer(){
		yield return null;
		SendMessage("OpenBuyTable");
	}
}
