using UnityEngine;

/// <summary>
/// Carries no logic; it only marks a point in the scene.
/// </summary>
public class TargetPoint : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
