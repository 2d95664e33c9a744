/*
 * Lays out one tutorial card per text in administradorIdiomas.tutorial along a horizontal strip.
 * The width formula matches the upgrade shop, with 850-wide cards and 50 gaps. Each clone is
 * titled with its 1-based number and placed 900 units right of the previous one, starting at 473.
 */
using UnityEngine;

public class ColocarTutorialScroll : MonoBehaviour {
	
	private int size, anch;
	private float posInicial, posActual;
	public GameObject prefab;
	public GameObject scrollObject;
	public UIWidget scroll;
	
	void Start () {
		
		anch = administradorIdiomas.tutorial.Length * 850 + (administradorIdiomas.tutorial.Length - 2) * 50 + 160;
		
		scroll.SetDimensions(anch, 1174);
		
		posInicial = 473;
		posActual = posInicial;
		for (int i = 0; i < administradorIdiomas.tutorial.Length; i++) {
			prefab.name = "Tutorial" + i;
			
			// Titles start at 1, so index 0 is titled "Tutorial 1".
			prefab.transform.Find("Texto/Titulo").GetComponent<UILabel>().text = "Tutorial " + (i+1);
			
			prefab.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.tutorial[i];
			
			NGUITools.AddChild(scrollObject, prefab).transform.localPosition = new Vector3(posActual, 0, 0);
			
			posActual += 900;
		}
	}
}
