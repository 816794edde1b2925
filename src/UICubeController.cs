using UnityEngine;

/// <summary>
/// Animation-event target that forwards to PanelGotCard and hides itself.
/// </summary>
public class UICubeController : MonoBehaviour {

	public PanelGotCard panelGotCard;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void ShowCard()
	{
		panelGotCard.ShowCard();
	}
	public void Disable()
	{
		gameObject.SetActive(false);
	}
}
