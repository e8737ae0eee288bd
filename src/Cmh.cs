/*
 * While snap is set, saves a screenshot every half second into a folder created at Start.
 */
using BraveLin;
using UnityEngine;

public class Cmh : Singleton<Cmh>
{
    public bool snap;
    private float timecheck;
    public string folder = "ScreenshotFolder";
    public int frameRate = 1;

    private void Start()
    {
        System.IO.Directory.CreateDirectory(folder);
    }

    private void Update()
    {
        if (snap)
        {
            timecheck += Time.deltaTime;

            // Resetting to zero drops any leftover time, so shots can come slightly more than 0.5
            // s apart.
            if (timecheck >= 0.5f)
            {
                timecheck = 0;
                // D04 pads the frame count, so frame 75 is saved as "0075 shot.png".
                var path = string.Format("{0}/{1:D04} shot.png", folder, Time.frameCount);
                Application.CaptureScreenshot(path);
            }
        }
    }
}
