using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// The level as its scene would build it; the values are the inspector's, a cell is 3 units.
public static class Level {
	public static void Build(){
		GameManager manager = new GameObject("GameManager") { tag = "GameController" }.AddComponent<GameManager>();
		manager.rightBound = 30;
		manager.topBound = 21;
		manager.waterSuppliedGoal = 100;
		manager.goals = new List<WaterFlow>();
		manager.waterSuppliedText = Label("WaterSupplied", null);
		manager.waterLeakedText = Label("WaterLeaked", null);
		manager.pipesRepairedText = Label("PipesRepaired", null);
		manager.cheeseScoreText = Label("CheeseScore", null);
		manager.styleScoreText = Label("StyleScore", null);
		manager.victoryPanel = new GameObject("VictoryPanel") { activeSelf = false };
		manager.finalScoreText = Label("FinalScore", manager.victoryPanel);

		GameObject jukebox = new GameObject("SoundManager") { tag = "Jukebox" };
		SoundManager sound = jukebox.AddComponent<SoundManager>();
		sound.walking = Sound("walking", jukebox);
		sound.repairSounds = new AudioSource[] { Sound("repair1", jukebox), Sound("repair2", jukebox) };
		sound.climbing = Sound("climbing", jukebox);
		sound.pipeset = Sound("pipeset", jukebox);
		sound.waterflowing = Sound("waterflowing", jukebox);
		sound.waterfade = Sound("waterfade", jukebox);
		sound.waterStart = Sound("waterStart", jukebox);
		sound.leak = Sound("leak", jukebox);
		sound.music1 = Sound("music1", jukebox);
		sound.music2 = Sound("music2", jukebox);

		GameObject navigator = new GameObject("Navigator") { tag = "Player" };
		navigator.transform.position = new Vector3(1, 1, 1);
		navigator.AddComponent<Collider2D>();
		NavigatorControl navigatorControl = navigator.AddComponent<NavigatorControl>();

		WaterFlow source = Pipe("Source", false, new Vector3(3, 9, 0), "right");
		source.source = true;
		source.outFlow = 3000;
		source.unbreakable = true;
		WaterFlow goal = Pipe("Goal", false, new Vector3(15, 9, 0), "left");
		goal.tag = "GoalPipe";
		goal.unbreakable = true;
		GameObject house = new GameObject("House", goal.gameObject);
		WindowImage window = house.AddComponent<WindowImage>();
		window.happy = new Sprite("happy");
		window.sad = new Sprite("sad");
		house.AddComponent<SpriteRenderer>();

		GameObject[] controllers = {
			Controller("Straight cursor", Pipe("Straight", true, new Vector3(), "left", "right")),
			Controller("Corner cursor", Pipe("Corner", true, new Vector3(), "left", "up"))
		};
		foreach(GameObject controller in controllers){
			controller.GetComponent<BuilderControl>().transparentControllers = controllers;
		}

		GameObject rock = new GameObject("Rock") { tag = "BuildingBlocker" };
		rock.transform.position = new Vector3(6, 12, 0);
		rock.AddComponent<Collider2D>().size = new Vector3(3, 3, 0);

		GameObject spawnerObject = new GameObject("ObjectSpawner");
		spawnerObject.transform.position = new Vector3(0, 21, 0);
		ObjectSpawner spawner = spawnerObject.AddComponent<ObjectSpawner>();
		spawner.spawnObjects = new GameObject[] { Falling("Cheese", false, 100, 10), Falling("Deadly", true, 0, 0) };
		spawner.spawnRate = 2;
		spawner.variation = 0.5f;
		spawner.xEnd = 30;

		GameObject bar = new GameObject("ProgressBar");
		bar.AddComponent<progressBar>().McCheese = navigatorControl;
		bar.AddComponent<SpriteRenderer>();
		bar.AddComponent<Animator>();
		new GameObject("LevelLoader").AddComponent<LevelLoader>();

		Object.Instantiate(controllers[0], new Vector3(6, 9, 0), Quaternion.identity);
	}

	static Text Label(string name, GameObject parent){
		return new GameObject(name, parent).AddComponent<Text>();
	}

	static AudioSource Sound(string name, GameObject jukebox){
		return new GameObject(name, jukebox).AddComponent<AudioSource>();
	}

	static WaterFlow Pipe(string name, bool prefab, Vector3 position, params string[] sides){
		GameObject pipe = new GameObject(name, null, prefab);
		pipe.transform.position = position;
		WaterFlow flow = pipe.AddComponent<WaterFlow>();
		flow.normal = new Sprite(name);
		flow.leaking = new Sprite(name + " leaking");
		flow.pipeStrength = 14000;
		pipe.AddComponent<SpriteRenderer>().sprite = flow.normal;
		pipe.AddComponent<PickupPiece>();
		pipe.AddComponent<Collider2D>().size = new Vector3(3, 3, 0);
		new GameObject("Leak", pipe) { tag = "Leak" }.AddComponent<ParticleSystem>();
		foreach(string side in sides){
			GameObject connector = new GameObject(side, pipe) { tag = "WaterConnector" };
			connector.transform.position = position + new Vector3(side == "left" ? -1.5f : side == "right" ? 1.5f : 0, side == "up" ? 1.5f : 0, 0);
			connector.AddComponent<WaterConnector>().position = side;
			connector.AddComponent<Collider2D>();
			new GameObject("Water", connector).AddComponent<ParticleSystem>();
		}
		return flow;
	}

	static GameObject Controller(string name, WaterFlow piece){
		GameObject controller = new GameObject(name, null, true);
		controller.AddComponent<BuilderControl>().pieceToDrop = piece.gameObject;
		controller.AddComponent<RotateControls>();
		controller.AddComponent<Collider2D>().size = new Vector3(2.8f, 2.8f, 0);
		return controller;
	}

	static GameObject Falling(string name, bool deadly, int cheeseScore, int style){
		GameObject falling = new GameObject(name, null, true);
		FallingObjects fallingObject = falling.AddComponent<FallingObjects>();
		fallingObject.fallSpeed = 0.1f;
		fallingObject.deadly = deadly;
		fallingObject.cheeseScore = cheeseScore;
		fallingObject.styleModifier = style;
		fallingObject.addPowerupDuration = 3;
		fallingObject.setPowerupStrength = deadly ? 0 : 3;
		falling.AddComponent<Collider2D>();
		falling.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		return falling;
	}
}
