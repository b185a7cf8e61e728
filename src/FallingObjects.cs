/*
 * Moves a pickup down by fallSpeed each fixed step and destroys it below the level's bottom bound;
 * touching the player adds style and cheese score, raises power-up strength and duration, and
 * respawns the player if deadly.
 */
using UnityEngine;

public class FallingObjects : BaseScript {
	public float fallSpeed;
	public bool deadly;
	public int cheeseScore;
	public int styleModifier;
	public int addPowerupDuration;
	public int setPowerupStrength;

	void Start(){
		// Randomizes per instance: speed gets 0 or 0.01 more, cheese 0 to 999 more, style is
		// multiplied by 1 or 2, duration gets 2 to 7 more.
		fallSpeed += Random.Range(0, 2) / 100.0f;
		cheeseScore += Random.Range(0, 1000);
		styleModifier *= Random.Range(1, 3);
		addPowerupDuration += Random.Range(2, 8);
		setPowerupStrength += Random.Range(0, 1);
	}
	
	void FixedUpdate () {
		Vector3 newPosition = transform.position;
		newPosition.y -= fallSpeed;
		transform.position = newPosition;
		if(transform.position.y < manager.bottomBound){
			Destroy(gameObject);
		}
	}
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player"){
			manager.AddStyle(styleModifier);
			manager.AddCheeseScore(cheeseScore);
			if(navigatorControl.powerUpSpeed < setPowerupStrength){
				navigatorControl.powerUpSpeed = setPowerupStrength;
			}
			navigatorControl.powerUpDuration += addPowerupDuration;
			if(deadly){
				NavigatorControl hitNav = other.GetComponent<NavigatorControl>();
				hitNav.Respawn();
			}
			Destroy(gameObject);
		}
	}
}
