/*
 * Singleton that streams the road and four lanes of cars ahead of the player, all keyed on the
 * player's z. FixedUpdate recycles one of three pooled Road pieces to the front when the road end
 * comes within showingDistance. It then tops up each lane and every 10 seconds pulls far lanes
 * closer. Cars report back through RemoveObstacle(Car), and ResetObstacles clears every lane.
 */
using UnityEngine;
using System.Collections.Generic;

public class Environment : MonoBehaviour {
	public static Environment Instance;

	public GameObject roadPrefab;
	List<Road> roadPool;
	public GameObject[] carPrefabs;
	public Transform player;
	/// <summary>
	/// One list per lane; cars are appended as they spawn further ahead, so the last entry is the
	/// lane's furthest car.
	/// </summary>
	List<Transform>[] obstacles;

    public float showingDistance = 150;
    public float removingDistance = 100;
    /// <summary>
    /// Lane x positions, indexed by row.
    /// </summary>
    float[] rowPositions = new float[] { -6.8f, -2.6f, 2.6f, 6.8f };

	public bool disableCars;
	float farCheckTimer;

	void Awake() {
		Instance = this;
		obstacles = new List<Transform>[4];
		for(int i = 0; i < 4; i++) {
			obstacles[i] = new List<Transform>();
		}
		roadPool = new List<Road>();
	}

	void Start() {
		roadPool.Add(Instantiate(roadPrefab).GetComponent<Road>());
		roadPool.Add(Instantiate(roadPrefab).GetComponent<Road>());
		roadPool.Add(Instantiate(roadPrefab).GetComponent<Road>());

		// Road pieces are placed by their rear end, so this centres the first piece on z = 0.
		roadPool[0].transform.position = -Vector3.forward * roadPool[0].length * 0.5f;
		roadPool[0].gameObject.SetActive(true);
		roadPool[1].gameObject.SetActive(false);
		roadPool[2].gameObject.SetActive(false);
		// Runs one step right away so road and cars exist before the first physics tick.
		FixedUpdate();
	}

	void FixedUpdate() {
		if(player != null) {
			UpdateRoad();
			UpdateObstacles();
		}
	}

	void UpdateRoad() {
        // roadPool[0] is the frontmost piece; its front end is its position plus its length.
        float snapshotZ = roadPool[0].transform.position.z + roadPool[0].length;
        float dist = snapshotZ - player.position.z;
        if(dist < showingDistance) {
            // Moves the last pool entry to the front and places it at the road end, at most one
            // piece per step. Example: with length 100, the front at 50 and the player at 0, it
            // lands at 50 and the new end at 150 stops further moves.
            Road road = roadPool[roadPool.Count - 1];
            roadPool.RemoveAt(roadPool.Count - 1);
            roadPool.Insert(0, road);
            roadPool[0].transform.position = new Vector3(0, 0, snapshotZ);
            roadPool[0].gameObject.SetActive(true);
        }
	}

	void UpdateObstacles() {
		farCheckTimer += Time.fixedDeltaTime;
		// Every 10 seconds, each of the four rows is pulled back as a block so its nearest car is at
		// most 1.5 x showingDistance ahead. Example: with showingDistance 150, a car 260 ahead shifts
		// the row by 35.
		if(farCheckTimer > 10) {
			//places cars to nearest
			for(int i = 0; i < 4; i++) {
				if(obstacles[i].Count > 0) {
					if(obstacles[i][0].position.z - player.position.z > 1.5f * showingDistance) {
						float shift = obstacles[i][0].position.z - player.position.z - 1.5f * showingDistance;
						foreach(Transform obstacle in obstacles[i]) {
							obstacle.position -= new Vector3(0, 0, shift);
						}
					}
				}
			}

			farCheckTimer = 0;
		}

		// Spawning stops, but the far-lane pull above still runs.
		if(disableCars) {
			return;
		}
		//creates new objects
		//first row
		AddToRow(0, new Vector2(10, 100), 20);
		//second row
		AddToRow(1, new Vector2(20, 100), 10);
		//third row
		AddToRow(2, new Vector2(20, 100), 10);
		//fourth row
		AddToRow(3, new Vector2(10, 100), 20);
	}

	/// <summary>
	/// Adds at most one car per call, a random 10 to 100 or 20 to 100 beyond the lane's last car.
	/// An empty lane starts startDistance ahead of the player. Example: last car 120 ahead, 120
	/// &lt; 150, so a new car appears 130 to 220 ahead.
	/// </summary>
	void AddToRow(int row, Vector2 offsets, float startDistance) {
		float snapshotZ = obstacles[row].Count > 0 ? obstacles[row][obstacles[row].Count - 1].position.z : startDistance + player.position.z;
		float dist = snapshotZ - player.position.z;
		if(dist < showingDistance) {
			float shift = Random.Range(offsets.x, offsets.y);
			Transform newObstacle = Instantiate(carPrefabs[Random.Range(0, carPrefabs.Length)]).transform;
			newObstacle.position = new Vector3(rowPositions[row], 0, snapshotZ + shift);
			// Sets the row so the car uses the right speed and is removed from the right list.
			newObstacle.GetComponent<Car>().SetRow(row);
			obstacles[row].Add(newObstacle);
		}
	}

	public void RemoveObstacle(Transform _obstacle, int row) {
		obstacles[row].Remove(_obstacle);
	}

	public void RemoveObstacle(Car car) {
		obstacles[car.Row].Remove(car.transform);
		Destroy(car.gameObject);
	}

	public void ResetObstacles() {
		foreach(List<Transform> row in obstacles) {
			foreach(Transform obstacle in row) {
				Destroy(obstacle.gameObject);
			}
			// Empties the list after destroying its objects so no destroyed transforms stay
			// listed.
			row.Clear();
		}
	}
}
