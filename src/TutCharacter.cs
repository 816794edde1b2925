/*
 * A tutorial speech bubble that pages through content. ShowContent opens the bubble and its first
 * page after 0.2 seconds. ChangeContent hides the current page and shows the next, and Complete
 * shows the completion object, hides the current page and closes the bubble one second later.
 */
using UnityEngine;
using System.Collections;

public class TutCharacter : MonoBehaviour {
    public GameObject objectContent;
    public GameObject[] content;
    public GameObject tutCompleted;
    int indexContent;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowContent()
    {
        StartCoroutine(IEShowContent());
       
    }

    IEnumerator IEShowContent()
    {
        yield return new WaitForSeconds(0.2f);
        objectContent.SetActive(true);
        content[0].SetActive(true);
    }
    public void ChangeContent()
    {
        // Example: with 3 pages indexContent goes from 0 to 1 to 2, and later calls do nothing.
        if(indexContent<content.Length-1 )
        {
            indexContent++;
            content[indexContent-1].SetActive(false);
            content[indexContent].SetActive(true);
        }
    }

    public void Complete()
    {
        tutCompleted.SetActive(true);
        content[indexContent].SetActive(false);
        Invoke("DisableTut", 1f);
    }

    void DisableTut()
    {
        objectContent.SetActive(false);
    }
}
