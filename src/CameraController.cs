/*
 * Polls input each frame to pan a camera root by dragging and to zoom an orthographic camera with
 * a two-finger pinch. A press stores the pointer and root positions. Later frames that move over
 * 10 pixels place the root at that stored position plus a scaled, inverted offset, clamped to a
 * rectangle. A pinch sets isdoupleTouchOn, which blocks panning until a release leaves at most one
 * touch.
 */
using UnityEngine;
public class CameraController : Singleton<CameraController> {
	public bool camPanningUse=true;
	public float orthoZoomSpeed = 0.5f;


    /// <summary>
    /// Static, so it is shared by all instances; a drag does not pan while this is set and equals
    /// MouseClickedBuilding.
    /// </summary>
    public static Building buildingSelected = null;
    public bool bInTouch;
    float ClickAfter;
	/// <summary>
	/// These anchors are recorded at press start and each pan is computed from them, so offsets do
	/// not build up across frames.
	/// </summary>
	Vector3 vCamRootPosOld = Vector3.zero;
	Vector3 mousePosOld = Vector3.zero;
	Vector3 mousePosLast = Vector3.zero;
    public bool Dragged;
	bool bTemporarySelect = false;
	Building MouseClickedBuilding;
	public GameObject goCamera;
	public GameObject goCameraRoot;

	public float camMin_x;
	public float camMax_x;
	/// <summary>
	/// The z bounds clamp the root's y, because panning moves in the XY plane with z forced to 0.
	/// </summary>
	public float camMin_z;
	public float camMax_z;
	public float zoomMax;
	public float zoomMin;
	public bool isdoupleTouchOn=false;

    void Awake(){
    }

    void Start () {
    }

    void Update () {
		if(!camPanningUse){
			return;
		}

        if (Input.GetMouseButton(0))
        {
			// Returning here also skips the pinch zoom below for this frame.
			if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
				return;
			}

			if (!bInTouch){
				bInTouch = true;
				ClickAfter = 0;
				bTemporarySelect = false;
				Dragged = false;

				mousePosOld = Input.mousePosition;
				mousePosLast = Input.mousePosition;
				vCamRootPosOld = goCameraRoot.transform.position;
			}
            else if (Vector3.Distance(Input.mousePosition, mousePosLast) > 10)
            {
                if (!Dragged)
                {
                    Dragged = true;
                }

                // mousePosLast advances only in steps over 10 pixels, so small jitter neither
                // counts as a drag nor moves the camera.
                mousePosLast = Input.mousePosition;
                if ((buildingSelected == null || MouseClickedBuilding != buildingSelected) && Input.touchCount != 2 && !isdoupleTouchOn && camPanningUse)
                {
                    Vector3 deltaMouseNoZ = Input.mousePosition - mousePosOld;
                    // Example: a 100 pixel drag to the right gives 0.8, which moves the root 0.8
                    // units along its negative right axis.
                    deltaMouseNoZ *= 0.008f;
                    Vector3 cameraUp = goCameraRoot.transform.up;
                    cameraUp.z = 0;
                    cameraUp.Normalize();

                    Vector3 cameraRight = goCameraRoot.transform.right;
                    cameraRight.z = 0;
                    cameraRight.Normalize();

                    Vector3 vMoveCamWorldNoZ = (-1 * cameraUp * deltaMouseNoZ.y) + (-1 * cameraRight * deltaMouseNoZ.x);
                    goCameraRoot.transform.position = vCamRootPosOld + vMoveCamWorldNoZ;
                    goCameraRoot.transform.position = new Vector3(Mathf.Clamp(goCameraRoot.transform.position.x, camMin_x, camMax_x), Mathf.Clamp(goCameraRoot.transform.position.y, camMin_z, camMax_z), 0);
                }
            }
			else if (!Dragged)
			{
				// Times a press that has not moved; bTemporarySelect is set once the press has
				// lasted over half a second.
				ClickAfter += Time.deltaTime;
				if (!bTemporarySelect && ClickAfter > 0.5)
				{
					bTemporarySelect = true;
				}
			}
        }
        else
        {
            if (bInTouch)
            {
                bInTouch = false;

                if (isdoupleTouchOn==true){
					Debug.Log("touchCount : "+Input.touchCount);
					if (Input.touchCount<=1)
					{
						isdoupleTouchOn=false;
					}
				}
			}
		}


		if (Input.touchCount == 2) {
			Dragged = false;

			isdoupleTouchOn = true;

			Touch touchZero = Input.GetTouch (0);
			Touch touchOne = Input.GetTouch (1);
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float currentMagnitude = (touchZero.position - touchOne.position).magnitude;
			// This is positive when the fingers close in: going from 300 to 200 pixels apart gives
			// 100, which adds 50 to orthographicSize at the default speed and zooms out.
			float difference = prevMagnitude - currentMagnitude;
			if (goCamera.GetComponent<Camera> ().orthographic) {
				goCamera.GetComponent<Camera> ().orthographicSize += difference * orthoZoomSpeed;
				// With zoomMin below zoomMax, these two branches keep the size within zoomMin to
				// zoomMax.
				if (goCamera.GetComponent<Camera> ().orthographicSize >= zoomMin) {
					goCamera.GetComponent<Camera> ().orthographicSize = Mathf.Min (goCamera.GetComponent<Camera> ().orthographicSize, zoomMax);
				} else if (goCamera.GetComponent<Camera> ().orthographicSize < zoomMax) {
					goCamera.GetComponent<Camera> ().orthographicSize = Mathf.Max (goCamera.GetComponent<Camera> ().orthographicSize, zoomMin);
				}
			} 
        }
	}

	public Building BuildingFromObject (GameObject go) {
		// Falls back to the parent's Building when the object has none; the result can still be
		// null.
		Building bld = go.GetComponent<Building> ();
		if (bld == null) {
			bld = go.transform.parent.gameObject.GetComponent<Building> ();
		}

		return bld;
	}

}
