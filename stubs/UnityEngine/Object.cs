// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members the game's scripts call, plain, so that they run without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string nombre = "";

		public virtual string name { get { return nombre; } set { nombre = value; } }

		public override string ToString() { return name; }

		/// <summary>Deep copy of a GameObject's tree (or of a component's object), named "X(Clone)";
		/// components are copied field by field, and references into the copied tree point at the copy.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject origen = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var mapa = new Dictionary<Object, Object>();
			GameObject copia = Copiar(origen, mapa);
			copia.transform.position = origen.transform.position;
			copia.transform.rotation = origen.transform.rotation;
			copia.name = origen.name + "(Clone)";
			foreach (var par in mapa)
			{
				if (!(par.Key is Component) || par.Key is Transform)
					continue;
				for (Type t = par.Key.GetType(); t != typeof(Object); t = t.BaseType)
				{
					if (t == typeof(MonoBehaviour))
						continue;
					// Copies every instance field, private and non-serialized ones too, unlike
					// Unity, which copies only serialized fields and leaves the others at their
					// defaults.
					foreach (FieldInfo campo in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (campo.Name == "go" && t == typeof(Component))
							continue;
						object valor = campo.GetValue(par.Key);
						Object destino;
						if (valor is Object && mapa.TryGetValue((Object)valor, out destino))
							valor = destino;
						else if (valor is Material)
							valor = new Material((Material)valor);
						campo.SetValue(par.Value, valor);
					}
				}
			}
			return original is Component ? mapa[original] : copia;
		}

		static GameObject Copiar(GameObject origen, Dictionary<Object, Object> mapa)
		{
			var copia = new GameObject(origen.name);
			copia.tag = origen.tag;
			copia.activo = origen.activo;
			mapa[origen] = copia;
			mapa[origen.transform] = copia.transform;
			foreach (Component c in origen.componentes)
			{
				if (c is Transform)
					continue;
				var nuevo = (Component)Activator.CreateInstance(c.GetType(), true);
				copia.Agregar(nuevo);
				mapa[c] = nuevo;
			}
			foreach (Transform hijo in origen.transform)
			{
				GameObject h = Copiar(hijo.gameObject, mapa);
				h.transform.parent = copia.transform;
				h.transform.localPosition = hijo.localPosition;
				h.transform.localRotation = hijo.localRotation;
			}
			return copia;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> componentes = new List<Component>();
		internal bool activo = true, enEscena = true;
		public string tag = "Untagged";
		readonly Transform trans;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			Agregar(trans);
			Host.escena.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy { get { return activo && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { activo = value; }

		internal void Agregar(Component c)
		{
			c.go = this;
			componentes.Add(c);
		}

		/// <summary>
		/// Awake is not called here, unlike Unity, which calls it inside AddComponent when the
		/// object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			Agregar(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in componentes)
				if (c is T)
					return c as T;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the named method, with 0 or 1 argument, on every behaviour of the object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in componentes.ToArray())
			{
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Llamar(methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.escena.ToArray())
				if (g.name == name && g.activeInHierarchy)
					return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] todos = FindGameObjectsWithTag(tag);
			return todos.Length > 0 ? todos[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var r = new List<GameObject>();
			foreach (GameObject g in Host.escena)
				if (g.tag == tag && g.activeInHierarchy)
					r.Add(g);
			return r.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool despierto, iniciado;
		readonly List<IEnumerator> rutinas = new List<IEnumerator>();
		readonly Dictionary<IEnumerator, float> esperas = new Dictionary<IEnumerator, float>();

		public static void print(object message) { Debug.Log(message); }

		public void StartCoroutine(IEnumerator routine)
		{
			rutinas.Add(routine);
			Avanzar(routine);
		}

		void Avanzar(IEnumerator rutina)
		{
			if (!rutina.MoveNext())
				rutinas.Remove(rutina);
			else if (rutina.Current is WaitForSeconds)
				esperas[rutina] = ((WaitForSeconds)rutina.Current).segundos;
			else
				esperas[rutina] = 0;
		}

		internal void Rutinas()
		{
			foreach (IEnumerator r in rutinas.ToArray())
			{
				esperas[r] -= Time.deltaTime;
				try
				{
					if (esperas[r] <= 0)
						Avanzar(r);
				}
				catch (Exception e)
				{
					Debug.LogError(e);
					rutinas.Remove(r);
				}
			}
		}

		internal void Llamar(string metodo, object valor)
		{
			MethodInfo m = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// A missing method is skipped silently, unlike Unity, whose SendMessage by default
			// logs an error when no behaviour has it.
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { valor });
			}
			catch (TargetInvocationException e)
			{
				// As in the engine, a script's exception is logged and the frame goes on.
				Debug.LogError(e.InnerException);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float segundos;
		public WaitForSeconds(float seconds) { segundos = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		Transform padre;
		readonly List<Transform> hijos = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return padre; }
			// Keeps localPosition and localRotation, so the world pose changes, unlike Unity,
			// whose parent setter keeps the world position and rotation.
			set
			{
				if (padre != null)
					padre.hijos.Remove(this);
				padre = value;
				if (padre != null)
					padre.hijos.Add(this);
			}
		}

		public int childCount { get { return hijos.Count; } }
		public Transform GetChild(int index) { return hijos[index]; }

		public Vector3 position
		{
			get { return padre == null ? localPosition : padre.position + padre.rotation * localPosition; }
			set { localPosition = padre == null ? value : Quaternion.Inverse(padre.rotation) * (value - padre.position); }
		}

		public Quaternion rotation
		{
			get { return padre == null ? localRotation : padre.rotation * localRotation; }
			set { localRotation = padre == null ? value : Quaternion.Inverse(padre.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>Moves in the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }

		/// <summary>Child by name, or by a path such as "a/b"; inactive children are found too.</summary>
		public Transform Find(string name)
		{
			Transform actual = this;
			foreach (string parte in name.Split('/'))
			{
				Transform encontrado = null;
				foreach (Transform h in actual.hijos)
					if (h.name == parte)
					{
						encontrado = h;
						break;
					}
				if (encontrado == null)
					return null;
				actual = encontrado;
			}
			return actual;
		}

		public IEnumerator GetEnumerator() { return hijos.ToArray().GetEnumerator(); }
	}
}
