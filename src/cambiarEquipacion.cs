using UnityEngine;

/// <summary>
/// Dresses a tackler in a shirt of the catalogue and hands its animation and side to its Animator.
/// </summary>
public class cambiarEquipacion : MonoBehaviour {

	public enum animacion { zacha, correr };
	public enum lado { derecha, izquierda, centro };

	public SkinnedMeshRenderer malla;
	public Animator animador;

	/// <summary>
	/// The shirt number wraps, so the one past the last texture is the first.
	/// </summary>
	public void setEquipacionAnimacion (int camiseta, animacion anim, lado ladoZachador) {
		malla.material.mainTexture = manejarCamisetas.camisetasTexturas[camiseta % manejarCamisetas.camisetasTexturas.Count];
		animador.SetInteger("animacion", (int)anim);
		animador.SetInteger("lado", (int)ladoZachador);
	}
}
