using UnityEngine;

public class progressBar : MonoBehaviour {

	Animator Bar;
	public bool progressBarAppear;

	public NavigatorControl McCheese;

	public Renderer objR; 
	
	// Use this for initialization
	void Start () {
		objR = GetComponent<Renderer>();
		Bar = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		// The bar's renderer is shown only while McCheese is repairing, checked every frame.
		if (McCheese.repairing) {
			objR.enabled = true;
		} else {
			objR.enabled = false;
		}

		if (Bar != null) {
			Bar.SetBool ("ProgressShow", progressBarAppear);
		}
	}
}
