/*
 * Each frame sets this object's AudioSource volume from one of two UI sliders, chosen by the
 * object's name.
 */
using UnityEngine;

public class manejarSonido : MonoBehaviour {

	
	
	public UISlider environment,interaction;

	void Update ()
	{


				if(this.gameObject.name=="sonidos_fondo")
		{
				this.GetComponent<AudioSource>().volume=environment.value;
		}else{

		 this.GetComponent<AudioSource>().volume=interaction.value;
	}
	}
}
