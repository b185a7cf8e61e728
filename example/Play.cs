using UnityEngine;
using System.Collections.Generic;
using System.Linq;

// Plays the level from typed commands and shows what the screen would.
public static class Play {
	public static void Run(string line){
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		int steps = 1;
		bool counted = words.Length == 1 || words.Length == 2 && int.TryParse(words[1], out steps);
		if(counted && System.Enum.TryParse(command, out KeyCode key) && key.ToString() == command){
			Input.Press(key);
			Scene.Step(false);
			Steps(steps);
			Input.held.Clear();
		}else if(counted && command == "wait"){
			Steps(steps);
		}else if(command == "click" && words.Length == 3 && int.TryParse(words[1], out int x) && int.TryParse(words[2], out int y)){
			Input.Click(new Vector3(x, y, 0));
			Steps(1);
		}else if(command == "load" && words.Length == 2){
			Scene.Find<LevelLoader>()[0].LoadLevel(words[1]);
		}else if(command == "goto" && words.Length == 2){
			Scene.Find<GameManager>()[0].GoToLevel(words[1]);
		}else if(command == "quit"){
			Scene.Find<LevelLoader>()[0].QuitGame();
		}else{
			System.Console.WriteLine("Unknown command: " + line);
		}
	}

	static void Steps(int steps){
		for(int i = 0; i < steps; i++){
			Scene.Step();
		}
	}

	public static string Show(){
		List<string> screen = new List<string>();
		GameManager manager = Scene.Find<GameManager>()[0];
		screen.Add(string.Join(" | ", manager.waterSuppliedText.text, manager.waterLeakedText.text, manager.pipesRepairedText.text, manager.cheeseScoreText.text, manager.styleScoreText.text));
		if(manager.victoryPanel.activeSelf){
			screen.Add("Victory! Final score: " + manager.finalScoreText.text);
		}
		foreach(BuilderControl cursor in Scene.Find<BuilderControl>()){
			screen.Add(cursor.gameObject.name + " at " + At(cursor) + ", rotation " + cursor.transform.rotation.eulerAngles.z + (cursor.canDrop ? ", can drop" : ", can't drop"));
		}
		foreach(WaterFlow pipe in Scene.Find<WaterFlow>().Where(pipe => pipe.transform.position.x < 9000)){
			WaterFlow[] links = { pipe.left, pipe.right, pipe.up, pipe.down };
			string linked = string.Join(" ", new[] { "left", "right", "up", "down" }.Where((side, i) => links[i] != null));
			screen.Add(pipe.gameObject.name + " at " + At(pipe) + ": in " + pipe.inFlow + ", out " + pipe.outFlow + (pipe.isLeaking ? ", leaking" : "") + ", linked: " + linked);
		}
		foreach(WindowImage house in Scene.Find<WindowImage>()){
			screen.Add("House at " + At(house) + (house.isHappy ? " is happy" : " is sad"));
		}
		foreach(NavigatorControl navigator in Scene.Find<NavigatorControl>()){
			screen.Add("Navigator at " + At(navigator) + ", power-up speed " + navigator.powerUpSpeed + " for " + navigator.powerUpDuration + " s" + (navigator.repairing ? ", repairing" : ""));
		}
		foreach(progressBar bar in Scene.Find<progressBar>().Where(bar => bar.objR && bar.objR.enabled)){
			screen.Add("Repair bar shown");
		}
		foreach(FallingObjects falling in Scene.Find<FallingObjects>()){
			screen.Add(falling.gameObject.name + " falling at " + At(falling));
		}
		screen.Add("Sounds playing: " + string.Join(", ", Scene.Find<AudioSource>().Where(sound => sound.isPlaying).Select(sound => sound.gameObject.name)));
		screen.Add("Level: " + Application.loadedLevelName);
		return string.Join("\n", screen);
	}

	static string At(Component component){
		Vector3 position = component.transform.position;
		return "(" + position.x.ToString("0.##") + ", " + position.y.ToString("0.##") + ")";
	}
}
