/*
 * Drives the buy button of one upgrade row, whose kind is chosen by posicion (0 to 6). Every frame
 * it reloads the owned level and the matching shared price table. While either scroll's refresh
 * flag is set, it rewrites the level text, price, description, color and clickability, and adds to
 * the upgrades scroll's refresh tally. A click buys the next level through datosPersonales and
 * raises both flags, so every button in both scrolls redraws against the new balance.
 */
using UnityEngine;

public class BotonComprarMejora :MonoBehaviour
{
	UILabel pais;
	UILabel precio;
	
	public bool actualizar = false;
	
	public UISprite auxButton ;
	public bool comprar=false;
	public int posicion=0;
	/// <summary>
	/// Owned level, shown out of 4; it also indexes the price of the next level.
	/// </summary>
	public int nivelActual =0;
	/// <summary>
	/// Prices indexed by owned level, taken from the shared table that datosMejoraActual picks for
	/// posicion.
	/// </summary>
	public int[] mejoraActualPrize ;
	
	void Start ()
	{
		auxButton = GetComponent<UISprite>();
			
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reloaded every frame before the flag check, so the level and prices are current whenever
		// a refresh starts.
		datosMejoraActual(posicion);
		if(ColocarAvatarScroll.actualizar||ColocarMejorasScroll.actualizar)
		{							
			// Four is the top level, giving text such as "<nivel> 2/4".
			transform.parent.Find("Level").GetComponent<UILabel>().text =administradorIdiomas.nivel+" "+nivelActual+"/4";
			// At level 4 or more there is no next price to show, so the row shows the max text and
			// the button is disabled.
			if(nivelActual>=4)
			{
				transform.Find("PrecioMejora").GetComponent<UILabel>().text = administradorIdiomas.nivelMax;
				transform.Find("PrecioMejora").GetComponent<UILabel>().alignment =NGUIText.Alignment.Center;
				transform.parent.Find("Descripcion").GetComponent<UILabel>().text = administradorIdiomas.nivelMax;
				GetComponent<UISprite>().spriteName="Bar_yellow";
				GetComponent<UIButton>().enabled=false;
				GetComponent<UIButtonScale>().enabled=false;
				transform.Find("Candado").GetComponent<UISprite>().enabled=false;
				transform.Find("Moneda").GetComponent<UISprite>().enabled=false;
				comprar=false;
			}
			else if(datosPersonales.suficienteDinero(mejoraActualPrize[nivelActual]))
			{
				// Example: at level 1 the price checked and shown is mejoraActualPrize[1], the
				// cost of going from level 1 to level 2.
				transform.Find("PrecioMejora").GetComponent<UILabel>().text = ""+mejoraActualPrize[nivelActual];
				transform.Find("PrecioMejora").GetComponent<UILabel>().alignment =NGUIText.Alignment.Right;
				ponerDescripcion(posicion);
				GetComponent<UISprite>().spriteName="Bar_yellow";
				transform.Find("Moneda").GetComponent<UISprite>().enabled=true;
				transform.Find("Candado").GetComponent<UISprite>().enabled=false;
				// comprar becomes true only in this branch, so OnClick buys only when the row was
				// last drawn as affordable.
				comprar=true;
				GetComponent<UIButton>().enabled=true;
				GetComponent<UIButtonScale>().enabled=true;
			}
			else
			{	
				transform.Find("PrecioMejora").GetComponent<UILabel>().text = ""+mejoraActualPrize[nivelActual];
				transform.Find("PrecioMejora").GetComponent<UILabel>().alignment =NGUIText.Alignment.Right;
				ponerDescripcion(posicion);
				GetComponent<UISprite>().spriteName="Bar_red";
				transform.Find("Moneda").GetComponent<UISprite>().enabled=false;
				transform.Find("Candado").GetComponent<UISprite>().enabled=true;
				comprar=false;
				GetComponent<UIButton>().enabled=false;
				GetComponent<UIButtonScale>().enabled=false;
			}
			ColocarMejorasScroll.numActualizadas++;
		}
	}
	
	/// <summary>
	/// Positions 0 to 6 each pick one price table; any other position leaves the previous array in
	/// place.
	/// </summary>
	private void datosMejoraActual(int actual)
	{
		nivelActual=datosPersonales.MejoraNivel(actual);
		
		switch(actual)
		{
		case 0:
			mejoraActualPrize=manejarPowerUps.nivelesVidaPrize;
			break;
		case 1:
			mejoraActualPrize=manejarPowerUps.nivelesImanPrize;
			break;
		case 2:
			mejoraActualPrize=manejarPowerUps.nivelesBotellinPrize;
			break;
		case 3:
			mejoraActualPrize=manejarPowerUps.nivelesEspinilleraPrize;
			break;
		case 4:
			mejoraActualPrize=manejarPowerUps.nivelesBalonOroPrize;
			break;
		case 5:
			mejoraActualPrize=GeneracionAleatoriaSuelo.nivelesTarjetasPrize;
			break;
		case 6:
			mejoraActualPrize=GeneracionAleatoriaSuelo.nivelesPowerUpsPrize;
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// The text describes the next level, so each table is indexed one past the owned level; it is
	/// only called below level 4.
	/// </summary>
	private void ponerDescripcion(int i)
	{	
		switch(i)
		{
		case 0:
			transform.parent.Find("Descripcion").GetComponent<UILabel>().text =administradorIdiomas.nivelesVida[nivelActual+1];
			break;
		case 1:
			transform.parent.Find("Descripcion").GetComponent<UILabel>().text =administradorIdiomas.nivelesIman[nivelActual+1];
			break;
		case 2:
			transform.parent.Find("Descripcion").GetComponent<UILabel>().text =administradorIdiomas.nivelesBotellin[nivelActual+1];
			break;
		case 3:
			transform.parent.Find("Descripcion").GetComponent<UILabel>().text =administradorIdiomas.nivelesEspinillera[nivelActual+1];
			break;
		case 4:
			transform.parent.Find("Descripcion").GetComponent<UILabel>().text =administradorIdiomas.nivelesBalonOro[nivelActual+1];
			break;
		case 5:
			transform.parent.Find("Descripcion").GetComponent<UILabel>().text =administradorIdiomas.nivelesTarjetas[nivelActual+1];
			break;
		case 6:
			transform.parent.Find("Descripcion").GetComponent<UILabel>().text =administradorIdiomas.nivelesPowerups[nivelActual+1];
			break;
		default:
			break;
		}
	}
	
	void OnClick()
	{
		// The purchase call is chosen by posicion, in the same order as the price tables in
		// datosMejoraActual.
		if(comprar)
		{
			precio=gameObject.transform.parent.transform.Find("Comprar/PrecioMejora").GetComponent<UILabel>(); 
			switch(posicion)
			{
			case 0:
				datosPersonales.comprarSiguienteMejoraVida();
				break;
			case 1:
				datosPersonales.comprarSiguienteMejoraIman();
				break;
			case 2:
				datosPersonales.comprarSiguienteMejoraSprint();
				break;
			case 3:
				datosPersonales.comprarSiguienteMejoraEspinillera();
				break;
			case 4:
				datosPersonales.comprarSiguienteMejoraBalonOro();
				break;
			case 5:
				datosPersonales.comprarSiguienteMejoraTarjetas();
				break;
			case 6:
				datosPersonales.comprarSiguienteMejoraPowerUps();
				break;
			default:
				break;
			}			
			// Raising both flags makes every shirt and upgrade button recheck affordability after
			// the coins are spent.
			ColocarMejorasScroll.actualizar=true;
			ColocarAvatarScroll.actualizar=true;
		}
	}
}
