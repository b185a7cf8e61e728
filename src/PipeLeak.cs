using UnityEngine;

/// <summary>
/// Has no behaviour; it acts only as a component marker.
/// </summary>
public class PipeLeak : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
