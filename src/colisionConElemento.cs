/*
 * Handles the player's contact with track objects and picks the effect from this object's tag, or
 * from its name for "zach". Obstacles drain the shared static life in manejarPowerUps and set the
 * static game state to dead when life reaches zero. Balls raise the marcador count, power-ups
 * switch on shared flags, and cards take balls away. Pickups are also counted on the
 * comprobarRetosCompletados found in Start, whose counters are later checked against challenges.
 */
using UnityEngine;

public class colisionConElemento : MonoBehaviour {
	public animacionAvatar animaciones;
	public AudioSource recoger;
	public AudioSource golpeElemento;
	public AudioSource muerte;

	/// <summary>
	/// Found by object name in Start. The golden ball, magnet, bottle, shin guard and card branches
	/// increment its counters, so the scene needs an object named comprobarRetos carrying that
	/// component.
	/// </summary>
	private comprobarRetosCompletados comprobarRetos;
	/// <summary>
	/// Life removed per obstacle type. For example, with vida at 150 a valla leaves 50 and plays
	/// the jump animation, while a silueta drives it to -50, which is clamped to 0 and kills the
	/// player.
	/// </summary>
	private int restaVidaCono = 50;
	private int restaVidaValla = 100;
	private int restaVidaSilueta = 200;
	private int restaVidaZachador = 250;

