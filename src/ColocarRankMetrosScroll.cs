/*
 * Fills the distance leaderboard in the same way as the ball ranking. It fetches the next page
 * from FuncionesKii, sizes the content from the row count, and clones one prefab per row, with the
 * score suffixed " m".
 */
using UnityEngine;

public class ColocarRankMetrosScroll : MonoBehaviour {
	
	private int size, alt, j;
	private float posInicial, posActual;
	public GameObject prefab;
	public string[] nombres;
	public int[] metros;
	public UIWidget scroll;
	public GameObject scrollObject;
	
	void Start () {
		FuncionesKii.ObtenerMejoresEstadisticasMetrosSiguiente(out nombres, out metros);
		
		// For example, 25 rows give 25*106 + 23*20 + 30 = 3140 units of height.
		alt = nombres.Length * 106 + (nombres.Length - 2) * 20 + 30;
		scroll.SetDimensions(958, alt);
		
		posInicial = -74;
		posActual = posInicial;
		for (int i = 0; i < nombres.Length; i++) {
			j = i +1;
			prefab.name = "Rank" + j;
			prefab.transform.Find("LabelName").GetComponent<UILabel>().text = j+"º. " +nombres[i];
			prefab.transform.Find("LabelStat").GetComponent<UILabel>().text = ""+metros[i] + " m";
				
			NGUITools.AddChild(scrollObject, prefab).transform.localPosition = new Vector3(0, posActual, 0);
			
			posActual -= 126;
		}
	}
}
