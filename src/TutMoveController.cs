/*
 * Runs the tutorial step in which the player touches a sequence of target points. Start gives each
 * TutPointTarget a reference back to this controller. Active enables the buttons after 0.2
 * seconds, then 0.3 seconds later shows the character and the first target. Each target calls
 * ChangeTarget when it disappears, which shows the next target and page, or after the last target
 * finishes the step.
 */
using UnityEngine;
using System.Collections;

public class TutMoveController : MonoBehaviour {
    public TutPointTarget[] targets;
    public TutCharacter tutCharacter;
    public TutAreaController tutAreaController;
    public GameObject panelGo;
    public GameObject[] buttonEnable;
    int index;
	// Use this for initialization
	void Start () {
        for (var i = 0; i < targets.Length; i++)
        {
            targets[i].controller = this;
        }
        
	}

    public void Active()
    {
        StartCoroutine(IEShowCharacter());
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void ChangeTarget()
    {
        // Example: with 3 targets the first two calls raise index to 1 and 2 and show those
        // targets; the third reaches 3 and completes the step.
        index++;
        if(index<targets.Length)
        {
            targets[index].gameObject.SetActive(true);
            tutCharacter.ChangeContent();
        }
        else
        {
            tutCharacter.Complete();
            panelGo.SetActive(true);
            tutAreaController.Deactive();
        }
    }

    IEnumerator IEShowCharacter()
    {
        yield return new WaitForSeconds(0.2f);
        for(int i=0;i<buttonEnable.Length;i++)
        {
            buttonEnable[i].SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        tutCharacter.gameObject.SetActive(true);
        tutCharacter.ShowContent();
        targets[0].gameObject.SetActive(true);
    }
}
