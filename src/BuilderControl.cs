/*
 * Drives the build cursor: WASD moves it in steps inside the level bounds, F swaps it for another
 * cursor prefab and Space places its pipe. Awake parks a new pipe far away; a drop moves that pipe
 * under the cursor, spawns the next cursor and destroys this one. BuildingBlocker triggers are
 * counted to forbid drops, and key presses caught in Update are consumed in FixedUpdate.
 */
using UnityEngine;

public class BuilderControl : BaseScript {	
	public GameObject pieceToDrop;
	
	private KeyCode moveLeft = KeyCode.A;
	private KeyCode moveRight = KeyCode.D;
	private KeyCode moveUp = KeyCode.W;
	private KeyCode moveDown = KeyCode.S;
	private KeyCode switchPiece = KeyCode.F;
	private KeyCode dropPiece = KeyCode.Space;
	/// <summary>
	/// Fixed steps between moves while a key is held; 10 steps is 0.2 s at Unity's default 0.02 s
	/// fixed step.
	/// </summary>
	private int updateSpeed = 10;
	private int updatesSinceLastMove = 0;
	public int horizontalDistance = 3;
	public int verticalDistance = 3;
	public bool canDrop;

	public GameObject[] transparentControllers;
	public Vector3 centerAdjust;
	public Vector3 rotationAdjust;

	public GameObject newPiece;

	/// <summary>
	/// Number of BuildingBlocker triggers currently overlapped; a count rather than a flag, so
	/// leaving one of two blockers still blocks.
	/// </summary>
	public int blockers;
	public int nextControllerIndex;
	public int currentControllerIndex;
	private bool switchPressed;
	private bool dropPressed;

	void Awake(){
		SetManager();
		rotationAdjust = new Vector3(0, 0, 0);
		newPiece = Instantiate(pieceToDrop, new Vector3(9001, 9001, 9001), Quaternion.identity) as GameObject;
		canDrop = true;
		nextControllerIndex = Random.Range(0, transparentControllers.Length);
	}

	void InstantiatePiece(){
		
	}

	void Update(){
		// GetKeyDown is true for one rendered frame, which may run no FixedUpdate, so presses are
		// OR-latched here and cleared at the end of FixedUpdate.
		switchPressed |= Input.GetKeyDown(switchPiece);
		dropPressed |= Input.GetKeyDown(dropPiece);
	}

	void FixedUpdate(){

		canDrop = blockers == 0;

		updatesSinceLastMove += 1;
		// One direction moves per step, tried left, right, up, down; the cursor stays more than 3
		// units inside each bound, and the counter resets only on a move.
		if(updatesSinceLastMove >= updateSpeed)
		{
			// BUILDER MOVEMENT
			if(Input.GetKey(moveLeft) && transform.position.x > manager.leftBound + 3)
			{
				Move(-horizontalDistance, 0);
				updatesSinceLastMove = 0;
			}
			else if(Input.GetKey(moveRight) && transform.position.x < manager.rightBound - 3)
			{
				Move(horizontalDistance, 0);
				updatesSinceLastMove = 0;
			}
			else if(Input.GetKey(moveUp) && transform.position.y < manager.topBound  - 3)
			{
				Move(0, verticalDistance);
				updatesSinceLastMove = 0;
			}
			else if(Input.GetKey(moveDown) && transform.position.y > manager.bottomBound + 3)
			{
				Move(0, -verticalDistance);
				updatesSinceLastMove = 0;
			}
		}

		// TRIGGER BUTTONS
		if(switchPressed){
			// Switching goes to the prefab after this cursor's own index, wrapping to 0: index 2
			// of 3 prefabs goes to 0.
			int nextControllerIndex = currentControllerIndex + 1;
			if(nextControllerIndex >= transparentControllers.Length){
				nextControllerIndex = 0;
			}
			Destroy(newPiece);
			SpawnController(nextControllerIndex);
		}
		if(canDrop && dropPressed){
			sound.PlaySound(sound.pipeset);

			GameObject nextController = transparentControllers[nextControllerIndex];
			BuilderControl nextControl = nextController.GetComponent<BuilderControl>();
			
			Vector3 newPosition = transform.position;
			newPiece.transform.position = newPosition;
			// The new cursor lands at this one plus the difference of the two prefabs'
			// centerAdjust, minus this cursor's rotation offset: cursor (3,3), centerAdjust
			// (0.5,0) to (1,0), rotationAdjust (0,0.5) gives (3.5,2.5).
			newPosition.x += nextControl.centerAdjust.x - centerAdjust.x;
			newPosition.y += nextControl.centerAdjust.y - centerAdjust.y;
			newPosition.x -= rotationAdjust.x;
			newPosition.y -= rotationAdjust.y;

			nextController = Instantiate(nextController, newPosition, Quaternion.identity) as GameObject;
			nextController.GetComponent<BuilderControl>().currentControllerIndex = nextControllerIndex;
			newPiece.transform.rotation = transform.rotation;

			newPiece.GetComponent<WaterFlow>().FixLeak();

			Destroy(gameObject);
		}
		switchPressed = dropPressed = false;
	}

	void Move(int x, int y){
		Vector3 newPosition = gameObject.transform.position;
		newPosition.x += x;
		newPosition.y += y;
		gameObject.transform.position = newPosition;
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.tag == "BuildingBlocker") 
		{
			blockers += 1;
			canDrop = false;
		}
	}
	void OnTriggerExit2D(Collider2D other){
		if(other.gameObject.tag == "BuildingBlocker") 
		{
			blockers -= 1;
			canDrop = blockers == 0;
		}
	}

	/// <summary>
	/// Uses the same placement as a drop, but copies no rotation, calls no FixLeak and gives the
	/// new cursor a fresh random next index.
	/// </summary>
	void SpawnController(int index){
		GameObject nextController = transparentControllers[index];
		BuilderControl nextControl = nextController.GetComponent<BuilderControl>();
		
		Vector3 newPosition = transform.position;
		newPiece.transform.position = newPosition;
		newPosition.x += nextControl.centerAdjust.x - centerAdjust.x;
		newPosition.y += nextControl.centerAdjust.y - centerAdjust.y;
		newPosition.x -= rotationAdjust.x;
		newPosition.y -= rotationAdjust.y;
		
		nextController = Instantiate(nextController, newPosition, Quaternion.identity) as GameObject;
		nextControl = nextController.GetComponent<BuilderControl>();

		nextControl.currentControllerIndex = index;
		nextControl.nextControllerIndex = Random.Range(0, transparentControllers.Length);

		Destroy(gameObject);
	}
}
