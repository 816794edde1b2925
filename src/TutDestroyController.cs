/*
 * Runs the tutorial step in which listed objects must be destroyed. Active shows the fire button
 * and the tutorial character after 0.5 seconds. Update then checks every object each frame and,
 * once all are inactive, finishes a single time: it completes the character, shows panelGo and
 * releases the area's camera bounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutDestroyController : MonoBehaviour {
    public GameObject[] objectToDestroy;
    public TutCharacter tutCharacter;
    public TutAreaController tutAreaController;
    public GameObject panelGo;
    public GameObject buttonFire;
    /// <summary>
    /// Set once the step completes, so completion is not repeated on later frames.
    /// </summary>
    bool isFinish=false;
    HashSet<GameObject> destroyed = new HashSet<GameObject>();
	// Use this for initialization
	void Start () {
        
	}

    public void Active()
    {
        StartCoroutine(IEShowCharacter());
    }
	// Update is called once per frame
	void Update () {
        // check starts true and any object still active clears it, so completion needs every
        // object inactive in the same frame; with an empty list the step never completes.
        bool check = true;
        if(!isFinish&&objectToDestroy.Length>0)
        {
            
            // Each object advances the bubble one page the first time it is seen inactive;
            // ChangeContent stops at the last page.
            for (int i=0; i<objectToDestroy.Length; i++)
            {
                if(!objectToDestroy[i].activeInHierarchy)
                {
                    if (destroyed.Add(objectToDestroy[i]))
                        tutCharacter.ChangeContent();
                }
                else
                {
                    check = false;
                }
            }
            if(check)
            {
                isFinish = true;
                tutCharacter.Complete();
                panelGo.SetActive(true);
                tutAreaController.Deactive();
            }
        }
	}

    IEnumerator IEShowCharacter()
    {
        yield return new WaitForSeconds(0.5f);
        buttonFire.SetActive(true);
        tutCharacter.gameObject.SetActive(true);
        tutCharacter.ShowContent();
    }
}
