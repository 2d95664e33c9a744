/*
 * Fills the ball-count leaderboard. It fetches the next page of names and scores from
 * FuncionesKii, sizes the scroll content for that many rows, and clones the prefab once per row,
 * 126 units apart going down. Each visit continues from where the previous page ended.
 */
using UnityEngine;

public class ColocarRankBalonesScroll : MonoBehaviour {
	
	private int size, alt, j;
	private float posInicial, posActual;
	public GameObject prefab;
	public string[] nombres;
	public int[] balones;
	public UIWidget scroll;
	public GameObject scrollObject;
	
	void Start () {
		FuncionesKii.ObtenerMejoresEstadisticasBalonesSiguiente(out nombres, out balones);
		
		alt = nombres.Length * 106 + (nombres.Length - 2) * 20 + 30;
		scroll.SetDimensions(958, alt);
		
		posInicial = -74;
		posActual = posInicial;
		for (int i = 0; i < nombres.Length; i++) {
			// j is the 1-based rank that is displayed, so row 0 shows 1º.
			j = i +1;
			prefab.name = "Rank" + j;
			prefab.transform.Find("LabelName").GetComponent<UILabel>().text = j+"º. " +nombres[i];
			prefab.transform.Find("LabelStat").GetComponent<UILabel>().text = ""+balones[i];
				
			NGUITools.AddChild(scrollObject, prefab).transform.localPosition = new Vector3(0, posActual, 0);
			
			posActual -= 126;
		}
	}
}
