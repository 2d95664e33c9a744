/*
 * Builds the horizontal upgrade shop. For each upgrade name in administradorIdiomas.mejoras it
 * fills one shared prefab with that upgrade's level, icon, next-level description and buy-button
 * state, then clones the prefab under scrollObject, 900 units to the right of the previous card.
 * On each pass datosMejoraActual must run first, because it sets nivelActual and
 * mejoraActualPrize, and both the description and the button choice read them. Update clears the
 * static update flag and counter once the counter passes six, and casts a debug ray from the
 * camera.
 */
using UnityEngine;

public class ColocarMejorasScroll : MonoBehaviour {
	
	private int size, anch;
	private float posInicial, posActual;
	public GameObject prefab;
	public Camera camara;
	public GameObject scrollObject;
	public UIPanel updates;
	public UIWidget scroll;
	public string[] mejoras, iconos, descripcion;
	public int nivelActual;
	public int[] mejoraActualPrize;
	
	public static int camisetaActual;
	public static bool actualizar;
	public static int numActualizadas;
	
	void Start () {
		print(datosPersonales.personales.balonesActualesCredito);
		
		// Both arrays are indexed by the upgrade position i. Their order must therefore match
		// administradorIdiomas.mejoras and the cases in datosMejoraActual, and the list can hold
		// at most seven upgrades.
		iconos = new string[] {"Icon_heart", "Icon_iman", "Icon_botella", "Icon_espinillera", "Icon_balonoro",
				"Icon_tarjetas", "Icon_energy"};
		descripcion = new string[] {"descr1", "descr2", "descr3", "descr4", "descr5", "descr6", "descr7"};
		
		// ANCHO: tamaño * (ancho del prefab + camXY.x) + (tamaño - 2) * sep + 160
		anch = (administradorIdiomas.mejoras.Length) * 850 + (administradorIdiomas.mejoras.Length - 2) * 50 + 160;
		
		// With 7 upgrades the width is 7*850 + 5*50 + 160 = 6360, and the height is fixed at 1174.
		scroll.SetDimensions(anch, 1174);
		
		// The first card is centred at x=473, and each later card adds 900, which is the card
		// width of 850 plus the 50 gap used in the width formula.
		posInicial = 473;
		posActual = posInicial;
		for (int i = 0; i < administradorIdiomas.mejoras.Length; i++) {
			// This must run before the level label and the price lookups below, which read the
			// fields it sets.
			datosMejoraActual(i);
			// The prefab itself is edited and then cloned, so every property must be set on every
			// pass. A value left unset would carry over from the previous upgrade's card.
			prefab.name = "Mejora" + i;
			// posicion tells the card's buy button which upgrade index it buys.
			prefab.transform.Find("Comprar").GetComponent<BotonComprarMejora>().posicion = i;
			
			prefab.transform.Find("Level").GetComponent<UILabel>().text = administradorIdiomas.nivel + " " +  nivelActual + "/4";
			
			prefab.transform.Find("Icono").GetComponent<UISprite>().spriteName = iconos[i];
			
			ponerDescripcion(prefab, i);
			
			// Levels run from 0 to 4. At 4 the price table is not read, so the other branches only
			// need prices at indices 0 to 3.
			if(nivelActual >= 4)
			{
				prefab.transform.Find("Comprar/PrecioMejora").GetComponent<UILabel>().text = administradorIdiomas.nivelMax;
				prefab.transform.Find("Comprar/PrecioMejora").GetComponent<UILabel>().alignment = NGUIText.Alignment.Center;   
				prefab.transform.Find("Comprar").GetComponent<UISprite>().spriteName = "Bar_yellow";
				prefab.transform.Find("Comprar").GetComponent<UIButton>().enabled = false;
				prefab.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled = false;
				prefab.transform.Find("Comprar/Candado").GetComponent<UISprite>().enabled = false;
				prefab.transform.Find("Comprar/Moneda").GetComponent<UISprite>().enabled = false;
				prefab.transform.Find("Comprar").GetComponent<BotonComprarMejora>().comprar = false;
			}
			else if(datosPersonales.suficienteDinero(mejoraActualPrize[nivelActual]))
			{
				// The player can afford the next level, so the coin is shown and the button is
				// enabled. For example, at level 2 the label shows mejoraActualPrize[2].
				prefab.transform.Find("Comprar/PrecioMejora").GetComponent<UILabel>().text = ""+mejoraActualPrize[nivelActual];
				prefab.transform.Find("Comprar/PrecioMejora").GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;   
				prefab.transform.Find("Comprar").GetComponent<UISprite>().spriteName = "Bar_yellow";
				prefab.transform.Find("Comprar/Moneda").GetComponent<UISprite>().enabled = true;
				prefab.transform.Find("Comprar/Candado").GetComponent<UISprite>().enabled = false;
				prefab.transform.Find("Comprar").GetComponent<BotonComprarMejora>().comprar = true;
				prefab.transform.Find("Comprar").GetComponent<UIButton>().enabled = true;
				prefab.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled = true;
			}
			else
			{
				// There is not enough money: the bar turns red, a padlock is shown, and both the
				// button and its scale effect are disabled.
				prefab.transform.Find("Comprar/PrecioMejora").GetComponent<UILabel>().text = ""+mejoraActualPrize[nivelActual];
				prefab.transform.Find("Comprar/PrecioMejora").GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;   
				prefab.transform.Find("Comprar").GetComponent<UISprite>().spriteName = "Bar_red";
				prefab.transform.Find("Comprar/Moneda").GetComponent<UISprite>().enabled = false;
				prefab.transform.Find("Comprar/Candado").GetComponent<UISprite>().enabled = true;
				prefab.transform.Find("Comprar").GetComponent<BotonComprarMejora>().comprar = false;
				prefab.transform.Find("Comprar").GetComponent<UIButton>().enabled = false;
				prefab.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled = false;
			}
			prefab.transform.Find("Mejora/NombreMejora").GetComponent<UILabel>().text = administradorIdiomas.mejoras[i];
			
			// AddChild clones the prefab as it is configured at this moment, so the clone keeps
			// this upgrade's values.
			NGUITools.AddChild(scrollObject, prefab).transform.localPosition = new Vector3(posActual, 0, 0);
			
			posActual += 900;
		}
		
	}
	
