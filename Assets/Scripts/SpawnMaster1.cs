/*
 * Spawns objects tagged EnemyDuasArmas. A full wave of amountEnemies comes, one every yieldTimeMin
 * to yieldTimeMax seconds, when the count drops to 0 after being above it and no wave is running.
 * A single extra comes when the count equals aai after exceeding it, while fewer than
 * amountEnemies are live. Awake loads the ModoDeJogo pref into GameMode, and every frame reads
 * inimigosmortos and publishes amountEnemies as QuantEnemies.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnMaster1 : MonoBehaviour
{
	public int GameMode;
	public Transform[] spawnPoints;
	public GameObject[] enemyPrefabs;
	public GameObject[] enemyPrefabs2;
	public int amountEnemies = 20;
	public float yieldTimeMin;
	public float yieldTimeMax;
	public int inimigosmortos;
	public Transform Mira;
	public GameObject[] enemies;
	public int ac=0;
	public int ac2=0;
	public int aai=0;
	public bool Spawnbool = false;
	public bool Spawnbool2 = false;
	public bool Spawnando = false;
	
	
	
	
	public virtual void  Start ()
	{
		
	}
	
	public virtual void  Awake ()
	{
		GameMode = PlayerPrefs.GetInt("ModoDeJogo");
		
		
	}
	
	public virtual void  Update ()
	{
		inimigosmortos = PlayerPrefs.GetInt("inimigosmortos");
		// Rewritten every frame, so the pref follows amountEnemies even when it is changed during
		// play.
		PlayerPrefs.SetInt("QuantEnemies", amountEnemies);
		enemies = GameObject.FindGameObjectsWithTag ("EnemyDuasArmas");
		int i = 0;
		for (; i < enemies.Length; i = i + 1) {
			

			ac = i;
			
			if (i == 0)
				Spawnbool = true;
		}
		
		
		// Spawnbool persists from a frame with enemies; i == 0 means none now, and Spawnando keeps
		// a second wave from overlapping.
		if (Spawnbool == true & i == 0 & Spawnando == false) {
			StartCoroutine (Spawn ());
			Spawnbool = false;
			Debug.Log ("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");

			
		}
		
		for (i = 0; i < enemies.Length; i = i + 1) {
			
			
			ac2 = i;
			
			if (i == aai)
				Spawnbool2 = true;
		}
		
		
		// Spawnbool2 was set in a frame with more than aai enemies, and i == aai means the count
		// has come down to exactly aai.
		if (Spawnbool2 == true & i == aai) {
			Spawn2 ();
			Spawnbool2 = false;
			Debug.Log ("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");
			
			
		}
	}
	
	public virtual IEnumerator  Spawn ()
	{
			Spawnbool = false;
			Spawnando = true;



			for (var i = 0; i < amountEnemies; i = i + 1) {
					
					
					var prefab =enemyPrefabs [Random.Range(0, enemyPrefabs.Length)];
					
					var spawnPoint = spawnPoints [Random.Range(0, spawnPoints.Length)];
					
					Instantiate (prefab, spawnPoint.position, Mira.rotation);
					
					yield return	new WaitForSeconds(Random.Range(yieldTimeMin, yieldTimeMax));
					
			}
			Spawnando = false;
		}
		
		public virtual void  Spawn2 ()
		{
		// Because Spawnbool is cleared here, a wave blocked by Spawnando waits for the count to
		// rise and fall again.
		Spawnbool =false;

		
		// The check uses the count read at the start of the frame. So a wave started in this frame
		// does not stop the extra enemy: 0 live < 20 allows it.
		if (enemies.Length < amountEnemies) {
			var prefab = enemyPrefabs [Random.Range(0, enemyPrefabs.Length)];

			var spawnPoint = spawnPoints [Random.Range(0, spawnPoints.Length)];
			
			Instantiate (prefab, spawnPoint.position, Mira.rotation);
			
		}
	}
	
	
	
	
	


	public virtual void Main ()
	{
	}
}
