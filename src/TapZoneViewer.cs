/*
 * Blinks this object's mesh renderer once a second until touched; SetTouch(false) hides it and
 * stops blinking, and SetTouch(true) resumes.
 */
using UnityEngine;

public class TapZoneViewer : MonoBehaviour
{
    private MeshRenderer render;

    [HideInInspector]
    public bool IsTouch = false;

    private float startViewerTime;

    void Start()
    {
        render = GetComponent<MeshRenderer>();
    }

    void Update()
    {
        // Toggling every second gives one second visible, then one second hidden.
        if (!IsTouch && startViewerTime + 1f <= Time.time)
        {
            render.enabled = !render.enabled;
            startViewerTime = Time.time;
        }
    }

    public void SetTouch(bool enable)
    {
        if (enable == false)
        {
            render.enabled = false;
            IsTouch = true;
        }
        else
        {
            startViewerTime = Time.time;
            IsTouch = false;
        }
    }
}
