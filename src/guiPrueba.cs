using UnityEngine;

public class guiPrueba : MonoBehaviour {

	GUIStyle style = new GUIStyle();
	float temporizador = 4.0f;

	// Use this for initialization
	void Start () {
		style.normal.textColor = Color.black;
	}
	
	// Update is called once per frame
	void Update () {

		// Counts down only while in the initial state and is clamped so it never goes below zero.
		if(estados.estadoActual == estados.estates.inicial)
		{
	
			temporizador -= Time.deltaTime;
			if(temporizador < 0.0f)
				temporizador = 0.0f;

		}
	}
}
