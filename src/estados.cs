/*
 * Runs the static game state inicial → corriendo → muerto. During inicial it shows a countdown,
 * then starts the run, hides ads and switches the UI. Once on muerto it saves the run, shows ads,
 * checks challenges, and after three seconds opens the game-over screen.
 */
using UnityEngine;
using System.Collections;

public class estados : MonoBehaviour {
	
	public enum estates { inicial, corriendo, muerto } ;

	public static estates estadoActual = estates.inicial;

	public animacionAvatar avatar;

	public UILabel number;
	public UILabel numberShadow;
	float temporizador = 4.0f;

	public NGUIGestorJuego gestorJuego;

	bool guardarPartida = true;

	private LeadBoltAdd anuncios;

	public static bool social;

	// Use this for initialization
	void Start () {

		datosPersonales.CargarDatos();

		anuncios = GameObject.Find("LeadBoltAdd").GetComponent<LeadBoltAdd>();


	}

	// Update is called once per frame
	void Update () {

	
		if(estadoActual == estates.inicial)
		{
			// The label is drawn before the decrement, so "4" shows for one frame, then 3, 2 and 1
			// for about a second each.
			numberShadow.text = ((int)temporizador).ToString();
			number.text = ((int)temporizador).ToString();

			temporizador -= Time.deltaTime;
			if(temporizador < 1.0f)
			{
				number.enabled = false;
				numberShadow.enabled = false;
				// Relies on the enum order to move from inicial to corriendo.
				estadoActual ++;
				avatar.TriggerCorrer();
				temporizador = 4.0f;
				
				try{
				AdvertisementHandler.HideAds();
				}catch(System.Exception e){}
				gestorJuego.GoToContinue();

			}


		}

		// guardarPartida makes the death handling run once per instance, even though the state
		// stays muerto on every later frame.
		if(estadoActual == estates.muerto && guardarPartida)
		{
			try{
				anuncios.mostrarAnuncio();
			}catch(System.Exception e){}
			guardarDatosDePartida.guardarDatosPartida();
			guardarPartida = false;

			try{
			AdvertisementHandler.ShowAds();
			}catch(System.Exception e){}


			GameObject.Find("comprobarRetos").GetComponent<comprobarRetosCompletados>().comprobarRetos();


			StartCoroutine(Esperar());
		}

	}

	IEnumerator Esperar()
	{
		// Once set, OnApplicationPause stops opening the pause screen, and nothing here clears it.
		social = true;
		gestorJuego.GoToNone();
		yield return new WaitForSeconds(3.0f);
		gestorJuego.GoToGameOver();

	}

	void OnApplicationPause()
	{
		if(!social )
			gestorJuego.GoToPause();
	}
}
