// Stand-in for the Unity engine's services (Time, Input, Screen, Application, Debug, Handheld, Physics,
// WWW, GUI text types and the script attributes): the members the game's scripts call, plain. The host
// (Host.Frame and the program driving it) sets time, touches, tilt and screen size.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Touches and tilt as the device reports them; the host sets them.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	public enum SystemLanguage { English, Spanish, Unknown }

	public static class Application
	{
		static string ruta;
		public static SystemLanguage systemLanguage = Environment.GetEnvironmentVariable("LANG") != null && Environment.GetEnvironmentVariable("LANG").StartsWith("en") ? SystemLanguage.English : SystemLanguage.Spanish;

		/// <summary>The game's data folder, made when first asked for.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (ruta == null)
					ruta = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "JuegoBrasil");
				Directory.CreateDirectory(ruta);
				return ruta;
			}
			set { ruta = value; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>No device: vibrations are counted.</summary>
	public static class Handheld
	{
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
	}

	/// <summary>No ray tests: nothing is hit.</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	/// <summary>Downloads at once (http, https or file://); error is set when it fails.</summary>
	public class WWW
	{
		static readonly HttpClient cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public byte[] bytes;
		public string error;

		public WWW(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : cliente.GetByteArrayAsync(uri).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public bool isDone { get { return true; } }
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public sealed class ExecuteInEditMode : Attribute { }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