	// Use this for initialization
	private void Start () {
		this.comprobarRetos = GameObject.Find("comprobarRetos").GetComponent<comprobarRetosCompletados>();
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	/// <summary>
	/// Fires when the player leaves a hole trigger. The player dies only if its y has dropped below
	/// -1 by then; a player still at or above -1 is unaffected.
	/// </summary>
	private void OnTriggerExit(Collider hit){
		if (hit.collider.tag == "Player" && this.tag == "hueco") {
			if(hit.transform.position.y < -1.0f) {
				// The isPlaying guard stops a repeated trigger from restarting the death sound.
				if(!this.muerte.isPlaying) {
					this.muerte.Play();
				}
				manejarPowerUps.vida = 0;
				animaciones.TriggerChoque();
				estados.estadoActual = estados.estates.muerto;
			}
		}
	}

	/// <summary>
	/// Each tag is tested in its own if rather than an else-if chain, so every matching branch runs
	/// for the same contact.
	/// </summary>
	private void OnTriggerEnter(Collider hit){
		if(hit.collider.tag == "Player"){

			// While the bottle power-up is active, obstacles have no effect. With the shin guard
			// active, the obstacle is deactivated and comprobarEspinillera is called instead of
			// taking life.
			if(this.tag == "valla" && !manejarPowerUps.botellinActivo){
				if(!manejarPowerUps.espinilleraActiva){
					if(!this.golpeElemento.isPlaying){
						this.golpeElemento.Play();
					}
					manejarPowerUps.vida -= this.restaVidaValla;
					if (datosPersonales.personales.vibracion == true) {
						Handheld.Vibrate ();
					}
					// Life is clamped to 0 so it never stays negative after a heavy hit.
					if(manejarPowerUps.vida <= 0){
						if(!this.muerte.isPlaying){
							this.muerte.Play();
						}
						manejarPowerUps.vida = 0;
						animaciones.TriggerChoque();
						estados.estadoActual = estados.estates.muerto;
					} else {
						animaciones.TriggerSaltoValla();
					}
				} else {
					this.gameObject.SetActive(false);
					manejarPowerUps.comprobarEspinillera();
				}
			}

			if(this.tag == "cono" && !manejarPowerUps.botellinActivo){
				if(!manejarPowerUps.espinilleraActiva){
					if(!this.golpeElemento.isPlaying){
						this.golpeElemento.Play();
					}
					manejarPowerUps.vida -= this.restaVidaCono;
					if (datosPersonales.personales.vibracion == true) {
						Handheld.Vibrate ();
					}
					if(manejarPowerUps.vida <= 0){
						if(!this.muerte.isPlaying){
							this.muerte.Play();
						}
						manejarPowerUps.vida = 0;
						animaciones.TriggerChoque();
						estados.estadoActual = estados.estates.muerto;
					} else {
						animaciones.TriggerTropiezo();
					}
				} else {
					this.gameObject.SetActive(false);
					manejarPowerUps.comprobarEspinillera();
				}
			}

			if(this.tag == "silueta" && !manejarPowerUps.botellinActivo){
				if(!manejarPowerUps.espinilleraActiva){
					if(!this.golpeElemento.isPlaying){
						this.golpeElemento.Play();
					}
					manejarPowerUps.vida -= this.restaVidaSilueta;
					if (datosPersonales.personales.vibracion == true) {
						Handheld.Vibrate ();
					}
					if(manejarPowerUps.vida <= 0){
						if(!this.muerte.isPlaying){
							this.muerte.Play();
						}
						manejarPowerUps.vida = 0;
						animaciones.TriggerChoque();
						estados.estadoActual = estados.estates.muerto;
					} else {
						animaciones.TriggerTropiezo();
					}
				} else {
					this.gameObject.SetActive(false);
					manejarPowerUps.comprobarEspinillera();
				}
			}

			// This obstacle is matched by GameObject name, not tag. A fatal hit plays its own
			// death animation, TriggerZachado.
			if(this.name == "zach" && !manejarPowerUps.botellinActivo){
				if(!manejarPowerUps.espinilleraActiva){
					if(!this.golpeElemento.isPlaying){
						this.golpeElemento.Play();
					}
					manejarPowerUps.vida -= this.restaVidaZachador;
					if (datosPersonales.personales.vibracion == true) {
						Handheld.Vibrate ();
					}
					if(manejarPowerUps.vida <= 0){
						if(!this.muerte.isPlaying){
							this.muerte.Play();
						}
						manejarPowerUps.vida = 0;
						animaciones.TriggerZachado();
						estados.estadoActual = estados.estates.muerto;
					} else {
						animaciones.TriggerTropiezo();
					}
				} else {
					this.gameObject.SetActive(false);
					manejarPowerUps.comprobarEspinillera();
				}
			}

			if(this.tag == "balon"){
				Vector3 playerPos = hit.transform.position;
				Vector3 balonPos = this.transform.position;
				
				// The trigger overlap is not enough: the ball is collected only when its position
				// is less than 3 units from the player's position.
				if(Vector3.Distance(playerPos, balonPos) < 3){
					this.recoger.Play();
					marcador.numeroBalones++;
					this.gameObject.SetActive(false);
				}
			}

			if(this.tag == "balonOro"){
				Vector3 playerPos = hit.transform.position;
				Vector3 balonPos = this.transform.position;
				
				if(Vector3.Distance(playerPos, balonPos) < 3){
					this.recoger.Play();
					// A golden ball adds three balls to the scoreboard and counts once toward
					// golden-ball challenges.
					marcador.numeroBalones += 3;
					this.comprobarRetos.balonesOro++;
					this.gameObject.SetActive(false);
				}
			}

			if(this.tag == "iman"){
				this.gameObject.SetActive(false);
				manejarPowerUps.imanActivo = true;
				this.comprobarRetos.iman++;
			}

			if(this.tag == "botella"){
				this.gameObject.SetActive(false);
				manejarPowerUps.botellinActivo = true;
				manejarPowerUps.botellinActivo2 = true;
				manejarPowerUps.activarSprint();
				this.comprobarRetos.botellin++;
			}

			if(this.tag == "espinillera"){
				this.gameObject.SetActive(false);
				manejarPowerUps.espinilleraActiva = true;
				manejarPowerUps.activarEspinillera();
				this.comprobarRetos.espinilleras++;
			}

			if(this.tag == "tarjetaRoja"){
				this.gameObject.SetActive(false);
				// The penalty is clamped at zero, so 30 balls become 0 and 80 become 30.
				if(marcador.numeroBalones <= 50){
					marcador.numeroBalones = 0;
				} else {
					marcador.numeroBalones -= 50;
				}
				this.comprobarRetos.tarjetasRojas++;
			}

			if(this.tag == "tarjetaAmarilla"){
				this.gameObject.SetActive(false);
				// The same clamp with 25, so 20 balls become 0 and 60 become 35.
				if(marcador.numeroBalones <= 25){
					marcador.numeroBalones = 0;
				} else {
					marcador.numeroBalones -= 25;
				}
				this.comprobarRetos.tarjetasAmarillas++;
			}
		}
	}
}
