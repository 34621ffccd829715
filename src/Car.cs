/*
 * Moves an obstacle car along +z at a speed chosen by its row. While the player is within 20 units
 * along z, the car halts if a layer-10 object is within 15 units ahead. A collision with layer 10
 * or 13 stops it for good. Once the player is far enough past, the car asks Environment to remove
 * it.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	/// <summary>
	/// Indexed by row, so row must be 0 to 3; it stays 0 until SetRow is called.
	/// </summary>
	static float[] speeds = new float[]{ 9, 12, 12, 9 };
	int row;
	public int Row { get { return row; } }
	
	public Transform inner;

	bool destroyed;
	bool stopped;
	Rigidbody rb;

	void Start () {
		destroyed = false;
		stopped = false;
		rb = gameObject.GetComponent<Rigidbody>();
	}
	
	void FixedUpdate () {
		if(!stopped) {
			bool drive = true;
			if(Mathf.Abs(Environment.Instance.player.position.z - transform.position.z) < 20) {
				Ray ray = new Ray(transform.position + Vector3.up, transform.forward);
				// Mask 1 << 10 limits the ray to layer 10, the same layer that stops the car on
				// contact.
				if(Physics.Raycast(ray, 15f, 1 << 10)) {
					drive = false;
				}
			}
			gameObject.GetComponent<Rigidbody>().velocity = drive ? new Vector3(0, 0, speeds[row]) :  Vector3.zero;
		}
		// The destroyed flag keeps the car from requesting removal twice before Destroy takes
		// effect.
		if(!destroyed) {
			if(Environment.Instance.player.position.z - transform.position.z > Environment.Instance.removingDistance) {
				Environment.Instance.RemoveObstacle(this);
				destroyed = true;
			}
		}
	}

	public void SetRow(int _row) {
		row = _row;
	}

	void OnCollisionEnter(Collision collision) {
		if(collision.collider.gameObject.layer == 10 || collision.collider.gameObject.layer == 13) {
			stopped = true;
		}
	}
}
