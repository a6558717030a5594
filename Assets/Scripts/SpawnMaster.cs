/*
 * Keeps objects tagged Enemy coming in two ways, both driven by the count Update reads each frame.
 * When the count falls to 0 after being above 0 and no wave is running, Spawn places amountEnemies
 * random prefabs at random spawn points with a random delay between each. Separately, when the
 * count equals aai after once exceeding it, Spawn2 adds one enemy at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnMaster : MonoBehaviour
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
		
	}
	
	public virtual void  Update ()
	{
				enemies = GameObject.FindGameObjectsWithTag ("Enemy");
				int i = 0;
				for (; i < enemies.Length; i = i + 1) {
						
				
						ac = i;
						
						if (i == 0)
								Spawnbool = true;
				}
				
				
				// After the loop i holds the live count, and Spawnbool records an earlier frame
				// with at least one enemy, so a wave starts only once the field empties.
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
		
		
		// With the default aai of 0, both triggers fire in the same frame: the wave starts, then
		// Spawn2 adds one more.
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
		// Clearing Spawnbool here means a wave that was skipped because one was still running
		// waits until the count rises above 0 and falls again.
		Spawnbool =false;
		
		
		// The extra one comes only while fewer than amountEnemies are live.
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
