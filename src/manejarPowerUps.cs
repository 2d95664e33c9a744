/*
 * Holds the power-up state in static fields. Awake takes timers and limits from the level tables,
 * indexed by the player's upgrade levels in datosPersonales. Update counts down the magnet and
 * sprint timers while their flags are set, drives the particle effects and refills each timer when
 * it runs out. The static activar and comprobar methods are called from elsewhere to start the
 * sprint and the shin guard and to count hits against it.
 */
using System;
using UnityEngine;

public class manejarPowerUps : MonoBehaviour {
	//estas variables se actualizan cada vez que el player coge uno, internamente para controlar cada objeto
	
	public static float  tiempoIman,tiempoBotellin;

	public static int vida;
	public static int numeroGolpesEspinillera;

	public static int distanciaMinimaBalonOro;

	public ParticleSystem particulasSprint;
	public ParticleSystem particulasSprint2;
	public ParticleSystem particulasIman;
	public static ParticleSystem particulasEspinillera;
	
	
	//accesibles a los player y las cartas de upgrade
	public static int[] nivelesBotellin=new int[]{4,8,12,16,20};//en segundos de duracion
	public static int[] nivelesIman=new int[]{10,17,25,32,40};//en metros del iman
	public static int[] nivelesEspinillera=new int[]{0,1,2,3,4};//en numero de golpes a balones VELOCES
	public static int[] nivelesVida=new int[]{100,200,300,400,500};//en metros
	public static int[] nivelesBalonOro=new int[]{99999999,400,300,200,100};//en metros



	
	public static int[] nivelesBotellinPrize=new int[]{1000,2500,10000,25000};
	public static int[] nivelesImanPrize=new int[]{1000,2500,10000,25000};
	public static int[] nivelesEspinilleraPrize=new int[]{1000,2500,15000,25000};
	public static int[] nivelesVidaPrize=new int[]{1000,2500,10000,25000};
	public static int[] nivelesBalonOroPrize=new int[]{1000,2500,10000,25000};
	
	

	
	/// <summary>
	/// Hits left on the active shin guard; activarEspinillera sets it and comprobarEspinillera
	/// counts it down.
	/// </summary>
	public static int numeroGolpesSoportados=0;//variable para el soporte de la espinillera
	
	//booleanas de activacion
	public static bool imanActivo=false;//prime booleano del iman
	
	public static bool botellinActivo=false;//prime booleano del botellin
	public static bool botellinActivo2=false;//prime booleano del botellin

