using UnityEngine;

/// <summary>
/// On every floor and gap piece. When the player leaves a piece whose flag is set, the flag clears
/// and the generator lays the next section, so the pitch grows as the player runs.
/// </summary>
public class agrandarCampo : MonoBehaviour {

	public bool agrandar = false;
	public GeneracionAleatoriaSuelo generador;

	void OnTriggerExit (Collider hit) {
		if(hit.tag == "Player" && agrandar){
			agrandar = false;
			generador.CrearTramos2();
		}
	}
}
