/*
 * Drives the menu screens and their save data through the shared helpers. It covers purchases and
 * selections in datosPersonales, the binary record in datosPersonalesBack, the shirt and upgrade
 * shops, language tables, tutorial and challenge pages, swipe reading, sound sliders and camera
 * layout. Most tests reset with Comun.Nuevo, build a screen with Escenas and step a few frames
 * with Program.Cuadros so it fills in. They then read labels and sprites found by child path.
 */
using UnityEngine;
using Xunit;

public class MenuTests {

	[Fact]
	public void ElProgresoSeGuardaYLasComprasSiguenSusReglas () {
		Comun.Nuevo();
		Program.Menu();
		datosPersonales.personales.balonesActualesCredito = 500;
		// With 500 credit the 800 shirt is refused and the 300 one bought. Buying it again returns
		// true but charges nothing, leaving 500 − 300 = 200.
		Assert.False(datosPersonales.comprarCamiseta("Camerún", 800));
		Assert.True(datosPersonales.comprarCamiseta("Japón", 300));
		Assert.True(datosPersonales.comprarCamiseta("Japón", 300));
		Assert.Equal(200, datosPersonales.personales.balonesActualesCredito);
		Assert.False(datosPersonales.seleccionarCamiseta("Brasil"));
		Assert.True(datosPersonales.seleccionarCamiseta("Japón"));

		datosPersonales.personales.mejoraIman = 4;
		datosPersonales.personales.balonesActualesCredito = 100000;
		// The magnet at level 4 can't be raised further, while the first life upgrade costs 1000:
		// 100000 → 99000.
		Assert.False(datosPersonales.comprarSiguienteMejoraIman());
		Assert.True(datosPersonales.comprarSiguienteMejoraVida());
		Assert.Equal(99000, datosPersonales.personales.balonesActualesCredito);

		manejarCamisetas.camiseta rara = new manejarCamisetas.camiseta();
		rara.Pais = "Sin precio";
		// A price that is not a number counts as affordable even with 0 credit. The shirt is
		// removed again so the shared list stays as it was.
		rara.Precio = "gratis";
		manejarCamisetas.camisetas.Add(rara);
		datosPersonales.personales.balonesActualesCredito = 0;
		Assert.True(datosPersonales.suficienteDinero("Sin precio"));
		manejarCamisetas.camisetas.Remove(rara);

		// A fresh datos reloaded from storage must hold the credit, shirt and life level set
		// above, so each of those calls saved its change.
		datosPersonales.personales = new datosPersonales.datos();
		datosPersonales.CargarDatos();
		Assert.Equal(99000, datosPersonales.personales.balonesActualesCredito);
		Assert.Equal("Japón", datosPersonales.personales.camisetaSeleccionada);
		Assert.Equal(1, datosPersonales.personales.mejoraVida);
	}

	[Fact]
	public void ElRegistroBinarioSeGuardaYSeLee () {
		Comun.Nuevo();
		datosPersonalesBack.personales = new datosPersonalesBack.datos(false);
		datosPersonalesBack.personales.metrosTotales = 1234;
		datosPersonalesBack.personales.camisetas[13] = true;
		datosPersonalesBack.GuardarDatos();
		// Metres and shirt 13 survive a save and a load into a fresh record, and an unset shirt
		// stays false.
		datosPersonalesBack.personales = new datosPersonalesBack.datos(false);
		datosPersonalesBack.CargarDatos();
		Assert.Equal(1234, datosPersonalesBack.personales.metrosTotales);
		Assert.True(datosPersonalesBack.personales.camisetas[13]);
		Assert.False(datosPersonalesBack.personales.camisetas[0]);
	}

	/// <summary>
	/// Clicks a row's buy button, then steps 3 frames so the row redraws.
	/// </summary>
	static void Pulsar (Transform fila) {
		fila.Find("Comprar").gameObject.SendMessage("OnClick");
		Program.Cuadros(3);
	}

