/*
 * Spawns a random prefab at a random x from xStart to xEnd at its own height, each time a delay of
 * spawnRate plus 1 to 4 times variation has passed.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour {
	public GameObject[] spawnObjects;

	public float spawnRate;

	public float variation;
	public float timeSinceLastSpawn;
	public float currentVariation;

	public int xStart;
	public int xEnd;

	void Start(){
		currentVariation = Random.Range(1, 5) * variation;
	}

	void FixedUpdate () {
		timeSinceLastSpawn += Time.fixedDeltaTime;
		if(timeSinceLastSpawn > spawnRate + currentVariation){
			timeSinceLastSpawn = 0;
			// The int overload of Random.Range excludes 5, so spawnRate 2 and variation 0.5 give
			// gaps of 2.5 to 4 seconds.
			currentVariation = Random.Range(1, 5) * variation;
			SpawnRandom();
		}
	}

	void SpawnRandom(){
		int index = Random.Range(0, spawnObjects.Length);
		Vector3 spawnPosition = new Vector3(Random.Range(xStart, xEnd), transform.position.y, 0);
		Instantiate(spawnObjects[index], spawnPosition, Quaternion.identity);
	}
}
