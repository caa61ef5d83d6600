/*
 * Fits an orthographic camera's size to the screen's aspect ratio, then stores the world positions
 * of the midpoints of the screen edges so other code can use them as borders. Start sets the size
 * before it computes the edges, because ScreenToWorldPoint depends on orthographicSize. The left
 * and right getters recompute their point on each call, while the top and bottom getters return
 * the values stored at Start.
 */
using UnityEngine;

public class GameCamera : Singleton<GameCamera>
{
    public Camera lightCamera;
    public Camera curCamera;

    public float sizeMin = 5;
    public float sizeMax = 9;

    public float width;
    public float height;
    public float rate;
    private float rateMin = 1.0f;
    private float rateMax = 1.778f;

    //相机边界位置
    public Vector3 leftCenterPos;
    public Vector3 rightCenterPos;
    public Vector3 topCenterPos;
    public Vector3 bottomCenterPos;


    void Start()
    {
        SetCameraSize();

        SetLeftRightPos();
    }

    private void SetCameraSize()
    {
        width = Screen.width;
        height = Screen.height;
        rate = width / height;
        float f = sizeMin;
        Debug.LogError(rate + "  rate");

        // Ratios at or above 1.778 clamp to sizeMin and ratios below 1.0 clamp to sizeMax, so
        // wider screens show less world height.
        if (rate >= rateMax)
        {
            f = sizeMin;
        }
        else if (rate < rateMin)
        {
            f = sizeMax;
        }
        else
        {
            // Linear blend between the clamps: a ratio of 1.389 gives (0.389 / 0.778) = 0.5 of the
            // way, so f = 9 - 0.5 * 4 = 7.
            f = sizeMax - (rate - rateMin) / (rateMax - rateMin) * (sizeMax - sizeMin);
        }
        curCamera.orthographicSize = f;
    }

    // Update is called once per frame
    void Update()
    {
    }

    //设置边界坐标
    void SetLeftRightPos()
    {
        // The z of 10 is the distance in front of the camera; for an orthographic camera it does
        // not change x or y.
        leftCenterPos = curCamera.ScreenToWorldPoint(new Vector3(0, height / 2, 10));
        rightCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width, height / 2, 10));
        topCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width / 2, height, 10));
        bottomCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width / 2, 0, 10));
    }

    public float BorderLeftX()
    {
        leftCenterPos = curCamera.ScreenToWorldPoint(new Vector3(0, height / 2, 10));
        return leftCenterPos.x;
    }

    public float BorderRightX()
    {
        rightCenterPos = curCamera.ScreenToWorldPoint(new Vector3(width, height / 2, 10));
        return rightCenterPos.x;
    }

    public float BorderTopY()
    {        
        // Returns the value stored at Start, so it does not follow later changes to
        // orthographicSize or screen size.
        return topCenterPos.y;
    }

    public float BorderBottomY()
    {        
        return bottomCenterPos.y;
    }
}
