/*
 * Sits on a trigger collider and, only while its power-up is active, disables any obstacle tagged
 * valla, cono, silueta or zachador that enters it. The isEspinillera flag picks whether
 * espinilleraActiva or botellinActivo is the gate.
 */
using UnityEngine;

public class destructorSprint : MonoBehaviour {

	public static bool espinillera, sprint = false;
	public bool isEspinillera = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter (Collider hit)
	{

		if(isEspinillera && !manejarPowerUps.espinilleraActiva)
			return;

		if(!isEspinillera && !manejarPowerUps.botellinActivo)
			return;
	
		if(hit.tag == "valla" || hit.tag == "cono" ||  hit.tag == "silueta" || hit.tag == "zachador"){ hit.gameObject.SetActive(false);}
	}
}
