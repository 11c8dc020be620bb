using UnityEngine;

/// <summary>
/// Widens or narrows the camera's field of view by how much two touches move apart or together
/// between frames.
/// </summary>
public class PinchZoom : MonoBehaviour
{
    public float perspectiveZoomSpeed = 0.1f;        // The rate of change of the field of view in perspective mode.
    public float orthoZoomSpeed = 0.1f;        // The rate of change of the orthographic size in orthographic mode.
    /// <summary>
    /// Expected to stay below fieldOfViewClampMax.
    /// </summary>
    public float fieldOfViewClampMin = 10f;
    public float fieldOfViewClampMax = 100f;

    void Update()
    {
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            // Fingers moving from 300 to 250 pixels apart give a difference of 50, so speed 0.1
            // adds 5 degrees and zooms out.
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            // ... change the field of view based on the change in distance between the touches.
            camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;

            // Keep the field of view within the allowed range.
            camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, fieldOfViewClampMin, fieldOfViewClampMax);
        }
    }

}
