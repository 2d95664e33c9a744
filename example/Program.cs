/*
 * Runs one scene from the command line: Main takes the scene name from the first argument and
 * passes the remaining arguments on as actions. Every mode first wakes the menu catalogues for one
 * frame, then builds its scene through Escenas and steps frames of cuadro seconds through
 * Host.Frame. Results are printed from labels and saved data, read back from the objects by child
 * path. In a run, timed actions become queued touches, tilt, a pause or a button press, and one
 * status line is printed per simulated second.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part: loads a scene, feeds the player's touches and tilt, runs frames of 1/30 s and
/// prints what the screen shows.
/// </summary>
public static class Program {

	/// <summary>
	/// Each frame is 1/30 s; limite caps a run at 180 simulated seconds, which is 5400 frames.
	/// </summary>
	public const float cuadro = 1f / 30;
	const float limite = 180;

	public static int Main (string[] args) {
		// The invariant culture makes float.Parse of action values, and printed numbers, use a dot
		// whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		string escena = args.Length > 0 ? args[0] : "";
		// The actions are every argument after the scene name. With no arguments, escena is empty
		// and Main prints the usage and returns 1.
		var acciones = new List<string>(args);
		if(acciones.Count > 0)
			acciones.RemoveAt(0);
		switch(escena){
		case "partida": Partida(acciones); break;
		case "camisetas": Tienda(Escenas.TiendaCamisetas, acciones, "Pais/NombrePais"); break;
		case "mejoras": Tienda(Escenas.TiendaMejoras, acciones, null); break;
		case "retos": Lista(Escenas.Retos); break;
		case "ranking": Ranking(acciones); break;
		case "tutorial": Lista(Escenas.Tutorial); break;
		default:
			Console.WriteLine("uso: partida|camisetas|mejoras|retos|ranking metros|balones [mas]|tutorial [acciones]");
			return 1;
		}
		return 0;
	}

	public static void Cuadros (int n) {
		for(int i = 0; i < n; i++)
			Host.Frame(cuadro);
	}

	/// <summary>The menu's objects wake first, as when the app starts.</summary>
	public static void Menu () {
		Host.Clear();
		Escenas.Catalogos();
		Cuadros(1);
	}

	/// <summary>A swipe: the touch begins in one frame and ends the next, moved by (dx, dy).</summary>
	public static void Deslizar (Queue<Touch[]> toques, float dx, float dy) {
		// A swipe queues three entries: the touch begins, it ends moved by (dx, dy), and then an
		// empty array. The loop only replaces Input.touches when the queue has entries, so without
		// the empty array the Ended touch would stay in place for later frames.
		Vector2 inicio = new Vector2(540, 960);
		toques.Enqueue(new Touch[] { new Touch { position = inicio, phase = TouchPhase.Began } });
		toques.Enqueue(new Touch[] { new Touch { position = inicio + new Vector2(dx, dy), phase = TouchPhase.Ended } });
		toques.Enqueue(new Touch[0]);
	}

	static void Partida (List<string> acciones) {
		Menu();
		Host.Clear();
		Escenas.Partida p = Escenas.Juego();
		var pendientes = new List<KeyValuePair<float, string>>();
		foreach(string a in acciones){
			string[] kv = a.Split('=');
			if(kv[0] == "nombre") p.gestor.nombre.text = kv[1];
			else if(kv[0] == "fondo") p.fondo.value = float.Parse(kv[1]);
			else if(kv[0] == "efectos") p.efectos.value = float.Parse(kv[1]);
			else pendientes.Add(new KeyValuePair<float, string>(float.Parse(a.Split('@')[1].Split('=')[0]), a));
		}
		var toques = new Queue<Touch[]>();
		float t = 0;
		int segundo = 0;
		while(t < limite && !p.panelGameOver.activeSelf){
			// The loop iterates over a copy, because fired actions are removed from pendientes
			// while it runs.
			foreach(var a in pendientes.ToArray()){
				if(a.Key > t)
					continue;
				pendientes.Remove(a);
				string accion = a.Value.Split('@')[0];
				Console.WriteLine("  > " + a.Value);
				if(accion == "saltar") Deslizar(toques, 0, 300);
				else if(accion == "agachar") Deslizar(toques, 0, -300);
				else if(accion == "izquierda") Deslizar(toques, -300, 0);
				else if(accion == "derecha") Deslizar(toques, 300, 0);
				else if(accion == "inclinar") Input.acceleration = new Vector3(float.Parse(a.Value.Split('=')[1]), 0, 0);
				else if(accion == "pausa") foreach(GameObject g in Host.Objects) g.SendMessage("OnApplicationPause", true);
				else if(accion == "continuar" && p.continuar.activeInHierarchy) p.continuar.SendMessage("OnClick");
			}
			// At most one queued touch array is consumed per frame.
			if(toques.Count > 0)
				Input.touches = toques.Dequeue();
			Host.Frame(cuadro);
			t += cuadro;
			// The first status line, for second 0, prints after the first frame; the next one
			// prints once t reaches 1, roughly 30 frames later.
			if(t >= segundo){
				Console.WriteLine(Estado(p, segundo));
				segundo++;
			}
		}
		Console.WriteLine();
		Console.WriteLine("Fin (t = " + t.ToString("0.0") + " s)");
		if(p.panelGameOver.activeSelf){
			Console.WriteLine("Panel de fin: " + p.gestor.metros.text + ", " + p.gestor.balones.text + " balones, nombre " + p.gestor.nombre.text);
			if(p.gestor.recordMetrosLabel.enabled) Console.WriteLine("  " + p.gestor.recordMetrosLabel.text);
			if(p.gestor.recordBalonesLabel.enabled) Console.WriteLine("  " + p.gestor.recordBalonesLabel.text);
		}
		datosPersonales.datos d = datosPersonales.personales;
		Console.WriteLine("Mejor partida: " + d.mejorPartidaMetros + " m, " + d.mejorPartidaBalones + " balones");
		Console.WriteLine("Totales guardados: " + d.metrosTotales + " m, " + d.balonesTotales + " balones; crédito " + d.balonesActualesCredito);
		Console.WriteLine("Volumen: fondo " + p.sonidoFondo.volume + ", efectos " + p.sonidoRecoger.volume);
		foreach(manejarObjetivos.reto r in manejarObjetivos.retos)
			Console.WriteLine("Reto " + r.retoIdiomas[0] + ": " + (r.completado ? "cumplido" : "pendiente"));
	}

	public static string Estado (Escenas.Partida p, int segundo) {
		// While the state is inicial, the status shows the countdown label's text instead of the
		// state name.
		string estado = estados.estadoActual == estados.estates.inicial ? "cuenta " + p.estados.number.text : estados.estadoActual.ToString();
		if(Time.timeScale == 0) estado += " (pausa)";
		string powerUps = "";
		if(manejarPowerUps.imanActivo) powerUps += " imán";
		if(manejarPowerUps.botellinActivo) powerUps += " botellín";
		if(manejarPowerUps.espinilleraActiva) powerUps += " espinilleras(" + manejarPowerUps.numeroGolpesSoportados + ")";
		return string.Format("{0,4} s  {1,-12} {2,8}  balones {3,4}  vida {4,3}{5}", segundo, estado, p.marcador.meters.text, p.marcador.balls.text, manejarPowerUps.vida, powerUps);
	}

	/// <summary>
	/// Lists the Candado, Moneda and Actual markers that exist and are enabled.
	/// </summary>
	static string Marcas (Transform comprar) {
		string r = "";
		foreach(string marca in new string[] {"Candado", "Moneda", "Actual"})
			if(comprar.Find(marca) != null && comprar.Find(marca).GetComponent<UISprite>().enabled)
				r += " " + marca.ToLower();
		return r;
	}

	/// <summary>
	/// If pais is null, the row is matched by its BotonComprarMejora.posicion; otherwise it is
	/// matched by the country label. Returns null when no row matches.
	/// </summary>
	public static Transform Fila (GameObject scroll, string pais, int posicion) {
		foreach(Transform fila in scroll.transform)
			if(pais == null ? fila.Find("Comprar").GetComponent<BotonComprarMejora>().posicion == posicion : fila.Find("Pais/NombrePais").GetComponent<UILabel>().text == pais)
				return fila;
		return null;
	}

	/// <summary>
	/// Only the value after = is used: a country for shirts, or a position number for upgrades. A
	/// disabled button is reported but not pressed, and three frames run after each action.
	/// </summary>
	static void Tienda (Func<GameObject> escena, List<string> acciones, string nombre) {
		Menu();
		GameObject scroll = escena();
		Cuadros(3);
		ImprimirTienda(scroll, nombre);
		foreach(string a in acciones){
			string valor = a.Split('=')[1];
			Transform fila = nombre == null ? Fila(scroll, null, int.Parse(valor)) : Fila(scroll, valor, 0);
			if(fila == null){
				Console.WriteLine("> " + valor + ": no está en la lista");
				continue;
			}
			Transform comprar = fila.Find("Comprar");
			bool activo = comprar.GetComponent<UIButton>().enabled;
			Console.WriteLine("> " + valor + (activo ? ": pulsado" : ": botón desactivado"));
			if(activo)
				comprar.gameObject.SendMessage("OnClick");
			Cuadros(3);
		}
		if(acciones.Count > 0)
			ImprimirTienda(scroll, nombre);
	}

	static void ImprimirTienda (GameObject scroll, string nombre) {
		Console.WriteLine("Crédito: " + datosPersonales.personales.balonesActualesCredito + " balones");
		foreach(Transform fila in scroll.transform){
			Transform comprar = fila.Find("Comprar");
			if(nombre != null)
				Console.WriteLine(string.Format("  {0,-10} {1,-8} {2,-10}{3}", fila.Find(nombre).GetComponent<UILabel>().text,
					comprar.Find("PrecioCamiseta").GetComponent<UILabel>().text, comprar.GetComponent<UISprite>().spriteName, Marcas(comprar)));
			else
				Console.WriteLine(string.Format("  {0,-13} {1,-10} {2,-8} {3,-10}{4}  {5}", fila.Find("Mejora/NombreMejora").GetComponent<UILabel>().text,
					fila.Find("Level").GetComponent<UILabel>().text, comprar.Find("PrecioMejora").GetComponent<UILabel>().text,
					comprar.GetComponent<UISprite>().spriteName, Marcas(comprar), fila.Find("Descripcion").GetComponent<UILabel>().text));
		}
	}

	/// <summary>
	/// A row with Icono prints * when its sprite is Star; a row without Icono is printed as a
	/// tutorial title and description.
	/// </summary>
	static void Lista (Func<GameObject> escena) {
		Menu();
		GameObject scroll = escena();
		Cuadros(2);
		foreach(Transform fila in scroll.transform){
			if(fila.Find("Icono") != null)
				Console.WriteLine(string.Format("  [{0}] {1}", fila.Find("Icono").GetComponent<UISprite>().spriteName == "Star" ? "*" : " ", fila.Find("Label").GetComponent<UILabel>().text));
			else
				Console.WriteLine("  " + fila.Find("Texto/Titulo").GetComponent<UILabel>().text + ": " + fila.Find("Descripcion").GetComponent<UILabel>().text);
		}
	}

	static void Ranking (List<string> acciones) {
		// Shows metres unless the first action is balones. If mas appears anywhere, a second page
		// is built after Host.Clear, and Menu runs only once.
		bool metros = acciones.Count == 0 || acciones[0] != "balones";
		Menu();
		for(int pagina = 1; pagina <= (acciones.Contains("mas") ? 2 : 1); pagina++){
			if(pagina > 1)
				Host.Clear();
			GameObject scroll = Escenas.Ranking(metros);
			Cuadros(2);
			Console.WriteLine("Ranking de " + (metros ? "metros" : "balones") + ", página " + pagina);
			foreach(Transform fila in scroll.transform)
				Console.WriteLine("  " + fila.Find("LabelName").GetComponent<UILabel>().text + "  " + fila.Find("LabelStat").GetComponent<UILabel>().text);
		}
	}
}
