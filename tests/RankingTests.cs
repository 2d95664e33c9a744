/*
 * Saves scores through FuncionesKii.GuardarNuevasEstadisticas and reads the ranking screen page by
 * page, checking page sizes, order, ties at the page edge and which names are sent. A Host.Clear
 * between two Pagina calls moves on to the next page, while Program.Menu leads back to the first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RankingTests {

	/// <summary>Opens the ranking screen (metres or balls) and reads its rows as (name, stat).</summary>
	static List<string[]> Pagina (bool metros) {
		GameObject scroll = Escenas.Ranking(metros);
		Program.Cuadros(2);
		var filas = new List<string[]>();
		foreach(Transform fila in scroll.transform)
			filas.Add(new string[] {fila.Find("LabelName").GetComponent<UILabel>().text, fila.Find("LabelStat").GetComponent<UILabel>().text});
		return filas;
	}

	static string Nombre (string[] fila) {
		// Takes the text after the first ". ", so "1º. J0" gives "J0".
		return fila[0].Substring(fila[0].IndexOf(". ") + 2);
	}

	static int Numero (string[] fila) {
		// Strips the " m" of the metres page so that both "1000 m" and "59" parse.
		return int.Parse(fila[1].Replace(" m", ""));
	}

	/// <summary>30 scores saved out of order: J0 to J29 with metres 1000 - 10*i and balls the other way
	/// (30 + i), except that the 24th to 26th best tie, two before the page edge and one after it (J23
	/// to J25 on 760 m, J4 to J6 on 35 balls).</summary>
	static void Guardar30 () {
		Program.Menu();
		for(int k = 0; k < 30; k++){
			// 7 and 30 share no factor, so i = 7k mod 30 visits 0 to 29 once each, in the order 0,
			// 7, 14, 21, 28, 5, …
			int i = (k * 7) % 30;
			FuncionesKii.GuardarNuevasEstadisticas("J" + i, i >= 4 && i <= 6 ? 35 : 30 + i, i >= 23 && i <= 25 ? 760 : 1000 - 10 * i);
		}
	}

	static void PaginasCompletas (bool metros) {
		List<string[]> primera = Pagina(metros);
		Host.Clear();
		List<string[]> segunda = Pagina(metros);
		Assert.Equal(25, primera.Count);
		Assert.Equal(5, segunda.Count);
		// 25 rows, then the 5 left. J0 leads on metres with 1000, and J29 leads on balls with 30 +
		// 29 = 59.
		Assert.Equal("1º. " + (metros ? "J0" : "J29"), primera[0][0]);
		Assert.Equal(metros ? "1000 m" : "59", primera[0][1]);
		List<string[]> todas = primera.Concat(segunda).ToList();
		for(int i = 1; i < todas.Count; i++)
			Assert.True(Numero(todas[i - 1]) >= Numero(todas[i]), "orden en la fila " + i);
		// The sorted names of both pages must be exactly J0 to J29, so no tied player is lost or
		// shown twice across the edge.
		Assert.Equal(Enumerable.Range(0, 30).Select(i => "J" + i).OrderBy(n => n), todas.Select(Nombre).OrderBy(n => n));
	}

	[Fact]
	public void ElRankingDeMetrosDa25YLaSiguientePaginaElRestoSinPerderNiRepetirElEmpateDelBorde () {
		Comun.Nuevo();
		Guardar30();
		PaginasCompletas(true);
	}

	[Fact]
	public void ElRankingDeBalonesOrdenaPorBalonesYVuelveAlPrincipioDesdeElMenu () {
		Comun.Nuevo();
		Guardar30();
		PaginasCompletas(false);
		Program.Menu();
		Assert.Equal("1º. J29", Pagina(false)[0][0]);
	}

	[Fact]
	public void UnRecordSeEnviaConElNombreDelPanelYUnaPartidaSinRecordNoEnviaNada () {
		Comun.Nuevo();
		Escenas.Partida p = Comun.Partida();
		p.gestor.nombre.text = "Ana";
		Comun.Jugar(p, 60);
		Assert.True(p.panelGameOver.activeSelf);
		Assert.Equal("" + marcador.numeroBalones, p.gestor.balones.text);
		Assert.True(p.gestor.recordMetrosLabel.enabled);
		Assert.False(NGUIGestorJuego.recordMetros || NGUIGestorJuego.recordBalones);
		datosPersonales.datos d = datosPersonales.personales;
		Program.Menu();
		Assert.Equal(new[] {new[] {"1º. Ana", d.mejorPartidaMetros + " m"}}, Pagina(true));
		Host.Clear();
		Assert.Equal(new[] {new[] {"1º. Ana", "" + d.mejorPartidaBalones}}, Pagina(false));

		// The first race's static state is set back by hand before the second race.
		estados.estadoActual = estados.estates.inicial;
		estados.social = false;
		p = Comun.Partida();
		Program.Cuadros(1);
		// Bests of 100000 can't be beaten, so this race shows no record label and leaves Ana alone
		// in the ranking.
		datosPersonales.personales.mejorPartidaMetros = datosPersonales.personales.mejorPartidaBalones = 100000;
		p.gestor.nombre.text = "Berta";
		Comun.Jugar(p, 60);
		Assert.True(p.panelGameOver.activeSelf);
		Assert.False(p.gestor.recordMetrosLabel.enabled || p.gestor.recordBalonesLabel.enabled);
		Program.Menu();
		Assert.Equal(new[] {"Ana"}, Pagina(true).Select(Nombre));
	}
}
