/*
 * Sits on a pipe end: Start caches the parent WaterFlow and child particles, contact with another
 * connector links both WaterFlows as neighbours by this end's direction, and the particle spray
 * shows outflow until connected.
 */
using UnityEngine;

public class WaterConnector : MonoBehaviour {
	public string position;
	public WaterFlow myWaterFlow;
	public GameObject collision;
	public ParticleSystem water;

	void Start(){
		myWaterFlow = gameObject.GetComponentInParent<WaterFlow>();
		water = gameObject.GetComponentInChildren<ParticleSystem>();
	}

	void FixedUpdate(){
		if(collision != null){
			water.Clear();
			water.Stop();
		}
		// Integer division: an outFlow of 250 emits 2 particles per second.
		water.emissionRate = myWaterFlow.outFlow/100;
	}

	void OnTriggerStay2D(Collider2D other){
		if(other.gameObject.tag == "WaterConnector"){
			collision = other.gameObject;
			WaterConnector otherConnector = other.gameObject.GetComponent<WaterConnector>();
			WaterFlow otherWaterFlow = otherConnector.myWaterFlow;
			// Links are set both ways, so a right end also makes the other pipe's left point back
			// here.
			if(otherWaterFlow != null && myWaterFlow != null){
				if(position == "right"){
					myWaterFlow.right = otherWaterFlow;
					otherWaterFlow.left = myWaterFlow;
				}else if(position == "left"){
					myWaterFlow.left = otherWaterFlow;
					otherWaterFlow.right = myWaterFlow;
				}else if(position == "up"){
					myWaterFlow.up = otherWaterFlow;
					otherWaterFlow.down = myWaterFlow;
				}else if(position == "down"){
					myWaterFlow.down = otherWaterFlow;
					otherWaterFlow.up = myWaterFlow;
				}
			}
		}
	}
}
