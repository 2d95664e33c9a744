/*
 * Each frame, shows the ball count and metres, read from static fields other scripts write, on
 * labels. It widens each label's background widget to fit the text, and shows a frames-per-second
 * figure recomputed every 30 frames.
 */
using UnityEngine;

public class marcador : MonoBehaviour {
    public static int numeroBalones = 0;
    public static int metros;
    public TextMesh marcadortext;
    public GUIText prueba;
    public UILabel balls;
    public UILabel meters;
    public UIWidget ballsW;
    public UIWidget metersW;
    private int altBalls;
    private int altMeters;
    public bool debug = false;
    private string fps="0";
   
    private int frames;
    private float tiempo=0;
	// Use this for initialization
	void Start () {
        frames = 0;
        tiempo = 0;
        // Heights are captured once so that Update changes only the widths.
        altBalls = ballsW.height;
        altMeters = metersW.height;
	}
	
	// Update is called once per frame
	void Update () {
        if (debug)
        {
            numeroBalones+=100;
            metros+=100;
        }
        frames++;
        tiempo += Time.deltaTime;
        if (frames == 30)
        {
            // For example, 30 frames over 0.5 s gives 60; the int cast truncates 59.9 to 59.
            int fpstext= (int)(frames / tiempo);
            fps = fpstext.ToString();
            frames = 0;
            tiempo = 0;
        }
        marcadortext.text = "\nFPS: " + fps;
        prueba.text = marcadortext.text;
        balls.text = ""+numeroBalones;
        // Width is the label's text width plus a fixed margin, 240 here and 140 for metres.
        ballsW.SetDimensions(balls.width + 240, altBalls);
        meters.text =  metros + " m";
        metersW.SetDimensions(meters.width + 140, altMeters);
	}
    /// <summary>
    /// Zeroes both static counters that Update displays.
    /// </summary>
    public static void reset()
    {
        numeroBalones = 0;
        metros = 0;
    }
}