	/// <summary>
	/// Reads the saved level of upgrade actual and selects its price table. Indices 0-4 use tables
	/// from manejarPowerUps, and 5-6 use tables from GeneracionAleatoriaSuelo. Any other index
	/// keeps the table from the previous call.
	/// </summary>
	void datosMejoraActual(int actual)
	{
		nivelActual = datosPersonales.MejoraNivel(actual);
		switch(actual)
		{
		case 0:
			mejoraActualPrize = manejarPowerUps.nivelesVidaPrize;
			break;
		case 1:
			mejoraActualPrize = manejarPowerUps.nivelesImanPrize;
			break;
		case 2:
			mejoraActualPrize = manejarPowerUps.nivelesBotellinPrize;
			break;
		case 3:
			mejoraActualPrize = manejarPowerUps.nivelesEspinilleraPrize;
			break;
		case 4:
			mejoraActualPrize = manejarPowerUps.nivelesBalonOroPrize;
			break;
		case 5:
			mejoraActualPrize = GeneracionAleatoriaSuelo.nivelesTarjetasPrize;
			break;
		case 6:
			mejoraActualPrize = GeneracionAleatoriaSuelo.nivelesPowerUpsPrize;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Shows the text for the next level, so each per-upgrade array is read at nivelActual+1, which
	/// ranges from 1 to 4, and needs five entries. At level 4 the maximum-level label is shown
	/// instead.
	/// </summary>
	void ponerDescripcion(GameObject aux, int i)
	{
		// Si el siguiente nivel no está en el nivel máximo
		if(nivelActual+1<= 4)
		{
			switch(i)
			{
			case 0:
				aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelesVida[nivelActual+1];
				break;
			case 1:
				aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelesIman[nivelActual+1];
				break;
			case 2:
				aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelesBotellin[nivelActual+1];
				break;
			case 3:
				aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelesEspinillera[nivelActual+1];
				break;
			case 4:
				aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelesBalonOro[nivelActual+1];
				break;
			case 5:
				aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelesTarjetas[nivelActual+1];
				break;
			case 6:
				aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelesPowerups[nivelActual+1];
				break;
			
			default:
				break;
			}
		}
		else
			aux.transform.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelMax;
	}
	
	void Update () 
	{
		// Both fields are static, so they are shared by every instance. Once more than six updates
		// have been counted, the flag and the counter are cleared together.
		if(numActualizadas > 6)
		{
			actualizar = false;
			numActualizadas = 0;
		}
		// The ray passes through the screen's horizontal centre at two thirds of its height. A hit
		// within 450 units is only drawn as a green line in the Scene view.
		Ray ray = camara.ScreenPointToRay(new Vector2(Screen.width/2, 2*Screen.height/3));
        RaycastHit hit;
		
        if(Physics.Raycast(ray, out hit, 450))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.green);
        }
    }
}
