/*
 * Runs a whole race with no input for 60 s and checks that it ends at the first gap, with the
 * game-over panel showing the distance and the totals saved to datosPersonales.
 */
using UnityEngine;
using Xunit;

public class PartidaTests {

	[Fact]
	public void SinTocarNadaLaCarreraAcabaEnElPrimerHuecoYSeGuarda () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		Comun.Jugar(p, 60);
		Assert.True(p.panelGameOver.activeSelf);
		Assert.InRange(marcador.metros, 155, 170);
		Assert.Equal(marcador.metros + " m", p.gestor.metros.text);
		Assert.Equal(marcador.metros, datosPersonales.personales.metrosTotales);
		Assert.Equal(marcador.numeroBalones, datosPersonales.personales.balonesActualesCredito);
		Assert.True(GameObject.Find("avatar").GetComponent<Animator>().GetBool("Choque"));
	}
}
