/*
 * Loads a scene by name or quits the application.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	public void LoadLevel(string levelName){
		Application.LoadLevel(levelName);
	}
	public void QuitGame(){
		Application.Quit();
	}
}
