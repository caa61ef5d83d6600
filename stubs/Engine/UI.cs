// Stand-in for Unity's UI (Text, Image, Button, Canvas, CanvasScaler), UnityEvent, AudioSource,
// Camera and VideoPlayer: their state, and the time-based parts on the frame loop.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
    }

    /// <summary>
    /// Listeners added at run time; a clone starts with none.
    /// </summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;

        public void SetNativeSize()
        {
        }
    }

    /// <summary>
    /// A disabled button takes no click.
    /// </summary>
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>
    /// Scales the canvas to the screen: its size is the screen over a factor that blends the width
    /// and height ratios to the reference resolution by matchWidthOrHeight.
    /// </summary>
    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;

        void Update()
        {
            float logWidth = (float)Math.Log(Screen.width / referenceResolution.x, 2);
            float logHeight = (float)Math.Log(Screen.height / referenceResolution.y, 2);
            float scale = (float)Math.Pow(2, logWidth + (logHeight - logWidth) * matchWidthOrHeight);
            ((RectTransform)transform).sizeDelta = new Vector2(Screen.width / scale, Screen.height / scale);
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// The host shows the active canvas with the highest sortingOrder.
    /// </summary>
    public class Canvas : MonoBehaviour
    {
        public int sortingOrder;
    }

    /// <summary>
    /// Plays its clip for the clip's length, or until stopped when it loops.
    /// </summary>
    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        double startTime = -1;

        public bool isPlaying
        {
            get { return startTime >= 0 && clip != null && (loop || Runtime.time < startTime + clip.length); }
        }

        public void Play()
        {
            startTime = Runtime.time;
            ConsoleHost.Print("AudioSource plays " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : "") + (mute ? " (muted)" : ""));
        }
    }

    /// <summary>
    /// An orthographic camera at its transform's position.
    /// </summary>
    public class Camera : MonoBehaviour
    {
        public float orthographicSize = 5f;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3(p.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize,
                p.z + position.z);
        }
    }
}

namespace UnityEngine.Video
{
    /// <summary>
    /// A blank placeholder clip of a given length.
    /// </summary>
    public class VideoClip : Object
    {
        public double length { get; private set; }

        public VideoClip(string name, double length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// Plays its clip; loopPointReached is raised once the clip's length has passed.
    /// </summary>
    public class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public VideoClip clip;
        public event EventHandler loopPointReached;
        double endTime = -1;

        public void Play()
        {
            endTime = Runtime.time + (clip == null ? 0 : clip.length);
            ConsoleHost.Print("VideoPlayer plays " + (clip == null ? "nothing" : clip.name));
        }

        void Update()
        {
            if (endTime >= 0 && Runtime.time >= endTime)
            {
                endTime = -1;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
