/*
 * Floating text that rises at speedMoveUp and fades from opaque to clear over timeOut seconds,
 * then deactivates itself. Awake copies the TextMesh colour and an optional TextOutline colour,
 * and their alpha is rewritten every frame. OnEnable restarts the timer, so reactivating the
 * object replays the effect, and Reset also moves it back to the position captured in Awake.
 */
using UnityEngine;

public class TextSecretItem : MonoBehaviour {
    public float speedMoveUp;
    public float timeOut;
    float timeTextMesh;
    Color color;
    Color outlineColor;
    Vector3 originPosition;
    public int sortingLayer;
	// Use this for initialization
	void Awake () {
        color=GetComponent<TextMesh>().color;
        if(GetComponent<TextOutline>()!=null)
        {
             outlineColor = GetComponent<TextOutline>().outlineColor;
        }
        
        timeTextMesh = timeOut;
        originPosition = transform.position;
        GetComponent<Renderer>().sortingOrder = sortingLayer;
	}

    void OnEnable()
    {
        timeTextMesh = timeOut;
        color.a = 1;
        outlineColor.a = 1;
    }

	// Update is called once per frame
	void Update () {
        if(timeTextMesh>0)
        {
            timeTextMesh -= Time.deltaTime;
            transform.position += Vector3.up * speedMoveUp * Time.deltaTime;
            // Example: with timeOut 2 and 0.5 seconds left, alpha is 0.5 / 2 = 0.25.
            color.a = timeTextMesh / timeOut;
            outlineColor.a = timeTextMesh / timeOut;
            if (GetComponent<TextOutline>() != null)
            {
                GetComponent<TextOutline>().outlineColor = outlineColor;
            }
            GetComponent<TextMesh>().color = color;
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    public void Reset()
    {
        timeTextMesh = timeOut;
        color.a = 1;
        outlineColor.a = 1;
        transform.position = originPosition;
    }
}
