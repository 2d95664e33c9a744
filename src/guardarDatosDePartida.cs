/*
 * Folds the finished run's marcador scores into the shared profile, marks new records for
 * NGUIGestorJuego, and saves the profile.
 */
using UnityEngine;

public class guardarDatosDePartida : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void guardarDatosPartida()
	{

		// The balls collected go into both spendable credit and the lifetime total.
		datosPersonales.personales.balonesActualesCredito += marcador.numeroBalones;
		datosPersonales.personales.metrosTotales += marcador.metros;
		datosPersonales.personales.balonesTotales += marcador.numeroBalones;

		// Only a strictly better run counts, so equalling the best leaves the record flag unset.
		if(marcador.metros > datosPersonales.personales.mejorPartidaMetros)
		{
			datosPersonales.personales.mejorPartidaMetros = marcador.metros;
			NGUIGestorJuego.recordMetros = true;
		}
		
		if(marcador.numeroBalones > datosPersonales.personales.mejorPartidaBalones)
		{
			datosPersonales.personales.mejorPartidaBalones = marcador.numeroBalones;
			NGUIGestorJuego.recordBalones= true;
		}

		datosPersonales.GuardarDatos();

	}
}
