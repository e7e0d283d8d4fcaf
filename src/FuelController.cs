using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuelController : MonoBehaviour
{
	// The different objects that we can generate
	public GameObject[] availableObjects;
	// The list of objects that have been instantiated
	public List<GameObject> objects;
	// The minimum distance between objects (in units)
	public float objectsMinDistance;
	// The maximum distance between objects (in units)
	public float objectsMaxDistance;
    public float objectsMinZ = -1.4f;
    public float objectsMaxZ = 1.4f;
    public float objectsMinRotation = -45.0f;
    public float objectsMaxRotation = 45.0f;
		// The width of the screen, in points (like pixels but adapted)
	private float screenWidthInPoints;
	/// Adds a GameObject and sets its position

	private void AddObject(float lastObjectZ) {
		// Get the object Index
		int objectIndex = Random.Range(0, availableObjects.Length);

		GameObject obj = Instantiate<GameObject>(availableObjects[objectIndex]);
		
		// Example: last pickup at Z 50 with distances 10..20 gives a new Z between 60 and 70.
		float objectPositionZ = lastObjectZ + Random.Range(objectsMinDistance, objectsMaxDistance);
	
		float randomX =  Random.Range(objectsMinZ, objectsMaxZ);

		// The random lateral offset goes into X. The Y height is fixed, and Z runs along the road.
		obj.transform.position = new Vector3(randomX, 0.15f, objectPositionZ);
	       		// Add the object to the list
		objects.Add(obj);
	}

	/// Verifies if we need to generate more objects, and generates them if necessary

	private void GenerateObjectsIfRequired() {
		// Get the player's Z position
		float playerZ = transform.position.z;
		
		// Compute how far the object must be to be removed
		float removeObjectsZ = playerZ - screenWidthInPoints;
		
		// Compute how far objects must reach before a new one is added
		float addObjectsZ = playerZ + screenWidthInPoints;
		
		// The Z position of the farthest object
		float farthestObjectZ = 0;
		
		// A temporary array to store which objects must be removed
		List<GameObject> objectsToRemove = new List<GameObject>();
		
		foreach (var obj in objects) {
			// Get the object's Z position (cache)
			float objZ = obj.transform.position.z;
			
			// Update the farthest Z which has been generated
			farthestObjectZ = Mathf.Max(farthestObjectZ, objZ);
			
			// If the object is far enough, remove it
			if (objZ < removeObjectsZ) {
				// Removal is deferred to a second loop because removing from objects while
				// enumerating it would throw.
				objectsToRemove.Add(obj);
			}
		}
		
		// Remove the objects which are behind the cut position
		foreach (var obj in objectsToRemove) {
			objects.Remove(obj);
			Destroy(obj);
		}
		// Add a new object if the level (or what is left of it) isn't long enough
		if (farthestObjectZ < addObjectsZ) {
			// At most one pickup is added per physics step, so a long empty stretch fills over
			// several steps. With an empty list the farthest Z stays 0, so the first pickup is
			// placed relative to Z 0.
			AddObject(farthestObjectZ);
		}
	}
	
	// Use this for initialization
	private void Start()
	{
		// Compute the screen's width, in points
		float height = 1000 * Camera.main.orthographicSize;
		
		// Example: orthographicSize 5 and aspect 1.6 give 5000 * 1.6 = 8000 units kept ahead of
		// and behind the player.
		screenWidthInPoints = height * Camera.main.aspect;
	}
	
	// Called every fixed physics step
	private void FixedUpdate() {
		// Pickups are generated and culled only while the "mode" preference is "fuel". In any
		// other mode the list is left untouched.
		if (PlayerPrefs.GetString ("mode") == "fuel") {
			// Generate objects

			GenerateObjectsIfRequired ();
		}
   }
}
