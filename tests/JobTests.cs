using UnityEngine;
using Xunit;
using System.Linq;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's level through the stand-in's steps.
public class JobTests {
	public JobTests(){
		Application.levels["Level1"] = Level.Build;
		Application.LoadLevel("Level1");
		Spawner().gameObject.SetActive(false);
	}

	static ObjectSpawner Spawner(){
		return Scene.roots.Single(g => g.name == "ObjectSpawner").GetComponent<ObjectSpawner>();
	}

	static T One<T>(){
		return Scene.Find<T>().Single();
	}

	static WaterFlow PipeAt(float x, float y){
		return Scene.Find<WaterFlow>().SingleOrDefault(pipe => pipe.transform.position.x == x && pipe.transform.position.y == y);
	}

	static Vector3 Position<T>() where T : Component {
		return One<T>().transform.position;
	}

	static void Drop(int nextControllerIndex = 0){
		One<BuilderControl>().nextControllerIndex = nextControllerIndex;
		Play.Run("Space");
	}

	static WaterFlow DropALeakingPipe(){
		Drop();
		WaterFlow pipe = PipeAt(6, 9);
		pipe.pipeStrength = -1;
		Play.Run("wait 60");
		return pipe;
	}

	static void LayToGoal(){
		Drop();
		Play.Run("D 10");
		Drop();
		Play.Run("D 10");
		Drop();
		Scene.Find<WaterFlow>().ForEach(pipe => pipe.unbreakable = true);
		Play.Run("wait 5");
	}

	[Fact]
	public void CursorMovesACellAndStopsAtTheBounds(){
		Play.Run("D 10");
		Assert.Equal(9, Position<BuilderControl>().x);
		Play.Run("A 100");
		Assert.Equal(3, Position<BuilderControl>().x);
	}

	[Fact]
	public void RotationTurnsTheCursorAndRelabelsThePreviewConnectors(){
		Play.Run("E");
		BuilderControl cursor = One<BuilderControl>();
		Assert.Equal(270, cursor.transform.rotation.eulerAngles.z);
		Assert.Equal(new[] { "up", "down" }, cursor.newPiece.GetComponentsInChildren<WaterConnector>().Select(connector => connector.position));
	}

	[Fact]
	public void FSwitchesToTheNextShapeAfterADropToo(){
		Play.Run("F");
		Assert.Equal("Corner cursor", One<BuilderControl>().gameObject.name);
		Play.Run("F");
		Drop(1);
		Assert.Equal("Corner cursor", One<BuilderControl>().gameObject.name);
		Play.Run("F");
		Assert.Equal("Straight cursor", One<BuilderControl>().gameObject.name);
	}

	[Fact]
	public void SpaceDropsAPieceButNotOverTheRock(){
		BuilderControl first = One<BuilderControl>();
		Drop();
		Assert.NotNull(PipeAt(6, 9));
		Assert.True(One<SoundManager>().pipeset.isPlaying);
		Assert.False(first);
		Play.Run("W 10");
		BuilderControl overRock = One<BuilderControl>();
		Play.Run("Space");
		Assert.Null(PipeAt(6, 12));
		Assert.Same(overRock, One<BuilderControl>());
	}

	[Fact]
	public void LaidPiecesLinkAndCarryTheWaterToTheGoal(){
		LayToGoal();
		WaterFlow source = PipeAt(3, 9), goal = PipeAt(15, 9);
		Assert.Same(source, PipeAt(6, 9).left);
		Assert.Same(PipeAt(9, 9), PipeAt(6, 9).right);
		Assert.Equal(new[] { 3000, 2850, 2708, 2573 }, new[] { PipeAt(6, 9), PipeAt(9, 9), PipeAt(12, 9), goal }.Select(pipe => pipe.inFlow));
		Assert.True(One<WindowImage>().isHappy);
	}

	[Fact]
	public void ALeakingPipeShowsTheLeakingSpriteAndCountsLeakedWater(){
		WaterFlow pipe = DropALeakingPipe();
		Assert.True(pipe.isLeaking);
		Assert.Same(pipe.leaking, pipe.GetComponent<SpriteRenderer>().sprite);
		Assert.True(One<GameManager>().leakedWater >= 10);
		int left = pipe.inFlow - pipe.leakingFlow;
		Assert.Equal(left - left / 20, pipe.outFlow);
	}

	[Fact]
	public void AClickRemovesAPipeAndUnlinksItsNeighboursButNotTheSource(){
		Drop();
		Play.Run("D 10");
		Drop();
		Play.Run("wait 2");
		Play.Run("click 6 9");
		Assert.Null(PipeAt(6, 9));
		Assert.Null(PipeAt(3, 9).right);
		Assert.Null(PipeAt(9, 9).left);
		Play.Run("click 3 9");
		Assert.NotNull(PipeAt(3, 9));
	}

