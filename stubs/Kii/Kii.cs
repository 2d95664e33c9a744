// Small working replacement of the Kii Cloud SDK and its server, with the members the game calls:
// buckets of objects kept as files in a folder (KII_DATA, else one under the temp folder), so saved
// objects outlast the process, and queries evaluated over them. Sign-in is not rebuilt (KiiUser is a
// plain stand-in that accepts anything).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace KiiCorp.Cloud.Storage
{
	public static class Kii
	{
		public enum Site { US, JP, CN3 }

		static bool iniciado;

		/// <summary>
		/// The stub ignores appId, appKey and site and only records that Initialize ran, which
		/// Bucket checks; the real SDK uses them to address the app on that site's server.
		/// </summary>
		public static void Initialize(string appId, string appKey, Site site) { iniciado = true; }

		public static KiiBucket Bucket(string name)
		{
			if (!iniciado)
				throw new InvalidOperationException("Kii.Initialize must be called first");
			return new KiiBucket(name);
		}

		internal static string Carpeta(string bucket)
		{
			string raiz = Environment.GetEnvironmentVariable("KII_DATA");
			if (string.IsNullOrEmpty(raiz))
				raiz = Path.Combine(Path.GetTempPath(), "kii");
			string carpeta = Path.Combine(raiz, bucket);
			Directory.CreateDirectory(carpeta);
			return carpeta;
		}
	}

	public class KiiBucket
	{
		readonly string nombre;

		internal KiiBucket(string name) { nombre = name; }

		public KiiObject NewKiiObject() { return new KiiObject(Kii.Carpeta(nombre)); }

		/// <summary>The bucket's objects that meet the query's clause, sorted and limited as it asks.</summary>
		public KiiQueryResult<KiiObject> Query(KiiQuery query)
		{
			var todos = new List<KiiObject>();
			foreach (string f in Directory.GetFiles(Kii.Carpeta(nombre), "*.json").OrderBy(f => f))
			{
				var o = new KiiObject(Path.GetDirectoryName(f));
				o.archivo = f;
				foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(f)))
					o[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt64() : p.Value.GetString();
				if (query.clausula == null || query.clausula.Cumple(o))
					todos.Add(o);
			}
			IEnumerable<KiiObject> r = todos;
			if (query.orden != null)
				r = todos.OrderByDescending(o => o.Numero(query.orden));
			var resultado = new KiiQueryResult<KiiObject>();
			resultado.AddRange(r.Take(query.Limit > 0 ? query.Limit : int.MaxValue));
			return resultado;
		}
	}

	public class KiiObject
	{
		readonly Dictionary<string, object> valores = new Dictionary<string, object>();
		readonly string carpeta;
		internal string archivo;

		internal KiiObject(string carpeta) { this.carpeta = carpeta; }

		public object this[string key]
		{
			get { return valores.ContainsKey(key) ? valores[key] : null; }
			set { valores[key] = value; }
		}

		/// <summary>
		/// Save writes the values as a JSON file in a local folder; the real SDK sends the object
		/// to the cloud.
		/// </summary>
		public void Save()
		{
			if (archivo == null)
				archivo = Path.Combine(carpeta, DateTime.UtcNow.Ticks + "-" + Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(archivo, JsonSerializer.Serialize(valores));
		}

		public string GetString(string key) { return this[key] == null ? null : this[key].ToString(); }

		public int GetInt(string key) { return Convert.ToInt32(this[key]); }

		internal double Numero(string key) { return this[key] is string || this[key] == null ? 0 : Convert.ToDouble(this[key]); }
	}

	public class KiiClause
	{
		readonly Func<KiiObject, bool> condicion;

		KiiClause(Func<KiiObject, bool> condicion) { this.condicion = condicion; }

		internal bool Cumple(KiiObject o) { return condicion(o); }

		static bool Iguales(object a, object b)
		{
			if (a is string || b is string || a == null || b == null)
				return Convert.ToString(a) == Convert.ToString(b) && (a == null) == (b == null);
			return Convert.ToDouble(a) == Convert.ToDouble(b);
		}

		public static KiiClause Equals(string key, object value) { return new KiiClause(o => Iguales(o[key], value)); }
		public static KiiClause NotEquals(string key, object value) { return new KiiClause(o => !Iguales(o[key], value)); }
		public static KiiClause LessThan(string key, object value) { return new KiiClause(o => o[key] != null && o.Numero(key) < Convert.ToDouble(value)); }
		public static KiiClause LessThanOrEqual(string key, object value) { return new KiiClause(o => o[key] != null && o.Numero(key) <= Convert.ToDouble(value)); }
		public static KiiClause And(params KiiClause[] clauses) { return new KiiClause(o => clauses.All(c => c.Cumple(o))); }
		public static KiiClause Or(params KiiClause[] clauses) { return new KiiClause(o => clauses.Any(c => c.Cumple(o))); }
	}

	public class KiiQuery
	{
		internal readonly KiiClause clausula;
		internal string orden;
		public int Limit;

		public KiiQuery() { }

		public KiiQuery(KiiClause clause) { clausula = clause; }

		public void SortByDesc(string key) { orden = key; }
	}

	public class KiiQueryResult<T> : List<T> { }

	/// <summary>Sign-in is not rebuilt: any user logs in and registers.</summary>
	public class KiiUser
	{
		public class Builder
		{
			public KiiUser Build() { return new KiiUser(); }
		}

		public static KiiUser LogIn(string userName, string password) { return new KiiUser(); }

		public static Builder BuilderWithName(string userName) { return new Builder(); }

		public void Register(string password) { }
	}
}
