using UnityEngine;

public class mover_avatar : MonoBehaviour {
    /// <summary>
    /// Lane x positions: index 0 is at 4.5, 1 is the centre, and 2 is at -4.5. ladoActual starts in
    /// the middle lane.
    /// </summary>
    private Vector3[] posicionesAvatar = new Vector3[3];
    private int ladoActual=1;
	public GameObject porteria;
    public int distanciaPorteria=300;
	public float speedCambioCarril = 15f;//speed para el cambio de carril
    public animacionAvatar animaciones;
    public bool acelerometrobool;
    private GameObject espinilleras;
    private float posAvatar;
    private CharacterController controladorFisica;
    private CharacterMotor motor;
    public GameObject avatar;
    public Camera camara;
    private bool derecha;
    private bool izquierda;
    private bool swipederecha;
    private bool swipeizquierda;
    private float movSwipe = 4f;
    private float tiempoAgachar = -1;
    private int contadorSaltarAuxiliar = 3;
	private bool saltarAuxiliar;
    private bool saltoDuranteSalto;
    private int contadorSaltoSobreSaltoAuxiliar = 30;
    private Vector3 posicionFirstPerson;
	
	

	void Awake () {

        espinilleras = GameObject.Find("espinilleras");

        controladorFisica = GetComponent<CharacterController>();
        posicionesAvatar[0] = new Vector3(4.5f, 1.05f, 0);
        posicionesAvatar[1] = new Vector3(0, 1.05f, 0);
        posicionesAvatar[2] = new Vector3(-4.5f, 1.05f, 0);
        motor = GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterMotor>();

        acelerometrobool = true;
	
	}
    void Start()
    {
        posicionFirstPerson = transform.position;
    }
	void Update () {

        Comprobar_Movimiento();

		
	}


