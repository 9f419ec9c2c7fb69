/*
 * Mouse motion turns this camera only while the left button is held, and the pitch is kept within
 * ±90 degrees. Every frame the LensF object is placed 1000 units out along the ray through the
 * cursor, and that direction is logged.
 */
using UnityEngine;
public class CheckLensFlarePosition : MonoBehaviour
{
    public GameObject LensF;

    private float rotationY;

    public virtual void Update()
    {
        float yaw;
        if (Input.GetMouseButton(0))
        {
            yaw = gameObject.transform.localEulerAngles.y + Input.GetAxis("Mouse X") * 20;
            // rotationY keeps the pitch across frames and is negated when applied, so moving the
            // mouse upward tilts the view upward.
            rotationY += Input.GetAxis("Mouse Y") * 20;
            rotationY = Mathf.Clamp(rotationY, -90, 90);
            gameObject.transform.localEulerAngles = new Vector3(-rotationY, yaw, 0);
        }
        // Depth 30 only picks some point on the cursor ray; normalizing at the final step makes
        // its distance irrelevant.
        Vector3 mouseWorldPoint = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30));
        Vector3 direction = mouseWorldPoint - gameObject.transform.position;
        Debug.Log("Lens Flare Vector from camera position : " + direction.x + ", " + direction.y + ", " + direction.z);
        LensF.transform.position = gameObject.transform.position + direction.normalized * 1000;
    }
}
