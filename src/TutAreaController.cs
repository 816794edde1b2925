/*
 * Locks the camera to one screen of a tutorial area. Awake works out half the screen width in
 * world units. Active runs from Start when isAutoActive is set, or when an ICharacterBehavior
 * stays in the trigger. It places the two bound objects at the screen edges, clamps the
 * ProCamera2D boundaries to match, disables its own trigger and sends Active to the content
 * object. Deactive lifts the right boundary and hides the bounds.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class TutAreaController : MonoBehaviour {
    public GameObject boundLeft;
    public GameObject boundRight;
    public ProCamera2DNumericBoundaries camBound;
    public GameObject content;
    public bool isAutoActive;
    Camera mainCam;
    float screenW;
	// Use this for initialization
	void Start () {
        if(isAutoActive)
        {
            Active();
        }
	}

    void Awake()
    {
        mainCam = camBound.GetComponent<Camera>();
        // orthographicSize is half the view height, so multiplying by the aspect ratio gives half
        // the width. Example: size 5 on a 1920 by 1080 screen gives 5 * 1920 / 1080 ≈ 8.89.
        screenW = mainCam.orthographicSize * Screen.width / Screen.height;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void Active()
    {
        boundLeft.SetActive(true);
        boundRight.SetActive(true);
        boundLeft.transform.position = mainCam.transform.position - new Vector3(screenW, 0, 0);
        boundRight.transform.position = mainCam.transform.position + new Vector3(screenW, 0, 0);
        camBound.LeftBoundary = mainCam.transform.position.x - screenW;
        camBound.RightBoundary = mainCam.transform.position.x + screenW;
        // Disabling the trigger stops OnTriggerStay2D from running Active again every frame.
        GetComponent<BoxCollider2D>().enabled = false;
        content.SendMessage("Active");
    }

    public void Deactive()
    {
        // Only the right boundary moves, 100 units past the camera; the left boundary stays where
        // Active put it.
        camBound.RightBoundary = mainCam.transform.position.x + 100;
        boundLeft.SetActive(false);
        boundRight.SetActive(false);
    }

    public void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.GetComponent<ICharacterBehavior>() != null)
        {
            Active();
        }
    }
}
