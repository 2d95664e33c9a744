/*
 * Wraps the Kii cloud SDK for the game's scores. Awake initialises the SDK and logs in one shared
 * account, new scores are saved as objects in the "scores" bucket, and two paged queries return
 * the best distances and best ball counts 25 at a time. Paging state is kept in static fields, so
 * each query call continues from where the previous one stopped: it remembers the last score seen
 * and which users were already shown with that score. Login, registration, save and query failures
 * are all caught.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using KiiCorp.Cloud.Storage;



public class FuncionesKii : MonoBehaviour {
	
	/// <summary>
	/// This is the distance paging cursor. Zero with a null name means no page has been fetched
	/// yet.
	/// </summary>
	public static string ultimoNombreMetros = null;
	public static int ultimoMetros = 0;
	public static string ultimoNombreBalones = null;
	public static int ultimoBalones = 0;
	// los usuarios ya mostrados con la ultima puntuacion, para no repetirlos en la pagina siguiente
	private static List<string> empatadosMetros = new List<string>();
	private static List<string> empatadosBalones = new List<string>();
	
	// Kii Identifier.
    private static string APP_ID = "YOUR_KII_APP_ID";
    // Kii Identifier.
    private static string APP_KEY = "YOUR_KII_APP_KEY";
    // Location of storage site. Possible values are Kii.Site.US, Kii.Site.JP and Kii.Site.CN3
    private static Kii.Site APP_SITE = Kii.Site.JP; // Choose your country's region value carefully
	
	
	/// <summary>
	/// Awake runs before the Start methods of objects loaded with it, so the connection is set up
	/// before their queries.
	/// </summary>
	void Awake () {
		EstablecerConexionKii();
	}

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void EstablecerConexionKii(){
        // NOTE: Initialization is mandatory call at the beginning of the application in order to use SDK.
        Kii.Initialize(APP_ID, APP_KEY, APP_SITE);
		
        string userName = "universal";
        string password = "YOUR_SHARED_USER_PASSWORD";


        try
        {
            // Any login failure is silently ignored.
            KiiUser.LogIn(userName, password);
        }
        catch (Exception)
		{
        }
    }
	
	public static void CrearUsuarioUniversal(){
        // Create a user with user name and password.
        KiiUser.Builder builder = KiiUser.BuilderWithName("universal");
        KiiUser user = builder.Build();

        try
        {
            // Any registration failure, for example a name that already exists, is silently
            // ignored.
            user.Register("YOUR_SHARED_USER_PASSWORD");
        }
        catch (Exception)
		{
        }
    }

    /*
     * Guarda nueva estadistica no superada en la nube kii
    */
	public static void GuardarNuevasEstadisticas(string usuario, int balonesMaximos, int metrosMaximos){
        // Creates object
        KiiObject obj = Kii.Bucket("scores").NewKiiObject();
        // Every call creates a new object instead of updating an existing one, so one user can
        // have many score rows.
        obj["balones"] = balonesMaximos;
        obj["metros"] = metrosMaximos;
        obj["user"] = usuario;
        try
        {
            obj.Save();
            Debug.Log("Score sent"); 
        }
        catch (Exception e)
        {
            Debug.LogError("Failed to save score" + e.ToString()); 
        }
	}

    /*
     * Selecciona las mejores 25 distancias existentes en la nube kii
    */
	public static void ObtenerMejoresEstadisticasMetrosSiguiente(out string[] nombresOut, out int[] metrosOut){
		// On the first call there is no cursor yet, so the query has no clause and starts from the
		// top score.
		KiiBucket bucket = Kii.Bucket("scores");
		
		KiiQuery query;
		
		if(ultimoMetros == 0 && ultimoNombreMetros == null)
			query = new KiiQuery();
		else
		{
			// The next page contains rows at or below the last score from users not already shown
			// at that score, plus lower rows from those tied users. For example, if the previous
			// page ended with two users tied at 500, this page starts with any other 500 rows and
			// then continues below 500.
			KiiClause menoroigualcambio = KiiClause.LessThanOrEqual("metros", ultimoMetros);
			KiiClause desigualcambio = KiiClause.And(empatadosMetros.ConvertAll(n => KiiClause.NotEquals("user", n)).ToArray());
			KiiClause igualcambio = KiiClause.Or(empatadosMetros.ConvertAll(n => KiiClause.Equals("user", n)).ToArray());
			KiiClause menorcambio = KiiClause.LessThan("metros", ultimoMetros);
			
			KiiClause clausula1 = KiiClause.And(menoroigualcambio, desigualcambio);
			KiiClause clausula2 = KiiClause.And(igualcambio, menorcambio);
			

			KiiClause clausula = KiiClause.Or(clausula1, clausula2);
			query = new KiiQuery(clausula);
		}
		// Sorting in descending order with a limit of 25 makes each page the next 25 best scores.
		query.SortByDesc("metros");
		query.Limit = 25;
		
        string[] nombres = null;
        int[] metros = null;
		
        try 
		{
            KiiQueryResult<KiiObject> result = bucket.Query(query);
			int i = 0;
			// The arrays are sized from the result count. If the query fails, both stay null and
			// are returned as null.
			nombres = new string[result.Count];
			metros = new int[result.Count];
			
            foreach(KiiObject obj in result)
			{
				nombres[i] = obj.GetString("user");
				metros[i] = obj.GetInt("metros");
				i++;
            }
        }
		catch (Exception e)
		{
            Debug.LogError("Failed to query scores" + e.ToString());
        }
		
		nombresOut = nombres;
		metrosOut = metros;
		if(metros != null && metros.Length > 0)
		{
			// The tie list is reset when this page ends on a different score from the old cursor.
			// If the page ends on the same score, its tied names are added to the ones already
			// recorded.
			if(metros[metros.Length - 1] != ultimoMetros || ultimoNombreMetros == null)
				empatadosMetros.Clear();
			ultimoMetros = metros[metros.Length - 1];
			ultimoNombreMetros = nombres[nombres.Length - 1];
			// Walks back from the last row while the scores equal the new cursor. For example,
			// scores 900, 700, 700 add the last two names.
			for(int k = metros.Length - 1; k >= 0 && metros[k] == ultimoMetros; k--)
				empatadosMetros.Add(nombres[k]);
		}
    }


    /// <summary>
    /// Uses the same paging scheme as the distance query, but on the balones field with its own
    /// cursor and tie list.
    /// </summary>
    public static void ObtenerMejoresEstadisticasBalonesSiguiente(out string[] nombresOut, out int[] balonesOut){
		KiiBucket bucket = Kii.Bucket("scores");
		
		KiiQuery query;
		
		if(ultimoBalones == 0 && ultimoNombreBalones == null)
			query = new KiiQuery();
		else
		{
			KiiClause menoroigualcambio = KiiClause.LessThanOrEqual("balones", ultimoBalones);
			KiiClause desigualcambio = KiiClause.And(empatadosBalones.ConvertAll(n => KiiClause.NotEquals("user", n)).ToArray());
			KiiClause igualcambio = KiiClause.Or(empatadosBalones.ConvertAll(n => KiiClause.Equals("user", n)).ToArray());
			KiiClause menorcambio = KiiClause.LessThan("balones", ultimoBalones);
			
			KiiClause clausula1 = KiiClause.And(menoroigualcambio, desigualcambio);
			KiiClause clausula2 = KiiClause.And(igualcambio, menorcambio);
			

			KiiClause clausula = KiiClause.Or(clausula1, clausula2);
			query = new KiiQuery(clausula);
		}
		query.SortByDesc("balones");
		query.Limit = 25;
		
        string[] nombres = null;
        int[] balones = null;
		
        try 
		{
            KiiQueryResult<KiiObject> result = bucket.Query(query);
			int i = 0;
			nombres = new string[result.Count];
			balones = new int[result.Count];
			
            foreach(KiiObject obj in result)
			{
				nombres[i] = obj.GetString("user");
				balones[i] = obj.GetInt("balones");
				i++;
            }
        }
		catch(Exception e)
		{
            Debug.LogError("Failed to query scores" + e.ToString());
        }
		
		nombresOut = nombres;
		balonesOut = balones;
		// An empty or failed result leaves the cursor unchanged, so the next call repeats the same
		// query.
		if(balones != null && balones.Length > 0)
		{
			if(balones[balones.Length-1] != ultimoBalones || ultimoNombreBalones == null)
				empatadosBalones.Clear();
			ultimoBalones = balones[balones.Length-1];
			ultimoNombreBalones = nombres[nombres.Length-1];
			for(int k = balones.Length-1; k >= 0 && balones[k] == ultimoBalones; k--)
				empatadosBalones.Add(nombres[k]);
		}
    }
}
