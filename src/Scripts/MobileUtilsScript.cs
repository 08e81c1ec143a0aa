/*
 * Shows a frame-rate label in the top-right corner. A coroutine counts frames against real time
 * over each interval, and OnGUI draws the latest text.
 */
using System.Collections;
using UnityEngine;

public class MobileUtilsScript : MonoBehaviour
{
    string fps;
    private float frequency = 1.0f; // Update frequency in seconds

    private void Start()
    {
        StartCoroutine(FPS());
    }

    private IEnumerator FPS()
    {
        for (; ; )
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            // Frames are divided by the real seconds elapsed; for example, 58 frames over 1.02 s
            // rounds to 57.
            int frameCount = Time.frameCount - lastFrameCount;

            fps = string.Format("FPS: {0}", Mathf.RoundToInt(frameCount / timeSpan));
        }

    }

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width - 100, 10, 150, 20), fps);
    }
}
