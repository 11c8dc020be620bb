/*
 * Block that, when touched by a collider tagged Player or Shot, spawns a copy of destCube at its
 * own bounds centre, rotation and renderer size, and then destroys itself. A Shot that hits it is
 * also recoloured with changeColor and retagged Egg. Start caches the centre, rotation and size
 * that the trigger uses later. Update only enables and OnWillRenderObject only disables a layer-8
 * mesh renderer, depending on where that centre falls in a camera's viewport.
 */
using UnityEngine;

public class TriggerChangeDestCube : MonoBehaviour {

    public GameObject destCube;

    public Color changeColor = Color.red;

    private static float posMainMinX = -0.5f;
    private static float posMainMaxX = 1.5f;
    private static float posMainMinY = 0.0f;
    private static float posMainMaxY = 2.0f;
    private static float posMainMinZ = 0.0f;
    private static float posMainMaxZ = 1.0f;

    private static float posHighMinX = -0.5f;
    private static float posHighMaxX = 1.5f;
    private static float posHighMinY = -0.5f;
    private static float posHighMaxY = 1.5f;
    private static float posHighMinZ = 0.0f;
    private static float posHighMaxZ = 1.0f;

    private Vector3 thisCenterPos;
    private Quaternion thisQuate;
    private Vector3 temp;


    private bool isColorChange = false;
    private bool isDestCubeMade = false;

    void Start()
    {
        // オブジェクトのバウンディングボックスを取得し、中心位置座標を求める
        BoxCollider boxCol = GetComponent<BoxCollider>();
        // Collider bounds are in world space, so the spawn point is the block's visual centre
        // wherever its pivot is.
        thisCenterPos = boxCol.bounds.center;

        // 回転角度
        thisQuate = transform.rotation;

        // オブジェクトサイズをコピーして、新規DestObjectのサイズにセットする

        temp.x = gameObject.renderer.bounds.size.x;
        // Renderer bounds are world-space and axis-aligned, so temp holds the size including
        // scale, and for a rotated block it holds the box around it.
        temp.y = gameObject.renderer.bounds.size.y;
        temp.z = gameObject.renderer.bounds.size.z;
    }
	
    void OnTriggerEnter(Collider other)
    {
        //ステージ上のブロックになる
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Shot")
        {
            // Scale is set on the referenced object before cloning so the clone inherits it. The
            // reference keeps this scale afterwards.
            // One replacement cube per block, even when two triggers arrive in the same frame.
            if (!isDestCubeMade)
            {
                destCube.transform.localScale = temp;
                Instantiate(destCube, thisCenterPos, thisQuate);
                isDestCubeMade = true;
            }

            // isColorChange lets only the first Shot be recoloured, which matters for triggers
            // that arrive before the deferred Destroy below takes effect.
            if (other.gameObject.tag == "Shot" && !isColorChange)
            {
                other.renderer.material.color = new Color(changeColor.r, changeColor.g, changeColor.b);
                // Once tagged Egg, the projectile matches neither tag checked above, so it no
                // longer triggers other blocks of this kind.
                other.gameObject.tag = "Egg";

                isColorChange = true;
            }

            // Destroy takes effect at the end of the frame, so later triggers in the same frame
            // still reach this method.
            Destroy(gameObject);
        }
    }

    void Update()
    {
        Vector3 wallPosition;

        // Update uses one camera: the high camera while it is enabled, otherwise the main camera.
        if (ManageCanvasGame.highCamera.enabled)
        {
            wallPosition = ManageCanvasGame.highCamera.WorldToViewportPoint(thisCenterPos);
            if (GetComponent<MeshRenderer>() != null && this.transform.gameObject.layer == 8)
            {
                // The high range reaches half a viewport past every edge, so a centre at (-0.3,
                // 1.2) counts as in view.
                if (wallPosition.x >= posHighMinX && wallPosition.x <= posHighMaxX &&
                    wallPosition.y >= posHighMinY && wallPosition.y <= posHighMaxY)
                {
                    GetComponent<MeshRenderer>().enabled = true;
                }
                else
                {
                    //描画しない
                }
            }
        }
        else
        {
            wallPosition = ManageCanvasGame.mainCamera.WorldToViewportPoint(thisCenterPos);
            if (GetComponent<MeshRenderer>() != null && this.transform.gameObject.layer == 8)
            {
                // The main range is x from -0.5 to 1.5 and y from 0 to 2. A centre just below the
                // bottom edge, at y -0.1, leaves the renderer as it is.
                if (wallPosition.x >= posMainMinX && wallPosition.x <= posMainMaxX &&
                    wallPosition.y >= posMainMinY && wallPosition.y <= posMainMaxY)
                {
                    GetComponent<MeshRenderer>().enabled = true;
                }
                else
                {
                    //描画しない
                }
            }
        }
    }

    /// <summary>
    /// Called for each camera about to draw this object, and it only turns the renderer off. A
    /// block that leaves range is hidden at that camera's draw, and Update turns it on again once
    /// it is back in range.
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
