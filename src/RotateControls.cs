/*
 * Rotates the build cursor 90 degrees with Q and E, tracking its facing in rotation. Each facing
 * has an offset vector; a turn swaps the old offset for the new one in the cursor's position and
 * copies the new one to the BuilderControl's rotationAdjust, which a drop subtracts back out. The
 * turn also relabels the direction string of each WaterConnector on the pending piece, so their
 * links match the turned pipe.
 */
using UnityEngine;

public class RotateControls : MonoBehaviour {
	public enum Rotation{
		UP, LEFT, RIGHT, DOWN
	}
	private Rotation rotation;

	public Vector3 rightAdjust;
	public Vector3 leftAdjust;
	public Vector3 upAdjust;
	public Vector3 downAdjust;
	public BuilderControl builder;
	private KeyCode rotateLeft = KeyCode.Q;
	private KeyCode rotateRight = KeyCode.E;

	// Use this for initialization
	void Start () {
		// Assumes the cursor starts unrotated, as cursors that BuilderControl instantiates with
		// identity rotation do.
		rotation = Rotation.UP;
		builder = GetComponent<BuilderControl>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(rotateRight)){
			Rotate(true);
		}else if(Input.GetKeyDown(rotateLeft)){
			Rotate(false);
		}
	}

	void Rotate(bool right){
		if(right){
			// Negative z turns clockwise in the usual 2D view, matching a right turn.
			transform.Rotate(new Vector3(0,0,-90));
		}else{
			transform.Rotate(new Vector3(0,0,90));
		}

		if(right){
			if(rotation == Rotation.UP){
				rotation = Rotation.RIGHT;
				builder.rotationAdjust = rightAdjust;
				// Removing the old offset before adding the new keeps exactly one offset applied:
				// with upAdjust (0,0) and rightAdjust (0.5,0.5), an UP to RIGHT turn moves the
				// cursor by (0.5,0.5).
				Vector3 turnPosition = transform.position;
				turnPosition -= upAdjust;
				turnPosition += rightAdjust;
				transform.position = turnPosition;
			}else if(rotation == Rotation.RIGHT){
				rotation = Rotation.DOWN;
				builder.rotationAdjust = downAdjust;
				Vector3 turnPosition = transform.position;
				turnPosition -= rightAdjust;
				turnPosition += downAdjust;
				transform.position = turnPosition;
			}else if(rotation == Rotation.DOWN){
				rotation = Rotation.LEFT;
				builder.rotationAdjust = leftAdjust;
				Vector3 turnPosition = transform.position;
				turnPosition -= downAdjust;
				turnPosition += leftAdjust;
				transform.position = turnPosition;
			}else if(rotation == Rotation.LEFT){
				rotation = Rotation.UP;
				builder.rotationAdjust = upAdjust;
				Vector3 turnPosition = transform.position;
				turnPosition -= leftAdjust;
				turnPosition += upAdjust;
				transform.position = turnPosition;
			}
		}else{
			if(rotation == Rotation.UP){
				rotation = Rotation.LEFT;
				builder.rotationAdjust = leftAdjust;
				Vector3 turnPosition = transform.position;
				turnPosition -= upAdjust;
				turnPosition += leftAdjust;
				transform.position = turnPosition;
			}else if(rotation == Rotation.RIGHT){
				rotation = Rotation.UP;
				builder.rotationAdjust = upAdjust;
				Vector3 turnPosition = transform.position;
				turnPosition -= rightAdjust;
				turnPosition += upAdjust;
				transform.position = turnPosition;
			}else if(rotation == Rotation.DOWN){
				rotation = Rotation.RIGHT;
				builder.rotationAdjust = rightAdjust;
				Vector3 turnPosition = transform.position;
				turnPosition -= downAdjust;
				turnPosition += rightAdjust;
				transform.position = turnPosition;
			}else if(rotation == Rotation.LEFT){
				rotation = Rotation.DOWN;
				builder.rotationAdjust = downAdjust;
				Vector3 turnPosition = transform.position;
				turnPosition -= leftAdjust;
				turnPosition += downAdjust;
				transform.position = turnPosition;
			}
		}

		// Only the connectors' labels change here; the piece itself takes the cursor's rotation
		// when dropped. A right turn relabels up as right and left as up.
		WaterConnector[] newWaterConnectors = builder.newPiece.GetComponentsInChildren<WaterConnector>();
		foreach(WaterConnector waterConnector in newWaterConnectors){
			waterConnector.position = 
				RotationToString(NextRotation(StringToRotation(waterConnector.position), right));
		}
	}

	/// <summary>
	/// Steps one quarter turn through UP, RIGHT, DOWN, LEFT, forwards for a right turn and
	/// backwards for a left one; the final return is reached by none of the four values.
	/// </summary>
	Rotation NextRotation(Rotation currentRotation, bool right){
		if(right){
			if(currentRotation == Rotation.UP){
				return Rotation.RIGHT;
			}else if(currentRotation == Rotation.RIGHT){
				return Rotation.DOWN;
			}else if(currentRotation == Rotation.DOWN){
				return Rotation.LEFT;
			}else if(currentRotation == Rotation.LEFT){
				return Rotation.UP;
			}
		}else{
			if(currentRotation == Rotation.UP){
				return Rotation.LEFT;
			}else if(currentRotation == Rotation.RIGHT){
				return Rotation.UP;
			}else if(currentRotation == Rotation.DOWN){
				return Rotation.RIGHT;
			}else if(currentRotation == Rotation.LEFT){
				return Rotation.DOWN;
			}
		}
		return Rotation.UP;
	}

	string RotationToString(Rotation currentRotation){
		if(currentRotation == Rotation.UP){
			return "up";
		}else if(currentRotation == Rotation.RIGHT){
			return "right";
		}else if(currentRotation == Rotation.DOWN){
			return "down";
		}else if(currentRotation == Rotation.LEFT){
			return "left";
		}
		return "up";
	}

	/// <summary>
	/// Unknown strings map to UP, so a mislabelled connector is treated as facing up.
	/// </summary>
	Rotation StringToRotation(string rotationString){
		if(rotationString == "up"){
			return Rotation.UP;
		}else if(rotationString == "right"){
			return Rotation.RIGHT;
		}else if(rotationString == "down"){
			return Rotation.DOWN;
		}else if(rotationString == "left"){
			return Rotation.LEFT;
		}
		return Rotation.UP;
	}
}
