// Stand-in for the Unity engine's built-in components and assets (Camera, textures, materials,
// renderers, Animator, ParticleSystem, AudioSource, colliders, CharacterController): the members the
// game's scripts call, plain. Nothing is drawn or heard; colliders are axis-aligned boxes (see Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera: world points map linearly onto the screen around its position.</summary>
	public class Camera : Behaviour
	{
		public float aspect = 1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width * (0.5f + d.x / (2 * orthographicSize * aspect)), Screen.height * (0.5f + d.y / (2 * orthographicSize)), d.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 mundo = transform.position + new Vector3((position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, (position.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
			return new Ray(mundo, transform.rotation * Vector3.forward);
		}
	}

	public class Texture : Object
	{
		public int anisoLevel;
	}

	/// <summary>Keeps the image bytes it is given and gives them back; nothing is decoded.</summary>
	public class Texture2D : Texture
	{
		byte[] datos = new byte[0];

		public Texture2D(int width, int height) { }

		public bool LoadImage(byte[] data)
		{
			datos = data;
			return true;
		}

		public byte[] EncodeToPNG() { return datos; }
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}

		public Material() { }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
		public bool enabled = true;
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class RuntimeAnimatorController : Object { }

	/// <summary>Keeps the parameters it is given; a trigger reads as a true bool.</summary>
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		readonly Dictionary<string, object> parametros = new Dictionary<string, object>();

		public void SetTrigger(string name) { parametros[name] = true; }
		public void SetInteger(string name, int value) { parametros[name] = value; }
		public bool GetBool(string name) { return parametros.ContainsKey(name) && parametros[name] is bool && (bool)parametros[name]; }
		public int GetInteger(string name) { return parametros.ContainsKey(name) && parametros[name] is int ? (int)parametros[name] : 0; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	/// <summary>An axis-aligned box around the object's position: center and size.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;
		public bool enabled = true;

		internal virtual Vector3 Medida { get { return size; } }
		internal Vector3 Minimo { get { return transform.position + center - Medida / 2; } }
		internal Vector3 Maximo { get { return transform.position + center + Medida / 2; } }
	}

	public class MeshCollider : Collider { }

	/// <summary>A box of its height and radius that Move stands on the top of a solid collider beneath it,
	/// or lets fall where there is none.</summary>
	public class CharacterController : Collider
	{
		public float height = 2;
		public float radius = 0.5f;
		public bool isGrounded;

		internal override Vector3 Medida { get { return new Vector3(2 * radius, height, 2 * radius); } }

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			isGrounded = false;
			Vector3 min = Minimo, max = Maximo;
			float centro = transform.position.y + center.y;
			float? suelo = null;
			foreach (Collider c in Host.Colliders())
			{
				if (c.isTrigger || c == this)
					continue;
				Vector3 cmin = c.Minimo, cmax = c.Maximo;
				if (cmin.x < max.x && cmax.x > min.x && cmin.z < max.z && cmax.z > min.z && centro >= cmax.y && min.y <= cmax.y + 0.001f && (suelo == null || cmax.y > suelo))
					suelo = cmax.y;
			}
			if (suelo != null)
			{
				Vector3 p = transform.position;
				p.y += suelo.Value - min.y;
				transform.position = p;
				isGrounded = true;
			}
		}
	}
}
