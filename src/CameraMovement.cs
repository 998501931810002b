/*
 * Moves the camera with W, A, S and D at cameraSpeed units per second, then clamps x to 0 through
 * xMax and y to yMin through 0, with z fixed at -10.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    private float cameraSpeed;

    private float xMax;
    private float yMin;

    void Start()
    {
    }

    void Update()
    {
        GetInput();
    }

    private void GetInput()
    {
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.up * Time.deltaTime * cameraSpeed);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector3.left * Time.deltaTime * cameraSpeed);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.down * Time.deltaTime * cameraSpeed);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.right * Time.deltaTime * cameraSpeed);
        }
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, 0, xMax),
            Mathf.Clamp(transform.position.y, yMin, 0), -10);
    }

    public void SetLimits(Vector3 maxTile)
    {
        // temp is the world position of the viewport's bottom-right corner, so with the camera at
        // the origin the limits stop the right and bottom screen edges at maxTile. Until SetLimits
        // runs, both limits are 0 and the camera is held at the origin.
        Vector3 temp = Camera.main.ViewportToWorldPoint(new Vector3(1, 0));

        xMax = maxTile.x - temp.x;
        yMin = maxTile.y - temp.y;
    }
}
