using UnityEngine;

/// <summary>
/// Empty component kept as a scene hook.
/// </summary>
public class PanelCubeController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
