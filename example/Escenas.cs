/*
 * Builds each scene by hand, in place of loading a scene file. It creates GameObjects with names,
 * tags, parents, local positions, components and inspector values. Objeto is the base that every
 * other helper calls. Caja, Con, Etiqueta, Sonido, Elemento and Balon each add components on top
 * of it. Juego first calls Catalogos, then wires the player, HUD, panels and the generator's piece
 * templates, and returns the handles the host needs as a Partida. Program reads rows back by child
 * paths such as Comprar and Pais/NombrePais, so renaming a child here breaks those lookups.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes as the engine would load them: objects, names, tags, children and inspector values.
/// Textures are blank placeholders.
/// </summary>
public static class Escenas {

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to padre when one is
	/// given. For example, Main Camera at (0, 7.12, -6) sits 7.12 above and 6 behind the Player. A
	/// null tag leaves the object's default tag as it is.
	/// </summary>
	public static GameObject Objeto (string nombre, GameObject padre = null, string tag = null, float x = 0, float y = 0, float z = 0) {
		GameObject g = new GameObject(nombre);
		if(padre != null)
			g.transform.parent = padre.transform;
		if(tag != null)
			g.tag = tag;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// ancho, alto and largo are the box sizes on x, y and z. The centre can be moved only on y and
	/// z; x is always 0. A trigger box reports overlaps, while a solid box (trigger false) is one
	/// the player stands on, like the ground's slab.
	/// </summary>
	static Collider Caja (GameObject g, bool trigger, float ancho, float alto, float largo, float y = 0, float z = 0) {
		Collider c = g.AddComponent<Collider>();
		c.isTrigger = trigger;
		c.size = new Vector3(ancho, alto, largo);
		c.center = new Vector3(0, y, z);
		return c;
	}

	/// <summary>
	/// Makes a new object named nombre, optionally under padre, and returns the added component T
	/// rather than the object.
	/// </summary>
	static T Con<T> (string nombre, GameObject padre = null) where T : Component, new() {
		return Objeto(nombre, padre).AddComponent<T>();
	}

	/// <summary>
	/// The text defaults to empty, so labels that the game scripts fill later start blank.
	/// </summary>
	static UILabel Etiqueta (string nombre, GameObject padre, string texto = "") {
		UILabel l = Con<UILabel>(nombre, padre);
		l.text = texto;
		return l;
	}

	/// <summary>
	/// Each row is a country and its price, both kept as strings because the shirt record stores
	/// the price that way.
	/// </summary>
	static readonly string[,] camisetas = {
		{"Australia", "0"}, {"Japón", "100"}, {"Camerún", "300"}, {"México", "800"},
		{"Italia", "1500"}, {"Alemania", "2500"}, {"España", "4000"}, {"Brasil", "6000"}};

	/// <summary>The menu's catalogues (shirts, challenges, adverts) and the cloud functions, in the
	/// order the scene wakes them.</summary>
	public static void Catalogos () {
		manejarCamisetas tienda = Con<manejarCamisetas>("camisetas");
		// Each row of camisetas adds one default shirt and one blank 1×1 texture, so index i of
		// camisetasDefecto matches index i of TexturasPorDefecto. For example, row 2 gives Camerún
		// at 300 with camiseta2.png.
		tienda.camisetasDefecto = new List<manejarCamisetas.camiseta>();
		var texturas = new List<Texture2D>();
		for(int i = 0; i < camisetas.GetLength(0); i++){
			manejarCamisetas.camiseta c = new manejarCamisetas.camiseta();
			c.Pais = camisetas[i, 0];
			c.Precio = camisetas[i, 1];
			c.NombreTextura = "camiseta" + i + ".png";
			tienda.camisetasDefecto.Add(c);
			texturas.Add(new Texture2D(1, 1));
		}
		tienda.TexturasPorDefecto = texturas.ToArray();

		// The challenge catalogue needs no fields set here.
		Con<manejarObjetivos>("retos");

		manejarVallasPublicidad publicidad = Con<manejarVallasPublicidad>("publicidad");
		// There are three adverts: advert i is named anuncio{i}.png and gets a blank texture at
		// the same index of porDefectoTexturas.
		publicidad.porDefectoVallas = new List<manejarVallasPublicidad.valla>();
		publicidad.porDefectoTexturas = new Texture2D[3];
		for(int i = 0; i < 3; i++){
			manejarVallasPublicidad.valla v = new manejarVallasPublicidad.valla();
			v.NombreTextura = "anuncio" + i + ".png";
			publicidad.porDefectoVallas.Add(v);
			publicidad.porDefectoTexturas[i] = new Texture2D(1, 1);
		}

		Con<FuncionesKii>("FuncionesKii");
	}

	public class Partida {
		public GameObject jugador, generador, panelJuego, panelPausa, panelGameOver, continuar;
		public estados estados;
		public marcador marcador;
		public NGUIGestorJuego gestor;
		public UISlider fondo, efectos;
		public AudioSource sonidoFondo, sonidoRecoger;
	}

	/// <summary>The game scene: catalogues, power-ups, sounds, player, HUD, panels and the pitch
	/// generator with the pieces it lays.</summary>
	public static Partida Juego () {
		Partida p = new Partida();
		// Catalogos runs again here because Program clears the host after the menu frame, so the
		// game scene needs its own shop, challenge and advert objects.
		Catalogos();
		Con<LeadBoltAdd>("LeadBoltAdd");
		Con<comprobarRetosCompletados>("comprobarRetos");

		manejarPowerUps powerUps = Con<manejarPowerUps>("powerUps");
		Con<ParticleSystem>("particulasEspinillera");
		powerUps.particulasSprint = Con<ParticleSystem>("particulasSprint");
		powerUps.particulasSprint2 = Con<ParticleSystem>("particulasSprint2");
		powerUps.particulasIman = Con<ParticleSystem>("particulasIman");

		p.fondo = Con<UISlider>("SliderFondo");
		p.efectos = Con<UISlider>("SliderEfectos");
		// Sonido reads p.fondo and p.efectos, so both sliders must already exist before any sound
		// is made.
		p.sonidoFondo = Sonido("sonidos_fondo", p);
		p.sonidoRecoger = Sonido("recoger", p);
		AudioSource golpe = Sonido("golpe", p);
		AudioSource muerte = Sonido("muerte", p);

		// Player
		p.jugador = Objeto("Player", null, "Player", 0, 1, 0);
		// The avatar, shin-pad, sprint and camera objects below are children of the player, so
		// they move with it.
		p.jugador.AddComponent<CharacterController>();
		mover_avatar mover = p.jugador.AddComponent<mover_avatar>();
		p.jugador.AddComponent<CharacterMotor>();
		p.jugador.AddComponent<swipe>();
		GameObject avatar = Objeto("avatar", p.jugador);
		avatar.AddComponent<Animator>();
		animacionAvatar animaciones = avatar.AddComponent<animacionAvatar>();
		Objeto("espinilleras", p.jugador);
		GameObject sprint = Objeto("sprint", p.jugador);
		// The sprint child's trigger is a 3×3×3 box centred 3 units ahead on z, and
		// destructorSprint handles what it touches.
		Caja(sprint, true, 3, 3, 3, 0, 3);
		sprint.AddComponent<destructorSprint>();
		GameObject camara = Objeto("Main Camera", p.jugador, "MainCamera", 0, 7.12f, -6);
		mover.camara = camara.AddComponent<Camera>();
		// AspectCamera and mover_avatar share the same Camera component.
		camara.AddComponent<AspectCamera>().camara = mover.camara;
		// porteria is a root object, not a child of the player.
		mover.porteria = Objeto("porteria");
		mover.animaciones = animaciones;
		mover.avatar = avatar;

		// HUD and panels
		p.gestor = Con<NGUIGestorJuego>("gestorJuego");
		p.panelJuego = Objeto("PanelJuego");
		p.marcador = p.panelJuego.AddComponent<marcador>();
		p.marcador.marcadortext = Con<TextMesh>("fps", p.panelJuego);
		p.marcador.prueba = Con<GUIText>("prueba", p.panelJuego);
		p.marcador.ballsW = Con<UIWidget>("FondoBalones", p.panelJuego);
		// Each HUD label is a child of its background widget, which is how marcador's labels
		// relate to ballsW and metersW.
		p.marcador.balls = Etiqueta("Balones", p.marcador.ballsW.gameObject);
		p.marcador.metersW = Con<UIWidget>("FondoMetros", p.panelJuego);
		p.marcador.meters = Etiqueta("Metros", p.marcador.metersW.gameObject);
		p.panelPausa = Objeto("PanelPausa");
		p.continuar = Objeto("Continuar", p.panelPausa);
		UIButton boton = p.continuar.AddComponent<UIButton>();
		// The button is wired to the gestor by target and the method name GoToContinue; Program
		// presses it by sending OnClick.
		boton.target = p.gestor;
		boton.methodName = "GoToContinue";
		p.panelGameOver = Objeto("PanelGameOver");
		p.gestor.panelJuego = p.panelJuego;
		p.gestor.panelPausa = p.panelPausa;
		p.gestor.panelGameOver = p.panelGameOver;
		// The game-over panel has its own Metros and Balones labels, separate from the HUD labels
		// of the same names because they have different parents.
		p.gestor.metros = Etiqueta("Metros", p.panelGameOver);
		p.gestor.balones = Etiqueta("Balones", p.panelGameOver);
		p.gestor.recordMetrosLabel = Etiqueta("RecordMetros", p.panelGameOver, "¡Récord de metros!");
		p.gestor.recordBalonesLabel = Etiqueta("RecordBalones", p.panelGameOver, "¡Récord de balones!");
		p.gestor.nombre = Etiqueta("Nombre", p.panelGameOver, "Jugador");
		// Pause and game-over start inactive; Program ends its run loop as soon as panelGameOver
		// becomes active.
		p.panelPausa.SetActive(false);
		p.panelGameOver.SetActive(false);

		p.estados = Con<estados>("estados");
		p.estados.avatar = animaciones;
		p.estados.gestorJuego = p.gestor;
		p.estados.number = Etiqueta("Cuenta", p.panelJuego);
		p.estados.numberShadow = Etiqueta("CuentaSombra", p.panelJuego);

		// Pitch generator and the pieces it lays
		GeneracionAleatoriaSuelo gen = Con<GeneracionAleatoriaSuelo>("generador");
		p.generador = gen.gameObject;
		gen.avatar = mover;

		gen.sueloPadre = Objeto("suelo");
		// The ground is 13 wide and 16 long with two boxes. The solid slab is 1 high at y −0.5,
		// spanning y −1 to 0, so its top is at 0. The trigger is 6 high at y 2, spanning y −1 to
		// 5.
		Caja(gen.sueloPadre, false, 13, 1, 16, -0.5f);
		Caja(gen.sueloPadre, true, 13, 6, 16, 2);
		gen.sueloPadre.AddComponent<agrandarCampo>().generador = gen;
		// Two boards tagged publicidad stand at x −7 and 7, just outside the 13-wide ground on
		// each side.
		foreach(float x in new float[] {-7, 7}){
			GameObject cartel = Objeto("cartel", gen.sueloPadre, "publicidad", x, 1, 0);
			cartel.AddComponent<Renderer>();
		}
		Host.Asset(gen.sueloPadre);

		// The piece templates are made at z −100, away from the player's start at z 0.
		gen.hueco = Elemento("hueco", "hueco", -100, golpe, muerte, animaciones, p.sonidoRecoger);
		// The gap has a 10-high trigger at y −4, spanning y −9 to 1, and a disabled MeshCollider
		// shaped like the ground slab.
		Caja(gen.hueco, true, 13, 10, 16, -4);
		MeshCollider puente = gen.hueco.AddComponent<MeshCollider>();
		puente.size = new Vector3(13, 1, 16);
		puente.center = new Vector3(0, -0.5f, 0);
		puente.enabled = false;
		gen.hueco.AddComponent<agrandarCampo>().generador = gen;
		// The two solid borders are 6.5 long, centred at z ±4.75, so they cover z 1.5 to 8 and −8
		// to −1.5. That leaves the middle 3 units (z −1.5 to 1.5) of the 16-long piece open.
		Caja(Objeto("borde", gen.hueco), false, 13, 1, 6.5f, -0.5f, -4.75f);
		Caja(Objeto("borde", gen.hueco), false, 13, 1, 6.5f, -0.5f, 4.75f);

		// The normal ball and the golden ball are built the same way; only their names and tags
		// differ.
		gen.balonSeparado = Balon("balon", mover, golpe, muerte, animaciones, p.sonidoRecoger);
		gen.balonOro = Balon("balonOro", mover, golpe, muerte, animaciones, p.sonidoRecoger);
		gen.valla = Elemento("valla", "valla", -100, golpe, muerte, animaciones, p.sonidoRecoger);
		Caja(gen.valla, true, 2, 0.6f, 0.5f, 0.3f);
		gen.cono = Elemento("cono", "cono", -100, golpe, muerte, animaciones, p.sonidoRecoger);
		Caja(gen.cono, true, 0.5f, 0.8f, 0.5f, 0.4f);
		gen.silueta = Elemento("silueta", "silueta", -100, golpe, muerte, animaciones, p.sonidoRecoger);
		Caja(gen.silueta, true, 1.5f, 2, 0.3f, 1);
		gen.tarjetaRoja = Elemento("tarjetaRoja", "tarjetaRoja", -100, golpe, muerte, animaciones, p.sonidoRecoger);
		Caja(gen.tarjetaRoja, true, 1, 1, 0.3f);
		gen.tarjetaAmarilla = Elemento("tarjetaAmarilla", "tarjetaAmarilla", -100, golpe, muerte, animaciones, p.sonidoRecoger);
		Caja(gen.tarjetaAmarilla, true, 1, 1, 0.3f);
		// Each power-up gets a 2×4×2 trigger, starts inactive, and is stored in the generator
		// field that matches its name.
		foreach(string nombre in new string[] {"iman", "botella", "espinillera"}){
			GameObject g = Elemento(nombre, nombre, -100, golpe, muerte, animaciones, p.sonidoRecoger);
			Caja(g, true, 2, 4, 2);
			g.SetActive(false);
			if(nombre == "iman") gen.iman = g;
			else if(nombre == "botella") gen.botella = g;
			else gen.espinillera = g;
		}

		// Tackler: the hit box is the child "zach"; the model "vincent" wears the shirt.
		gen.zachador = Objeto("zachador", null, "zachador", 0, 0, -100);
		GameObject vincent = Objeto("vincent", gen.zachador);
		cambiarEquipacion equipacion = gen.zachador.AddComponent<cambiarEquipacion>();
		equipacion.malla = vincent.AddComponent<SkinnedMeshRenderer>();
		equipacion.animador = vincent.AddComponent<Animator>();
		// zach is created as a root element and then moved under the tackler; it shares the same
		// sounds and animations as the other pieces.
		GameObject zach = Elemento("zach", "zachador", 0, golpe, muerte, animaciones, p.sonidoRecoger);
		zach.transform.parent = gen.zachador.transform;
		Caja(zach, true, 1.5f, 1, 1.5f, 0.5f);
		return p;
	}

	/// <summary>
	/// Only the AudioSource is returned; the manejarSonido on the same object holds the background
	/// and effects sliders.
	/// </summary>
	static AudioSource Sonido (string nombre, Partida p) {
		GameObject g = Objeto(nombre);
		AudioSource a = g.AddComponent<AudioSource>();
		manejarSonido m = g.AddComponent<manejarSonido>();
		m.environment = p.fondo;
		m.interaction = p.efectos;
		return a;
	}

	/// <summary>
	/// Every piece gets a colisionConElemento with the hit, death and pickup sounds and the avatar
	/// animations. The tag is what tells one piece from another.
	/// </summary>
	static GameObject Elemento (string nombre, string tag, float z, AudioSource golpe, AudioSource muerte, animacionAvatar animaciones, AudioSource recoger) {
		GameObject g = Objeto(nombre, null, tag, 0, 0, z);
		colisionConElemento c = g.AddComponent<colisionConElemento>();
		c.golpeElemento = golpe;
		c.muerte = muerte;
		c.recoger = recoger;
		c.animaciones = animaciones;
		return g;
	}

	// A ball has a small box that takes it and a wide one where the magnet reaches it.
	static GameObject Balon (string tag, mover_avatar jugador, AudioSource golpe, AudioSource muerte, animacionAvatar animaciones, AudioSource recoger) {
		GameObject g = Elemento(tag, tag, -100, golpe, muerte, animaciones, recoger);
		Caja(g, true, 2, 2, 2);
		Caja(g, true, 14, 6, 14);
		// imanBalon is given the player's object.
		g.AddComponent<imanBalon>().avatar = jugador.gameObject;
		return g;
	}

	// Menu screens: each list fills its scroll object with copies of its row prefab.

	static GameObject Lista<T> (string nombre, out T lista, out GameObject prefab) where T : Component, new() {
		lista = Con<T>(nombre);
		prefab = Objeto("Fila");
		return Objeto("Scroll");
	}

	/// <summary>
	/// Adds a Comprar child holding the sprite, button, scale effect and buy script T, with a price
	/// label named by precio. It also adds the Candado and Moneda markers, plus Actual for shirt
	/// buttons only. Program.Marcas looks these markers up by name.
	/// </summary>
	static GameObject Boton<T> (GameObject fila, string precio) where T : Component, new() {
		GameObject comprar = Objeto("Comprar", fila);
		comprar.AddComponent<UISprite>();
		comprar.AddComponent<UIButton>();
		comprar.AddComponent<UIButtonScale>();
		comprar.AddComponent<T>();
		Etiqueta(precio, comprar);
		foreach(string marca in new string[] {"Candado", "Moneda", "Actual"})
			if(marca != "Actual" || typeof(T) == typeof(BotonComprarCamiseta))
				Con<UISprite>(marca, comprar);
		return comprar;
	}

	/// <summary>
	/// Each shirt row carries Pais/NombrePais, which Program.Fila matches against a country name.
	/// </summary>
	public static GameObject TiendaCamisetas () {
		ColocarAvatarScroll lista;
		GameObject fila;
		GameObject scroll = Lista("ColocarAvatarScroll", out lista, out fila);
		Boton<BotonComprarCamiseta>(fila, "PrecioCamiseta");
		Etiqueta("NombrePais", Objeto("Pais", fila));
		GameObject modelo = Objeto("Avatar", fila);
		modelo.AddComponent<Animator>();
		Objeto("Malla", modelo).AddComponent<SkinnedMeshRenderer>();
		Host.Asset(fila);
		lista.prefab = fila;
		lista.scrollObject = scroll;
		lista.camara = Con<Camera>("Camera");
		lista.shirts = Con<UIPanel>("Shirts");
		lista.scroll = scroll.AddComponent<UIWidget>();
		lista.anim1 = new RuntimeAnimatorController();
		lista.anim2 = new RuntimeAnimatorController();
		return scroll;
	}

	/// <summary>
	/// The upgrade row has the Level, Descripcion, Mejora/NombreMejora and Comprar/PrecioMejora
	/// children that ImprimirTienda prints.
	/// </summary>
	public static GameObject TiendaMejoras () {
		ColocarMejorasScroll lista;
		GameObject fila;
		GameObject scroll = Lista("ColocarMejorasScroll", out lista, out fila);
		Boton<BotonComprarMejora>(fila, "PrecioMejora");
		Etiqueta("Level", fila);
		Con<UISprite>("Icono", fila);
		Etiqueta("Descripcion", fila);
		Etiqueta("NombreMejora", Objeto("Mejora", fila));
		Host.Asset(fila);
		lista.prefab = fila;
		lista.scrollObject = scroll;
		lista.camara = Con<Camera>("Camera");
		lista.updates = Con<UIPanel>("Updates");
		lista.scroll = scroll.AddComponent<UIWidget>();
		return scroll;
	}

	/// <summary>
	/// A challenge row has Label and Icono; Program.Lista takes a row with Icono to be a challenge.
	/// </summary>
	public static GameObject Retos () {
		ColocarObjetivosScroll lista;
		GameObject fila;
		GameObject scroll = Lista("ColocarObjetivosScroll", out lista, out fila);
		Etiqueta("Label", fila);
		Con<UISprite>("Icono", fila);
		Host.Asset(fila);
		lista.prefab = fila;
		lista.scrollObject = scroll;
		lista.scroll = scroll.AddComponent<UIWidget>();
		return scroll;
	}

	/// <summary>
	/// Builds the row and scroll itself instead of using Lista, because the list type depends on
	/// metros; both branches set the same three fields.
	/// </summary>
	public static GameObject Ranking (bool metros) {
		GameObject fila = Objeto("Fila");
		Etiqueta("LabelName", fila);
		Etiqueta("LabelStat", fila);
		Host.Asset(fila);
		GameObject scroll = Objeto("Scroll");
		if(metros){
			ColocarRankMetrosScroll lista = Con<ColocarRankMetrosScroll>("ColocarRankMetrosScroll");
			lista.prefab = fila;
			lista.scrollObject = scroll;
			lista.scroll = scroll.AddComponent<UIWidget>();
		}else{
			ColocarRankBalonesScroll lista = Con<ColocarRankBalonesScroll>("ColocarRankBalonesScroll");
			lista.prefab = fila;
			lista.scrollObject = scroll;
			lista.scroll = scroll.AddComponent<UIWidget>();
		}
		return scroll;
	}

	/// <summary>
	/// A tutorial row has Texto/Titulo and Descripcion but no Icono, which is how Program.Lista
	/// tells it apart from a challenge row.
	/// </summary>
	public static GameObject Tutorial () {
		ColocarTutorialScroll lista;
		GameObject fila;
		GameObject scroll = Lista("ColocarTutorialScroll", out lista, out fila);
		Etiqueta("Titulo", Objeto("Texto", fila));
		Etiqueta("Descripcion", fila);
		Host.Asset(fila);
		lista.prefab = fila;
		lista.scrollObject = scroll;
		lista.scroll = scroll.AddComponent<UIWidget>();
		return scroll;
	}
}
