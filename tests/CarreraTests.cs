/*
 * Plays the race scene frame by frame through the shared helpers Comun, Program and Host, feeding
 * touches, pause and click messages and collider events. It then asserts on the static game state
 * (estados, marcador, manejarPowerUps) and on scene objects. Every test begins with Comun.Nuevo
 * and Comun.Partida, because that state is read through class names and outlives any one scene.
 * Program.Deslizar queues swipes, and each queued array is handed to Input.touches for one
 * Host.Frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarreraTests {

	/// <summary>
	/// Throws a NullReferenceException when no active object is named comprobarRetos, since
	/// GameObject.Find then gives null.
	/// </summary>
	static comprobarRetosCompletados Retos () {
		return GameObject.Find("comprobarRetos").GetComponent<comprobarRetosCompletados>();
	}

	[Fact]
	public void UnSaltoATiempoSalvaElHueco () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		var toques = new System.Collections.Generic.Queue<Touch[]>();
		// The upward swipe comes after 34.3 s of play. An untouched run falls into the first gap
		// between 155 and 170 m (see PartidaTests), so still running past 165 m two seconds later
		// shows this jump cleared it.
		Comun.Jugar(p, 34.3f);
		Program.Deslizar(toques, 0, 300);
		while(toques.Count > 0){
			Input.touches = toques.Dequeue();
			Host.Frame(Program.cuadro);
		}
		Comun.Jugar(p, 2);
		Assert.Equal(estados.estates.corriendo, estados.estadoActual);
		Assert.True(marcador.metros > 165);
	}

	[Fact]
	public void UnCuadroLentoEnLoAltoDelSaltoNoDejaAlJugadorColgado () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		Comun.Jugar(p, 6);
		var toques = new System.Collections.Generic.Queue<Touch[]>();
		Program.Deslizar(toques, 0, 300);
		// Steps on with no touches after the swipe until the player is above 3.2, near the top of
		// the jump, so that the slow frame below lands there.
		while(toques.Count > 0 || p.jugador.transform.position.y < 3.2f){
			Input.touches = toques.Count > 0 ? toques.Dequeue() : new Touch[0];
			Host.Frame(Program.cuadro);
		}
		// One frame of 0.1 s carries the player over 3.5; then, at 1/60 s a frame, it only comes down.
		Host.Frame(0.1f);
		float y = p.jugador.transform.position.y;
		Assert.True(y > 3.5f);
		// 30 frames of 1/60 s make half a second, in which the height may stay level or fall but
		// never rise.
		for(int i = 0; i < 30; i++){
			Host.Frame(1 / 60f);
			Assert.True(p.jugador.transform.position.y <= y, "sube en el cuadro " + i);
			y = p.jugador.transform.position.y;
		}
	}

	[Fact]
	public void LaCuentaAtrasDaPasoALaCarreraYElMarcadorSigueLaDistancia () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		// At 1.5 s the countdown shows "2" and the race has not started, so no metres are counted
		// yet.
		Comun.Jugar(p, 1.5f);
		Assert.Equal("2", p.estados.number.text);
		Assert.Equal(estados.estates.inicial, estados.estadoActual);
		Assert.Equal(0, marcador.metros);
		Comun.Jugar(p, 10);
		Assert.False(p.estados.number.enabled);
		// The cast truncates, so a player at z 42.8 scores 42 metres. The labels must show the
		// same counts, and metersW must be 140 wider than meters.
		Assert.Equal((int)p.jugador.transform.position.z, marcador.metros);
		Assert.InRange(marcador.metros, 40, 45);
		Assert.Equal(marcador.metros + " m", p.marcador.meters.text);
		Assert.Equal("" + marcador.numeroBalones, p.marcador.balls.text);
		Assert.True(marcador.numeroBalones > 0);
		Assert.Equal(p.marcador.meters.width + 140, p.marcador.metersW.width);
	}

	[Fact]
	public void LaPausaParaAlJugadorYContinuarLoReanuda () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		Comun.Jugar(p, 5);
		foreach(GameObject g in Host.Objects)
			g.SendMessage("OnApplicationPause", true);
		float z = p.jugador.transform.position.z;
		Comun.Jugar(p, 2);
		Assert.True(p.panelPausa.activeSelf);
		Assert.False(p.panelJuego.activeSelf);
		Assert.Equal(z, p.jugador.transform.position.z);
		p.continuar.SendMessage("OnClick");
		Comun.Jugar(p, 1);
		Assert.True(p.panelJuego.activeSelf);
		Assert.True(p.jugador.transform.position.z > z + 4);
	}

	[Fact]
	public void AlPasarUnaPiezaSeTiendeUnTramoMasYSoloUnaVez () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		GeneracionAleatoriaSuelo gen = Comun.Generador(p);
		Comun.Jugar(p, 1);
		// At 1 s the furthest piece lies at z 176. After 7.5 s more exactly one section of 16 has
		// been added, and a repeated OnTriggerExit on a piece whose agrandar is already false adds
		// nothing.
		float final = Final(gen);
		Assert.Equal(176, final);
		// The first section after the fixed start has one obstacle, and its four balls.
		int balones = 0;
		// Counts active plain and golden balls within 6 units of the furthest piece, the edge
		// included.
		foreach(GameObject b in gen.listaBalones.Concat(gen.listaBalonesOro))
			if(b.activeSelf && System.Math.Abs(b.transform.position.z - final) <= 6)
				balones++;
		Assert.Equal(4, balones);
		Comun.Jugar(p, 7.5f);
		Assert.Equal(final + 16, Final(gen));
		Assert.False(gen.listaSuelo[1].GetComponent<agrandarCampo>().agrandar);
		gen.listaSuelo[1].SendMessage("OnTriggerExit", p.jugador.GetComponent<Collider>());
		Assert.Equal(final + 16, Final(gen));
	}

	static float Final (GeneracionAleatoriaSuelo gen) {
		float z = 0;
		foreach(GameObject s in gen.listaSuelo)
			if(s.activeSelf && s.transform.position.z > z)
				z = s.transform.position.z;
		foreach(GameObject h in gen.listaHueco)
			if(h.activeSelf && h.transform.position.z > z)
				z = h.transform.position.z;
		return z;
	}

	[Fact]
	public void ElZachadorVisteLaCamisetaSiguienteALaUltimaComoLaPrimera () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		Comun.Jugar(p, 1);
		GameObject zachador = Comun.Generador(p).obtenerElemento("zachador");
		// Index Count is one past the last texture and must wrap round to texture 0.
		zachador.GetComponent<cambiarEquipacion>().setEquipacionAnimacion(manejarCamisetas.camisetasTexturas.Count, cambiarEquipacion.animacion.zacha, cambiarEquipacion.lado.izquierda);
		Transform vincent = zachador.transform.Find("vincent");
		Assert.Same(manejarCamisetas.camisetasTexturas[0], vincent.GetComponent<SkinnedMeshRenderer>().material.mainTexture);
		Assert.Equal((int)cambiarEquipacion.lado.izquierda, vincent.GetComponent<Animator>().GetInteger("lado"));
		// The placed copy must have its own material, so its shirt change leaves the template
		// gen.zachador as it was.
		Assert.NotSame(vincent.GetComponent<SkinnedMeshRenderer>().material, Comun.Generador(p).zachador.transform.Find("vincent").GetComponent<SkinnedMeshRenderer>().material);
	}

	[Fact]
	public void CadaObjetoQueSeCogeActivaSuPoderYCuenta () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		GeneracionAleatoriaSuelo gen = Comun.Generador(p);
		Comun.Jugar(p, 4);
		comprobarRetosCompletados retos = Retos();
		// Hides every ball already tagged balon, so that only the balls placed below can be
		// collected.
		foreach(GameObject b in GameObject.FindGameObjectsWithTag("balon"))
			b.SetActive(false);

		int balones = marcador.numeroBalones;
		Comun.Delante(p, gen.obtenerElemento("balonOro"), 0, 1);
		Comun.Jugar(p, 0.2f);
		Assert.Equal(balones + 3, marcador.numeroBalones);
		Assert.Equal(1, retos.balonesOro);

		// Without the magnet this ball is still there after 1 s. The same placement after the
		// magnet is collected and adds exactly one.
		GameObject balon = Comun.Delante(p, gen.obtenerElemento("balon"), 4.5f, 6.5f);
		Comun.Jugar(p, 1);
		Assert.True(balon.activeSelf);
		Comun.Delante(p, gen.iman, 0, 1);
		Comun.Jugar(p, 0.2f);
		Assert.True(manejarPowerUps.imanActivo);
		Assert.Equal(1, retos.iman);
		balones = marcador.numeroBalones;
		balon = Comun.Delante(p, gen.obtenerElemento("balon"), 4.5f, 6.5f);
		Comun.Jugar(p, 1);
		Assert.False(balon.activeSelf);
		Assert.Equal(balones + 1, marcador.numeroBalones);

		Comun.Delante(p, gen.botella, 0, 1);
		Comun.Jugar(p, 0.2f);
		Assert.True(manejarPowerUps.botellinActivo && manejarPowerUps.botellinActivo2);
		Assert.Equal(1, retos.botellin);
		Assert.True(gen.listaHueco[0].GetComponent<MeshCollider>().enabled);
	}

	[Fact]
	public void ElSprintCruzaElHuecoYAlAcabarLosHuecosVuelvenAAbrirse () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		GeneracionAleatoriaSuelo gen = Comun.Generador(p);
		Comun.Jugar(p, 30);
		// The bottle is taken at 30 s. Four seconds later the run is past 170 m, beyond where an
		// untouched run ends, and 5.2 s after that the sprint is over and every gap's collider is
		// off again.
		Comun.Delante(p, gen.botella, 0, 1);
		Comun.Jugar(p, 4);
		Assert.True(manejarPowerUps.botellinActivo);
		Assert.True(marcador.metros > 170);
		Comun.Jugar(p, 5.2f);
		Assert.False(manejarPowerUps.botellinActivo);
		foreach(GameObject hueco in GameObject.FindGameObjectsWithTag("hueco"))
			Assert.False(hueco.GetComponent<MeshCollider>().enabled);
	}

	[Fact]
	public void LasEspinillerasAguantanLosGolpesDeSuNivelYDespuesDuele () {
		Comun.Nuevo();
		// Shinpads at level 2: the two hits below leave life at 100, after which the pads are gone
		// and a cone takes 50 of it.
		datosPersonales.personales.mejoraEspinillera = 2;
		Comun.CerrarApp();
		Escenas.Partida p = Comun.Partida();
		GeneracionAleatoriaSuelo gen = Comun.Generador(p);
		Comun.Jugar(p, 4);
		Comun.Delante(p, gen.espinillera, 0, 1);
		Comun.Jugar(p, 0.2f);
		Assert.True(manejarPowerUps.espinilleraActiva);
		Assert.Equal(1, Retos().espinilleras);
		for(int golpe = 0; golpe < 2; golpe++){
			Comun.Delante(p, gen.obtenerElemento("valla"), 0, 1);
			Comun.Jugar(p, 0.5f);
			Assert.Equal(100, manejarPowerUps.vida);
		}
		Assert.False(manejarPowerUps.espinilleraActiva);
		Comun.Delante(p, gen.obtenerElemento("cono"), 0, 1);
		Comun.Jugar(p, 0.5f);
		Assert.Equal(50, manejarPowerUps.vida);
	}
}
