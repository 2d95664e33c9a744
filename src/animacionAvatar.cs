/*
 * Each method fetches the Animator on its own object at call time and sets one trigger; the
 * trigger names must match parameters in the controller.
 */
using UnityEngine;

/// <summary>
/// Fires the avatar Animator's triggers, one per move of the run.
/// </summary>
public class animacionAvatar : MonoBehaviour {

	public void TriggerCorrer () { GetComponent<Animator>().SetTrigger("Correr"); }
	public void TriggerSalto () { GetComponent<Animator>().SetTrigger("Salto"); }
	public void TriggerAgachar () { GetComponent<Animator>().SetTrigger("Agachar"); }
	public void TriggerChoque () { GetComponent<Animator>().SetTrigger("Choque"); }
	public void TriggerSaltoValla () { GetComponent<Animator>().SetTrigger("SaltoValla"); }
	public void TriggerTropiezo () { GetComponent<Animator>().SetTrigger("Tropiezo"); }
	public void TriggerZachado () { GetComponent<Animator>().SetTrigger("Zachado"); }
}
