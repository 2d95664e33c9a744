/*
 * Turns the first touch into one-frame gesture flags: jump, crouch, left or right. The four static
 * flags are cleared at the start of every Update and set only in the frame the touch ends, so
 * other scripts see each gesture for a single frame.
 */
using UnityEngine;

public class swipe : MonoBehaviour {
	public static bool saltar=false;
	public static bool agachar;
    public static  bool derecha;
    public static bool izquierda;

	private float length ;
	private bool SW ;
    private Vector2 final;

    private Vector2 startPos;
    private Vector2 endPos;
    private float startTime;
    private float endTime;


    private float minSwipeDist = 7;
    private float maxSwipeTime =.6f;
    private float comfortZone = 250;
    private bool couldBeSwipe;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
   
     //controles del móvil con swipe
        
        
        izquierda = derecha = agachar = saltar = false;

     if (Input.touchCount > 0) 
     {
         // Only touch 0 is examined; other fingers are ignored.
         Touch touch = Input.GetTouch(0);

         switch (touch.phase)
         {
              case TouchPhase.Began:

                 couldBeSwipe = true;
                 startPos = touch.position;
                 startTime = Time.time;
                 
                 break;

             case TouchPhase.Moved:
                   
                 // Vertical drift beyond comfortZone pixels clears couldBeSwipe.
                 if (Mathf.Abs(touch.position.y - startPos.y) > comfortZone)
                 {
                     
                     couldBeSwipe = false;
                     
                     print("entra en false..");
                 
                 }
                 
                 break;

             case TouchPhase.Stationary:
                     
                 // Holding the finger still also clears couldBeSwipe.
                 couldBeSwipe = false;
                 break;

             case TouchPhase.Ended:

                 // A swipe needs to be faster than maxSwipeTime and longer than minSwipeDist
                 // pixels. For example, from (100,100) to (110,160) in 0.3 s: distance 60, |dy| 60
                 // > |dx| 10 and dy > 7, so saltar is set.
                 float swipeTime = Time.time - startTime;
                 int swipeDist = (int) (touch.position - startPos).magnitude;
               
                
                 
                 if (swipeTime < maxSwipeTime && swipeDist > minSwipeDist)
                 {
                     length = swipeDist;
                     // The dominant axis picks vertical or horizontal; equal movement on both axes
                     // counts as horizontal.
                     if (Mathf.Abs(touch.position.x - startPos.x) < Mathf.Abs(touch.position.y - startPos.y))
                     {
                         if (touch.position.y - startPos.y < -minSwipeDist)
                         {
                             agachar = true;
                         }
                         if (touch.position.y - startPos.y > minSwipeDist)
                         {
                             saltar = true;

                         }
                     }
                     else
                     {
                         if (touch.position.x - startPos.x < -minSwipeDist)
                         {
                             izquierda = true;
                         }
                         if (touch.position.x - startPos.x > minSwipeDist)
                         {
                             derecha = true;

                         }
                     }

                     
                 }
                  
             break;
         }

    }
     
	}
	void OnGUI(){
	
	}
}
