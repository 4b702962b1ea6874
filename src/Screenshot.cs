using UnityEngine;

public class Screenshot : MonoBehaviour {
    private int FrameNumber;

    //Enter path to save Screenshots:
    public string ScreenshotPath = "/Users/<ENTER USER NAME>/Desktop/ScreenShots/Screenshot";
    void Start() {
       
    }
    
    // Update is called once per frame
    void Update() {
        // True on every frame the key stays held, so each held frame saves one image.
        if (Input.GetKey("c")) {
            string path = ScreenshotPath + "_" + FrameNumber.ToString() + ".png";
            Application.CaptureScreenshot(path);
            Debug.Log("Frame Capured! " + path);
            // Counts captures, not frames, so file numbers run from 0 without gaps.
            FrameNumber++;
        }
    }
}
