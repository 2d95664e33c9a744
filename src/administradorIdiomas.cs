/*
 * Each property checks Application.systemLanguage again on every read and builds a new array each
 * time, so the texts follow a change of language. The level texts format each entry of a shared
 * upgrade table into one string, so their count always matches that table's.
 */
using UnityEngine;

/// <summary>
/// Interface texts: Spanish by default and English when the system language is English, as
/// manejarObjetivos.getRetos chooses. Level texts come from the upgrade tables, one per level.
/// </summary>
public class administradorIdiomas {

	static bool ingles { get { return Application.systemLanguage == SystemLanguage.English; } }

	public static string nivel { get { return ingles ? "Level" : "Nivel"; } }
	public static string nivelMax { get { return ingles ? "Max level" : "Nivel máximo"; } }
	public static string camisetaSeleccionar { get { return ingles ? "Select" : "Elegir"; } }
	public static string camisetaActual { get { return ingles ? "Current" : "Actual"; } }

	// Same order as the icons in ColocarMejorasScroll.
	public static string[] mejoras { get { return ingles ?
		new string[] {"Health", "Magnet", "Bottle", "Shin pads", "Golden ball", "Cards", "Power-ups"} :
		new string[] {"Vida", "Imán", "Botellín", "Espinilleras", "Balón de oro", "Tarjetas", "Power-ups"}; } }

	public static string[] nivelesVida { get { return niveles(manejarPowerUps.nivelesVida, "Vida: {0}", "Health: {0}"); } }
	public static string[] nivelesIman { get { return niveles(manejarPowerUps.nivelesIman, "Imán durante {0} s", "Magnet for {0} s"); } }
	public static string[] nivelesBotellin { get { return niveles(manejarPowerUps.nivelesBotellin, "Sprint durante {0} s", "Sprint for {0} s"); } }
	public static string[] nivelesEspinillera { get { return niveles(manejarPowerUps.nivelesEspinillera, "Golpes que aguantan: {0}", "Hits they take: {0}"); } }
	public static string[] nivelesBalonOro { get { return niveles(manejarPowerUps.nivelesBalonOro, "Balones de oro desde {0} m", "Golden balls from {0} m"); } }
	public static string[] nivelesTarjetas { get { return niveles(GeneracionAleatoriaSuelo.nivelesTarjetas, "Tarjetas: 1 de cada {0}", "Cards: 1 in {0}"); } }
	public static string[] nivelesPowerups { get { return niveles(GeneracionAleatoriaSuelo.nivelesPowerUps, "Power-up: 1 de cada {0} tramos", "Power-up: 1 in {0} sections"); } }

	/// <summary>
	/// Both tutorial arrays hold eight lines in the same order, so a line's index means the same in
	/// either language.
	/// </summary>
	public static string[] tutorial { get { return ingles ?
		new string[] {
			"Swipe up to jump hurdles, cones and gaps.",
			"Swipe down to duck.",
			"Tilt the phone, or swipe left or right, to change lane.",
			"Catch balls: each counts 1, a golden ball 3. They are your credit in the shop.",
			"A red card takes 50 balls and a yellow card 25.",
			"Hits cost health: cone 50, hurdle 100, cut-out 200, tackler 250. With no health left the run ends.",
			"The magnet pulls the balls, the bottle sprints through obstacles and over gaps, and shin pads take hits for you.",
			"Spend your balls on shirts and upgrades, and meet the challenges."} :
		new string[] {
			"Desliza hacia arriba para saltar vallas, conos y huecos.",
			"Desliza hacia abajo para agacharte.",
			"Inclina el móvil, o desliza a izquierda o derecha, para cambiar de carril.",
			"Recoge balones: cada uno cuenta 1, uno de oro 3. Son tu crédito en la tienda.",
			"Una tarjeta roja quita 50 balones y una amarilla 25.",
			"Los golpes quitan vida: cono 50, valla 100, silueta 200, zachador 250. Sin vida acaba la carrera.",
			"El imán atrae los balones, el botellín esprinta entre obstáculos y sobre huecos, y las espinilleras aguantan golpes por ti.",
			"Gasta tus balones en camisetas y mejoras, y cumple los retos."}; } }

	/// <summary>
	/// Formats each table value into the text for the current language. For example, a table {3, 5}
	/// with "Imán durante {0} s" gives "Imán durante 3 s" and "Imán durante 5 s".
	/// </summary>
	static string[] niveles (int[] tabla, string es, string en) {
		string[] textos = new string[tabla.Length];
		for(int i = 0; i < tabla.Length; i++)
			textos[i] = string.Format(ingles ? en : es, tabla[i]);
		return textos;
	}
}
