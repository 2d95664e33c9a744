/*
 * Pulls a ball toward the avatar once trigger is set. Entering the Player collider while
 * imanActivo sets it, but only if the ball is still more than 5 units away. Update then moves the
 * ball toward a point just below the avatar, shifted forward while the power-up is on, and stops
 * within 1.5 units.
 */
using UnityEngine;

public class imanBalon : MonoBehaviour {

	public GameObject avatar;
	public bool trigger = false;
	float speedIman =60;

	// Use this for initialization
	void Start () {
		
	}

	public void setVelocidadIman(float velocidad)
	{
		speedIman = velocidad;
	}
	
	// Update is called once per frame
	void Update () {

		if(trigger)
		{
			Vector3 avatarPos = avatar.transform.position;
			Vector3 thisPos = this.transform.position;
			
			// Aims slightly below the avatar, and further ahead on z while imanActivo is on.
			avatarPos.y -= 0.3f;
			if(manejarPowerUps.imanActivo)
				avatarPos.z += 1.4f;
			
			
			// Movement stops within 1.5 units, but trigger stays set, so the pull resumes if the
			// avatar pulls away.
			if(Vector3.Distance(avatarPos, thisPos) >1.5f)
			{
				
					Vector3 dir = avatarPos - thisPos;
					dir.Normalize();
					
					transform.Translate(dir * Time.deltaTime * 120);
					
			}
		}
	}

	void OnTriggerEnter(Collider hit)
	{
		if(manejarPowerUps.imanActivo && hit.tag == "Player")
		{
			Vector3 avatarPos = hit.transform.position;
			Vector3 thisPos = this.transform.position;
			
			if(Vector3.Distance(avatarPos, thisPos) > 5.0f)
			{
                trigger = true;
			}
		}
	}
}
