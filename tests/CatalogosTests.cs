using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>
/// The catalogues update from a content server: here a folder on this machine, its padre.bin and
/// textures written in the game's format. Each start is a new process for the catalogues.
/// </summary>
public class CatalogosTests : IDisposable {

	static readonly string servidor = Path.Combine(Comun.datos, "servidor") + "/";
	static readonly string direccion = new Uri(servidor).AbsoluteUri;

	// After each test the catalogues are as a new process meets them: empty and still to load.
	public void Dispose () { Proceso(); }

	static void Proceso () {
		foreach(var (tipo, bandera) in new[] { (typeof(manejarCamisetas), "ComprobarCamisetas"),
				(typeof(manejarObjetivos), "ComprobarRetos"), (typeof(manejarVallasPublicidad), "comprobarPubli") })
			tipo.GetField(bandera, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		manejarCamisetas.camisetas.Clear();
		manejarCamisetas.camisetasTexturas.Clear();
		manejarObjetivos.retos.Clear();
		manejarVallasPublicidad.vallas.Clear();
		manejarVallasPublicidad.publicidadTexturas.Clear();
	}

	/// <summary>The scene with the catalogue is loaded and wakes.</summary>
	static void Abrir<T> () where T : MonoBehaviour, new() {
		Host.Clear();
		new GameObject(typeof(T).Name).AddComponent<T>();
		Host.Frame(Program.cuadro);
	}

	static void Arrancar<T> () where T : MonoBehaviour, new() {
		Proceso();
		Abrir<T>();
	}

	static string Cache (string catalogo) {
		return Path.Combine(Application.persistentDataPath, "mundialBrasil", catalogo) + "/";
	}

	/// <summary>padre.bin in the folder: the server address, the count, the entries.</summary>
	static void Padre (string carpeta, params object[] entradas) {
		Directory.CreateDirectory(carpeta);
		using(FileStream fs = new FileStream(carpeta + "padre.bin", FileMode.Create)){
			BinaryWriter w = new BinaryWriter(fs);
			w.Write(direccion);
			w.Write(entradas.Length);
			w.Flush();
			foreach(object e in entradas)
				new BinaryFormatter().Serialize(fs, e);
		}
	}

	static void Textura (string ruta, byte marca) {
		Directory.CreateDirectory(Path.GetDirectoryName(ruta));
		File.WriteAllBytes(ruta, new[] { marca });
	}

	/// <summary>Each entry with the mark of the texture at its index.</summary>
	static string Lista<T> (List<T> lista, List<Texture2D> texturas, Func<T, string> nombre) {
		return string.Join(" ", lista.Select((e, i) => nombre(e) + "=" +
			(i < texturas.Count ? texturas[i].EncodeToPNG()[0].ToString() : "?")))
			+ (texturas.Count > lista.Count ? " +" + (texturas.Count - lista.Count) : "");
	}

	static manejarCamisetas.camiseta Camiseta (string pais, string precio, string textura, int version = 0, bool borrar = false) {
		return new manejarCamisetas.camiseta { Pais = pais, Precio = precio, NombreTextura = textura, version = version, Borrar = borrar };
	}

	static string Camisetas () {
		return Lista(manejarCamisetas.camisetas, manejarCamisetas.camisetasTexturas, c => c.Pais);
	}

	[Fact]
	public void LasCamisetasSeActualizanDelServidorYLaSiguienteVezSeLeenDeLaCache () {
		Comun.Nuevo();
		datosPersonales.personales.camisetasCompradas.Add("México");
		string[] paises = { "Australia", "Japón", "Camerún", "México", "Chile" };
		// Chile is cached with the mark to delete it: the save after the update takes it out.
		Padre(Cache("camisetas"), paises.Select((p, i) => (object)Camiseta(p, (i * 500).ToString(), "camiseta" + i + ".png", 0, i == 4)).ToArray());
		for(int i = 0; i < paises.Length; i++)
			Textura(Cache("camisetas") + "camiseta" + i + ".png", (byte)(i + 1));
		Padre(servidor, Camiseta("Brasil", "100", "brasil.png"), Camiseta("Japón", "500", "japon.png", 1),
			Camiseta("Camerún", "1000", "camiseta2.png", 0, true), Camiseta("México", "1500", "camiseta3.png", 0, true),
			Camiseta("Italia", "2500", "italia.png"));
		Textura(servidor + "brasil.png", 9);
		Textura(servidor + "japon.png", 7);

		Arrancar<manejarCamisetas>();
		Assert.Equal("Australia=1 Brasil=9 Japón=7 México=4", Camisetas());

		File.Delete(servidor + "padre.bin");
		Arrancar<manejarCamisetas>();
		Assert.Equal("Australia=1 Brasil=9 Japón=7 México=4", Camisetas());

		// A cached texture that can't be read takes its shirt out of the list.
		File.Delete(Cache("camisetas") + "japon.png");
		Arrancar<manejarCamisetas>();
		Assert.Equal("Australia=1 Brasil=9 México=4", Camisetas());
	}

	static manejarObjetivos.reto Reto (int id, int version = 0, bool completado = false, bool borrar = false) {
		return new manejarObjetivos.reto { id = id, version = version, completado = completado, borrar = borrar };
	}

	static string Retos () {
		return string.Join(" ", manejarObjetivos.retos.Select(r => r.id + "v" + r.version + (r.completado ? "*" : "")));
	}

	[Fact]
	public void LosRetosNuevosEntranLosNuevosDeVersionSustituyenYLosBorradosSinCompletarSeVan () {
		Comun.Nuevo();
		Padre(Cache("retos"), Reto(0), Reto(1, 0, true), Reto(2), Reto(3, 0, true));
		Padre(servidor, Reto(5), Reto(0, 1));
		Arrancar<manejarObjetivos>();
		Assert.Equal("1v0* 2v0 3v0* 5v0 0v1", Retos());

		Padre(servidor, Reto(5, 1, false, true), Reto(0, 1), Reto(2, 0, false, true), Reto(3, 0, false, true));
		Arrancar<manejarObjetivos>();
		Assert.Equal("1v0* 3v0* 0v1", Retos());

		File.Delete(servidor + "padre.bin");
		Arrancar<manejarObjetivos>();
		Assert.Equal("1v0* 3v0* 0v1", Retos());
	}

	static manejarVallasPublicidad.valla Valla (string textura, int version = 0, bool borrar = false) {
		return new manejarVallasPublicidad.valla { NombreTextura = textura, version = version, Borrar = borrar };
	}

	static string Vallas () {
		return Lista(manejarVallasPublicidad.vallas, manejarVallasPublicidad.publicidadTexturas, v => v.NombreTextura);
	}

	static void VallasEnCache () {
		Padre(Cache("publicidad"), Valla("anuncio0.png"), Valla("anuncio1.png"), Valla("anuncio2.png"));
		for(int i = 0; i < 3; i++)
			Textura(Cache("publicidad") + "anuncio" + i + ".png", (byte)(i + 1));
	}

	[Fact]
	public void LasVallasSeActualizanSinSalirDeSuCarpetaYGuardanLaDireccionDelServidor () {
		Comun.Nuevo();
		VallasEnCache();
		Padre(servidor, Valla("nuevo.png"), Valla("anuncio1.png", 1), Valla("anuncio2.png", 0, true), Valla("../fuera.png"));
		Textura(servidor + "nuevo.png", 9);
		Textura(servidor + "anuncio1.png", 7);
		Textura(servidor + "../fuera.png", 5);
		Arrancar<manejarVallasPublicidad>();
		Assert.Equal("anuncio0.png=1 nuevo.png=9 anuncio1.png=7", Vallas());

		// Later the server publishes one more: the next start asks the address it was told.
		Padre(servidor, Valla("nuevo.png", 1, true), Valla("anuncio1.png", 1), Valla("otro.png"));
		Textura(servidor + "otro.png", 6);
		Arrancar<manejarVallasPublicidad>();
		Assert.Equal("anuncio0.png=1 anuncio1.png=7 otro.png=6", Vallas());

		// A cached texture that can't be read takes its advert out of the list.
		File.Delete(Cache("publicidad") + "anuncio1.png");
		File.Delete(servidor + "padre.bin");
		Arrancar<manejarVallasPublicidad>();
		Assert.Equal("anuncio0.png=1 otro.png=6", Vallas());
	}

	[Fact]
	public void UnArchivoDeVallasConOtroTipoSeRechazaYLaListaQuedaComoEstaba () {
		Comun.Nuevo();
		VallasEnCache();
		Padre(servidor, Camiseta("Brasil", "100", "nuevo.png"));
		Textura(servidor + "nuevo.png", 9);
		Arrancar<manejarVallasPublicidad>();
		Assert.Equal("anuncio0.png=1 anuncio1.png=2 anuncio2.png=3", Vallas());

		// The player goes on to the next scene, which holds the catalogue again.
		Abrir<manejarVallasPublicidad>();
		Assert.Equal("anuncio0.png=1 anuncio1.png=2 anuncio2.png=3", Vallas());
	}
}
