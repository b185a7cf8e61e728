/*
 * Collects the GoalPipe WaterFlows at Start, adds each one's inflow to supplied water once per
 * second, and ends the level when supplied water reaches waterSuppliedGoal. Other scripts add
 * cheese, style, leaks and repairs through the Add methods, which stop counting once Finish sets
 * finished, freezing the totals Finish scores. Every fixed step rewrites the score texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {
	public List<WaterFlow> goals;
	
	public bool finished;
	public GameObject victoryPanel;
	
	public float leftBound;
	public float rightBound;
	public float bottomBound;
	public float topBound;
	public Vector3 respawnPoint;

	public int minimumFlow = 100;

	public int score;
	public int leakedWater;
	public int suppliedWater;
	public int cheeseScore;
	public int pipesRepaired;
	public int style;

	public float oneSecondUpdate;
	public int finalScore;

	public Text finalScoreText;

	public int waterSuppliedGoal;
	public Text waterSuppliedText;
	public Text waterLeakedText;
	public Text pipesRepairedText;
	public Text cheeseScoreText;
	public Text styleScoreText;

	void Start(){
		GameObject[] goalPipes = GameObject.FindGameObjectsWithTag("GoalPipe");

		for(int i = 0; i < goalPipes.Length; i++){
			goals.Add(goalPipes[i].GetComponent<WaterFlow>());
		}

		respawnPoint = new Vector3(1, 1, 1);

	}
	void FixedUpdate () {
		oneSecondUpdate += Time.fixedDeltaTime;
		if(oneSecondUpdate >= 1)
		{
			OneSecondUpdate();
			// Subtracting rather than zeroing keeps the overshoot, so ticks stay one second apart
			// on average.
			oneSecondUpdate -= 1;
		}

		// END LEVEL
		if(suppliedWater >= waterSuppliedGoal)
		{
			// Runs again every step after the goal; with the counters frozen, the score stays the
			// same.
			Finish();
		}

		// Update UI
		waterSuppliedText.text = "Supplied Water: " + suppliedWater;
		waterLeakedText.text = "Leaked Water: " + leakedWater;
		pipesRepairedText.text = "Pipes Repaired: " + pipesRepaired;
		cheeseScoreText.text = "Cheese Score: " + cheeseScore;
		styleScoreText.text = "Style: " + style;
	}

	void OneSecondUpdate(){
		for(int i = 0; i < goals.Count; i++)
		{
			AddSuppliedWater(goals[i].inFlow);
		}
	}

	public void AddCheeseScore(int score){
		if(finished)
		{
			return;
		}
		cheeseScore += score;
	}

	public void AddSuppliedWater(int flow){
		if(finished)
		{
			return;
		}
		// Integer division: a flow of 250 adds 2, and any flow under 100 adds nothing.
		suppliedWater += flow / 100;
	}

	public void AddLeakedWater(int flow){
		if(finished)
		{
			return;
		}
		leakedWater += flow / 100;
	}

	public void AddRepairedPipe(int number){
		if(finished)
		{
			return;
		}
		pipesRepaired += number;
	}

	public void AddStyle(int amount){
		if(finished)
		{
			return;
		}
		style += amount;
	}

	void Finish(){
		// Example: 50 supplied, 20 leaked, 3 repairs and 400 cheese give 500 - 20 + 3000 + 400 =
		// 3880.
		finalScore = (suppliedWater * 10) - leakedWater + (1000 * pipesRepaired) + cheeseScore;
		finalScoreText.text = finalScore.ToString();
		victoryPanel.SetActive(true);
		finished = true;
	}

	public void GoToLevel(string levelName){
		Application.LoadLevel(levelName);
	}
}
