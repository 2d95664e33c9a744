/*
 * Builds the horizontal shirt carousel at Start. For each shirt in manejarCamisetas, it configures
 * the shared prefab's buy button, labels, animator and texture, then instantiates a copy under the
 * scroll object. Each card starts in one of four states: current, bought but not selected,
 * affordable, or locked. The static actualizar flag and numActualizadas counter coordinate later
 * refreshes with the BotonComprarCamiseta instances. camisetaActual records which card those
 * buttons reset when another shirt is selected.
 */
using System;
using UnityEngine;

public class ColocarAvatarScroll : MonoBehaviour
{
	public GameObject prefab;
	private int size;
	private int anch;
	private float posInicial;
	private float posActual;
	/// <summary>
	/// Index of the selected shirt; it is set during Start and updated by BotonComprarCamiseta on
	/// each new selection.
	/// </summary>
	public static int camisetaActual;
	
	public Camera camara;
	public GameObject scrollObject;
	public UIPanel shirts;
	public UIWidget scroll;
	
	/// <summary>
	/// Set by buy buttons to make every shirt button recheck affordability; Update clears it.
	/// </summary>
	public static bool actualizar = false;
	/// <summary>
	/// Each shirt button adds one per frame while a refresh is running.
	/// </summary>
	public static int numActualizadas =0;
	
	public RuntimeAnimatorController anim1;
	public RuntimeAnimatorController anim2;
	
	void Start()
	{
		print(datosPersonales.personales.balonesActualesCredito);
		
		// Scroll width is 850 per shirt, plus 50 times (count minus 2), plus 160. For example, 4
		// shirts give 3400 + 100 + 160 = 3660.
		anch = manejarCamisetas.camisetas.Count*850+(manejarCamisetas.camisetas.Count-2)*50+160;
		scroll.SetDimensions(anch,1174);
		
		// Centre of the first card; each following card is 900 further right, giving 473, 1373,
		// 2273 and so on.
		posInicial=473;
		posActual=posInicial;
		
		for(int i = 0; i < manejarCamisetas.camisetas.Count; i++)
		{
			// The prefab itself is edited before each AddChild, so each copy carries the settings
			// from its own iteration. The instantiated copy is named "Player<i>(Clone)", which
			// BotonComprarCamiseta uses to find the previously current shirt.
			prefab.name="Player"+i;
			
			prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().posicion=i;
			if(datosPersonales.comprobarSiCamisetaComprada(manejarCamisetas.camisetas[i].Pais))
			{
				// Current shirt: it shows the "current" label, disables its button and clears both
				// click modes.
				if(datosPersonales.esCamisetaSeleccionada(manejarCamisetas.camisetas[i].Pais))
				{
					camisetaActual=i;
					prefab.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().text = administradorIdiomas.camisetaActual;
					prefab.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().alignment =NGUIText.Alignment.Center;
					prefab.transform.Find("Comprar").GetComponent<UISprite>().spriteName="Bar_yellow";
					prefab.transform.Find("Comprar").GetComponent<UIButton>().enabled=false;
					prefab.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled=false;
					prefab.transform.Find("Comprar/Actual").GetComponent<UISprite>().enabled=true;
					prefab.transform.Find("Comprar/Candado").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar/Moneda").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().comprar=false;
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().seleccionar=false;
				}
				else
				{
					// Bought but not selected: the button stays active and a click only selects.
					prefab.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().text = administradorIdiomas.camisetaSeleccionar;
					prefab.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().alignment =NGUIText.Alignment.Center;
					prefab.transform.Find("Comprar").GetComponent<UISprite>().spriteName="Bar_yellow";
					prefab.transform.Find("Comprar").GetComponent<UIButton>().enabled=true;
					prefab.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled=true;
					prefab.transform.Find("Comprar/Actual").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar/Candado").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar/Moneda").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().comprar=false;
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().seleccionar=true; 
				}
			}
			else
			{
				// Unbought: the card shows the price, and the button is armed to buy only if the
				// balance covers it.
				prefab.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().text = manejarCamisetas.camisetas[i].Precio;
				prefab.transform.Find("Comprar/PrecioCamiseta").GetComponent<UILabel>().alignment =NGUIText.Alignment.Right;
				if(datosPersonales.suficienteDinero(Convert.ToInt32(manejarCamisetas.camisetas[i].Precio)))
				{
					prefab.transform.Find("Comprar").GetComponent<UISprite>().spriteName="Bar_yellow";
					prefab.transform.Find("Comprar/Actual").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar/Candado").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar/Moneda").GetComponent<UISprite>().enabled=true;						
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().comprar=true;
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().seleccionar=false;
					prefab.transform.Find("Comprar").GetComponent<UIButton>().enabled=true;
					prefab.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled=true;
				}
				else
				{
					prefab.transform.Find("Comprar").GetComponent<UISprite>().spriteName="Bar_red";
					prefab.transform.Find("Comprar/Actual").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar/Candado").GetComponent<UISprite>().enabled=true;
					prefab.transform.Find("Comprar/Moneda").GetComponent<UISprite>().enabled=false;
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().comprar=false;
					prefab.transform.Find("Comprar").GetComponent<BotonComprarCamiseta>().seleccionar=false;
					prefab.transform.Find("Comprar").GetComponent<UIButton>().enabled=false;
					prefab.transform.Find("Comprar").GetComponent<UIButtonScale>().enabled=false;
				}
			}
			// Even and odd cards alternate between the two animator controllers.
			if(i%2==0)
			{
				prefab.transform.Find("Avatar").GetComponent<Animator>().runtimeAnimatorController=anim1;
			}
			else
			{
				prefab.transform.Find("Avatar").GetComponent<Animator>().runtimeAnimatorController=anim2;
			}
			prefab.transform.Find("Pais/NombrePais").GetComponent<UILabel>().text = manejarCamisetas.camisetas[i].Pais;
			
			// Each shirt gets a new material copied from the prefab's, so each card can carry its
			// own texture.
			Material newMaterial = new Material(prefab.transform.Find("Avatar/Malla").GetComponent<SkinnedMeshRenderer>().material);
		    newMaterial.mainTexture=manejarCamisetas.camisetasTexturas[i];
			prefab.transform.Find("Avatar/Malla").GetComponent<SkinnedMeshRenderer>().material=newMaterial;
			
			
			NGUITools.AddChild(scrollObject,prefab).transform.localPosition = new Vector3(posActual,0,0);
			posActual+=900;
		}
	}
	
	void Update()
	{
		// Ends the refresh once the tally from the shirt buttons passes the number of shirts, then
		// resets the tally for the next refresh.
		if(numActualizadas>manejarCamisetas.camisetas.Count)
		{
			actualizar=false;
			numActualizadas=0;
		}
		
		// The ray starts at the horizontal middle of the screen, two thirds of the way up. It only
		// draws a green debug line when it hits within 450 units, and nothing else uses the hit.
		Ray ray = camara.ScreenPointToRay( new Vector2( Screen.width/2, 2*Screen.height/3 ) );
		RaycastHit hit;
		if ( Physics.Raycast( ray, out hit,450 ) ) {
			Debug.DrawLine(ray.origin, hit.point,Color.green);
		}
	}
}
