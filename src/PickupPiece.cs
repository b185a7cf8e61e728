/*
 * Clicking a pipe removes it, unless it is unbreakable, after clearing each neighbour's link back
 * to it so no neighbour keeps pointing at the destroyed piece.
 */
using UnityEngine;

public class PickupPiece : MonoBehaviour {


	
	void OnMouseOver(){
		if(Input.GetMouseButtonDown(0)){
			WaterFlow waterFlow = GetComponent<WaterFlow>();
			if(waterFlow.unbreakable){
				return;
			}
			if(waterFlow.left != null){
				waterFlow.left.right = null;
			}
			if(waterFlow.right != null){
				waterFlow.right.left = null;
			}
			if(waterFlow.up != null){
				waterFlow.up.down = null;
			}
			if(waterFlow.down != null){
				waterFlow.down.up = null;
			}
			Destroy(gameObject);
		}
	}
}
