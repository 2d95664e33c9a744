/*
 * Keeps the shared list of challenges, loaded from a binary file in persistent storage and merged
 * with a list downloaded from the server. The file layout is a length-prefixed URL, an Int32 count
 * and then that many serialized reto objects. Awake builds three default challenges every time,
 * but only the first Awake of the session reads the local file, creating it from the defaults if
 * it is missing, and then merges the remote one, rewriting the file when something changed. Other
 * classes read the state through retoCumplido and getRetos and persist it with
 * guardarRetosEnLocal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class manejarObjetivos : MonoBehaviour {

	[Serializable]
	public class reto{
		
		
		public int id,version;
		
		
		public bool balones,vallas,conos,siluetas,zachadores,balonesOro,
		iman,metros,hueco,botellin,espinilleras,tarjetaRoja,tarjetaAmarilla,camisetasCompradas,
		mayorque,menorque,completado,global,borrar;
		
		public int numero,recompensa;
		
		/// <summary>
		/// Index 0 holds the Spanish text and index 1 the English one, the order that getRetos
		/// relies on.
		/// </summary>
		public List<string> retoIdiomas=new List<string>();
		
		public string camisetaPais=string.Empty;
		
		
	}
	private WWW www;
	/// <summary>
	/// Static because the static save uses them; they stay null until the first Awake sets them.
	/// </summary>
	private static string rutaArchivo;
	private static string rutaRetos;

		
	//con esto inicializamos todos los valores
	public List<reto> retosDefecto=new List<reto>();//esto se cogera de los getters
	
	private string urlPorDefecto="http://studio.example/JuegoBrasil/retos/";
	private string nombreArchivo="padre.bin";
	/// <summary>
	/// Static so the URL, once read or downloaded, survives scene reloads and is visible to the
	/// static save.
	/// </summary>
	private static	string url=string.Empty;
	
	/// <summary>
	/// Shared across scenes; the defaults are copied in only when no local file exists.
	/// </summary>
	public static List<reto> retos=new List<reto>();//de aqui se cogeran los retos que se pueden obtener
	
	private static bool ComprobarRetos=true;
	
	

	
	void Awake()
	{

		rutaArchivo=Application.persistentDataPath+"/mundialBrasil/retos/padre.bin";
		rutaRetos=Application.persistentDataPath+"/mundialBrasil/retos/";
		// The defaults are rebuilt on every Awake but used only when the local file is missing.
		reto reto1=new reto();//creamos el reto
		reto1.id= 0;//id del reto, es autoincremental, si se introduce un reto nuevo el primero que sea el mas barato
		reto1.retoIdiomas.Add("Recore 100 metros");//el texto del reto
		reto1.retoIdiomas.Add("Run 100 meters");//el texto del reto
		reto1.metros=true;//metros,el numero de metros corriendo de una puye en adelante. valor de numero
		reto1.mayorque=true;//si mayor que es el numero de metros a recoger
		reto1.completado=false;//false
		reto1.numero=100;//el numero de la secuencia
		retosDefecto.Add(reto1);

		reto reto2=new reto();//creamos el reto
		reto2.id= 1;//id del reto, es autoincremental, si se introduce un reto nuevo el primero que sea el mas barato
		reto2.retoIdiomas.Add("Recoge 100 balones");//el texto del reto
		reto2.retoIdiomas.Add("Catch 100 balls");//el texto del reto
		reto2.balones=true;//metros,el numero de metros corriendo de una puye en adelante. valor de numero
		reto2.mayorque=true;//si mayor que es el numero de metros a recoger
		reto2.numero=100;//el numero de la secuencia
		retosDefecto.Add(reto2);

		reto reto3=new reto();//creamos el reto
		reto3.id= 2;//id del reto, es autoincremental, si se introduce un reto nuevo el primero que sea el mas barato
		reto3.retoIdiomas.Add("Recorge 50 balones de Oro");//el texto del reto
		reto3.retoIdiomas.Add("Catch 50 Gold balls");//el texto del reto
		reto3.balonesOro=true;//metros,el numero de metros corriendo de una puye en adelante. valor de numero
		reto3.mayorque=true;//si mayor que es el numero de metros a recoger
		reto3.numero=50;//el numero de la secuencia
		retosDefecto.Add(reto3);


		if(ComprobarRetos==true)
		{
			// Local loading comes first because it sets url, which the remote request is built
			// from.
			cargarRetosLocales();
			cargaRetosRemotos();
			ComprobarRetos=false;//solo se llama la primera vez
		}
	}
	
	void Update()
	{

	}
	
	public void cargarRetosLocales()//lee el archivo y guarda en las variables publicas y en SAVE
	{
		if(File.Exists(rutaArchivo))//comprobamos si existe el archivo
		{
			retos.Clear();//limpiamos las variables
			FileStream stream = new FileStream(rutaArchivo,FileMode.Open);
			BinaryReader reader= new BinaryReader(stream);
			
			url=reader.ReadString();//leemos la url de descarga
			
			int size=reader.ReadInt32();//tamaño de los objetivos
			for(int i=0;i<size;i++)//leemos los retos
			{
				BinaryFormatter bf=new BinaryFormatter();
				
				retos.Add((reto)bf.Deserialize(stream));
			}
			
			reader.Close();
			stream.Close();
			reader=null;
			stream=null;
			
		}else{
			
			// First run: write a new file from retosDefecto and fill retos with the same objects.
			Directory.CreateDirectory(rutaRetos);
			
			FileStream stream=new FileStream(rutaArchivo,FileMode.Create);
			try{
			
			BinaryWriter writer =new BinaryWriter(stream);

			
			//guardamos la URL
			url=urlPorDefecto;
			writer.Write(urlPorDefecto);//guarda la url correspondiente
			
			//guardamos el numero de objetros

			writer.Write(retosDefecto.Count);

			for(int i=0;i<retosDefecto.Count;i++)
			{

				BinaryFormatter bf=new BinaryFormatter();
				
				// Each reto is serialized onto the same stream just after the count, so the reader
				// finds them in that order.
				bf.Serialize(stream, retosDefecto[i]);//guardamos el objetivo correspondiente
				retos.Add(retosDefecto[i]);//lo guardamos en temporal
			}//fin del for
			
			writer.Close();
			}catch(Exception error){
				
			}
			stream.Close();
			stream=null;
			
		}
	}		
	
	/// <summary>
	/// Rewrites the whole file from retos and the current url; it is static so other classes can
	/// call it without an instance.
	/// </summary>
	public static void guardarRetosEnLocal()
	{
		
		//comprobamos si existe el directorio
		if(!File.Exists(rutaRetos))
		{
			Directory.CreateDirectory(rutaRetos);
		}
		//creamos el archivo binario
		FileStream stream=new FileStream(rutaArchivo,FileMode.Create);
		try{
			
			BinaryWriter writer =new BinaryWriter(stream);
			
			//guardamos la URL
			writer.Write(url);//guarda la url correspondiente

			//guardamos el numero de objetros
			writer.Write(retos.Count);

			for(int i=0;i<retos.Count;i++)
			{
				
				BinaryFormatter bf=new BinaryFormatter();
				
				bf.Serialize(stream, retos[i]);//guardamos el objetivo correspondiente
				
			}//fin del for
			
			
			writer.Close();
		}catch(Exception error){
			
		}
		stream.Close();
	}
	
	/// <summary>
	/// Downloads the remote file, waiting in a loop until the request is done, and merges each reto
	/// by id; on an error nothing changes and the local data stays in use.
	/// </summary>
	private void cargaRetosRemotos()
	{
		www=new WWW(url+nombreArchivo);
		while(!www.isDone){
			
		}
		if(www.error==null)
		{
			byte[] data=www.bytes;
			System.IO.Stream stream = new MemoryStream(data);
			BinaryReader reader=new BinaryReader(stream);
			bool acceso=false;//para la comprobacion de que hay que actualizar las variables


			string urlArchivos=reader.ReadString();//obtenemos la url de descarga de reto archivos

			int size=reader.ReadInt32();//nuemero de retos
				for(int i=0;i<size;i++)
				{
					BinaryFormatter bf=new BinaryFormatter();
					// The binder restricts deserialization to reto and its string list.
					bf.Binder=new retoBinder();

					reto retoTmp=(reto)bf.Deserialize(stream);
					int existe=existeReto(retoTmp.id);

					// Example: a remote id 5 that is absent locally and not marked borrar is
					// appended.
					if(existe<0 && !retoTmp.borrar){//no existe en mi lista y no tiene la marca de borrar
						acceso=true;
						retos.Add(retoTmp);
					}else if(existe>=0){//existe el objetivo
						//comprobar la marca de actualizada
						if(retoTmp.version>retos[existe].version && !retoTmp.borrar){//esta actualizada en remoto
							acceso=true;
							retos.RemoveAt(existe);
							retos.Add(retoTmp);
						}
						//comprobar la marca de borrar
						if(retoTmp.borrar && !retos[existe].completado)
						{
							// A challenge marked borrar is removed only when it is not completed,
							// so finished ones stay in the list.
							retos.RemoveAt(existe);
							MonoBehaviour.print("borrando.....");
							acceso=true;
						}

					}

					// The URL from the remote file replaces the stored one and also forces a save.
					if(urlArchivos!=url)
					{
						acceso=true;
						url=urlArchivos;
					}
			}//fin del for

			if(acceso)
			{
				guardarRetosEnLocal();
			}
		
			reader.Close();
			stream.Close();
			data=null;
			www=null;
		}else{
			//aqui es donde no hay que hacer nada, ya que ya estamos leyendo los archivos locales.
		}
	}
	/// <summary>
	/// Linear search by id that returns the first matching index, or -1.
	/// </summary>
	private int existeReto(int id)
	{

		for(int i=0;i<retos.Count;i++){

			if(retos[i].id==id){

				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// True only when a challenge with this id exists and is completed; an unknown id gives false.
	/// </summary>
	public static bool retoCumplido(int id)
	{
		for(int i=0;i<retos.Count;i++)
		{
			if(retos[i].id==id && retos[i].completado){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Fills two arrays the same length as retos, in list order; text index 1 is used when the
	/// system language is English and index 0 otherwise, so on English systems every reto needs
	/// both texts.
	/// </summary>
	public static void getRetos(out string[] retosTexto,out bool[] completados)
	{
		int tmpTamanio=retos.Count;
		retosTexto=new string[tmpTamanio];
		completados=new bool[tmpTamanio];
		int idioma=0;
		if(Application.systemLanguage==SystemLanguage.English){
			idioma=1;
		}
		for(int i=0;i<tmpTamanio;i++)
		{
			retosTexto[i]=retos[i].retoIdiomas[idioma];
			completados[i]=retos[i].completado;
		}
	}

	//solo permite deserializar retos y su lista de textos
	sealed class retoBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Accepts reto and any List&lt;string&gt;, whose name starts with the generic list prefix,
		/// because each reto carries its texts in one; any other type throws
		/// SerializationException.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			if(typeName==typeof(reto).FullName)
			{
				return typeof(reto);
			}
			if(typeName.StartsWith("System.Collections.Generic.List`1[[System.String,"))
			{
				return typeof(List<string>);
			}
			throw new System.Runtime.Serialization.SerializationException("tipo no permitido: "+typeName);
		}
	}
}
