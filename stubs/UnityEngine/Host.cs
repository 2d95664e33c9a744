// Stand-in for the Unity engine's player loop, the part of the engine that hosts the scripts: the scene's
// objects, the frames (Awake, Start, trigger messages, Update, coroutines, LateUpdate, in Unity's order)
// and plain box physics for triggers. The program that runs the game calls it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> escena = new List<GameObject>();
		static HashSet<(Collider, Collider)> solapes = new HashSet<(Collider, Collider)>();

		/// <summary>The objects of the scene, active or not.</summary>
		public static GameObject[] Objects { get { return escena.ToArray(); } }

		/// <summary>Empties the scene, as loading another scene does; static fields stay.</summary>
		public static void Clear()
		{
			foreach (GameObject g in escena)
				g.enEscena = false;
			escena.Clear();
			solapes.Clear();
		}

		/// <summary>Takes an object out of the scene: it is then an asset (a prefab) that only its copies use.</summary>
		public static void Asset(GameObject prefab)
		{
			foreach (Transform h in prefab.transform)
				Asset(h.gameObject);
			prefab.enEscena = false;
			escena.Remove(prefab);
		}

		static List<MonoBehaviour> Activos()
		{
			var r = new List<MonoBehaviour>();
			foreach (GameObject g in escena.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.componentes.ToArray())
						if (c is MonoBehaviour)
							r.Add((MonoBehaviour)c);
			return r;
		}

		static bool Vivo(MonoBehaviour m) { return m.gameObject.enEscena && m.gameObject.activeInHierarchy; }

		/// <summary>One frame of the given length; Time.deltaTime is that times Time.timeScale.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour m in Activos())
				if (!m.despierto && Vivo(m))
				{
					m.despierto = true;
					m.Llamar("Awake", null);
				}
			foreach (MonoBehaviour m in Activos())
				if (!m.iniciado && m.despierto && m.enabled && Vivo(m))
				{
					m.iniciado = true;
					m.Llamar("Start", null);
				}
			Triggers();
			foreach (MonoBehaviour m in Activos())
				if (m.iniciado && m.enabled && Vivo(m))
					m.Llamar("Update", null);
			foreach (MonoBehaviour m in Activos())
				if (m.iniciado && Vivo(m))
					m.Rutinas();
			foreach (MonoBehaviour m in Activos())
				if (m.iniciado && m.enabled && Vivo(m))
					m.Llamar("LateUpdate", null);
		}

		internal static List<Collider> Colliders()
		{
			var r = new List<Collider>();
			foreach (GameObject g in escena)
				if (g.activeInHierarchy)
					foreach (Component c in g.componentes)
						if (c is Collider && ((Collider)c).enabled)
							r.Add((Collider)c);
			return r;
		}

		static Transform Raiz(Transform t)
		{
			while (t.parent != null)
				t = t.parent;
			return t;
		}

		static bool EsDelJugador(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponent<CharacterController>() != null)
					return true;
			return false;
		}

		static bool Solapan(Collider a, Collider b)
		{
			Vector3 amin = a.Minimo, amax = a.Maximo, bmin = b.Minimo, bmax = b.Maximo;
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}

		/// <summary>A collider of a character controller's object (or of its children) against any other,
		/// one of the two a trigger: OnTriggerEnter when the boxes start to overlap, OnTriggerExit when
		/// they stop, sent to both objects with the other collider.</summary>
		static void Triggers()
		{
			List<Collider> todos = Colliders();
			var ahora = new HashSet<(Collider, Collider)>();
			foreach (Collider a in todos)
			{
				if (!EsDelJugador(a))
					continue;
				foreach (Collider b in todos)
					if ((a.isTrigger || b.isTrigger) && Raiz(a.transform) != Raiz(b.transform) && Solapan(a, b))
						ahora.Add((a, b));
			}
			foreach (var par in solapes)
				if (!ahora.Contains(par))
					Enviar(par, "OnTriggerExit");
			foreach (var par in ahora)
				if (!solapes.Contains(par))
					Enviar(par, "OnTriggerEnter");
			solapes = ahora;
		}

		static void Enviar((Collider, Collider) par, string mensaje)
		{
			Collider a = par.Item1, b = par.Item2;
			if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
				return;
			a.gameObject.SendMessage(mensaje, b);
			if (b.gameObject.activeInHierarchy)
				b.gameObject.SendMessage(mensaje, a);
		}
	}
}
