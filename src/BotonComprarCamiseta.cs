/*
 * Drives one shirt's buy/select button in the shirt scroll. While either scroll's static refresh
 * flag is set, Update recolors unbought shirts by affordability and adds to the avatar scroll's
 * refresh tally. OnClick first tries to buy and then, in the same click, tries to select. On a
 * successful selection it resets the previously current shirt's button, found by its clone name,
 * before marking this one as current.
 */
using System;
using UnityEngine;

public class BotonComprarCamiseta : MonoBehaviour
{
	UILabel pais;
	UILabel precio;
	
	public bool actualizar = false;
	public UISprite auxButton ;
	public bool comprar=false;
	public bool seleccionar=false;
	public int posicion=0;
	public string nombrePais;
	
	void Start ()
	{
		auxButton = GetComponent<UISprite>();
		// The country name is read once from the sibling label, so it holds whatever text that
		// label has at Start.
		nombrePais=gameObject.transform.parent.transform.Find("Pais/NombrePais").GetComponent<UILabel>().text; 
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame while either flag is set; ColocarAvatarScroll clears its flag once the
		// tally passes the number of shirts.
		if(ColocarAvatarScroll.actualizar||ColocarMejorasScroll.actualizar)
		{		
			// Bought shirts keep their "select" or "current" look and are skipped here, but they
			// are still counted below.
			if(!datosPersonales.comprobarSiCamisetaComprada(nombrePais))
			{
				if(datosPersonales.suficienteDinero(Convert.ToInt32(manejarCamisetas.camisetas[posicion].Precio)))
				{
					GetComponent<UISprite>().spriteName="Bar_yellow";
					transform.Find("Candado").GetComponent<UISprite>().enabled=false;
					transform.Find("Moneda").GetComponent<UISprite>().enabled=true;
					GetComponent<UIButton>().enabled=true;
					GetComponent<UIButtonScale>().enabled=true;
				}
				else
				{
					GetComponent<UISprite>().spriteName="Bar_red";
					transform.Find("Candado").GetComponent<UISprite>().enabled=true;
					transform.Find("Moneda").GetComponent<UISprite>().enabled=false;
					GetComponent<UIButton>().enabled=false;
					GetComponent<UIButtonScale>().enabled=false;
				}
			}
			ColocarAvatarScroll.numActualizadas++;
		}
		
	}
	
	void OnClick()
	{
		// The price is parsed from the label text, which holds a number only while the shirt is
		// unbought.
		if(comprar)
		{
			pais=gameObject.transform.parent.transform.Find("Pais/NombrePais").GetComponent<UILabel>(); 
			precio=gameObject.transform.parent.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>(); 
			
			if(datosPersonales.comprarCamiseta(pais.text,Convert.ToInt32(precio.text)))
			{
				GetComponent<UISprite>().spriteName="Bar_yellow";
				transform.Find("PrecioCamiseta").GetComponent<UILabel>().text = administradorIdiomas.camisetaSeleccionar;
				transform.Find("Candado").GetComponent<UISprite>().enabled=false;
				transform.Find("Moneda").GetComponent<UISprite>().enabled=false;
				ColocarAvatarScroll.actualizar=true;
				ColocarMejorasScroll.actualizar=true;
			}
			
			// Set whether or not the purchase succeeded, so the same click always falls through to
			// the selection block below.
			comprar=false;
			seleccionar=true;
		}
		
		if(seleccionar)
		{
			pais=gameObject.transform.parent.transform.Find("Pais/NombrePais").GetComponent<UILabel>(); 				
			if(datosPersonales.seleccionarCamiseta(pais.text))
			{
				// Cambiar la actual
				GameObject camisetaAnterior=GameObject.Find("Player"+ColocarAvatarScroll.camisetaActual+"(Clone)");
				// The lookup above relies on clones being named "Player" plus their index plus
				// "(Clone)". ColocarAvatarScroll produces that name by renaming the prefab before
				// each instantiation.
				camisetaAnterior.transform.Find("Comprar").GetComponent<UISprite>().spriteName="Bar_yellow";
				camisetaAnterior.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().text = administradorIdiomas.camisetaSeleccionar;
				camisetaAnterior.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().alignment= NGUIText.Alignment.Center;
				camisetaAnterior.transform.Find("Comprar/Actual").GetComponent<UISprite>().enabled=false;
				
				camisetaAnterior.transform.Find("Comprar").GetComponent<UIButton>().enabled=true;
				camisetaAnterior.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled=true;
			
				// The old current shirt returns to select-only mode, so a later click on it
				// re-selects it without buying.
				camisetaAnterior.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().comprar=false;
				camisetaAnterior.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().seleccionar=true;
				
				// Cambiar la nueva
				GetComponent<UISprite>().spriteName="Bar_yellow";
				transform.Find("Actual").GetComponent<UISprite>().enabled=true;
				
				ColocarAvatarScroll.camisetaActual=posicion;
				
				transform.Find("PrecioCamiseta").GetComponent<UILabel>().text = administradorIdiomas.camisetaActual;
				transform.Find("PrecioCamiseta").GetComponent<UILabel>().alignment= NGUIText.Alignment.Center;
				
				// The current shirt's button stays disabled until another shirt is selected and
				// re-enables it.
				GetComponent<UIButton>().enabled=false;
				GetComponent<UIButtonScale>().enabled=false;
				
				comprar=false;
				seleccionar=false;
			}
		}
	}
}
