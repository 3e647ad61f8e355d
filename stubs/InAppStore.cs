// Stand-in for the in-app store plug-in: billing is not rebuilt. On OpenBuy it answers 10 frames later
// with OpenBuyTable, its product list; it makes no purchase and never answers paid.
using UnityEngine;
using System.Collections;

public class InAppStore : MonoBehaviour {
	void OpenBuy(){
		StartCoroutine(answer());
	}
	
	IEnumerator answer(){
		for(int i=0;i<10;i++)
			yield return null;
		SendMessage("OpenBuyTable");
	}
}
