using UnityEngine;

/// <summary>
/// Start and Update do nothing.
/// </summary>
public class Control_suelo : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
