using UnityEngine;

public class NavigatorControl : BaseScript {
	public int powerUpSpeed;
	public int powerUpDuration;
	public bool repairing;

	private KeyCode moveLeft = KeyCode.LeftArrow;
	private KeyCode moveRight = KeyCode.RightArrow;
	private KeyCode moveUp = KeyCode.UpArrow;
	private KeyCode moveDown = KeyCode.DownArrow;
	private KeyCode repair = KeyCode.Return;
	private int speed = 5;
	private float repairTime = 3;
	private float repairHeld;
	private float oneSecondUpdate;
	private WaterFlow leakingPipe;

	void FixedUpdate(){
		oneSecondUpdate += Time.fixedDeltaTime;
		if(oneSecondUpdate >= 1){
			oneSecondUpdate -= 1;
			if(powerUpDuration > 0){
				powerUpDuration -= 1;
				if(powerUpDuration == 0){
					powerUpSpeed = 0;
				}
			}
		}

		// NAVIGATOR MOVEMENT
		float distance = (powerUpDuration > 0 ? speed + powerUpSpeed : speed) * Time.fixedDeltaTime;
		Vector3 newPosition = transform.position;
		if(Input.GetKey(moveLeft)){
			newPosition.x -= distance;
			sound.PlaySound(sound.walking);
		}else if(Input.GetKey(moveRight)){
			newPosition.x += distance;
			sound.PlaySound(sound.walking);
		}
		if(Input.GetKey(moveUp)){
			newPosition.y += distance;
			sound.PlaySound(sound.climbing);
		}else if(Input.GetKey(moveDown)){
			newPosition.y -= distance;
			sound.PlaySound(sound.climbing);
		}
		newPosition.x = System.Math.Min(System.Math.Max(newPosition.x, manager.leftBound), manager.rightBound);
		newPosition.y = System.Math.Min(System.Math.Max(newPosition.y, manager.bottomBound), manager.topBound);
		transform.position = newPosition;

		// REPAIR
		if(leakingPipe != null && leakingPipe.isLeaking && Input.GetKey(repair)){
			repairing = true;
			sound.PlayRandomSound(sound.repairSounds);
			repairHeld += Time.fixedDeltaTime;
			if(repairHeld >= repairTime){
				leakingPipe.FixLeak();
				manager.AddRepairedPipe(1);
				repairing = false;
				repairHeld = 0;
			}
		}else{
			repairing = false;
			repairHeld = 0;
		}
	}

	void OnTriggerStay2D(Collider2D other){
		WaterFlow pipe = other.GetComponent<WaterFlow>();
		if(pipe != null && pipe.isLeaking){
			leakingPipe = pipe;
		}
	}

	void OnTriggerExit2D(Collider2D other){
		if(other.GetComponent<WaterFlow>() == leakingPipe){
			leakingPipe = null;
		}
	}

	public void Respawn(){
		transform.position = manager.respawnPoint;
		leakingPipe = null;
		repairing = false;
	}
}
