using UnityEngine;

/// <summary>
/// Shows one in-game panel at a time. The record flags are raised by guardarDatosDePartida and
/// lowered once the game-over panel has shown them.
/// </summary>
public class NGUIGestorJuego : MonoBehaviour {

	public static bool recordMetros = false;
	public static bool recordBalones = false;

	public GameObject panelJuego;
	public GameObject panelPausa;
	public GameObject panelGameOver;

	public UILabel metros;
	public UILabel balones;
	public UILabel recordMetrosLabel;
	public UILabel recordBalonesLabel;
	public UILabel nombre;

	void mostrar (GameObject panel) {
		panelJuego.SetActive(panel == panelJuego);
		panelPausa.SetActive(panel == panelPausa);
		panelGameOver.SetActive(panel == panelGameOver);
	}

	public void GoToContinue () {
		mostrar(panelJuego);
		Time.timeScale = 1;
	}

	public void GoToPause () {
		mostrar(panelPausa);
		Time.timeScale = 0;
	}

	public void GoToNone () {
		mostrar(null);
	}

	/// <summary>
	/// A new record sends the player's bests to the ranking under the name in the panel.
	/// </summary>
	public void GoToGameOver () {
		mostrar(panelGameOver);
		metros.text = marcador.metros + " m";
		balones.text = "" + marcador.numeroBalones;
		recordMetrosLabel.enabled = recordMetros;
		recordBalonesLabel.enabled = recordBalones;
		if(recordMetros || recordBalones)
			FuncionesKii.GuardarNuevasEstadisticas(nombre.text, datosPersonales.personales.mejorPartidaBalones, datosPersonales.personales.mejorPartidaMetros);
		recordMetros = false;
		recordBalones = false;
	}
}
