/*
 * Marks challenges in manejarObjetivos.retos as completed by comparing each target number with the
 * run counters, then saves the list locally. The counters are public fields raised during play by
 * the collision script, while metros and balones are copied from marcador at the start of each
 * check.
 */
using UnityEngine;

public class comprobarRetosCompletados : MonoBehaviour {
	/// <summary>
	/// Counters compared against challenge targets. A challenge is met once its counter reaches
	/// numero.
	/// </summary>
	public int metros;
	public int balones;
	public int vallas;
	public int conos;
	public int zachadores;
	public int balonesOro;
	public int iman;
	public int botellin;
	public int espinilleras;
	public int hueco;
	public int camisetasCompradas;
	public int tarjetasRojas;
	public int tarjetasAmarillas;
	public int siluetas;

	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	public void comprobarRetos () {

		metros = marcador.metros;
		balones = marcador.numeroBalones;

		// Challenges already completed are skipped, so a later, lower counter never undoes a
		// completion.
		for (int i=0; i<manejarObjetivos.retos.Count; i++){
			if(!manejarObjetivos.retos[i].completado){
				// An empty camisetaPais means the challenge applies with any shirt; otherwise it
				// only progresses while that shirt is selected.
				if(manejarObjetivos.retos[i].camisetaPais == string.Empty || manejarObjetivos.retos[i].camisetaPais == datosPersonales.personales.camisetaSeleccionada){
					// The first flag set in this chain picks the counter, so a challenge with
					// several flags is judged by the earliest one, metros before balones. For
					// example, a metros challenge with numero 500 completes once marcador.metros
					// reaches 500, such as at 620.
					if(manejarObjetivos.retos[i].metros){
						if(manejarObjetivos.retos[i].numero <= metros){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].balones){
						if(manejarObjetivos.retos[i].numero <= balones){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].vallas){
						if(manejarObjetivos.retos[i].numero <= vallas){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].conos){
						if(manejarObjetivos.retos[i].numero <= conos){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].balonesOro){
						if(manejarObjetivos.retos[i].numero <= balonesOro){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].iman){
						if(manejarObjetivos.retos[i].numero <= iman){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].botellin){
						if(manejarObjetivos.retos[i].numero <= botellin){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].espinilleras){
						if(manejarObjetivos.retos[i].numero <= espinilleras){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].hueco){
						if(manejarObjetivos.retos[i].numero <= hueco){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].camisetasCompradas){
						if(manejarObjetivos.retos[i].numero <= camisetasCompradas){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].tarjetaRoja){
						if(manejarObjetivos.retos[i].numero <= tarjetasRojas){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].tarjetaAmarilla){
						if(manejarObjetivos.retos[i].numero <= tarjetasAmarillas){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].siluetas){
						if(manejarObjetivos.retos[i].numero <= siluetas){
							manejarObjetivos.retos[i].completado = true;
						}
					} else if(manejarObjetivos.retos[i].zachadores){
						if(manejarObjetivos.retos[i].numero <= zachadores){
							manejarObjetivos.retos[i].completado = true;
						}
					}
				}
			}
		}
		// Saving runs after every check, whether or not any challenge changed.
		manejarObjetivos.guardarRetosEnLocal();
	}
}
