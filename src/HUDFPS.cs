using UnityEngine;

public class HUDFPS : MonoBehaviour
{

    public float updateInterval = 0.5F;

    float accum = 0; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval

    string format;

    Color ccolor;
    public GUISkin skin;

    void Start()
    {

        DontDestroyOnLoad(gameObject);

        timeleft = updateInterval;

    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Each frame adds timeScale / deltaTime, so the shown rate scales with timeScale and reads
        // 0 while paused.
        accum += Time.timeScale / Time.deltaTime;

        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)

            float fps = accum / frames;
            // Average of per-frame rates over the interval. Colors: below 10 red, below 30 yellow,
            // else green.
            format = string.Format("{0:F2} FPS", fps);

            if (fps < 10)
                ccolor = Color.red;
            else if (fps < 30)
                ccolor = Color.yellow;
            else
                ccolor = Color.green;

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;

        }

    }

    void OnGUI()
    {
        // skin must be assigned. format stays null until the first interval ends.
        skin.label.normal.textColor = ccolor;
        GUI.skin = skin;

        GUI.Label(new Rect(0, 0, 300, 50), format);


    }

}
