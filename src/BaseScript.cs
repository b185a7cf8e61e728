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
	/// Requires objects tagged GameController, Player and Jukebox in the scene; a missing one makes
	/// the following GetComponent call fail.
	/// </summary>
	public void SetManager(){
		GameObject gameController = GameObject.FindWithTag("GameController");
		manager = gameController.GetComponent<GameManager>();
		navigatorControl = GameObject.FindWithTag("Player").GetComponent<NavigatorControl>();

		GameObject _sound = GameObject.FindGameObjectWithTag("Jukebox");
		sound = _sound.GetComponent<SoundManager>();
	}
}
