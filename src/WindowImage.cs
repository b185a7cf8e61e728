/*
 * Shows a happy sprite while the parent pipe's inflow is at least 1000 and a sad one below that.
 */
using UnityEngine;

public class WindowImage : MonoBehaviour {

    public Sprite happy;
    public Sprite sad;
    public SpriteRenderer renderer;
    public bool isHappy;
    public WaterFlow flow;

	void Start () {
        renderer = GetComponent<SpriteRenderer> ();
        renderer.sprite = sad;
		flow = GetComponentInParent<WaterFlow> ();
	}

    void FixedUpdate () {
        // Switch is only called when the state must change, so the sprite is not reassigned every
        // step.
        if(flow.inFlow < 1000) {
            if (isHappy) { Switch(); }
        } else {
            if (!isHappy) { Switch(); }
        }
    }

    public void Switch () {
        isHappy = !isHappy;
        if (isHappy) {
            renderer.sprite = happy;
        } else {
            renderer.sprite = sad;
        }
    }
}
