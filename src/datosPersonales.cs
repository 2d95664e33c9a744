/*
 * Holds the player's saved profile (run totals, best runs, ball credit, upgrade levels, owned and
 * selected shirt, settings) in one static instance, `personales`, that the whole game reads and
 * changes. CargarDatos replaces that instance from a BinaryFormatter file, and GuardarDatos
 * overwrites the file with it. Each purchase method checks the credit, deducts the price, raises a
 * level or adds a shirt, then saves at once, so every successful purchase is written to disk.
 * Shirt prices and textures come from manejarCamisetas, and upgrade prices from manejarPowerUps
 * and GeneracionAleatoriaSuelo, all matched by list or array index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class datosPersonales : MonoBehaviour 
{
	/// <summary>
	/// datosPersonalesBack builds the same path, so both store formats share one file, and only the
	/// loader of the format that last wrote it can read it.
	/// </summary>
	private static string ruta = Application.persistentDataPath+"/personal";
	
	/// <summary>
	/// Until CargarDatos finds a file, this default profile is in use: zero credit and "Australia"
	/// both owned and selected.
	/// </summary>
	public static datosPersonales.datos personales = new datosPersonales.datos();


	public static void Start()
	{
	}

	void Update () {}

	public static void GuardarDatos()
	{

		// FileMode.Create truncates any existing file first, so the previous save is gone before
		// Serialize runs.
		FileStream file = new FileStream(ruta, FileMode.Create); 

		try
		{
			BinaryFormatter bf = new BinaryFormatter();
			// Serializes the whole object graph, including the camisetasCompradas list.
			bf.Serialize(file, datosPersonales.personales);  
			
		} catch(Exception e) { file.Close(); throw e;}

		file.Close();
		file = null;
	}


	public static void CargarDatos ()
	{
		// With no file, the current `personales` stays as it is, which on a first run means the
		// defaults.
		if(!File.Exists(ruta))
			return;


		FileStream file = new FileStream(ruta, FileMode.Open); 

		
		try
		{
			BinaryFormatter bf = new BinaryFormatter();
			// This swaps in a new object, so code should read datosPersonales.personales again
			// rather than keep an earlier reference.
			datosPersonales.personales = (datosPersonales.datos) bf.Deserialize(file);
		
		}catch(Exception e) { file.Close(); print ("excepcion al leer en locl..."); throw e;}
			
		file.Close();
		file = null;
	}
	
	/// <summary>
	/// BinaryFormatter needs [Serializable]; renaming or retyping fields changes what older save
	/// files can be read back into.
	/// </summary>
	[System.Serializable]
	public class datos
	{
		public int version;
		public int metrosTotales = 0;
		public int balonesTotales = 0;
		public int mejorPartidaMetros = 0;
		public int mejorPartidaBalones = 0;
		public int balonesActualesCredito = 0;
		public int mejoraIman = 0, mejoraCorrer = 0, mejoraEspinillera = 0, mejoraBalonOro = 0, mejoraVida = 0, mejoraTarjetas = 0, mejoraPowerUps = 0;
		public string camisetaSeleccionada = "Australia";
		public bool vibracion = true;
		public float ambiente = 1, interaccion = 1;

		public List<string> camisetasCompradas = new List<string>();
		
		/// <summary>
		/// Seeds the owned list with the default selected shirt. BinaryFormatter does not run this
		/// constructor when loading, so a loaded list comes only from the file.
		/// </summary>
		public datos()
		{
			camisetasCompradas.Add("Australia");
		}
	}


	/// <summary>
	/// Plain case-sensitive string equality over the owned list.
	/// </summary>
	public static bool comprobarSiCamisetaComprada(string pais)
	{

		for(int i=0;i < personales.camisetasCompradas.Count;i++)
		{
			if(pais == personales.camisetasCompradas[i])
			{

				return true;
			}
		}

		return false;
	}
	

	
	/// <summary>
	/// A price equal to the credit counts as affordable: price 100 with credit 100 returns true.
	/// </summary>
	public static bool suficienteDinero(int valorCamiseta)
	{
		if(valorCamiseta > personales.balonesActualesCredito)
			return false;
		else
			return true;
	}

	/// <summary>
	/// Looks up the shirt's price in the catalogue by country name; a name not in the catalogue
	/// returns false.
	/// </summary>
	public static bool suficienteDinero(string pais)
	{

		for(int i=0;i< manejarCamisetas.camisetas.Count;i++)
		{
			if(pais == manejarCamisetas.camisetas[i].Pais)
			{	
				int valorCamiseta;
				
				try
				{
					valorCamiseta = int.Parse(manejarCamisetas.camisetas[i].Precio);
				}
				catch(Exception e)
				{
					// A Precio string that does not parse counts as 0, so that shirt is always
					// affordable.
					valorCamiseta = 0;
				}
				if(valorCamiseta > personales.balonesActualesCredito)
					return false;
				else return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A shirt that is already owned returns true without charging or saving, so true means "owned
	/// now", not "just bought". Example: credit 250, price 100 leaves credit 150, adds the shirt
	/// and saves.
	/// </summary>
	public static bool comprarCamiseta(string pais, int valorCamiseta)
	{
		bool yaComprada = false;
		
		for(int i=0;i < personales.camisetasCompradas.Count;i++)
		{
			if(pais == personales.camisetasCompradas[i])
			{
				yaComprada = true;
				break;
			}
		}
		
		if(!yaComprada)
		{
			if(valorCamiseta > personales.balonesActualesCredito)
				return false;
			
			personales.balonesActualesCredito = personales.balonesActualesCredito - valorCamiseta;
			
			personales.camisetasCompradas.Add(pais);
			GuardarDatos();
			return true;
		}
		else return true;

	}

	/// <summary>
	/// Only owned shirts can be selected; otherwise the selection stays unchanged and false is
	/// returned.
	/// </summary>
	public static bool seleccionarCamiseta(string pais)
	{
		for(int i=0;i < personales.camisetasCompradas.Count;i++)
		{
			if(pais == personales.camisetasCompradas[i])
			{
				personales.camisetaSeleccionada = pais;
				GuardarDatos();
				return true;
			}
		}
	
		return false;
	}

	public static bool esCamisetaSeleccionada(string pais)
	{
		if(pais == personales.camisetaSeleccionada)
			return true;
		else return false;
	}

	/// <summary>
	/// camisetasTexturas[i] must line up with camisetas[i]. The result is null when the selected
	/// shirt is not in the catalogue.
	/// </summary>
	public static Texture2D texturaCamisetaSeleccionada()
	{
		for(int i=0;i < manejarCamisetas.camisetas.Count;i++)
		{
			if( manejarCamisetas.camisetas[i].Pais == personales.camisetaSeleccionada)
				return manejarCamisetas.camisetasTexturas[i];
		}

		return null;

	}













	/// <summary>
	/// The level is the index of the next price, so at level == the prize array's Length (the top
	/// level, 4) no further upgrade exists.
	/// </summary>
	public static bool comprarSiguienteMejoraIman()
	{
		int mejora = personales.mejoraIman;
		
		if(mejora == manejarPowerUps.nivelesImanPrize.Length)
			return false;
		
		// The next price is the array entry at the current level, and having exactly that amount
		// is enough; the level goes up only after the charge.
		if( manejarPowerUps.nivelesImanPrize[mejora] <= personales.balonesActualesCredito)
		{
			personales.balonesActualesCredito = personales.balonesActualesCredito - manejarPowerUps.nivelesImanPrize[mejora];
			personales.mejoraIman ++;
			GuardarDatos();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Same scheme as comprarSiguienteMejoraIman, but it prices from nivelesBotellinPrize and
	/// raises mejoraCorrer.
	/// </summary>
	public static bool comprarSiguienteMejoraSprint()
	{
		int mejora = personales.mejoraCorrer;
		
		if(mejora == manejarPowerUps.nivelesBotellinPrize.Length)
			return false;
		
		if( manejarPowerUps.nivelesBotellinPrize[mejora] <= personales.balonesActualesCredito)
		{
			personales.balonesActualesCredito = personales.balonesActualesCredito - manejarPowerUps.nivelesBotellinPrize[mejora];
			personales.mejoraCorrer ++;
			GuardarDatos();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Same scheme, using nivelesEspinilleraPrize and mejoraEspinillera.
	/// </summary>
	public static bool comprarSiguienteMejoraEspinillera()
	{
		int mejora = personales.mejoraEspinillera;
		
		if(mejora == manejarPowerUps.nivelesEspinilleraPrize.Length)
			return false;
		
		if( manejarPowerUps.nivelesEspinilleraPrize[mejora] <= personales.balonesActualesCredito)
		{
			personales.balonesActualesCredito = personales.balonesActualesCredito - manejarPowerUps.nivelesEspinilleraPrize[mejora];
			personales.mejoraEspinillera ++;
			GuardarDatos();
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Same scheme, using nivelesBalonOroPrize and mejoraBalonOro.
	/// </summary>
	public static bool comprarSiguienteMejoraBalonOro()
	{
		int mejora = personales.mejoraBalonOro;
		
		if(mejora == manejarPowerUps.nivelesBalonOroPrize.Length)
			return false;
		
		if( manejarPowerUps.nivelesBalonOroPrize[mejora] <= personales.balonesActualesCredito)
		{
			personales.balonesActualesCredito = personales.balonesActualesCredito - manejarPowerUps.nivelesBalonOroPrize[mejora];
			personales.mejoraBalonOro ++;
			GuardarDatos();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Same scheme, using nivelesVidaPrize and mejoraVida.
	/// </summary>
	public static bool comprarSiguienteMejoraVida()
	{
		int mejora = personales.mejoraVida;

		if(mejora == manejarPowerUps.nivelesVidaPrize.Length)
			return false;

		if( manejarPowerUps.nivelesVidaPrize[mejora] <= personales.balonesActualesCredito)
		{
			personales.balonesActualesCredito = personales.balonesActualesCredito - manejarPowerUps.nivelesVidaPrize[mejora];
			personales.mejoraVida ++;
			GuardarDatos();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Maps a UI index to a level in an order that differs from the field order: 0 is vida, 1 iman,
	/// through 6 powerUps. Any other index returns 0.
	/// </summary>
	public static int MejoraNivel(int mejora)
	{
		switch(mejora)
		{

		case 0: return personales.mejoraVida;
		case 1: return personales.mejoraIman;
		case 2: return personales.mejoraCorrer;
		case 3: return personales.mejoraEspinillera;
		case 4: return personales.mejoraBalonOro;
		case 5: return personales.mejoraTarjetas;
		case 6: return personales.mejoraPowerUps;
		default: return 0;
		}
	}

	/// <summary>
	/// Same scheme, but its price table comes from GeneracionAleatoriaSuelo rather than
	/// manejarPowerUps.
	/// </summary>
	public static bool comprarSiguienteMejoraTarjetas()
	{
		int mejora = personales.mejoraTarjetas;
		
		if(mejora == GeneracionAleatoriaSuelo.nivelesTarjetasPrize.Length)
			return false;
		
		if( GeneracionAleatoriaSuelo.nivelesTarjetasPrize[mejora] <= personales.balonesActualesCredito)
		{
			personales.balonesActualesCredito = personales.balonesActualesCredito - GeneracionAleatoriaSuelo.nivelesTarjetasPrize[mejora];
			personales.mejoraTarjetas ++;
			GuardarDatos();
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Same scheme, using GeneracionAleatoriaSuelo.nivelesPowerUpsPrize and mejoraPowerUps.
	/// </summary>
	public static bool comprarSiguienteMejoraPowerUps()
	{
		int mejora = personales.mejoraPowerUps;
		
		if(mejora == GeneracionAleatoriaSuelo.nivelesPowerUpsPrize.Length)
			return false;
		
		if( GeneracionAleatoriaSuelo.nivelesPowerUpsPrize[mejora] <= personales.balonesActualesCredito)
		{
			personales.balonesActualesCredito = personales.balonesActualesCredito - GeneracionAleatoriaSuelo.nivelesPowerUpsPrize[mejora];
			personales.mejoraPowerUps ++;
			GuardarDatos();
			return true;
		}
		
		return false;
	}
}