	[Fact]
	public void LaTiendaVendeLaCamisetaQueSePagaYNoLaQueNo () {
		Comun.Nuevo();
		datosPersonales.personales.balonesActualesCredito = 500;
		Comun.CerrarApp();
		Program.Menu();
		GameObject scroll = Escenas.TiendaCamisetas();
		Program.Cuadros(3);
		Transform japon = Program.Fila(scroll, "Japón", 0), mexico = Program.Fila(scroll, "México", 0);
		Assert.Equal("Bar_yellow", japon.Find("Comprar").GetComponent<UISprite>().spriteName);
		Assert.False(mexico.Find("Comprar").GetComponent<UIButton>().enabled);
		Pulsar(japon);
		// 500 → 400: buying Japón here costs 100, and it becomes the selected shirt.
		Assert.Equal(400, datosPersonales.personales.balonesActualesCredito);
		Assert.Equal("Japón", datosPersonales.personales.camisetaSeleccionada);
		Assert.True(japon.Find("Comprar/Actual").GetComponent<UISprite>().enabled);
		Assert.Equal("Actual", japon.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().text);
		// A row that isn't the selected one shows Elegir with no Actual sprite, and México, whose
		// button is off, keeps its lock.
		Transform australia = Program.Fila(scroll, "Australia", 0);
		Assert.False(australia.Find("Comprar/Actual").GetComponent<UISprite>().enabled);
		Assert.Equal("Elegir", australia.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().text);
		Assert.True(mexico.Find("Comprar/Candado").GetComponent<UISprite>().enabled);
	}

	[Fact]
	public void UnaMejoraCompradaEnElMenuLlegaALaCarrera () {
		Comun.Nuevo();
		datosPersonales.personales.balonesActualesCredito = 1000;
		Comun.CerrarApp();
		Program.Menu();
		GameObject scroll = Escenas.TiendaMejoras();
		Program.Cuadros(3);
		Transform vida = Program.Fila(scroll, null, 0);
		Pulsar(vida);
		Assert.Equal("Nivel 1/4", vida.Find("Level").GetComponent<UILabel>().text);
		Assert.Equal("Bar_red", vida.Find("Comprar").GetComponent<UISprite>().spriteName);
		// Life level 1 bought in the menu starts the next race with life 200, where the shinpad
		// test shows a base of 100.
		Host.Clear();
		Escenas.Juego();
		Program.Cuadros(1);
		Assert.Equal(200, manejarPowerUps.vida);
	}