	private void Comprobar_Movimiento() { 

		// While the game is paused, no movement or input runs.
		if (Time.timeScale == 0)
			return;
        //corrige los errores de rotacion de espinilleras
        transform.localEulerAngles = new Vector3(0, 0, 0);
		float x= 0;

		Vector3 direcion = new Vector3();


        // Forward direction is set only while running. In any other state direcion stays zero, so
        // the player does not advance.
        if (estados.estadoActual == estados.estates.corriendo)
        {//informacion de direccion que recoje del acelerómetro
            x = Input.acceleration.x;
            marcador.metros = (int)(transform.position.z - posicionFirstPerson.z);
            if (manejarPowerUps.botellinActivo2 == false)
            {
                direcion.z = 1;
                motor.jumping.baseHeight = 1.5f;
                motor.jumping.extraHeight = 1.5f;
            }
            else
            {
                direcion.z = 2.5f;
                motor.jumping.baseHeight = 1f;
                motor.jumping.extraHeight = 1f;
            }
        }
		////////////////////////

        //Saltar 
        motor.inputJump = false;
		bool enSalto= motor.jumping.jumping;


        // A jump swiped while still in the air is queued for up to 30 frames and fires once
        // landed, so the animation does not play twice.
        if (saltoDuranteSalto)//corrige los errores cuando se realiza un salto justo antes de acabar otro, con esto no se reproduce la animación dos veces y es fluido.
        {
            contadorSaltoSobreSaltoAuxiliar--;
            if (contadorSaltoSobreSaltoAuxiliar == 0)
            {
                contadorSaltoSobreSaltoAuxiliar = 30;
                saltoDuranteSalto = false;
            }
            if (enSalto == false)
            {
                swipe.saltar = true;
                saltoDuranteSalto = false;
                contadorSaltoSobreSaltoAuxiliar = 30;
            }
        }
        if(swipe.saltar||saltarAuxiliar)//si el personaje se encuentra realizando un salto
        {
            if (estados.estadoActual == estados.estates.corriendo)
            {
                // saltarAuxiliar holds inputJump for 3 frames. The animation triggers only on the
                // first of them.
                if (saltarAuxiliar == false)//tenemos una variable de control para que la animación y el salto solo se reproduzca una vez durante mas de un frame
                {
                    animaciones.TriggerSalto();
                }
                if (enSalto && swipe.saltar)//por si se da el caso que realice un salto justo antes de terminar otro
                {
                    saltoDuranteSalto = true;
                    print("salto durante salto..");
                }
                
                saltarAuxiliar = true;
                motor.inputJump = saltarAuxiliar;
                direcion.z =3;//avance durante el salto
                
            }
        }

        if (swipe.agachar && estados.estadoActual == estados.estates.corriendo)//realiza lo mismo que con el salto, pero en este caso con el botón Agachar
        {
            animaciones.TriggerAgachar();
            controladorFisica.height = .5f;
            // The crouch lasts 1 s. Then the height goes back to 2 and the player is lifted by
            // 0.15 so the controller does not sink into the ground.
            tiempoAgachar = 0;
        }
        if (saltarAuxiliar)
        {
            contadorSaltarAuxiliar--;
            if (contadorSaltarAuxiliar == 0)
            {
                contadorSaltarAuxiliar = 3;
                saltarAuxiliar = false;
            }
        }
        if (tiempoAgachar >= 0)//reseteo de los valores para agachar.
        {
            tiempoAgachar += Time.deltaTime;
            if (tiempoAgachar > 1)
            {
                controladorFisica.height = 2;
                Vector3 y = transform.position;
                y.y += 0.15f;
                transform.position = y;

                tiempoAgachar = -1;
            }
        }

        // Above y 3.5 the vertical velocity is turned downward, so the player bounces back down.
        if (transform.position.y > 3.5)//si el personaje sale de la pantalla por la parte superior hace un bote y cae.
        {
            Vector3 testVelocity = motor.movement.velocity;
            testVelocity.y = -Mathf.Abs(testVelocity.y);
            motor.SetVelocity(testVelocity);
        }

        //CALCULOS PARA EL MOVIMIENTO DURANTE EL JUEGO

        if (!acelerometrobool)//si el acelerómetro no está activo
        {
            if (swipe.izquierda)
            {
                // Swiping left raises the lane index toward negative x. Each change is ignored
                // while another is still moving.
                if (ladoActual != 2 && !izquierda && estados.estadoActual == estados.estates.corriendo)//comprueba en que carril se encuentra y si no se esta realizando ya un cambio de carril
                {
                    ladoActual++;
                    izquierda = true;
					avatar.transform.Rotate(new Vector3(0, -30, 0));
                }
            }
            if (swipe.derecha)
            {
                if (ladoActual != 0 && !derecha && estados.estadoActual == estados.estates.corriendo)
                {
                    ladoActual--;
                    derecha = true;
                    avatar.transform.Rotate(new Vector3(0, 30, 0));
                }

            }

            if (izquierda)
            {
                transform.Translate(Vector3.left * speedCambioCarril * Time.deltaTime);
            }
            if (derecha)
            {
                transform.Translate(-Vector3.left * speedCambioCarril * Time.deltaTime);
            }

            // The move stops once the target x is reached or passed, and x is snapped to the lane
            // so any overshoot is removed.
            if (transform.position.x >= posicionesAvatar[ladoActual].x && derecha)//comprueba cuando el movimiento termina si la posición se ha traspasado y corrige el posible error
            {
                derecha = false;
                avatar.transform.Rotate(new Vector3(0, -30, 0));
                Vector3 aux = transform.position;
                aux.x = posicionesAvatar[ladoActual].x;
                transform.position = aux;
            }
            if (transform.position.x <= posicionesAvatar[ladoActual].x && izquierda)
            {
                izquierda = false;
                avatar.transform.Rotate(new Vector3(0, 30, 0));
                Vector3 aux = transform.position;
                aux.x = posicionesAvatar[ladoActual].x;
                transform.position = aux;
            }
        }
        else
        {//si es moviendo con el acelerometro
            // Tilt below 0.1 is a dead zone. The movement flags then keep their last values.
            if (System.Math.Abs(x) > .1)
            {
                if (x < -.1 && transform.position.x > -6)
                {
                    izquierda = true;
                }
                else
                {
                    izquierda = false;
                }
                if (x > .1 && transform.position.x <= 6)
                {
                    derecha = true;
                }
                else
                {
                    derecha = false;
                }

            }
            if (izquierda)
            {
                // Both branches translate by x times the speed. The sign of x gives the direction,
                // so the two lines are identical.
                transform.Translate(-Vector3.left * x * 1.5f * speedCambioCarril * Time.deltaTime);
            }
            if (derecha)
            {
                transform.Translate(-Vector3.left * x * 1.5f * speedCambioCarril * Time.deltaTime);
            }

            //desplazamiento adicional con swipe mientras se usa el acelerómetro
            if(swipe.derecha){

                if(transform.position.x<6&&!swipederecha&&estados.estadoActual == estados.estates.corriendo)
                {
                    swipederecha=true;
                    avatar.transform.Rotate(new Vector3(0,30,0));
                    // A swipe adds movSwipe (4) in the given direction, clamped to the limits of
                    // ±6.
                    if(transform.position.x+movSwipe<6){
                        posAvatar=transform.position.x+movSwipe;
                    }
                    else{
                        posAvatar=6;
                    }
                }
            }

            if(swipe.izquierda){
                if(transform.position.x>-6&&!swipeizquierda&&estados.estadoActual == estados.estates.corriendo)
                {
                    swipeizquierda=true;
                    avatar.transform.Rotate(new Vector3(0,-30,0));

                    if(transform.position.x-movSwipe>-6){
                        posAvatar=transform.position.x-movSwipe;
                    }
                    else{
                        posAvatar=-6;
                    }
                }
            }
            if(swipederecha)
                transform.Translate(-Vector3.left*speedCambioCarril*Time.deltaTime);

            if(swipeizquierda)
                transform.Translate(Vector3.left*speedCambioCarril*Time.deltaTime);

            if(transform.position.x>=posAvatar&&swipederecha)
            {
                swipederecha=false;
                avatar.transform.Rotate(new Vector3(0,-30,0));
                Vector3 aux=transform.position;
                aux.x=posAvatar;
                transform.position=aux;
            }
            if(transform.position.x<=posAvatar&&swipeizquierda)
            {
                swipeizquierda=false;
                avatar.transform.Rotate(new Vector3(0,30,0));
                Vector3 aux=transform.position;
                aux.x=posAvatar;
                transform.position=aux;
            }
        }
       
        //Calculos para el target de la cámara para controlar la rotación
        Vector3 target = camara.transform.position;
        // The camera stays fixed at x 0 and height 8.12 and follows only in z.
        target.x = 0;
        target.y = 8.12f;
        camara.transform.position = target;

        //calculo del movimiento
        motor.inputMoveDirection = transform.rotation * direcion*5;

        //Calculo para que la portería para el penalty siempre vaya avanzando hasta el personaje.
        Vector3 porteriaPos= porteria.transform.position;
        // The goal stays at a fixed distance ahead (300 by default).
        porteriaPos.z=transform.position.z+distanciaPorteria;
        porteria.transform.position=porteriaPos;

	
	}
    public void ResetFirstPerson()
    {
        transform.position = posicionFirstPerson;
    }
}
