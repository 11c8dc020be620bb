/*
 * Shows or hides a layer-8 mesh depending on where its bounds centre falls in the viewports of
 * ManageCanvasGame's high and main cameras. The centre is taken once at Start. Update enables the
 * renderer when either camera's x/y range holds the point and disables it otherwise.
 * OnWillRenderObject then disables it when the camera about to draw finds the point outside that
 * camera's own range.
 */
using UnityEngine;

public class RendererControl : MonoBehaviour
{
    /// <summary>
    /// Viewport 0 to 1 is the visible screen, so the main range reaches half a screen past each
    /// side and two screens above the top.
    /// </summary>
    private static float posMainMinX = -0.5f;
    private static float posMainMaxX = 1.5f;
    private static float posMainMinY = 0.0f;
    private static float posMainMaxY = 3.0f;
    private static float posMainMinZ = 0.0f;
    private static float posMainMaxZ = 1.0f;

    /// <summary>
    /// The high camera range is exactly its visible viewport.
    /// </summary>
    private static float posHighMinX = 0.0f;
    private static float posHighMaxX = 1.0f;
    private static float posHighMinY = 0.0f;
    private static float posHighMaxY = 1.0f;
    private static float posHighMinZ = 0.0f;
    private static float posHighMaxZ = 1.0f;

    private Vector3 thisCenterPos;


    void Start()
    {
        MeshRenderer mesh = GetComponent<MeshRenderer>();
        // The centre is cached once, so an object that moves is still tested at its starting
        // point.
        thisCenterPos = mesh.bounds.center;
    }

    void Update()
    {
        Vector3 wallPosition;

        // ハイカメラに写った場合　trueにする
        wallPosition = ManageCanvasGame.highCamera.WorldToViewportPoint(thisCenterPos);
        // Only objects on layer 8 that have a MeshRenderer are switched.
        if (GetComponent<MeshRenderer>() != null && this.transform.gameObject.layer == 8)
        {
            // For example, a centre at viewport (1.2, 0.5) falls outside this range and is
            // disabled here, then is re-enabled by the main camera check below.
            if (wallPosition.x >= posHighMinX && wallPosition.x <= posHighMaxX &&
                wallPosition.y >= posHighMinY && wallPosition.y <= posHighMaxY)
            {
                GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // メインカメラに写った場合　trueにする
        wallPosition = ManageCanvasGame.mainCamera.WorldToViewportPoint(thisCenterPos);
        if (GetComponent<MeshRenderer>() != null && this.transform.gameObject.layer == 8)
        {
            // Shown when either camera's range holds it: the high camera's result above stands.
            if (GetComponent<MeshRenderer>().enabled || wallPosition.x >= posMainMinX && wallPosition.x <= posMainMaxX &&
                wallPosition.y >= posMainMinY && wallPosition.y <= posMainMaxY)
            {
                GetComponent<MeshRenderer>().enabled = true;
            }
            else
            {
                GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Runs for each camera just before it draws this visible object. It can only turn the renderer
    /// off, and Update decides again on the next frame.
    /// </summary>
    void OnWillRenderObject()
    {
        Vector3 wallPosition;

        //カメラに写った時のみ処理
        if (Camera.current.name == "High Camera")
        {
            wallPosition = ManageCanvasGame.highCamera.WorldToViewportPoint(thisCenterPos);
            if (GetComponent<MeshRenderer>() != null && this.transform.gameObject.layer == 8)
            {
                if (!(wallPosition.x >= posHighMinX && wallPosition.x <= posHighMaxX &&
                    wallPosition.y >= posHighMinY && wallPosition.y <= posHighMaxY))
                {
                    GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
        else
        {
            // Any camera not named High Camera is tested against the main range, using mainCamera
            // for the projection rather than Camera.current.
            wallPosition = ManageCanvasGame.mainCamera.WorldToViewportPoint(thisCenterPos);
            if (GetComponent<MeshRenderer>() != null && this.transform.gameObject.layer == 8)
            {
                if (!(wallPosition.x >= posMainMinX && wallPosition.x <= posMainMaxX &&
                    wallPosition.y >= posMainMinY && wallPosition.y <= posMainMaxY))
                {
                    GetComponent<MeshRenderer>().enabled = false;
                }
            }
        }
    }
}
