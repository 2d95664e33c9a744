using UnityEngine;

public class AspectCamera : MonoBehaviour
{
	public Camera camara;
	
	void Start ()
	{
		//Necesariamente aspectRatio = aspectHeight/aspectWidth = 10/16 = 0,625
		camara.aspect = Screen.height/Screen.width*10f/16f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Reapplied every frame so the camera follows screen size changes.
		camara.aspect = Screen.height/Screen.width*10f/16f;
	}
}
