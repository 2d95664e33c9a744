using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game keeps its state in statics, as in the engine, so the tests run one at a time on one data
/// folder; each starts from a fresh install (no saved files, default progress, empty scene).
/// </summary>
static class Comun {

	public static readonly string datos = Path.Combine(Path.GetTempPath(), "juego-pruebas-" + Environment.ProcessId);

	[ModuleInitializer]
	internal static void Iniciar () {
		Application.persistentDataPath = datos;
		Environment.SetEnvironmentVariable("KII_DATA", Path.Combine(datos, "kii"));
	}

	public static void Nuevo () {
		if(Directory.Exists(datos))
			Directory.Delete(datos, true);
		Directory.CreateDirectory(datos);
		datosPersonales.personales = new datosPersonales.datos();
		Host.Clear();
		Time.timeScale = 1;
		Input.touches = new Touch[0];
		Input.acceleration = Vector3.zero;
		Screen.width = 1080;
		Screen.height = 1920;
		Application.systemLanguage = SystemLanguage.Spanish;
		estados.estadoActual = estados.estates.inicial;
		estados.social = false;
		NGUIGestorJuego.recordMetros = NGUIGestorJuego.recordBalones = false;
	}

	/// <summary>The progress is saved on the device and the app closes: nothing is left in memory.</summary>
	public static void CerrarApp () {
		datosPersonales.GuardarDatos();
		datosPersonales.personales = new datosPersonales.datos();
	}

	/// <summary>The menu wakes, then the game scene is loaded, as when the player starts a run.</summary>
	public static Escenas.Partida Partida () {
		Program.Menu();
		Host.Clear();
		return Escenas.Juego();
	}

	/// <summary>Frames until the given time (seconds of play) or until the run ends.</summary>
	public static void Jugar (Escenas.Partida p, float segundos) {
		for(float t = 0; t < segundos && !p.panelGameOver.activeSelf; t += Program.cuadro)
			Host.Frame(Program.cuadro);
	}

	public static GeneracionAleatoriaSuelo Generador (Escenas.Partida p) {
		return p.generador.GetComponent<GeneracionAleatoriaSuelo>();
	}

	/// <summary>Puts a piece on the ground in the player's way, x to the side and z ahead.</summary>
	public static GameObject Delante (Escenas.Partida p, GameObject g, float x, float z) {
		g.SetActive(true);
		Vector3 j = p.jugador.transform.position;
		g.transform.position = new Vector3(j.x + x, 0, j.z + z);
		return g;
	}
}
