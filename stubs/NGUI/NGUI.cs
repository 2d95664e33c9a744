// Stand-in for the NGUI interface kit: the widgets, slider, panel, buttons and helpers that the game's
// scripts call, plain. Nothing is drawn; a click is the host's part (SendMessage("OnClick") on the button).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

/// <summary>A label whose width follows its text.</summary>
public class UILabel : UIWidget
{
	public const int anchoLetra = 30;
	string texto = "";
	public NGUIText.Alignment alignment = NGUIText.Alignment.Left;

	public string text
	{
		get { return texto; }
		set
		{
			texto = value ?? "";
			width = texto.Length * anchoLetra;
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UISlider : MonoBehaviour
{
	public float value = 1;
}

public class UIPanel : MonoBehaviour { }

/// <summary>On a click, while enabled, calls methodName on target (the button's notify list).</summary>
public class UIButton : MonoBehaviour
{
	public MonoBehaviour target;
	public string methodName;

	void OnClick()
	{
		if (enabled && target != null)
			target.gameObject.SendMessage(methodName);
	}
}

public class UIButtonScale : MonoBehaviour { }

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var copia = (GameObject)Object.Instantiate(prefab);
		copia.transform.parent = parent.transform;
		copia.transform.localPosition = Vector3.zero;
		return copia;
	}
}
