/*
 * Draws a small debug box showing the screen size, the cursor's pixel position and the matching
 * world point, recomputed on every GUI event.
 */
using UnityEngine;

public class MouseCurrentLocation : MonoBehaviour
{
    private Camera cam;

    void Start()
    {
        cam = Camera.main;
    }

    void OnGUI()
    {
        Vector3 worldPos = new Vector3();
        Event currentEvent = Event.current;
        Vector2 mousePos = new Vector2();

        // Get the mouse Position from Current Event
        // Note that the y position from Event is inverted.
        mousePos.x = currentEvent.mousePosition.x;
        // Event coordinates start at the top and screen coordinates at the bottom, so with a
        // height of 600 an event y of 100 becomes 500.
        mousePos.y = cam.pixelHeight - currentEvent.mousePosition.y;
        // Using the near clip plane as depth places the point just in front of the camera.
        worldPos = cam.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, cam.nearClipPlane));

        GUILayout.BeginArea(new Rect(20, 20, 250, 120));
        GUILayout.Label("Screen pixels: " + cam.pixelWidth + ":" + cam.pixelHeight);
        GUILayout.Label("Mouse position: " + mousePos);
        GUILayout.Label("World position: " + worldPos.ToString("F3"));
        GUILayout.EndArea();
    }
}
