/*
 * Keeps the shared list of shirts and a parallel list of their textures. It loads them from a
 * binary file in persistent storage and merges in a list downloaded from a server. The file holds
 * a length-prefixed URL string, an Int32 count and then that many serialized shirt objects, and
 * each texture is saved as a PNG beside it under the shirt's texture name. On the first Awake of a
 * session the local file is read, or created from the inspector defaults, and then the remote file
 * at that URL is merged and written back if anything changed. Both lists are then sorted together
 * by price, so every add, remove or swap must touch both lists at the same index.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class manejarCamisetas : MonoBehaviour {
	[Serializable]
	public class camiseta{
		public string NombreTextura=string.Empty;
		public string Pais=string.Empty;
		public string Precio=string.Empty;
		public bool Nueva;
		public bool Borrar;
		public int version;
	}
	/// <summary>
	/// Static, so the data outlives scene reloads and other classes can read it; entry i of
	/// camisetas belongs with entry i of camisetasTexturas.
	/// </summary>
	public static List<camiseta> camisetas=new List<camiseta>();
	public static List<Texture2D> camisetasTexturas = new List<Texture2D>();
	/// <summary>
	/// Static flag that lets only the first Awake of the session touch disk and network.
	/// </summary>
	private static bool ComprobarCamisetas=true;

	private string rutaArchivo;
	private string rutaTexturas;
	
	
	//con esto inicializamos todos los valores
	
	private string urlPorDefecto="http://studio.example/JuegoBrasil/camisetas/";
	private string nombreArchivo="padre.bin";
	/// <summary>
	/// Download base URL, filled from the local file or the default and replaced by the URL carried
	/// in the remote file.
	/// </summary>
	private string url=string.Empty;

	private WWW www;

	/// <summary>
	/// Inspector defaults, used only when no local file exists; TexturasPorDefecto is matched to
	/// them by index, so it needs at least as many entries.
	/// </summary>
	public List<camiseta> camisetasDefecto;

	public Texture2D[] TexturasPorDefecto;

	private WWW wwwTexturas;
	void Awake()
	{
		// Personal data is loaded first because the removal logic asks it whether a shirt has been
		// bought.
		datosPersonales.CargarDatos();
		FuncionesKii.ultimoNombreMetros=null;
		FuncionesKii.ultimoNombreBalones=null;
		FuncionesKii.ultimoBalones=0;
		FuncionesKii.ultimoMetros=0;



		rutaTexturas=Application.persistentDataPath+"/mundialBrasil/camisetas/";
		rutaArchivo=Application.persistentDataPath+"/mundialBrasil/camisetas/padre.bin";

		if(ComprobarCamisetas){

		// Local loading must run before the remote one, because it sets url, which the remote
		// request is built from.
		cargarCamisetasLocales();//comprobamos si existe los datos en local, en caso contrario lo guardamos

		cargaCamisetasRemotas();//vemos si existe algo en server, en caso contrario es porque estamos sin internet y no cambian los datos

		ComprobarCamisetas=false;
		}//fin de comprobar camisetas


		// Sorting runs on every Awake, outside the once-only check.
		reordenarPorPrecio();
	}

	void Update()
	{

	}

	public void cargarCamisetasLocales()//lee el archivo y guarda en las variables publicas y en SAVE
	{
		if(File.Exists(rutaArchivo))//comprobamos si existe el archivo
		{
			camisetas.Clear();//limpiamos las variables
			camisetasTexturas.Clear();
			FileStream stream = new FileStream(rutaArchivo,FileMode.Open);
			BinaryReader reader= new BinaryReader(stream);

			url=reader.ReadString();//leemos la url de descarga

			int size=reader.ReadInt32();//tamaño de los objetivos
			for(int i=0;i<size;i++)//leemos los retos
			{

				BinaryFormatter bf=new BinaryFormatter();

				// Each object is deserialized straight from the underlying stream, right after the
				// header that the reader consumed.
				camisetas.Add((camiseta)bf.Deserialize(stream));

				try{

					byte[] dataTexturaBinario=File.ReadAllBytes(rutaTexturas+camisetas[camisetas.Count-1].NombreTextura);
					Texture2D T2d=new Texture2D(1,1);

					T2d.LoadImage(dataTexturaBinario);

					dataTexturaBinario=null;

					camisetasTexturas.Add(T2d);
				}catch(Exception error){
					// If the PNG cannot be read, the shirt just added is dropped, so the two lists
					// keep the same length.
					camisetas.RemoveAt(camisetas.Count-1);//sin textura no se puede mostrar la camiseta
				}
			}//fin del for
			
			reader.Close();
			stream.Close();
			reader=null;
			stream=null;
			
		}else{
			
			// First run: create the folder and write a fresh file from the defaults, filling both
			// lists as it goes.
			Directory.CreateDirectory(rutaTexturas);
			
			FileStream stream=new FileStream(rutaArchivo,FileMode.Create);
			try{
				
				BinaryWriter writer =new BinaryWriter(stream);
				
				
				//guardamos la URL
				url=urlPorDefecto;
				writer.Write(urlPorDefecto);//guarda la url correspondiente
				
				//guardamos el numero de objetros
				
				writer.Write(camisetasDefecto.Count);
				
				// The count written above and the number of objects serialized here both come from
				// camisetasDefecto, so the reader finds exactly that many.
				for(int i=0;i<camisetasDefecto.Count;i++)
				{
					
					BinaryFormatter bf=new BinaryFormatter();
					
					camisetas.Add(camisetasDefecto[i]);
					bf.Serialize(stream, camisetasDefecto[i]);//guardamos el objetivo correspondiente



					try{
						FileStream stream2=new FileStream(rutaTexturas+camisetasDefecto[i].NombreTextura,
							                                  FileMode.Create);

						BinaryWriter writer2 =new BinaryWriter(stream2);

						//guardamos las texturaas
						camisetasTexturas.Add(TexturasPorDefecto[i]);
						// The texture is written as PNG under the shirt's NombreTextura, the same
						// name the local load reads back.
						byte[] bytesTexturas=TexturasPorDefecto[i].EncodeToPNG();
						writer2.Write(bytesTexturas);

						writer2.Close();
						stream2.Close();
						writer2=null;
						stream2=null;
					}catch(Exception error2){
						
					}



				}//fin del for

				
				writer.Close();
			}catch(Exception error){
				
			}
			stream.Close();
			stream=null;
			

		}
	}		

	/// <summary>
	/// Rewrites the whole file from the current lists; called after a remote merge has changed
	/// something.
	/// </summary>
	public void guardarCamisetasEnLocal()
	{
		
		//comprobamos si existe el directorio
		if(!File.Exists(rutaTexturas))
		{
			Directory.CreateDirectory(rutaTexturas);
		}
		//creamos el archivo binario
		FileStream stream=new FileStream(rutaArchivo,FileMode.Create);
		try{

			//borramos las camisetas que ya no cuentan en el juego : borrar == true
			borrarCamisetas();

			BinaryWriter writer =new BinaryWriter(stream);
			
			//guardamos la URL
			writer.Write(url);//guarda la url correspondiente

			//guardamos el numero de objetros
			writer.Write(camisetasTexturas.Count);

			// The count and the loop use camisetasTexturas.Count while indexing camisetas, which
			// relies on both lists having equal length.
			for(int i=0;i<camisetasTexturas.Count;i++)
			{

				BinaryFormatter bf=new BinaryFormatter();

				bf.Serialize(stream, camisetas[i]);//guardamos el objetivo correspondiente




				try{
				// A PNG is written only when no file with that name exists yet, so existing
				// textures are left as they are.
				if(!File.Exists(rutaTexturas+camisetas[i].NombreTextura))
						{

					FileStream stream2=new FileStream(rutaTexturas+camisetas[i].NombreTextura,
						                                  FileMode.Create);
					
					BinaryWriter writer2 =new BinaryWriter(stream2);

					//guardamos las texturaas

						byte[] bytesTexturas=camisetasTexturas[i].EncodeToPNG();

					writer2.Write(bytesTexturas);

						writer2.Close();
						stream2.Close();
						writer2=null;
						stream2=null;
					}
				}catch(Exception error2){

				}
			}//fin del for
			
			
			writer.Close();
		}catch(Exception error){
			
		}
		stream.Close();
	}

	/// <summary>
	/// Drops shirts marked Borrar unless the player has bought them, deleting the PNG and both list
	/// entries; i steps back after a removal so the element that slid into slot i is checked too.
	/// </summary>
	void borrarCamisetas()
	{
		for(int i=0;i<camisetas.Count;i++){

			if(camisetas[i].Borrar && !datosPersonales.comprobarSiCamisetaComprada(camisetas[i].Pais)){
				File.Delete(rutaTexturas+camisetas[i].NombreTextura);
				camisetasTexturas.RemoveAt(i);
				camisetas.RemoveAt(i);
				i--;
			}

		}
	}

	/// <summary>
	/// Downloads the remote file from url plus nombreArchivo, waiting in a loop until the request
	/// completes, and merges it shirt by shirt; on a request error the local data stays as it is.
	/// </summary>
	private void cargaCamisetasRemotas()
	{

		MonoBehaviour.print ("camisetas -> leyendo de "+url+nombreArchivo);

		www=new WWW(url+nombreArchivo);
		while(!www.isDone){
			
		}
		if(www.error==null)
		{
			byte[] data=www.bytes;
			System.IO.Stream stream = new MemoryStream(data);
			BinaryReader reader=new BinaryReader(stream);
			// Set whenever the merge changes the lists or the URL, so the file is rewritten only
			// when needed.
			bool acceso=false;//para la comprobacion de que hay que actualizar las variables
			
			
			string urlArchivos=reader.ReadString();//obtenemos la url de descarga de reto archivos


			int size=reader.ReadInt32();//nuemero de retos
			for(int i=0;i<size;i++)
			{
				BinaryFormatter bf=new BinaryFormatter();
				// The binder limits deserialization of the downloaded data to the camiseta type.
				bf.Binder=new camisetaBinder();
				
				camiseta camisetaTmp=(camiseta)bf.Deserialize(stream);
				// Matched by Pais; -1 means there is no local shirt with that country.
				int existe=existeCamiseta(camisetaTmp.Pais);



				MonoBehaviour.print ("Camiseta Remota: "+camisetaTmp.Pais+" existe: "+existe+" Borrar? :"+camisetaTmp.Borrar);

				// New shirt: a remote entry not found locally and not marked is appended with
				// Nueva set, then its texture is downloaded and appended to the other list.
				if(existe<0 && !camisetaTmp.Borrar){//no existe en mi lista y no tiene la marca de borrar
					acceso=true;
					camisetaTmp.Nueva=true;
					camisetas.Add(camisetaTmp);

					cargaTexturaCamiseta(url+camisetas[camisetas.Count-1].NombreTextura);
				}else if(existe>=0){//existe el objetivo
					//comprobar la marca de actualizada
					if(camisetaTmp.version>camisetas[existe].version && !camisetaTmp.Borrar){//esta actualizada en remoto
						File.Delete(rutaTexturas+camisetas[existe].NombreTextura);
						acceso=true;
						camisetas.RemoveAt(existe);
						camisetasTexturas.RemoveAt(existe);
						camisetaTmp.Nueva=true;
						camisetas.Add(camisetaTmp);

						cargaTexturaCamiseta(url+camisetas[camisetas.Count-1].NombreTextura);
					}
					//comprobar la marca de borrar
					if(camisetaTmp.Borrar){
						MonoBehaviour.print("Hay que borrar a: "+camisetaTmp.Pais);
						if(!datosPersonales.comprobarSiCamisetaComprada(camisetaTmp.Pais)){
							File.Delete(rutaTexturas+camisetas[existe].NombreTextura);
							camisetas.RemoveAt(existe);
							camisetasTexturas.RemoveAt(existe);
							MonoBehaviour.print("borrando.....");
							acceso=true;
						}


					}
				}
				
				// The remote file's URL replaces the current one, so texture downloads later in
				// this loop use the new address.
				if(urlArchivos!=url)
				{
					acceso=true;
					url=urlArchivos;
				}
			}//fin del for


			if(acceso)
			{
				guardarCamisetasEnLocal();
			}
		
			reader.Close();
			stream.Close();
			data=null;
			www=null;
		}else{
			Debug.Log("Error al leer de internet... camisetas");
		}
	}

	/// <summary>
	/// Downloads one texture, waiting until done, and appends it; on failure it removes the shirt
	/// last added to camisetas, so it must be called right after that add.
	/// </summary>
	void cargaTexturaCamiseta(string path)
	{

		wwwTexturas=new WWW(path);

		while(!wwwTexturas.isDone){

		}
		if(wwwTexturas.error==null)
		{
			
			Texture2D textura=new Texture2D(1,1);
			
			textura.LoadImage(wwwTexturas.bytes);
			
			camisetasTexturas.Add(textura);
			
			wwwTexturas=null;
		}else{


			camisetas.RemoveAt(camisetas.Count-1);//eliminiamos la suletta mal cargar
		}
	}

	/// <summary>
	/// Linear search by Pais that returns the first matching index, or -1; it is static so other
	/// classes can query it.
	/// </summary>
	public static int existeCamiseta(string pais)
	{
		
		for(int i=0;i<camisetas.Count;i++){
			if(camisetas[i].Pais==pais){
				return i;
			}
		}
		return -1;
	}

	void reordenarPorPrecio()
	{
		// Bubble sort over both lists by Precio parsed as an int.
		for(int i=0;i<camisetas.Count-1;i++)//ordenamos por el metodo de la burbuja :-) :-)
		{
			for(int j=0;j<(camisetas.Count)-1-i;j++)
			{
				int precioIZQ,precioDER;
				try{
					 // A Precio that is empty or not a number counts as 0; for example "300",
					 // "abc", "100" ends up ordered "abc", "100", "300".
					 precioIZQ= int.Parse(camisetas[j].Precio);
				}catch(Exception error){

					precioIZQ=0;
				}
				try{
					precioDER= int.Parse(camisetas[j+1].Precio);
				}catch(Exception error){
					
					precioDER=0;
				}
				if(precioIZQ>precioDER)
				{
					
					//guardo la variable temporal de la izda
					camiseta camisetaTmp=camisetas[j];
					// The texture is swapped along with its shirt to keep the index pairing.
					Texture2D camisetasTexturasTmp=camisetasTexturas[j];

					//modifico el valor a guardar de la izda por el de la derecha :-)
					camisetas[j]=camisetas[j+1];
					camisetasTexturas[j]=camisetasTexturas[j+1];

					//el valor a guaradr de la derecha es el de la izda :-)
					camisetas[j+1]=camisetaTmp;
					camisetasTexturas[j+1]=camisetasTexturasTmp;
					
				}
				
			}
		}
	}

	//solo permite deserializar camisetas
	sealed class camisetaBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Returns camiseta only for its exact full type name and throws SerializationException for
		/// any other type in the stream.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			if(typeName==typeof(camiseta).FullName)
			{
				return typeof(camiseta);
			}
			throw new System.Runtime.Serialization.SerializationException("tipo no permitido: "+typeName);
		}
	}
	
}//fin de la clase
