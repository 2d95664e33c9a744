/*
 * Forces the ball widget back to 94 by 94 every frame, which undoes any resize made elsewhere.
 */
using UnityEngine;

public class FixedBall : MonoBehaviour {
	
	public UIWidget ball;
	
	void Update () {
		ball.SetDimensions(94, 94);
	}
}
