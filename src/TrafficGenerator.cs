using System.Collections.Generic;
using UnityEngine;

public class TrafficGenerator : MonoBehaviour
{
	// The vehicles that we can place (tagged "Vehicles", each with a BoxCollider and traffic)
	public GameObject[] availableObjects;
	// The cars that have been placed
	public List<GameObject> objects;
	// The minimum distance between cars (in units)
	public float objectsMinDistance;
	// The maximum distance between cars (in units)
	public float objectsMaxDistance;
	// The x positions of the lanes; traffic.Start turns the cars in lanes with x > 0 round
	public float[] lanes;
	// How far ahead of the player the traffic reaches, and how far behind a car is removed
	public float distance = 300f;

	/// Adds a car in a random lane past the farthest one
	private void AddObject(float lastObjectZ) {
		int objectIndex = Random.Range(0, availableObjects.Length);

		GameObject obj = Instantiate<GameObject>(availableObjects[objectIndex]);

		float objectPositionZ = lastObjectZ + Random.Range(objectsMinDistance, objectsMaxDistance);

		obj.transform.position = new Vector3(lanes[Random.Range(0, lanes.Length)], 0f, objectPositionZ);
		objects.Add(obj);
	}

	// Called every fixed physics step while enabled
	private void FixedUpdate() {
		// Get the player's Z position
		float playerZ = transform.position.z;

		// The Z position of the farthest car; with none, the player's
		float farthestObjectZ = playerZ;

		List<GameObject> objectsToRemove = new List<GameObject>();

		foreach (var obj in objects) {
			float objZ = obj.transform.position.z;

			farthestObjectZ = Mathf.Max(farthestObjectZ, objZ);

			// Cars that fell behind the player are removed
			if (objZ < playerZ - distance) {
				objectsToRemove.Add(obj);
			}
		}

		foreach (var obj in objectsToRemove) {
			objects.Remove(obj);
			Destroy(obj);
		}

		// One car is added per step while the traffic is short of the distance ahead
		if (farthestObjectZ < playerZ + distance) {
			AddObject(farthestObjectZ);
		}
	}
}