	public static bool espinilleraActiva=false;//del resto de items
	
	
	void Awake()
	{
		espinilleraActiva=false;//del resto de items
		botellinActivo=false;//prime booleano del botellin
		botellinActivo2=false;//prime booleano del botellin
		imanActivo=false;//prime booleano del iman
		// A scene object with exactly this name is required, because the static shin guard methods
		// use it.
		particulasEspinillera=GameObject.Find ("particulasEspinillera").GetComponent<ParticleSystem>();
		// Timers start at full length for the current upgrade level; at level 0 the sprint lasts 4
		// seconds.
		tiempoIman= nivelesIman[datosPersonales.personales.mejoraIman];
		
		tiempoBotellin=nivelesBotellin[datosPersonales.personales.mejoraCorrer];
		
		vida=nivelesVida[datosPersonales.personales.mejoraVida];
		
		numeroGolpesEspinillera=nivelesEspinillera[datosPersonales.personales.mejoraEspinillera];

		distanciaMinimaBalonOro=nivelesBalonOro[datosPersonales.personales.mejoraBalonOro];
	}
	void Update()
	{
		//manejo del tiempo que tarda en activarse cada cosa
		
		if(imanActivo)
		{
			if(!particulasIman.isPlaying){
				
				particulasIman.Play();
				
				
			}
			// Example at level 0: tiempoIman starts at 10, and once active it drops below 0 after
			// 10 seconds of frames, so the particles stop and the timer is refilled.
			tiempoIman -= Time.deltaTime;
			if(tiempoIman<0)
			{
				particulasIman.Stop();
				tiempoIman= nivelesIman[datosPersonales.personales.mejoraIman];
				imanActivo=false;

			}
		}
		// Either flag keeps the sprint countdown running.
		if(botellinActivo || botellinActivo2)
		{

			tiempoBotellin-=Time.deltaTime;


			if(!particulasSprint.isPlaying && !particulasSprint2.isPlaying){
				
				particulasSprint.Play();
					
				
			}
			
			// Once the time passes 0, the first sprint effect stops and the second one plays for
			// five more seconds.
			if(tiempoBotellin<0)
			{
				
				botellinActivo2=false;

				particulasSprint.Stop();

				if(!particulasSprint2.isPlaying){
					particulasSprint.Stop();
					particulasSprint2.Play();
					
				}
			}
			// At -5 the sprint ends fully: the timer is refilled, both flags are cleared and
			// desactivarSprint is called; at level 0 that is 9 seconds after the start.
			if(tiempoBotellin<-5)
			{
				tiempoBotellin=nivelesBotellin[datosPersonales.personales.mejoraCorrer];

				botellinActivo2=false;
				botellinActivo=false;
				desactivarSprint();
				
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Refills the sprint timer and enables the mesh colliders of every object tagged "hueco"; any
	/// exception is swallowed.
	/// </summary>
	public static void activarSprint()//activa el sprint en los objetos hueco
	{
		tiempoBotellin=nivelesBotellin[datosPersonales.personales.mejoraCorrer];//pongo el tiempo del botellin
		
		
		try{
			GameObject[] tmpHueco=GameObject.FindGameObjectsWithTag("hueco");
			for(int i=0;i<tmpHueco.Length;i++)
			{
			tmpHueco[i].GetComponent<MeshCollider>().enabled=true;
			}
		}catch(Exception error){
		}//fin varios
		
	}
	/// <summary>
	/// Sets magnet speed 30 on every "balon" object and disables the "hueco" colliders; any
	/// exception, such as a missing component, silently skips the rest.
	/// </summary>
	public static void desactivarSprint()
	{
		//en la reestructuracion del sonido del spint , desactivo :
		
		try{
			GameObject[] tmpBalon=GameObject.FindGameObjectsWithTag("balon");
			for(int i=0;i<tmpBalon.Length;i++)
			{
				tmpBalon[i].GetComponent<imanBalon>().setVelocidadIman(30);
			}
			GameObject[] tmpHueco=GameObject.FindGameObjectsWithTag("hueco");
			//vigila que cuando se deja de correr los balones se dejan de mover		
			for(int i=0;i<tmpHueco.Length;i++)
			{
			tmpHueco[i].GetComponent<MeshCollider>().enabled=false;
			}
		}catch(Exception error){
		}	
		
	}
	
	public static void activarEspinillera()
	{
		
		// Hits start at the level's value and the emission rate scales with them; with 0 hits no
		// case matches, so the rate stays as it was.
		numeroGolpesSoportados=numeroGolpesEspinillera;

		switch(numeroGolpesEspinillera){

		case 4:
			particulasEspinillera.emissionRate=60000;
			break;
		case 3:
			particulasEspinillera.emissionRate=40000;
			break;
		case 2:
			particulasEspinillera.emissionRate=20000;
			break;
		case 1:
			particulasEspinillera.emissionRate=10000;
			break;
		}

		particulasEspinillera.Play();


	}
	public static void comprobarEspinillera()
	{

		
		// Called on each hit: the count drops and the rate follows it; at 0 the guard is switched
		// off and its particles stopped, and below 0 no case applies.
		numeroGolpesSoportados--;
		switch(numeroGolpesSoportados){
			
		case 3:
			particulasEspinillera.emissionRate=40000;
			break;
		case 2:
			particulasEspinillera.emissionRate=20000;
			break;
		case 1:
			particulasEspinillera.emissionRate=10000;
			break;
		case 0:
			espinilleraActiva=false;

			particulasEspinillera.emissionRate=0;
			particulasEspinillera.Stop();
			break;
		}
	}
}
