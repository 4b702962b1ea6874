/*
 * Draws a colour-coded frame-rate label at the bottom of the screen, refreshed about once per
 * second, while showFPS is set. UpdateDisplay makes the component's enabled flag follow showFPS,
 * so Unity only calls Update and OnGUI while the display is on. For that reason showFPS should be
 * changed through SetAllParams or the ShowFPS setter, not by writing the field. Update counts
 * frames and turns the count into a rate, and OnGUI only reads the latest rate.
 */
using UnityEngine;

public class BasicProfiler : MonoBehaviour {

    /// <summary>
    /// Multiplying a byte count by this gives megabytes (1,048,576 bytes each).
    /// </summary>
    const float BytesToMegaBytes = 1f/(1024 * 1024);
    
    private float updateInterval = 1f;
    private long lastTime = 0;
    private long currentTime;
    private float frames;
    private string fpsDisplayFormat = "FPS: {0:F2}";
    private string memDisplayFormat = "MEM: {0:F2}";
    private float currentFPS = 0.0f;
    private float currentTotalAllocatedMemory = 0.0f;
    private GUIStyle fontStyle;

    bool showFPS = false;
        
    public BasicProfiler() {
        showFPS = false;
        updateInterval = 1;
    }

    void Start()
    {
        fontStyle = new GUIStyle();
        UpdateDisplay();
        // A DateTime tick is 100 ns, so dividing by 10000 gives milliseconds.
        lastTime = System.DateTime.Now.Ticks / 10000;
    }
    
    void Update()
    { 
        if (showFPS) {
            frames++;
            currentTime = System.DateTime.Now.Ticks / 10000;
            // Elapsed milliseconds become seconds, e.g. 1250 ms gives 1.25.
            float currentDelta = (currentTime - lastTime) / 1000.0f;

            if (currentDelta >= 1.0f)
            {
                Debug.Log("calculating FPS");
                // Frames are divided by the real elapsed time, not a fixed second, e.g. 75 frames
                // over 1.25 s gives 60 FPS.
                currentFPS = frames / currentDelta;
                currentTotalAllocatedMemory = Profiler.GetTotalAllocatedMemory() * BytesToMegaBytes;
                Debug.Log(string.Format(fpsDisplayFormat, currentFPS));
                lastTime = currentTime;
                frames = 0;
            }
        }
    }

    void OnGUI()
    {
        if (showFPS) {
            // Below 10 FPS is red, 10 up to under 30 is yellow, and 30 or more is green.
            if (currentFPS < 10)
            {
                fontStyle.normal.textColor = Color.red;
            } else if (currentFPS < 30) {
                fontStyle.normal.textColor = Color.yellow;
            } else {
                fontStyle.normal.textColor = Color.green;
            }
            
            // A 200 by 20 label sits against the bottom edge of the screen.
            GUI.Label(new Rect(0, Screen.height-20, 200, 20), string.Format(fpsDisplayFormat, currentFPS), fontStyle);
       }
    }
    
     void UpdateDisplay () {
        enabled = ShouldShow();
    }

    bool ShouldShow() {
        return showFPS;
    }
    
    public void SetAllParams(bool showFPS) {
        this.showFPS = showFPS;
        UpdateDisplay();
    }

    public bool ShowFPS {
        get { return showFPS; }
        set { showFPS = value; UpdateDisplay(); }
    }
}
