using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class GroundController : MonoBehaviour
{

	int Patch;
	string textureName;
	public GameObject Desert;
	public GameObject Bridge;
	public GameObject Grass;
	public GameObject Snow;
	public GameObject japan;
	public GameObject Beach;
	// The different rooms that we can place
	public GameObject[] availableRooms;
	// The rooms that are currently in the level
	public List<GameObject> currentRooms;
	
	// The width of the screen, in points (like pixels but adapted)
	private float screenWidthInPoints;
	
	private TerrainData tData;
	public Terrain terrain ;

	/// Adds a GameObject and sets its position
	private void AddRoom(float farthestRoomEndZ) {
		int roomIndex=UnityEngine.Random.Range(0,availableRooms.Length);
	
		// Instantiate the room of the selected patch
		GameObject room = Instantiate(availableRooms[Patch]);

		// Get the width of the floor
		float roomWidth = room.transform.Find("floor").localScale.z;

		// Place the room
		float roomCenter = farthestRoomEndZ + roomWidth * 0.5f;
	
	
			room.transform.position = new Vector3 (0, 0, roomCenter);
		// Add the room to the instantiated rooms list
		currentRooms.Add(room);
	}

	/// Verifies if we need to generate more objects, and generates them if necessary
	
	private void GenerateRoomIfRequired() {
		// A temporary array for the ground pieces that must be removed
		List<GameObject> roomsToRemove = new List<GameObject>();
		
		// True if a new ground must be placed
		bool addRooms = true;
		
		// Get the player's Z position
		float playerZ = transform.position.z;
		
		// Compute how far the ground must be to be removed
		float removeRoomZ = playerZ - screenWidthInPoints;
		
		// Compute how far the ground is
		float addRoomZ = playerZ + screenWidthInPoints;
		
		// The Z position of the ground's end
		float farthestRoomEndZ = 0;
		
		foreach (var room in currentRooms) {
			// Get the room's width
			float roomWidth = room.transform.Find("floor").localScale.z;

			// Compute the room's start and end positions
			float roomStart = room.transform.position.z - (roomWidth * 0.5f);
			float roomEnd = roomStart + roomWidth;
			
			// If the room start is further than where we must add a new one, we don't need to add one yet
			if (roomStart > addRoomZ) {
				// Any single room that still starts beyond addRoomZ blocks adding. With an empty
				// list a room is always added, starting at Z 0.
				addRooms = false;
			}
			
			// If the room is too far, then we remove it
			if (roomEnd < removeRoomZ) {
				roomsToRemove.Add(room);
			}
			
			// Update the last Z position
			farthestRoomEndZ = Mathf.Max(farthestRoomEndZ, roomEnd);
		}
		
		// Remove the rooms which are behind the cut position
		foreach (var room in roomsToRemove) {
			currentRooms.Remove(room);
			Destroy(room);
		}
		
		// Add a new room if the level (or what is left of it) isn't long enough
		if (addRooms) {
			AddRoom(farthestRoomEndZ);
		}
	}
	
	// Use this for initialization
	private void Start()
	{
		// Values 0-5 pick one environment below. Any other value leaves all six inactive, and it
		// also indexes availableRooms in AddRoom.
		Patch = PlayerPrefs.GetInt ("Patch");
		Desert.SetActive (false);
		Bridge.SetActive (false);
		Grass.SetActive (false);
		Snow.SetActive (false);
		japan.SetActive (false);
		Beach.SetActive (false);


	
		if (Patch == 0) {
			Desert.SetActive (true);
		} else if (Patch == 1) {
			Bridge.SetActive (true);
		} else if (Patch == 2) {
			Grass.SetActive (true);
		} else if (Patch == 3) {
			Snow.SetActive (true);
		} else if (Patch == 4) {
			japan.SetActive (true);
		} else if (Patch == 5) {
			Beach.SetActive (true);
		}

		// Patch 4 keeps ground twice as far ahead and behind. Example: orthographicSize 5 and
		// aspect 1.5 give 600 units instead of 300.
		if (Patch == 4) {
			// Compute the screen's width, in points
			float height = 80 * Camera.main.orthographicSize;
			
			screenWidthInPoints = height * Camera.main.aspect;
		} else {
			// Compute the screen's width, in points
			float height = 40 * Camera.main.orthographicSize;

			screenWidthInPoints = height * Camera.main.aspect;
		}

		if (Patch == 0) {
			textureName = "Desert1";
			tData = Terrain.activeTerrain.terrainData;
			// This replaces every splat layer with one texture loaded by name from a Resources
			// folder. A missing asset leaves the layer texture null.
			tData.splatPrototypes = new SplatPrototype[]{
				new SplatPrototype (){texture = (Texture2D)Resources.Load (textureName)},
			};
		}
		if (Patch == 3) {
			textureName = "Snow1";
			tData = Terrain.activeTerrain.terrainData;
			tData.splatPrototypes = new SplatPrototype[]{
				new SplatPrototype (){texture = (Texture2D)Resources.Load (textureName)},
			};
		}

	}
	
	// Called every fixed physics step
	private void FixedUpdate()
	{
		// Generate the rooms, if required
		GenerateRoomIfRequired();
		if (Input.GetKeyDown (KeyCode.Space)) {
		}
	}


	static void UpdateTerrainTexture(TerrainData terrainData, int textureNumberFrom, int textureNumberTo) 
		
	{
		
		var splatmapData = terrainData.GetAlphamaps(0, 0, terrainData.alphamapWidth, terrainData.alphamapHeight);
		
		for (var y = 0; y < terrainData.alphamapWidth; y++) 
			
		{
			
			for (var x = 0; x < terrainData.alphamapHeight; x++) 
				
			{
				
				// This moves weight between two layers: the target keeps the larger weight and the
				// source drops to 0. Example: from 0.7 and to 0.2 become 0 and 0.7. Other layers
				// keep their values.
				splatmapData[y, x, textureNumberTo] = Mathf.Max(splatmapData[y, x, textureNumberFrom], splatmapData[y, x, textureNumberTo]);
				
				splatmapData[y, x, textureNumberFrom] = 0;
				
			}
			
		}
		
		// The whole edited map is written back from origin (0, 0).
		terrainData.SetAlphamaps(0, 0, splatmapData);
		 
		
	}


}
