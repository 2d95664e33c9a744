// Stand-in for the LeadBolt advert plug-in's component: the ad service is not rebuilt, and nothing is shown.
using UnityEngine;

public class LeadBoltAdd : MonoBehaviour
{
	public void mostrarAnuncio() { }
}
