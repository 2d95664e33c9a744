/*
 * Keeps a static list of billboard records (valla) and a parallel list of their textures, filled
 * once per run. Awake first loads locally: it reads the padre.bin index and its PNG files, or,
 * when no index exists, seeds the lists and the disk from the inspector defaults. It then fetches
 * a remote index with the same layout and adds, replaces or removes entries by texture name and
 * version. If anything changed, it rewrites the local index through guardarPublicidadEnLocal. The
 * index holds a base URL string, an Int32 count and then that many BinaryFormatter-serialized
 * valla records, and the two lists must stay aligned by index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class manejarVallasPublicidad : MonoBehaviour{

    /// <summary>
    /// Static and shared by every instance; entry i belongs to vallas[i], so each add or remove has
    /// to touch both lists together.
    /// </summary>
    public static List<Texture2D> publicidadTexturas = new List<Texture2D>();
    public static List<valla> vallas = new List<valla>();
    string rutaArchivo;
    string rutaTexturas;
    /// <summary>
    /// Base URL for remote files: read from the index, set to the default when no index exists, and
    /// replaced when the remote index carries a different one.
    /// </summary>
    private string url = string.Empty;
    private string urlPorDefecto = "http://publicidad.example/JuegoBrasil/publicidad/";
    private string nombreArchivo = "padre.bin";
    /// <summary>
    /// Paired by index with porDefectoVallas and used only on the branch that creates the index
    /// file.
    /// </summary>
    public Texture2D[] porDefectoTexturas;
    public List<valla> porDefectoVallas;
    private static bool comprobarPubli = true;
    private WWW www;
    private WWW wwwTexturas;

	/// <summary>
	/// The paths must be set before the loads run, and the local load must come first, because the
	/// remote step compares against the lists and url it fills.
	/// </summary>
	void Awake () {

        rutaTexturas = Application.persistentDataPath + "/mundialBrasil/publicidad/";

        rutaArchivo = Application.persistentDataPath + "/mundialBrasil/publicidad/padre.bin";
        if (comprobarPubli)//comprobar publicidad recoge solo la primera vez que se instancia el gameobject de valla, para que en el caso que lo cree varias veces, solo se cargue una vez
        {
            cargarPublicidadLocal();
            cargaPublicidadRemota();

            comprobarPubli = false;
        }



	}
    void Update()
    {
    }
    //---------------- Local------------------
    void cargarPublicidadLocal()
    {
        if (System.IO.File.Exists(rutaArchivo))
        {
            // Cleared first so that reading the index again does not duplicate entries.
            publicidadTexturas.Clear();
            vallas.Clear();
            FileStream fs = new FileStream(rutaArchivo, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            // Reads in the same order guardarPublicidadEnLocal writes: URL, count, then records.
            url = br.ReadString();
            int total = br.ReadInt32();
            // A texture that fails to read drops its valla too, so the two lists keep one index.
            for (int i = 0; i < total; i++)
            {
                // The formatter reads from fs directly, continuing at the position the
                // BinaryReader reached; the binder limits what Deserialize will build to valla.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Binder = new vallaBinder();
				vallas.Add((valla)formatter.Deserialize(fs));
                try
                {
                    // rutaTextura returns null for names that resolve outside the texture folder;
                    // ReadAllBytes then throws, and the catch drops the record.
                    Byte[] tempTex = System.IO.File.ReadAllBytes(rutaTextura(vallas[vallas.Count - 1].NombreTextura));
                    // The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded
                    // image.
                    Texture2D temp = new Texture2D(1, 1);
                    temp.LoadImage(tempTex);
                    tempTex = null;
                    publicidadTexturas.Add(temp);
                }
                catch (Exception e)
                {
                    vallas.RemoveAt(vallas.Count - 1);
                }
            }
            br.Close();
            fs.Close();
            br = null;
            fs = null;
        }
        else
        {
            // With no index on disk, writes one from the defaults and fills the lists with the
            // same defaults, so the first run has billboards before any download.
            url = urlPorDefecto;
            // CreateDirectory also creates missing parent folders and does nothing if the folder
            // exists.
            System.IO.Directory.CreateDirectory(rutaTexturas);
            FileStream fs = new FileStream(rutaArchivo, FileMode.Create);
            try
            {
                BinaryWriter writer = new BinaryWriter(fs);
                url = urlPorDefecto;
                writer.Write(urlPorDefecto);
                writer.Write(porDefectoVallas.Count);
                for (int i = 0; i < porDefectoVallas.Count; i++)
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // Each record is written straight onto fs after the URL and count, matching
                    // the layout the read branch expects.
                    formatter.Serialize(fs, porDefectoVallas[i]);
                    //para añadir vallas y texturas que vienen por defecto a los contenedores
                    vallas.Add(porDefectoVallas[i]);
                    try
                    {
                        // The PNG is saved under the record's own NombreTextura, which is how the
                        // read branch finds it again.
                        FileStream wr = new FileStream(rutaTextura(porDefectoVallas[i].NombreTextura), FileMode.Create);
                        BinaryWriter writer1 = new BinaryWriter(wr);
                        publicidadTexturas.Add(porDefectoTexturas[i]);
                        byte[] tempTex = porDefectoTexturas[i].EncodeToPNG();
                        writer1.Write(tempTex);
                        writer1.Close();
                        wr.Close();
                        writer1 = null;
                        wr = null;

                    }
                    catch (Exception e)
                    {
                        print("exception..." + e);
                    }

                }
                writer.Close();
                writer = null;
            }
            catch (Exception e)
            {
            }
            fs.Close();
            fs = null;
        }
    }
    /// <summary>
    /// Rewrites the whole index from the current lists. The count comes from publicidadTexturas and
    /// vallas[i] is written for each i, so both lists need the same length. Textures that already
    /// have a file are not rewritten, so a replaced texture's old file has to be deleted first, as
    /// cargaPublicidadRemota does.
    /// </summary>
    public void guardarPublicidadEnLocal()
    {
        if (!System.IO.File.Exists(rutaTexturas))
        {
            // Does nothing if the folder already exists.
            System.IO.Directory.CreateDirectory(rutaTexturas);
        }
        // FileMode.Create truncates the previous index, so only the current lists survive.
        FileStream fs = new FileStream(rutaArchivo, FileMode.Create);
        try
        {
            BinaryWriter writer = new BinaryWriter(fs);
            writer.Write(url);
            writer.Write(publicidadTexturas.Count);//total de texturas
            print("Total texturas: " + publicidadTexturas.Count);
            for (int i = 0; i < publicidadTexturas.Count; i++)
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				//guardamos la variable vallas con los datos de la valla
				formatter.Serialize(fs, vallas[i]);
               //comprobamos que no sea una carga local y tratamos de guardar la textura en el dispositivo
                string rutaDestino = rutaTextura(vallas[i].NombreTextura);
                // A null path means the name escapes the texture folder; an existing file is kept
                // as it is.
                if (rutaDestino != null && System.IO.File.Exists(rutaDestino) == false)
                    try
                    {
                        FileStream wr = new FileStream(rutaDestino, FileMode.Create);
                        BinaryWriter writer1 = new BinaryWriter(wr);
                        byte[] tempTex = publicidadTexturas[i].EncodeToPNG();
                        writer1.Write(tempTex);
                        writer1.Close();
                        wr.Close();

                    }
                    catch (Exception e)
                    {
                        print("exception...guardando" + e);
                    }
            }
            writer.Close();
        }
        catch (Exception e)
        {
        }
        fs.Close();
    }


    //--------------------------------------------

    //----------------remotos-------------
    void cargaPublicidadRemota()
    {
        // The remote index is fetched from the same base URL and has the same name as the local
        // file.
        www = new WWW(url+nombreArchivo);
        print("leyendo.... vallas : " + url + nombreArchivo);
        // Spins until the request finishes, so Awake does not return until the remote index, and
        // any textures it triggers, have downloaded or failed.
        while (!www.isDone){}
        // On a download error the lists from the local load stay unchanged and nothing is saved.
        if (www.error == null)
        {
            
            byte[] fileData = www.bytes;
            Stream stream = new MemoryStream(fileData);
            BinaryReader reader = new BinaryReader(stream);
            string urlActualizacion = reader.ReadString();//obtener actualizaciones de url
            int totalActualizaciones = reader.ReadInt32();//obtener total de actualizaciones
            bool actualizaciones = false;
            for (int i = 0; i < totalActualizaciones; i++)
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Binder = new vallaBinder();
                //recogemos la valla del stream
				valla val = (valla)formatter.Deserialize(stream);
                // Records whose name would resolve outside the texture folder are skipped
                // entirely.
                if (rutaTextura(val.NombreTextura) == null)
                {
                    continue;
                }
                //comprobamos si ya existe la valla
                int pos = existeValla(val.NombreTextura);
                // Cases: an unknown name not marked Borrar is appended and downloaded; a known
                // name with a higher version is replaced; a known name marked Borrar is removed;
                // an unknown name marked Borrar is ignored. For example, local version 2 and
                // remote version 3 of the same name replaces it, while remote version 2 leaves it
                // alone.
                if (pos < 0 && val.Borrar == false)
                {
                    actualizaciones = true;
                    val.Nueva = true;
                    vallas.Add(val);
                    // The valla is appended before the download because cargaTexturaPublicidad
                    // either appends the texture at the matching index or removes this last valla
                    // on failure; the download uses the url in effect before this index's URL is
                    // applied below.
                    cargaTexturaPublicidad(url + vallas[vallas.Count - 1].NombreTextura);
                    
                }
                else if (pos >= 0)
                {
                    if (val.version > vallas[pos].version && !val.Borrar)
                    {
                        // The old file is deleted so the later save, which skips existing files,
                        // writes the new texture.
                        System.IO.File.Delete(rutaTextura(vallas[pos].NombreTextura));
                        actualizaciones = true;
                        // RemoveAt shifts later entries down in both lists; the replacement goes
                        // to the end.
                        vallas.RemoveAt(pos);
                        publicidadTexturas.RemoveAt(pos);
                        val.Nueva = true;
                        vallas.Add(val);
                        cargaTexturaPublicidad(url + vallas[vallas.Count - 1].NombreTextura);

                    }
                    // An entry marked for deletion is not swapped in above, so pos is still its
                    // place.
                    if (val.Borrar)
                    {
                        // Removed from disk and from both lists, so the index saved below no
                        // longer lists it.
                        System.IO.File.Delete(rutaTextura(vallas[pos].NombreTextura));
                        vallas.RemoveAt(pos);
                        publicidadTexturas.RemoveAt(pos);
                        print("borrando..... count despues: " + vallas.Count);
                        actualizaciones = true;
                    }
                }
            }
            // A changed base URL counts as an update, so it is saved even when no record changed.
            if (urlActualizacion != url)
            {
                actualizaciones = true;
                url = urlActualizacion;
            }
            if(actualizaciones)
            {
                guardarPublicidadEnLocal();
            }
            reader.Close();
            stream.Close();
            fileData = null;
            www = null;
        }
        else
        {
            print("Error al leer de internet...");
        }
    }
    /// <summary>
    /// Downloads one texture and appends it, keeping it aligned with the valla the caller appended
    /// just before. On error it removes that last valla instead, so callers must append the valla
    /// immediately before calling.
    /// </summary>
    void cargaTexturaPublicidad(string path)
    {
        wwwTexturas = new WWW(path);
        while (!wwwTexturas.isDone) { }
        if (wwwTexturas.error == null)
        {
            
            Texture2D temp = new Texture2D(1, 1);
            temp.LoadImage(wwwTexturas.bytes);
            publicidadTexturas.Add(temp);
            wwwTexturas = null;
        }
        else
        {
            vallas.RemoveAt(vallas.Count - 1);
            print("no es capaz de recoger textura...");
        }


    }

    //ruta completa de la textura dentro de la carpeta de texturas, o null si queda fuera
    private string rutaTextura(string nombre)
    {
        try
        {
            // Both paths are normalized, and the result must start with the folder plus a trailing
            // separator. For example, "a.png" gives folder + "a.png", while "../padre.bin"
            // resolves to the parent folder and returns null. The trailing separator also stops a
            // sibling folder whose name starts with "publicidad" from matching.
            string carpeta = Path.GetFullPath(rutaTexturas);
            if (!carpeta.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                carpeta += Path.DirectorySeparatorChar;
            }
            string ruta = Path.GetFullPath(Path.Combine(carpeta, nombre));
            return ruta.StartsWith(carpeta, StringComparison.Ordinal) ? ruta : null;
        }
        catch (Exception)
        {
            // A null name or invalid path characters make Combine or GetFullPath throw, and such
            // names are treated as outside the folder.
            return null;
        }
    }

    //para actualizar y borrar publicidad
    int existeValla(string nombre)
    {
        for (int i = 0; i < vallas.Count; i++)
        {
            if (vallas[i].NombreTextura == nombre)
            {
                return i;
                
            }
        }
        return -1;

    }
//---------------------------
    [Serializable]
    public class valla
    {
        public string NombreTextura = string.Empty;
        /// <summary>
        /// Set on records added or replaced by the remote load.
        /// </summary>
        public bool Nueva = false;
        public bool Borrar = false;
        /// <summary>
        /// The remote load replaces a record only when this is strictly greater than the stored
        /// one.
        /// </summary>
        public int version = 0;
    }

    //solo permite deserializar vallas
    sealed class vallaBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Accepts only valla's exact full type name, whatever the assembly name; any other type
        /// throws SerializationException and aborts that Deserialize call.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(valla).FullName)
            {
                return typeof(valla);
            }
            throw new System.Runtime.Serialization.SerializationException("tipo no permitido: " + typeName);
        }
    }
}