	[Fact]
	public void LosTextosSiguenElIdiomaDelSistemaYLasTablas () {
		foreach(SystemLanguage idioma in new SystemLanguage[] {SystemLanguage.Spanish, SystemLanguage.English}){
			Comun.Nuevo();
			Application.systemLanguage = idioma;
			Program.Menu();
			GameObject scroll = Escenas.TiendaMejoras();
			Program.Cuadros(3);
			Transform iman = Program.Fila(scroll, null, 1);
			bool ingles = idioma == SystemLanguage.English;
			Assert.Equal(ingles ? "Level 0/4" : "Nivel 0/4", iman.Find("Level").GetComponent<UILabel>().text);
			Assert.Equal(ingles ? "Magnet" : "Imán", iman.Find("Mejora/NombreMejora").GetComponent<UILabel>().text);
			// At level 0 the description shows the next level's value, nivelesIman[1], here 17 s,
			// in the system language.
			Assert.Contains("" + manejarPowerUps.nivelesIman[1], iman.Find("Descripcion").GetComponent<UILabel>().text);
			Assert.Equal(ingles ? "Magnet for 17 s" : "Imán durante 17 s", iman.Find("Descripcion").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void ElTutorialMuestraUnaPaginaPorRegla () {
		Comun.Nuevo();
		Program.Menu();
		GameObject scroll = Escenas.Tutorial();
		Program.Cuadros(2);
		// One page per tutorial entry, each holding its own entry's text.
		Assert.Equal(administradorIdiomas.tutorial.Length, scroll.transform.childCount);
		Assert.Equal(administradorIdiomas.tutorial[2], scroll.transform.GetChild(2).Find("Descripcion").GetComponent<UILabel>().text);
	}

	[Fact]
	public void LosRetosMuestranSuEstrellaCuandoSeCumplen () {
		Comun.Nuevo();
		Program.Menu();
		foreach(manejarObjetivos.reto r in manejarObjetivos.retos)
			r.completado = false;
		// All challenges are cleared first, so with 150 m the first earns its star and the second
		// does not.
		marcador.metros = 150;
		new GameObject("comprobarRetos").AddComponent<comprobarRetosCompletados>().comprobarRetos();
		GameObject scroll = Escenas.Retos();
		Program.Cuadros(2);
		Assert.Equal("Star", scroll.transform.GetChild(0).Find("Icono").GetComponent<UISprite>().spriteName);
		Assert.Equal("Star_slot", scroll.transform.GetChild(1).Find("Icono").GetComponent<UISprite>().spriteName);
	}

	// What a touch sets when it ends, moved (dx, dy) after the given frames.
	static string Deslizar (float dx, float dy, int cuadros) {
		Host.Clear();
		new GameObject("swipe").AddComponent<swipe>();
		Vector2 inicio = new Vector2(540, 960);
		// The first frame begins the touch at (540, 960) and the rest hold it there. The end frame
		// then jumps by (dx, dy), so more frames make a slower swipe.
		for(int i = 0; i < cuadros; i++){
			Input.touches = new Touch[] { new Touch { position = inicio, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved } };
			Host.Frame(Program.cuadro);
		}
		Input.touches = new Touch[] { new Touch { position = inicio + new Vector2(dx, dy), phase = TouchPhase.Ended } };
		Host.Frame(Program.cuadro);
		Input.touches = new Touch[0];
		// The flags are read after the end frame; several can join, and none set gives an empty
		// string.
		return (swipe.saltar ? "saltar" : "") + (swipe.agachar ? "agachar" : "") + (swipe.izquierda ? "izquierda" : "") + (swipe.derecha ? "derecha" : "");
	}

	[Fact]
	public void UnDeslizamientoRapidoYLargoCuentaPorSuEjeMayor () {
		Comun.Nuevo();
		// Up 300 in one frame jumps, and (−200, 150) goes left because |dx| is larger. (5, 3) is
		// too short, and the same 300 up spread over 20 frames is too slow, so both set nothing.
		Assert.Equal("saltar", Deslizar(0, 300, 1));
		Assert.Equal("izquierda", Deslizar(-200, 150, 1));
		Assert.Equal("agachar", Deslizar(50, -120, 1));
		Assert.Equal("", Deslizar(5, 3, 1));
		Assert.Equal("", Deslizar(0, 300, 20));
	}

	[Fact]
	public void LosDeslizadoresDeSonidoMandanEnElFondoYEnLosEfectos () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		p.fondo.value = 0.3f;
		p.efectos.value = 0.7f;
		Program.Cuadros(2);
		// After 2 frames each volume takes its slider's value exactly.
		Assert.Equal(0.3f, p.sonidoFondo.volume);
		Assert.Equal(0.7f, p.sonidoRecoger.volume);
	}

	[Fact]
	public void LasCamarasAjustanSuRectanguloYSuProporcion () {
		Comun.Nuevo();
		Screen.width = Screen.height = 1000;
		Escenas.Objeto("Main Camera", null, "MainCamera").AddComponent<Camera>();
		GameObject vista = Escenas.Objeto("Vista");
		Camera camara = vista.AddComponent<Camera>();
		UIViewport viewport = vista.AddComponent<UIViewport>();
		// With the main camera's size 5 and aspect 1 these are (100, 500) and (300, 200) on screen.
		viewport.topLeft = Escenas.Objeto("arriba", null, null, -4, 0, 0).transform;
		viewport.bottomRight = Escenas.Objeto("abajo", null, null, -2, -3, 0).transform;
		viewport.fullSize = 2;
		Program.Cuadros(1);
		// On a 1000 × 1000 screen: left 100 → 0.1, bottom 200 → 0.2, width 300 − 100 → 0.2, height
		// 500 − 200 → 0.3. The size 0.6 equals 0.3 × fullSize 2.
		Assert.Equal(0.1f, camara.rect.x, 3);
		Assert.Equal(0.2f, camara.rect.y, 3);
		Assert.Equal(0.2f, camara.rect.width, 3);
		Assert.Equal(0.3f, camara.rect.height, 3);
		Assert.Equal(0.6f, camara.orthographicSize, 3);

		Screen.width = 1080;
		Screen.height = 1920;
		vista.AddComponent<AspectCamera>().camara = camara;
		Program.Cuadros(1);
		Assert.Equal(0.625f, camara.aspect);
	}
}
