/*
 * Stores a fixed-layout profile struct as raw marshalled bytes at the same path datosPersonales
 * uses. GuardarDatos turns the struct into a byte buffer with StructToByteArray, by pinning the
 * buffer and calling Marshal.StructureToPtr, then writes it. CargarDatos, when the file exists,
 * reads Marshal.SizeOf bytes back and unmarshals them into the struct through
 * GetNextStructureValue.
 */
using UnityEngine;
using System.IO;
using System.Runtime.InteropServices;
using System;

public class datosPersonalesBack : MonoBehaviour 
{

	public struct datos
	{
		public int version;
		public int metrosTotales;
		public int balonesTotales;
		public int mejorPartidaMetros;
		public int mejorPartidaBalones;
		public int balonesActualesCredito;
		public int mejoraIman, mejoraCorrer, mejoraEspinillera, mejoraBalonOro;
		/// <summary>
		/// SizeConst fixes the array's length in the marshalled layout, which keeps Marshal.SizeOf
		/// and the file size constant.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
		public bool[] camisetas;

		/// <summary>
		/// The argument is ignored; calling this constructor is what sets version 1 and allocates
		/// the array, whereas default(datos) leaves camisetas null.
		/// </summary>
		public datos(bool nosirve)
		{
			version = 1;
			metrosTotales = 0;
			metrosTotales = 0;
			balonesTotales = 0;
			mejorPartidaMetros = 0;
			mejorPartidaBalones = 0;
			balonesActualesCredito = 0;
			mejoraIman =mejoraCorrer = mejoraEspinillera =mejoraBalonOro =0;
			
			// 14 shirt flags, marshalled inline as a fixed array of 14.
			camisetas = new bool[14];
			for(int i=0;i < camisetas.Length;i++)
			{
				camisetas[i] = false;
			}
		}
	}


	private static string ruta = Application.persistentDataPath+"/personal";
	
	public static datosPersonalesBack.datos personales = new datosPersonalesBack.datos(false);

	// Use this for initialization
	public static void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}




	public static void CargarDatos()
	{
		if(File.Exists(ruta))
		{
			print ("Ruta Existe: "+ruta);
			
			// Assigns a fresh struct copy that replaces every field at once.
			personales = GetNextStructureValue();
			
		}else{
			print ("no existe");
		}
	}

	public static void GuardarDatos()
	{
		// FileMode.Create truncates the previous file before the new bytes are written.
		FileStream file = new FileStream(ruta, FileMode.Create); 

		try
		{
			print ("antes struct to bite array...");
			byte[] buffer = StructToByteArray();	
			
			print ("despues de byte to arra...");
			
			
			// Closing the BinaryWriter also closes the FileStream underneath it, which is why the
			// success path never closes `file` directly.
			BinaryWriter writer = new BinaryWriter(file);
			writer.Write(buffer);
			writer.Close ();
			writer = null;
		}catch(Exception e){ file.Close(); throw e;}

	}
	
	private static byte[] StructToByteArray()
	{
		try
		{
			byte[] buffer = new byte[Marshal.SizeOf (personales)];
			
			// Pinning keeps the buffer's address fixed while StructureToPtr writes into it; false
			// skips freeing old contents because the buffer is new.
			GCHandle gcHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			Marshal.StructureToPtr(personales, gcHandle.AddrOfPinnedObject(), false);
			gcHandle.Free();
			
			return buffer;
		}catch(Exception e) {throw e;}
	
	}
	
	private static datosPersonalesBack.datos GetNextStructureValue()
	{
		
		FileStream file = new FileStream(ruta, FileMode.Open); 
		
		byte[] buffer = new byte[Marshal.SizeOf(typeof(datosPersonalesBack.datos))];
		datosPersonalesBack.datos structure;
		try
		{
			
			// The byte count returned by Read is not checked, so a shorter file leaves the
			// remaining bytes zero, and they unmarshal as 0 or false.
			file.Read(buffer, 0, buffer.Length);
			
			GCHandle gcHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			structure = (datosPersonalesBack.datos)Marshal.PtrToStructure(gcHandle.AddrOfPinnedObject(), typeof(datosPersonalesBack.datos));
			gcHandle.Free();
			file.Close();
			
			return structure;
		}catch(Exception e){ file.Close(); throw e;}
	}

}
