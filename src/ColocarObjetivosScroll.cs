/*
 * Shows the challenges from manejarObjetivos as a vertical list. The content height is sized from
 * the number of challenges, then the shared prefab is relabelled and cloned once per challenge,
 * with a filled star when the challenge is completed and an empty slot otherwise.
 */
using UnityEngine;

public class ColocarObjetivosScroll : MonoBehaviour {
	
	private int size, alt;
	private float posInicial, posActual;
	public GameObject prefab;
	public UIWidget scroll;
	private string[] retos;
	private bool[] conseguido;
	public GameObject scrollObject;
	
	void Start () {
		manejarObjetivos.getRetos(out retos, out conseguido);
		
		// For example, 5 challenges give 5*106 + 3*20 + 30 = 620 units of height.
		alt = retos.Length * 106 + (retos.Length - 2) * 20 + 30;
		scroll.SetDimensions(958, alt);
		
		posInicial = -74;
		posActual = posInicial;
		for (int i = 0; i < retos.Length; i++) {
			prefab.name = "Objetivo" + i;
			prefab.transform.Find("Label").GetComponent<UILabel>().text = retos[i];
			if(conseguido[i])
				prefab.transform.Find("Icono").GetComponent<UISprite>().spriteName = "Star";
			else
				prefab.transform.Find("Icono").GetComponent<UISprite>().spriteName = "Star_slot";
				
			NGUITools.AddChild(scrollObject, prefab).transform.localPosition = new Vector3(0, posActual, 0);
			
			// Each row sits 126 units below the previous one, which is the 106 row height plus the
			// 20 gap.
			posActual -= 126;
		}
	}
}