	[Fact]
	public void SuppliedWaterShowsTheVictoryPanelWithTheFinalScore(){
		LayToGoal();
		GameManager manager = One<GameManager>();
		Assert.False(manager.victoryPanel.activeSelf);
		Play.Run("wait 250");
		Assert.True(manager.victoryPanel.activeSelf);
		Assert.Equal(manager.suppliedWater * 10 - manager.leakedWater, manager.finalScore);
		Assert.Equal(manager.finalScore.ToString(), manager.finalScoreText.text);
	}

	[Fact]
	public void AFinishedLevelKeepsItsSuppliedWaterAndFinalScore(){
		LayToGoal();
		Play.Run("wait 250");
		GameManager manager = One<GameManager>();
		int supplied = manager.suppliedWater, finalScore = manager.finalScore;
		Play.Run("wait 100");
		Assert.Equal(supplied, manager.suppliedWater);
		Assert.Equal(finalScore, manager.finalScore);
	}

	[Fact]
	public void FallingObjectsSpawnInRangeAndGoBelowTheBottom(){
		One<NavigatorControl>().transform.position = new Vector3(30, 10, 0);
		ObjectSpawner spawner = Spawner();
		spawner.gameObject.SetActive(true);
		for(int i = 0; i < 250 && Scene.Find<FallingObjects>().Count == 0; i++){
			Play.Run("wait 1");
		}
		FallingObjects falling = Scene.Find<FallingObjects>().First();
		Assert.InRange(falling.transform.position.x, spawner.xStart, spawner.xEnd - 1);
		Assert.Equal(21, falling.transform.position.y);
		spawner.gameObject.SetActive(false);
		Play.Run("wait 250");
		Assert.False(falling);
		Assert.True(falling.transform.position.y < One<GameManager>().bottomBound);
	}

	[Fact]
	public void ACatchAddsCheeseScoreAndStyleAndADeadlyOneRespawnsTheNavigator(){
		NavigatorControl navigator = One<NavigatorControl>();
		GameObject[] spawnObjects = Spawner().spawnObjects;
		FallingObjects cheese = ((GameObject)Object.Instantiate(spawnObjects[0], navigator.transform.position, Quaternion.identity)).GetComponent<FallingObjects>();
		Play.Run("wait 1");
		GameManager manager = One<GameManager>();
		Assert.Equal(cheese.cheeseScore, manager.cheeseScore);
		Assert.Equal(cheese.styleModifier, manager.style);
		Assert.Equal(3, navigator.powerUpSpeed);
		navigator.transform.position = new Vector3(20, 10, 0);
		Object.Instantiate(spawnObjects[1], navigator.transform.position, Quaternion.identity);
		Play.Run("wait 1");
		Assert.Equal(manager.respawnPoint.x, navigator.transform.position.x);
		Assert.Equal(manager.respawnPoint.y, navigator.transform.position.y);
	}

	[Fact]
	public void TheNavigatorMovesFasterUnderAPowerUpAndStaysInBounds(){
		NavigatorControl navigator = One<NavigatorControl>();
		navigator.powerUpSpeed = 3;
		navigator.powerUpDuration = 1;
		Play.Run("RightArrow 10");
		Assert.Equal(2.6, navigator.transform.position.x, 3);
		Play.Run("wait 50");
		Assert.Equal(0, navigator.powerUpSpeed);
		Play.Run("RightArrow 10");
		Assert.Equal(3.6, navigator.transform.position.x, 3);
		Play.Run("LeftArrow 250");
		Assert.Equal(0, navigator.transform.position.x);
	}

	[Fact]
	public void AHeldRepairFixesALeakingPipeAndOneLetGoEarlyFixesNothing(){
		WaterFlow pipe = DropALeakingPipe();
		pipe.unbreakable = true;
		NavigatorControl navigator = One<NavigatorControl>();
		navigator.transform.position = new Vector3(6, 9, 0);
		Play.Run("Return 100");
		Assert.True(navigator.repairing);
		Assert.True(One<progressBar>().objR.enabled);
		Play.Run("wait 1");
		Assert.True(pipe.isLeaking);
		Assert.False(navigator.repairing);
		Play.Run("Return 155");
		Assert.False(pipe.isLeaking);
		Assert.Equal(1, One<GameManager>().pipesRepaired);
		Assert.False(One<progressBar>().objR.enabled);
		Play.Run("wait 100");
		Assert.Equal(0, pipe.leakingFlow);
	}

	[Fact]
	public void LevelsLoadByRegisteredNameOnlyAndTheGameQuits(){
		GameManager before = One<GameManager>();
		Play.Run("goto Nowhere");
		Assert.Same(before, One<GameManager>());
		Play.Run("load Level1");
		Assert.False(before);
		Assert.NotSame(before, One<GameManager>());
		Play.Run("quit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void ASoundThatPlaysIsNotRestarted(){
		SoundManager sound = One<SoundManager>();
		sound.PlaySound(sound.pipeset);
		Play.Run("wait 30");
		sound.PlaySound(sound.pipeset);
		Play.Run("wait 25");
		Assert.False(sound.pipeset.isPlaying);
	}
}
