/*
 * Builds a three-lane pitch from floor pieces laid end to end 16 units apart along z, and places
 * hurdles, cones, silhouettes, zachadores, holes, balls, golden balls, cards and power-ups on
 * them. Start fills the object pools and lays the first piece at the origin, TramoInicial lays a
 * fixed opening run, and each later call to CrearTramos2 adds one random piece. Every placed
 * object comes from obtenerElemento, which cycles through per-kind pools and makes a new copy when
 * the next one is still ahead of the player. Shared fields carry obstacle spacing, ball runs and
 * power-up timing from one piece to the next, and difficulty grows with marcador.metros.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GeneracionAleatoriaSuelo : MonoBehaviour {
	
	/// <summary>
	/// End position of the most recently laid floor piece; each new piece goes at this value plus
	/// the offset from conversiones, and the sum becomes the new value.
	/// </summary>
	private Vector3 ultimaPosicionTramo = new Vector3();

	public mover_avatar avatar;
	public GameObject sueloPadre;
	public GameObject balonSeparado;
	public GameObject silueta;
	public GameObject valla;
	public GameObject cono;
	public GameObject zachador;
	public GameObject balonOro;
	public GameObject iman;
	public GameObject botella;
	public GameObject espinillera;

	public GameObject tarjetaRoja;
	public GameObject tarjetaAmarilla;
	public GameObject hueco;
	/// <summary>
	/// Starts false, so the first hole draw is refused and turned into another obstacle, which sets
	/// this; the next hole draw then places a hole and clears it again.
	/// </summary>
	public bool puedoHueco = false;

	/// <summary>
	/// Indexed by datosPersonales.personales.mejoraTarjetas to give probTarjetas; genBalones2 shows
	/// each card colour with chance 1 in this value per call, so higher levels make cards rarer (1
	/// in 50 at level 0, 1 in 150 at level 4).
	/// </summary>
	public static int[] nivelesTarjetas = new []{50, 75, 100, 125, 150};
	/// <summary>
	/// Indexed by mejoraPowerUps to give distanciaGenerarPowerUp, which is both the per-piece odds
	/// (1 in this value) once the countdown is zero and the count the countdown restarts from after
	/// a power-up appears. Level 0 gives 100, level 4 gives 50.
	/// </summary>
	public static int[] nivelesPowerUps = new []{100, 80, 70, 60, 50};
	public static int[] nivelesTarjetasPrize = new []{1000, 2500, 10000, 25000};
	public static int[] nivelesPowerUpsPrize = new []{1000, 2500, 10000, 25000};
	
	/// <summary>
	/// Pieces still to lay before the next obstacle draw; obstacles are drawn only on a piece where
	/// this is zero.
	/// </summary>
	private int metrosObstaculo;
	/// <summary>
	/// Lane index (0 to 2) of the last hurdle, cone or zachador, used to send the next one to
	/// another lane; during silhouettes it holds an x position from -6 to 6 instead.
	/// </summary>
	private int ladoobs;
	private float ladoSilueta;
	/// <summary>
	/// Lane index of the current ball run, redrawn from 0 to 2 each time a run starts.
	/// </summary>
	private int posBalon2 = 1;
	/// <summary>
	/// Balls left in the current run; drawn from 8 to 23 when a run starts and decremented for each
	/// ball laid.
	/// </summary>
	private int numeroBalones;
	private int ladoBalones;
	/// <summary>
	/// Counts genBalones2 calls within one obstacle set; balls are laid only on the call where it
	/// equals numObstaculosTramo*cantObstTramo. Set back to 1 after each set.
	/// </summary>
	private int numGenerarBalones;
	private int balonesTotales;
	private int animZachador;
	private int ladoZachador;
	private int camisetaSeleccionada;
	private int camisetaZachador;

	private bool hayObstaculo;
	private bool esCono;
	private bool balonesCono;
	private bool esValla;
	private bool balonesValla;
	private bool balonesBordeValla;
	private bool vallaPowerUp = false;
	private bool esSilueta;
	private bool balonesSilueta;
	private bool siluetaPowerUp = false;
	private bool esZachador;
	private bool balonesZachador;
	private bool zachadorPowerUp = false;
	private bool hayHueco = false;
	private bool hayTarjeta = false;

	private int alturaobs = 8;
	private float posBalon = 1f;
	private int distanciaInicial;
	/// <summary>
	/// 0 lets the current piece call genBalones2; set to 1 only for the single gap piece after a
	/// run ends.
	/// </summary>
	private int generarBalones = 1;
	private int numObstaculosTramo = 1;
	/// <summary>
	/// Ball-run state shared by CrearTramos2 and genBalones2: 1 means start a new run on the next
	/// piece, 0 a run in progress, 2 a run just ended, so the next piece is left without balls.
	/// </summary>
	private int generacionBalones = 1;
	private int cantObstTramo = 1;
	private int distanciaGenerarPowerUp;
	/// <summary>
	/// Pieces left before power-up draws begin; while zero, every piece gets a draw until one
	/// succeeds.
	/// </summary>
	private int metrosGenerarPowerUp = 25;
	private int probTarjetas;
	public int totalPiezas;
	private int tramoActual;

	//Publicidad
	public string[] publicidad;

	private bool crecer = true;
	public bool imanActivo = false;

	//Parametros App
	private int numObstaculos = 5;
	private int separacionObstaculos = 2000;
	private int dificultadInicial = 1500;
	private int distNuevoObstaculo = 50;
	private int distAumentarObst = 800;
	private int numPowerUp = 3;
	private int probBalonOro = 4;
	private int distanciaMinimaBalonOro = 0;
	private int dificultadCantObstTramo = 50;
	
	private bool hayEspinillera;
	private bool hayIman;

	/// <summary>
	/// Offset between consecutive floor pieces indexed by [previous piece type, new piece type];
	/// only type 0 exists, so each piece lands 16 units further along z.
	/// </summary>
	private Vector3[,] conversiones = new Vector3[1, 1];
	/// <summary>
	/// x positions of the three lanes; index 1 is the centre at x = 0, where power-ups are placed.
	/// </summary>
	private Vector3[] posicionesCarriles = new Vector3[3];

	//--------------------------------
	//ELEMENTOS DE LA ESCENA
	//--------------------------------

	private int numeroPiezas = 1;

	/// <summary>
	/// Pools used as rings by obtenerElemento, each with its own cursor below. listaSuelo holds the
	/// 14 floor copies made in Start; the others begin with one template object and grow whenever
	/// their next element is still ahead of the player.
	/// </summary>
	public List<GameObject> listaSuelo = new List<GameObject>();
	public List<GameObject> listaHueco = new List<GameObject>();
	public List<GameObject> listaBalones = new List<GameObject>();
	public List<GameObject> listaVallas = new List<GameObject>();
	public List<GameObject> listaConos = new List<GameObject>();
	public List<GameObject> listaBalonesOro = new List<GameObject>();
	public List<GameObject> listaZachadores = new List<GameObject>();
	public List<GameObject> listaSiluetas = new List<GameObject>();
	public List<GameObject> listaTarjetasRojas = new List<GameObject>();
	public List<GameObject> listaTarjetasAmarillas = new List<GameObject>();	

	//Contadores
	private int contadorListaSuelo = 0;
	private int contadorListaHueco = 0;
	private int contadorListaBalones = 0;
	private int contadorListaVallas = 0;
	private int contadorListaConos = 0;
	private int contadorListaBalonesOro = 0;
	private int contadorListaZachadores = 0;
	private int contadorListaSiluetas = 0;
	private int contadorListaTarjetasRojas = 0;
	private int contadorListaTarjetasAmarillas = 0;

	// Use this for initialization
	void Start () {

		//Establecemos suelos
		System.Random ran = new System.Random();
		// Makes the 14 floor copies that listaSuelo cycles through and gives each child tagged
		// publicidad a random texture from manejarVallasPublicidad; any exception in that lookup
		// is caught and the copy is kept.
		for(int i = 0; i < 14; i++){
			listaSuelo.Add((GameObject)Instantiate(sueloPadre));
			foreach (Transform child in listaSuelo[listaSuelo.Count-1].transform){
				if(child.tag != "publicidad")
					continue;
				try{
					int publicidadAleatoria = ran.Next(0, manejarVallasPublicidad.vallas.Count);
					Texture2D texture = manejarVallasPublicidad.publicidadTexturas[publicidadAleatoria];
					child.renderer.material.mainTexture = texture;
					child.renderer.material.mainTexture.anisoLevel = 1;
				}catch(Exception){
				}
			}
		}

		// Each pool's first element is the template object already in the scene, so it is handed
		// out first and then reused like any copy.
		listaHueco.Add(hueco);
		listaBalones.Add(balonSeparado);
		listaVallas.Add(valla);
		listaConos.Add(cono);
		listaBalonesOro.Add(balonOro);
		listaZachadores.Add(zachador);
		listaSiluetas.Add(silueta);
		listaTarjetasRojas.Add(tarjetaRoja);
		listaTarjetasAmarillas.Add(tarjetaAmarilla);


		distanciaMinimaBalonOro = manejarPowerUps.distanciaMinimaBalonOro;

		// With no shin-guard hits, numPowerUp drops from 3 to 2, so the power-up draw in
		// CrearTramos2 picks only the magnet or the bottle.
		if(manejarPowerUps.numeroGolpesEspinillera == 0){
			numPowerUp--;
		}

		// Both values index the level arrays directly, so the upgrade levels must lie in 0 to 4.
		distanciaGenerarPowerUp = nivelesPowerUps[datosPersonales.personales.mejoraPowerUps];
		probTarjetas = nivelesTarjetas[datosPersonales.personales.mejoraTarjetas];

		// Index of the player's shirt; a zachador drawing the same index takes the next one
		// instead.
		camisetaSeleccionada = manejarCamisetas.existeCamiseta (datosPersonales.personales.camisetaSeleccionada);

		marcador.reset ();

		posicionesCarriles[0] = new Vector3(4.5f, 0f, 0f);
		posicionesCarriles[1] = new Vector3(0f, 0f, 0f);
		posicionesCarriles[2] = new Vector3(-4.5f, 0f, 0f);

		conversiones [0, 0] = new Vector3 (0f, 0f, 16f);
		//Hacemos que el suelo tenga su posicion
		GameObject suelo = listaSuelo [contadorListaSuelo];
		// The origin piece is taken straight from the list, so the cursor is advanced by hand to
		// keep the next floor request from returning it again.
		contadorListaSuelo++;
		
		suelo.transform.position = new Vector3 (0, 0, 0);
		suelo.SetActive (true);
		ultimaPosicionTramo.x = 0f;
		ultimaPosicionTramo.y = 0f;
		ultimaPosicionTramo.z = 0f;

		//Generamos el tramo inicial
		TramoInicial ();
	
	}

	void Update () {
	}
	
	/// <summary>
	/// Lays ten pieces after the origin piece with a fixed layout: pieces 0 to 4 hold only balls,
	/// piece 5 hurdles, 6 cones, 7 silhouettes and 8 zachadores, each pair on both outer sides so
	/// the centre stays open, and piece 9 becomes a hole. Every piece gets four centre-lane balls,
	/// raised to 2.25 over the hole instead of 0.75. It then lays one random piece through
	/// CrearTramos2 and sets generacionBalones to 1 so the next piece starts a fresh run.
	/// </summary>
	public void TramoInicial(){

		//Recuperamos el sistema aleatorio y generamos el camino aleatorio
		System.Random ran = new System.Random();

		//Generamos 10 bloques juntos
		for(int con = 0; con < 10; con++){

			// ran.Next(0, 1) always returns 0, the only piece type conversiones knows.
			int randomInicial = ran.Next(0, 1);//solo es porque no hay otra pieza
			int tramoAnterior = tramoActual;
			tramoActual = randomInicial;
			
			GameObject sueloHijo = obtenerElemento("suelo");
			Vector3 a = conversiones [tramoAnterior, randomInicial];
			a += ultimaPosicionTramo;
			ultimaPosicionTramo = a;
			sueloHijo.transform.position = a;
			sueloHijo.SetActive (true);
			sueloHijo.transform.GetComponent<agrandarCampo> ().agrandar = true;

			if(con == 5){
				//vallas
				GameObject valla = obtenerElemento("valla");
				valla.transform.position = sueloHijo.transform.position;
				Vector3 vallaPos = valla.transform.position;
				vallaPos.x = posicionesCarriles[0].x;
				valla.transform.position = vallaPos;

				GameObject valla2 = obtenerElemento("valla");
				valla2.transform.position = sueloHijo.transform.position;
				Vector3 valla2Pos = valla2.transform.position;
				valla2Pos.x = posicionesCarriles[2].x;
				valla2.transform.position = valla2Pos;

			}else if(con == 6){
				//conos
				Vector3 conoGen = sueloHijo.transform.position;
				conoGen.x = posicionesCarriles[0].x;
				generar4Conos(conoGen);
				conoGen.x = posicionesCarriles[2].x;
				generar4Conos(conoGen);
			}else if(con == 7){
				//siluetas
				GameObject silueta = obtenerElemento("silueta");
				silueta.SetActive (true);
				silueta.transform.position = sueloHijo.transform.position;
				Vector3 siluetaPos = silueta.transform.position;
				siluetaPos.x = posicionesCarriles[0].x;
				silueta.transform.position = siluetaPos;

				GameObject silueta2 = obtenerElemento("silueta");
				silueta2.SetActive (true);
				silueta2.transform.position = sueloHijo.transform.position;
				Vector3 silueta2Pos = silueta2.transform.position;
				silueta2Pos.x = posicionesCarriles[2].x;
				silueta2.transform.position = silueta2Pos;
			}else if(con == 8){
				//zachadores
				GameObject zacha = obtenerElemento("zachador");
				zacha.SetActive (true);
				zacha.transform.position = sueloHijo.transform.position;
				Vector3 zachaPos = zacha.transform.position;
				// These zachadores stand at x = 5 and -5, just outside the outer lanes at 4.5 and
				// -4.5, one set to lado.derecha and the other to lado.izquierda.
				zachaPos.x = 5f;
				zacha.transform.position = zachaPos;
				camisetaZachador = ran.Next(0, manejarCamisetas.camisetas.Count);
				// Skips the player's shirt by taking the next index: with the player on 2, a draw
				// of 2 becomes 3.
				if(camisetaZachador == camisetaSeleccionada){
					camisetaZachador++;
				}
				zacha.GetComponent<cambiarEquipacion>().setEquipacionAnimacion(camisetaZachador, cambiarEquipacion.animacion.zacha, cambiarEquipacion.lado.derecha);
				
				GameObject zacha2 = obtenerElemento("zachador");
				zacha2.SetActive (true);
				zacha2.transform.position = sueloHijo.transform.position;
				Vector3 zacha2Pos = zacha.transform.position;
				zacha2Pos.x = -5f;
				zacha2.transform.position = zacha2Pos;
				zacha2.GetComponent<cambiarEquipacion>().setEquipacionAnimacion(camisetaZachador, cambiarEquipacion.animacion.zacha, cambiarEquipacion.lado.izquierda);
			}else if(con == 9){
				// The hole request hides the floor piece just placed and returns a hole at its
				// position, so the balls below sit over the hole.
				sueloHijo = obtenerElemento("hueco");
			}

			//En todos los bloques anteriores se generaran los balones
			for( int j = 0; j < 4; j++){
				GameObject balones = obtenerElemento("balon");
				balones.SetActive (true);
				balones.transform.position = sueloHijo.transform.position;
				Vector3 balonPos = balones.transform.position;
				balonPos.x = posicionesCarriles[1].x;
				if(con == 9){
					balonPos.y = balonPos.y + 2.25f;
				}else{
					balonPos.y = balonPos.y + 0.75f;
				}
				// Offsets -6, -2, 2 and 6 from the piece centre spread the four balls over the
				// 16-unit piece.
				balonPos.z = balonPos.z - 6 + (j*4);
				balones.transform.position = balonPos;
			}
		}

		CrearTramos2 ();
		generacionBalones = 1;
	}

	/// <summary>
	/// Lays one more floor piece and decides, in order, its balls, its obstacle and its power-up,
	/// carrying state from earlier pieces in the shared fields. Difficulty uses m =
	/// distanciaInicial + marcador.metros, where distanciaInicial is not assigned in this class and
	/// so is 0. Everything is placed relative to sueloHijo, which the hole branch swaps for a hole
	/// piece.
	/// </summary>
	public void CrearTramos2(){

		System.Random ran = new System.Random();
		int randomInicial = ran.Next(0, 1);
		int tramoAnterior = tramoActual;
			tramoActual = randomInicial;
		
		GameObject sueloHijo = obtenerElemento("suelo");
		Vector3 a = conversiones [tramoAnterior, randomInicial];
		a += ultimaPosicionTramo;
		ultimaPosicionTramo = a;
		sueloHijo.transform.position = a;
		sueloHijo.SetActive (true);
		sueloHijo.transform.GetComponent<agrandarCampo> ().agrandar = true;



		//Generacion Balones
		if(generacionBalones != 0){
			// A run that just ended costs one empty piece: the state drops to 1 and generarBalones
			// = 1 keeps genBalones2 from being called, so the next piece takes the else branch and
			// starts a run of 8 to 23 balls in lane 0, 1 or 2.
			if(generacionBalones == 2){
				generacionBalones--;
				generarBalones = 1;
			}else{
				generarBalones = 0;
				numeroBalones = ran.Next(8, 24);
				posBalon2 = ran.Next(0, 3);
			}
		}

		//Generacion Obstaculos
		if(metrosObstaculo == 0){
			hayObstaculo = true;
			// Spacing to the next obstacle is the sum of two draws from 0 to 2000/(m+1500). At m =
			// 0 that quotient is 1, giving 0 to 2 pieces; from m = 501 it is 0 and an obstacle is
			// drawn on every piece.
			int sepLadoObs = ran.Next(0, 1 + (separacionObstaculos/(distanciaInicial+marcador.metros + dificultadInicial)));
			int sepLadoObs2 = ran.Next(0, 1 + (separacionObstaculos/(distanciaInicial+marcador.metros + dificultadInicial)));
			metrosObstaculo = sepLadoObs+sepLadoObs2;
			// Groups along the piece, drawn from 1 up to 1 + m/800, then snapped to 1, 2 or 4 by
			// the remainder of 4: 3 becomes 2 (remainder 1) and 5 or more becomes 4 (remainder 4).
			numObstaculosTramo = ran.Next(1, 2 + ((distanciaInicial+marcador.metros)/distAumentarObst));
			if((4 % numObstaculosTramo) > 1){
				numObstaculosTramo = 4;
			}else if((4 % numObstaculosTramo) == 1){
				numObstaculosTramo = 2;
			}

			// Kind is obsAleatorio mod 5: 0 hurdles, 1 cones, 2 silhouettes, 3 zachadores, 4 hole.
			// The bound grows with m/50, so at m = 0 only hurdles or cones appear, silhouettes
			// from 50, zachadores from 100 and holes from 150.
			int obsAleatorio = ran.Next(0, 2 + ((distanciaInicial+marcador.metros)/distNuevoObstaculo));

			if(obsAleatorio%numObstaculos == 4){
				//Huecos
				if(puedoHueco){
					sueloHijo = obtenerElemento("hueco");
					// The hole's MeshCollider is enabled only while manejarPowerUps.botellinActivo
					// is set.
					if(manejarPowerUps.botellinActivo){
						sueloHijo.GetComponent<MeshCollider>().enabled = true;
					}else{
						sueloHijo.GetComponent<MeshCollider>().enabled = false;
					}
					puedoHueco = false;
					// hayHueco lets genBalones2 lay balls whatever the obstacle count and raises
					// them by 2.5; it is cleared right after.
					hayHueco = true;
					if(generarBalones == 0){
						genBalones2(sueloHijo);
					}
					hayHueco = false;
					numGenerarBalones = 1;
				}else{
					puedoHueco = true;
					// A refused hole becomes another kind drawn from 0 to 3, which the checks
					// below place on this same piece.
					obsAleatorio = ran.Next (0, numObstaculos - 1);
				}
			}
			if(obsAleatorio%numObstaculos == 0){
				//Vallas
				esValla = true;
				for(int i = 1; i <= numObstaculosTramo; i++)
				{
					// Hurdles per group, 1 to 3: a draw below 1 + m/50, mod 3, plus 1, so at m = 0
					// each group has one hurdle.
					cantObstTramo = ((ran.Next (0, 1 + ((distanciaInicial+marcador.metros)/dificultadCantObstTramo)))%3)+1;
					// Counted as if the groups before had this one's size, so the count reaches
					// numObstaculosTramo*cantObstTramo at the last obstacle of the last group.
					numGenerarBalones = (i-1)*cantObstTramo + 1;
					for(int j = 1; j <= cantObstTramo; j++){
						GameObject valla = obtenerElemento("valla");
						valla.transform.position = sueloHijo.transform.position;
						Vector3 vallaPos = valla.transform.position;
						// The lane always moves away from the previous one: from 0 to 1 or 2, from
						// 1 to 0 or 2, from 2 to 0 or 1. Obstacles in one group share a z, so
						// consecutive ones stand in different lanes.
						if(ladoobs == 0){
							ladoobs = ran.Next(1, 3);
							vallaPos.x = posicionesCarriles[ladoobs].x;
						}else if(ladoobs == 1){
							ladoobs = 2*ran.Next(0, 2);
							vallaPos.x = posicionesCarriles[ladoobs].x;
						}else if(ladoobs == 2){
							ladoobs = ran.Next(0, 2);
							vallaPos.x = posicionesCarriles[ladoobs].x;
						}

						// Group z offsets: one group at the piece centre, two at -4 and +4, four
						// at -6, -2, 2 and 6 for i = 1 to 4.
						if(numObstaculosTramo == 1){
							vallaPos.z = sueloHijo.transform.position.z;
						}else if(numObstaculosTramo == 2){
							vallaPos.z = sueloHijo.transform.position.z + ((8*i)-12) ;
						}else{
							vallaPos.z = sueloHijo.transform.position.z + ((4*i)-10) ;
						}

						// This runs once per placed obstacle. genBalones2 counts the calls and
						// lays balls only when the count equals numObstaculosTramo*cantObstTramo.
						if(generarBalones == 0){
							genBalones2(sueloHijo);
						}
						valla.transform.position = vallaPos;
					}
				}
				// The flag genBalones2 latched for this set is cleared so the next set starts
				// without it.
				esValla = false;
				balonesValla = false;
				numGenerarBalones = 1;
			}else if(obsAleatorio%numObstaculos == 1){
				//Conos
				esCono = true;
				for(int i = 1; i <= numObstaculosTramo; i++)
				{
					cantObstTramo = ((ran.Next (0, 1 + ((distanciaInicial+marcador.metros)/dificultadCantObstTramo)))%3)+1;
					if(cantObstTramo > 3){ cantObstTramo = 3; }
					numGenerarBalones = (i-1)*cantObstTramo + 1;
					for(int j = 1; j <= cantObstTramo; j++){
						Vector3 conosPos = sueloHijo.transform.position;
						if(ladoobs == 0){
							ladoobs = ran.Next(1, 3);
							conosPos.x = posicionesCarriles[ladoobs].x;
						}else if(ladoobs == 1){
							ladoobs = 2*ran.Next(0, 2);
							conosPos.x = posicionesCarriles[ladoobs].x;
						}else if(ladoobs == 2){
							ladoobs = ran.Next(0, 2);
							conosPos.x = posicionesCarriles[ladoobs].x;
						}

						if(numObstaculosTramo == 1){
							conosPos.z = sueloHijo.transform.position.z;
						}else if(numObstaculosTramo == 2){
							conosPos.z = sueloHijo.transform.position.z + ((8*i)-12);
						}else{
							conosPos.z = sueloHijo.transform.position.z + ((4*i)-10);
						}

						if(generarBalones == 0){
							genBalones2(sueloHijo);
						}
						// Each cone obstacle is a row of four cones made by generar4Conos around
						// the chosen x.
						generar4Conos(conosPos);
					}
				}
				esCono = false;
				balonesCono = false;
				numGenerarBalones = 1;
			}else if(obsAleatorio%numObstaculos == 2){
				//Siluetas
				esSilueta = true;
				for(int i = 1; i <= numObstaculosTramo; i++)
				{
					// Silhouettes per group, 1 to 6: a draw below 2 + m/100, mod 6, plus 1; at m =
					// 0 that is 1 or 2.
					cantObstTramo = ((ran.Next (0, 2 + ((distanciaInicial+marcador.metros)/(dificultadCantObstTramo*2))))%6)+1;
					if(cantObstTramo > 6){ cantObstTramo = 6; }
					numGenerarBalones = (i-1)*cantObstTramo + 1;
					for(int j = 1; j <= cantObstTramo; j++){
						GameObject silueta = obtenerElemento("silueta");
						silueta.transform.position = sueloHijo.transform.position;
						Vector3 siluetaPos = silueta.transform.position;
						// Silhouettes take a free x from -6 to 6, alternating sides: from 0 or a
						// positive x the next is from -6 up to that x, from a negative x it is
						// from x + 2 up to 6. From 3 the next is -6 to 3; from -4 it is -2 to 6.
						if(ladoobs >= 0){
							ladoobs = ran.Next(-6, ladoobs + 1);
						}else{
							ladoobs = ran.Next(ladoobs + 2, 7);
						}
						siluetaPos.x = ladoobs;

						if(numObstaculosTramo == 1){
							siluetaPos.z = sueloHijo.transform.position.z;
						}else if(numObstaculosTramo == 2){
							siluetaPos.z = sueloHijo.transform.position.z + ((8*i)-12);
						}else{
							siluetaPos.z = sueloHijo.transform.position.z + ((4*i)-10);
						}

						if(generarBalones == 0){
							genBalones2(sueloHijo);
						}
						// A silhouette at x = 0 blocks the centre where power-ups go, so this
						// piece skips its power-up.
						if(ladoobs == 0){
							siluetaPowerUp = true;
						}
						silueta.transform.position = siluetaPos;
					}
				}
				esSilueta = false;
				balonesSilueta = false;
				numGenerarBalones = 1;
				// ladoobs held an x that may be negative or above 2; resetting it to 0 makes it a
				// valid lane index again for kinds that use it to index posicionesCarriles.
				ladoobs = 0;
			}else if(obsAleatorio%numObstaculos == 3){
				//Zachadores
				esZachador= true;
				for(int i = 1; i <= numObstaculosTramo; i++)
				{
					// Zachadores per group, 1 to 3: a draw below 2 + m/150, mod 3, plus 1.
					cantObstTramo = ((ran.Next (0, 2 + ((distanciaInicial+marcador.metros)/(dificultadCantObstTramo*3))))%3)+1;
					if(cantObstTramo > 3){ cantObstTramo = 3; }
					numGenerarBalones = (i-1)*cantObstTramo + 1;
					for(int j = 1; j <= cantObstTramo; j++){
						GameObject zacha = obtenerElemento("zachador");
						zacha.SetActive (true);
						zacha.transform.position = sueloHijo.transform.position;
						Vector3 zachaPos = zacha.transform.position;
						if(ladoobs == 0){
							ladoobs = ran.Next(1, 3);
							zachaPos.x = posicionesCarriles[ladoobs].x;
						}else if(ladoobs == 1){
							ladoobs = 2*ran.Next(0, 2);
							zachaPos.x = posicionesCarriles[ladoobs].x;
						}else if(ladoobs == 2){
							ladoobs = ran.Next(0, 2);
							zachaPos.x = posicionesCarriles[ladoobs].x;
						}



						if(numObstaculosTramo == 1){
							zachaPos.z = sueloHijo.transform.position.z;
						}else if(numObstaculosTramo == 2){
							zachaPos.z = sueloHijo.transform.position.z + ((8*i)-12) ;
						}else{
							zachaPos.z = sueloHijo.transform.position.z + ((4*i)-10) ;
						}

						if(generarBalones == 0){
							genBalones2(sueloHijo);
						}
						// Animation index is 0 with chance 1 in 5, otherwise 1; the side is drawn
						// from 0 to 2.
						animZachador = ran.Next (0, 5);
						if(animZachador != 0){
							animZachador = 1;
						}
						ladoZachador = ran.Next (0, 3);
						camisetaZachador = ran.Next (0, manejarCamisetas.camisetas.Count);
						if(camisetaZachador == camisetaSeleccionada){
							camisetaZachador++;
						}
						zacha.GetComponent<cambiarEquipacion>().setEquipacionAnimacion(camisetaZachador, (cambiarEquipacion.animacion)animZachador, (cambiarEquipacion.lado)ladoZachador);
						// Lane 1 is the centre at x = 0, so a zachador there suppresses this
						// piece's power-up.
						if(ladoobs == 1){
							zachadorPowerUp = true;
						}
						zacha.transform.position = zachaPos;
					}
				}
				esZachador = false;
				balonesZachador = false;
				numGenerarBalones = 1;
			}
		}else if(metrosObstaculo != 0){
			metrosObstaculo--;
			hayObstaculo = false;
			// With no obstacle, hayObstaculo is false, so genBalones2 lays the run's next four
			// balls on this piece.
			if(generarBalones == 0){
				numObstaculosTramo = 1;
				genBalones2(sueloHijo);
				numGenerarBalones = 1;
			}
		}

		//Generacion Power Up
		if(metrosGenerarPowerUp == 0){
			// Tried only when no silhouette or zachador stands at this piece's centre and no
			// power-up is active. While the countdown is 0 each piece has a 1 in
			// distanciaGenerarPowerUp chance, and a success restarts the countdown from that same
			// number.
			if(!(vallaPowerUp || siluetaPowerUp || zachadorPowerUp) && !(manejarPowerUps.botellinActivo || manejarPowerUps.espinilleraActiva || manejarPowerUps.imanActivo)){
				int rand = ran.Next(0, distanciaGenerarPowerUp);
				if(rand == 0){
					// Each power-up is a single scene object moved into place, so placing it again
					// moves it from wherever it was.
					int randPower = ran.Next(0, numPowerUp);
					if(randPower == 0){
						iman.SetActive(true);
						iman.transform.position = sueloHijo.transform.position;
						Vector3 imanPos = iman.transform.position;
						imanPos.x = 0f;
						imanPos.y = 3.5f;
						iman.transform.position = imanPos;
					}else if(randPower == 1){
						botella.SetActive(true);
						botella.transform.position = sueloHijo.transform.position;
						Vector3 botellaPos = botella.transform.position;
						botellaPos.x = 0f;
						botellaPos.y = 3.5f;
						botella.transform.position = botellaPos;
					}else if(randPower == 2){
						espinillera.SetActive(true);
						espinillera.transform.position = sueloHijo.transform.position;
						Vector3 espinilleraPos = espinillera.transform.position;
						espinilleraPos.x = 0f;
						espinilleraPos.y = 3f;
						espinillera.transform.position = espinilleraPos;
					}
					metrosGenerarPowerUp = distanciaGenerarPowerUp;
				}
			}
		}else{
			metrosGenerarPowerUp--;

		}
		// These flags apply only to the piece just laid, so they are cleared every call.
		vallaPowerUp = false;
		siluetaPowerUp = false;
		zachadorPowerUp = false;
		
	}
	
	/// <summary>
	/// Lays up to four balls of the current run in lane posBalon2 at z offsets -6, -2, 2, 6 and may
	/// add one card. It first latches a flag when the run's lane meets the current obstacle: over
	/// cones or holes balls rise by 2.5, on a hurdle lane they drop by 0.5, and a silhouette at the
	/// lane's x stops balls for the rest of that set. Inside a set it acts only on the last
	/// obstacle's call, and it always advances numGenerarBalones.
	/// </summary>
	public void genBalones2(GameObject sueloHijo){
		System.Random ran = new System.Random();
		// One draw per call picks the card: 10 gives a red card, 1 a yellow one, anything else
		// none; hayTarjeta then limits it to one card across the four balls.
		int aparecerTarjeta = ran.Next (0, probTarjetas);
		int aparecerBalonOro = 1;
		int j;
		// Marks a run in progress; only the break below sets it to 2.
		generacionBalones = 0;
		//hacer comprobacion segun el carril en el que aparezca
		if(esCono && posicionesCarriles[posBalon2].x == posicionesCarriles[ladoobs].x){
			balonesCono = true;
		}else if(esValla && posicionesCarriles[posBalon2].x == posicionesCarriles[ladoobs].x){
			balonesValla = true;
		}else if(esSilueta && posicionesCarriles[posBalon2].x == ladoobs){
			balonesSilueta = true;
		}
		if(numGenerarBalones == (numObstaculosTramo*cantObstTramo) || !hayObstaculo || hayHueco){
			for(j = 0; j < 4 && (!balonesSilueta && !balonesZachador); j++)
			{
				// Golden balls appear only from distanciaMinimaBalonOro metres on, each ball then
				// being 1 in probBalonOro (4). Below that, aparecerBalonOro stays 1 and every ball
				// is plain.
				if(distanciaMinimaBalonOro <= marcador.metros){
					aparecerBalonOro = ran.Next(0, probBalonOro);
				}
				if(aparecerTarjeta == 10 && !hayTarjeta){
					//tarjetaRoja
					GameObject tarjRoja = obtenerElemento("tarjetaRoja");
					tarjRoja.SetActive(true);
					tarjRoja.transform.position = sueloHijo.transform.position;
					Vector3 posTarjRoja = tarjRoja.transform.position;

					if(balonesCono || hayHueco){
						posTarjRoja.y = posTarjRoja.y + 2.5f;
					}else if(balonesValla){
						posTarjRoja.y = posTarjRoja.y - 0.5f;
					}
					// Cards go in the run's lane at the piece's centre z, 1 unit up after the same
					// cone, hole and hurdle height changes as the balls.
					posTarjRoja.x = posicionesCarriles[posBalon2].x;
					posTarjRoja.y = posTarjRoja.y + 1f;
					tarjRoja.transform.position = posTarjRoja;
					hayTarjeta = true;
				}else if(aparecerTarjeta == 1 && !hayTarjeta){
					//tarjetaAmarilla
					GameObject tarjAmarilla = obtenerElemento("tarjetaAmarilla");
					tarjAmarilla.SetActive(true);
					tarjAmarilla.transform.position = sueloHijo.transform.position;
					Vector3 posTarjAmarilla = tarjAmarilla.transform.position;
					if(balonesCono || hayHueco){
						posTarjAmarilla.y = posTarjAmarilla.y + 2.5f;
					}else if(balonesValla){
						posTarjAmarilla.y = posTarjAmarilla.y - 0.5f;
					}
					posTarjAmarilla.x = posicionesCarriles[posBalon2].x;
					posTarjAmarilla.y = posTarjAmarilla.y + 1f;
					tarjAmarilla.transform.position = posTarjAmarilla;
					hayTarjeta = true;
				}
				// aparecerBalonOro is 0 only after a golden-ball draw, so below the minimum
				// distance every ball is plain.
				if(aparecerBalonOro == 0){
					GameObject balonOro = obtenerElemento("balonOro");
					balonOro.transform.position = sueloHijo.transform.position;
					Vector3 balonPos = balonOro.transform.position;
					if(balonesCono || hayHueco){
						balonPos.y = balonPos.y + 2.5f;
					}else if(balonesValla){
						balonPos.y = balonPos.y - 0.5f;
					}
					balonPos.x = posicionesCarriles[posBalon2].x;
					balonPos.y = balonPos.y + 0.75f;
					balonPos.z = balonPos.z - 6 + (j*4);
					balonOro.transform.position = balonPos;
				}else{ 				
					GameObject balon = obtenerElemento("balon");
					balon.transform.position = sueloHijo.transform.position;
					Vector3 balonPos = balon.transform.position;
					if(balonesCono || hayHueco){
						balonPos.y = balonPos.y + 2.5f;
					}else if(balonesValla){
						balonPos.y = balonPos.y - 0.5f;
					}
					balonPos.x = posicionesCarriles[posBalon2].x;
					balonPos.y = balonPos.y + 0.75f;
					balonPos.z = balonPos.z - 6 + (j*4);
					balon.transform.position = balonPos;
				}
				numeroBalones--;
				// A run of 10 balls fills two pieces and two balls of a third; the break then
				// leaves the rest of that piece empty and the next piece becomes the gap.
				if(numeroBalones == 0){
					generacionBalones = 2;
					break;
				}
				
			}
		}
		// Advances even when nothing was laid, since the caller calls once per obstacle and
		// compares this count with the set's total.
		numGenerarBalones++;
		// Cleared per call so the next call may place a card again.
		hayTarjeta = false;
	}
	
	//Insercion de balones en el tramo
	public void genBalones(GameObject sueloHijo){
		// Instantiates balls instead of taking them from the pools, places them at the float x
		// posBalon and z offsets 0, 4, 8, 12, and acts only when numGenerarBalones equals
		// numObstaculosTramo. Within 2 of a cone's ladoobs balls rise by 2.5; within 2 of a hurdle
		// they move to x = ladoobs and drop by 0.5; within 3 but not 2 of a hurdle,
		// balonesBordeValla stops them entirely.
		int i;
		generacionBalones = 0;
		if(esCono && posBalon < ladoobs+2f && posBalon > ladoobs-2f){
			balonesCono = true;
		}else if(esValla && posBalon < ladoobs+2f && posBalon > ladoobs-2f){
			balonesValla = true;
		}else if(esValla && posBalon < ladoobs+3f && posBalon > ladoobs-3f){
			balonesBordeValla = true;
		}

		if(numGenerarBalones == numObstaculosTramo){
			for( i = 0; i < 4 && !balonesBordeValla; i++)
			{
				GameObject balones = (GameObject)Instantiate(balonSeparado);
				balones.transform.position = sueloHijo.transform.position;
				Vector3 balonPos = balones.transform.position;
				if(balonesCono){
					balonPos.y = balonPos.y + 2.5f;
				}else if(balonesValla){
					posBalon = ladoobs;
					balonPos.y = balonPos.y - 0.5f;
				}
				balonPos.x = posBalon;
				balonPos.y = balonPos.y + 0.75f;
				balonPos.z = balonPos.z + (i*4);
				balones.transform.position = balonPos;
				numeroBalones--;
				if(numeroBalones == 0){
					generacionBalones = 2;
					break;
				}
			}
			numGenerarBalones++;
		}
	}

	/// <summary>
	/// Places four cones in a row starting 2 left of posSuelo.x and spaced 1.2176572 apart; at x =
	/// 4.5 they stand at 2.5, about 3.72, 4.94 and 6.15.
	/// </summary>
	public void generar4Conos(Vector3 posSuelo){
		
		float sepCono = 1.2176572f;
		
		Vector3 conosPos = posSuelo;
		conosPos.x = conosPos.x - 2f;
		for(int j = 0; j < 4; j++)
		{
			
			GameObject cono = obtenerElemento("cono");
			cono.transform.position = conosPos;				
			conosPos.x = conosPos.x + sepCono;
		}
	}

	/// <summary>
	/// Returns the next object of the named kind from its pool and advances that pool's cursor; the
	/// caller sets the position. Most kinds are activated here, floor and hole pieces are not. For
	/// kinds other than floor, an element whose z is still greater than the player's z minus 3
	/// counts as in use, so a new copy of the template is inserted at the cursor and returned
	/// instead, growing the pool.
	/// </summary>
	public GameObject obtenerElemento(String nombre){

		GameObject pj = avatar.gameObject;
		GameObject r = null;
		//Comprobacion de que ya se ha acabado la lista
		if(nombre == "suelo"){
			// Floor wraps before use, so the 14 pieces are reused in order with no check against
			// the player's position.
			if(contadorListaSuelo == listaSuelo.Count){
				contadorListaSuelo = 0;
			}
			r = listaSuelo[contadorListaSuelo];
			contadorListaSuelo++;
			r.GetComponent<agrandarCampo> ().agrandar = true;

		}else if(nombre == "hueco"){
			int contAnterior;
			// A hole replaces the floor piece handed out by the previous call: that piece is
			// hidden, the cursor steps back so the next floor request reuses it, and the hole
			// takes its position. The hole must be requested right after the floor piece it
			// replaces.
			if(contadorListaSuelo == 0){
				contAnterior = listaSuelo.Count - 1;
			}else{
				contAnterior = contadorListaSuelo - 1;
			}
			Vector3 colSuelo = listaSuelo[contAnterior].transform.position;
			listaSuelo[contAnterior].SetActive(false);
			contadorListaSuelo --;
			r = listaHueco[contadorListaHueco];
			float sepHuec = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			// With the player at z = 100, a pooled hole at z = 98 is past 97 and so still in use,
			// and a copy is made; one at z = 90 is reused.
			if(sepHuec > posJugador.z-3){
				listaHueco.Insert(contadorListaHueco, (GameObject)Instantiate(hueco));
			}
			r = listaHueco[contadorListaHueco];
			r.transform.position = colSuelo ;
			contadorListaHueco++;
			if(contadorListaHueco == listaHueco.Count){
				contadorListaHueco = 0;
			}
			r.GetComponent<agrandarCampo> ().agrandar = true;
		}else if(nombre == "valla"){
			r = listaVallas[contadorListaVallas];
			float sepVallas = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepVallas > posJugador.z-3){
				listaVallas.Insert(contadorListaVallas, (GameObject)Instantiate(valla));
			}
			r = listaVallas[contadorListaVallas];
			r.SetActive(true);

			contadorListaVallas++;
			if(contadorListaVallas == listaVallas.Count){
				contadorListaVallas = 0;
			}
		}else if(nombre == "cono"){
			r = listaConos[contadorListaConos];
			float sepConos = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepConos > posJugador.z-3){
				listaConos.Insert(contadorListaConos, (GameObject)Instantiate(cono));
			}
			r = listaConos[contadorListaConos];
			r.SetActive(true);

			contadorListaConos++;
			if(contadorListaConos == listaConos.Count){
				contadorListaConos = 0;
			}
		}else if(nombre == "balonOro"){
			r = listaBalonesOro[contadorListaBalonesOro];
			float sepBalonesOro = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepBalonesOro > posJugador.z-3){
				listaBalonesOro.Insert(contadorListaBalonesOro, (GameObject)Instantiate(balonOro));
			}
			r = listaBalonesOro[contadorListaBalonesOro];
			contadorListaBalonesOro++;
			r.SetActive(true);
			// Clears imanBalon.trigger on every handout, for reused and new balls alike.
			r.GetComponent<imanBalon>().trigger = false;
			if(contadorListaBalonesOro == listaBalonesOro.Count){
				contadorListaBalonesOro = 0;
			}
		}else if(nombre == "balon"){
			r = listaBalones[contadorListaBalones];
			float sepBalon = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepBalon > posJugador.z-3){
				listaBalones.Insert(contadorListaBalones, (GameObject)Instantiate(balonSeparado));
			}
			r = listaBalones[contadorListaBalones];
			r.SetActive(true);
			r.GetComponent<imanBalon>().trigger = false;
			contadorListaBalones++;
			if(contadorListaBalones == listaBalones.Count){
				contadorListaBalones = 0;
			}
		}else if(nombre == "silueta"){
			r = listaSiluetas[contadorListaSiluetas];
			float sepSilueta = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepSilueta > posJugador.z-3){
				listaSiluetas.Insert(contadorListaSiluetas, (GameObject)Instantiate(silueta));
			}
			r = listaSiluetas[contadorListaSiluetas];
			r.SetActive(true);

			contadorListaSiluetas++;
			if(contadorListaSiluetas == listaSiluetas.Count){
				contadorListaSiluetas = 0;
			}
		}else if(nombre == "zachador"){
			r = listaZachadores[contadorListaZachadores];
			float sepZachadores = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepZachadores > posJugador.z-3){
				listaZachadores.Insert(contadorListaZachadores, (GameObject)Instantiate(zachador));
			}
			r = listaZachadores[contadorListaZachadores];
			foreach (Transform child2 in r.transform) {
				if (child2.name == "vincent") {
					// Puts the child named vincent back at a fixed local offset each time a
					// zachador is handed out.
					child2.transform.localPosition = new Vector3(0.3508911f, 0f, -0.5169418f);
				}
			}
			r.SetActive(true);
			contadorListaZachadores++;
			if (contadorListaZachadores == listaZachadores.Count) {
				contadorListaZachadores = 0;
			}
		}else if(nombre == "tarjetaRoja"){
			r = listaTarjetasRojas[contadorListaTarjetasRojas];
			float sepAnt = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepAnt > posJugador.z-3){
				listaTarjetasRojas.Insert(contadorListaTarjetasRojas, (GameObject)Instantiate(tarjetaRoja));
			}
			r = listaTarjetasRojas[contadorListaTarjetasRojas];
			r.SetActive(true);
			contadorListaTarjetasRojas++;
			if(contadorListaTarjetasRojas == listaTarjetasRojas.Count){
				contadorListaTarjetasRojas = 0;
			}
		}else if(nombre == "tarjetaAmarilla"){
			r = listaTarjetasAmarillas[contadorListaTarjetasAmarillas];
			float sepAnt = r.transform.position.z;
			Vector3 posJugador = pj.transform.position;
			if(sepAnt > posJugador.z-3){
				listaTarjetasAmarillas.Insert(contadorListaTarjetasAmarillas, (GameObject)Instantiate(tarjetaAmarilla));
			}
			r = listaTarjetasAmarillas[contadorListaTarjetasAmarillas];
			r.SetActive(true);
			contadorListaTarjetasAmarillas++;
			if(contadorListaTarjetasAmarillas == listaTarjetasAmarillas.Count){
				contadorListaTarjetasAmarillas = 0;
			}
		}
		// r stays null for a name matched by none of the branches above.
		return r;
	}
}
