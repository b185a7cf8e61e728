/*
 * Base class that, on Awake, finds the GameManager, the player's NavigatorControl and the
 * SoundManager through the GameController, Player and Jukebox tags.
 */
using UnityEngine;

public class BaseScript : MonoBehaviour {

	public NavigatorControl navigatorControl;
	public GameManager manager;
	public SoundManager sound;

	void Awake(){
		SetManager();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Subclasses that declare their own Awake, as BuilderControl does, must call this themselves.
	/// </summary>
	public void SetManager(){
		manager = GameObject.FindWithTag("GameController").GetComponent<GameManager>();
		navigatorControl = GameObject.FindWithTag("Player").GetComponent<NavigatorControl>();

		sound = GameObject.FindGameObjectWithTag("Jukebox").GetComponent<SoundManager>();
	}
}
