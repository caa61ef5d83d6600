/*
 * Sets whether the attached CanvasScaler matches the screen's width or height, chosen from the
 * aspect ratio at start. It also reports the canvas size from its RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class UICanvasScaler : MonoBehaviour
{
    public float CanvasWidth()
    {
        // The RectTransform is found only in Start, so calling this before Start throws a
        // NullReferenceException.
        return canvasRectTransform.sizeDelta.x;
    }
    public float CanvasHeight()
    {
        return canvasRectTransform.sizeDelta.y;
    }

    private CanvasScaler canvasScaler;

    private RectTransform canvasRectTransform;

    void Start()
    {
        SetCanvasScaler();
    }

    private void SetCanvasScaler()
    {
        canvasScaler = transform.GetComponent<CanvasScaler>();
        canvasRectTransform = canvasScaler.transform.GetComponent<RectTransform>();
        if (Screen.height > Screen.width)
        {
            // In portrait, screens less elongated than 1.778 match height (1) and taller ones
            // match width (0); 1080x1920 gives exactly 1.778 and so matches width.
            if (Screen.height * 1.0f / (Screen.width * 1.0f) < ScreenMiddleRate)
            {
                canvasScaler.matchWidthOrHeight = 1.0f;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 0.0f;
            }
        }
        else if (Screen.width > Screen.height)
        {
            // Landscape uses the opposite choice. A square screen takes neither branch and keeps
            // the inspector value.
            if (Screen.width * 1.0f / (Screen.height * 1.0f) < ScreenMiddleRate)
            {
                canvasScaler.matchWidthOrHeight = 0.0f;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 1.0f;
            }
        }
    }

    private float ScreenMiddleRate = 1.778f;
}
