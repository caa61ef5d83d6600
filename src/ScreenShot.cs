/*
 * When S is pressed, saves a numbered screenshot named from the prefix, channel, resolution and a
 * counter, for example "aNone1080X1920_0.png"; the object survives scene loads.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    public string prefix = "";

    public EChannelType channelType = EChannelType.None;


    private int i = 0;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            ScreenCapture.CaptureScreenshot(prefix + channelType.ToString() + string.Format("{0}X{1}_", Screen.width, Screen.height) + i + ".png");
            i = i + 1;
        }
    }
}
