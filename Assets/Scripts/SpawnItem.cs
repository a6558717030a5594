/*
 * Starts a new wave whenever the last object tagged CaixaDeItem is gone. Update counts the tagged
 * objects each frame, Spawnbool remembers that at least one existed, and Spawnando blocks a second
 * wave while Spawn is still placing its objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnItem : MonoBehaviour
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
	public int ac = 0;
	public int ac2 = 0;
	public int aai = 0;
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
	
		enemies = GameObject.FindGameObjectsWithTag ("CaixaDeItem");
		int i = 0;
		for (; i < enemies.Length; i = i + 1) {

			
			ac = i;
			
			if (i == 0)
				Spawnbool = true;
		}
		
		
		// i now equals the object count, so a wave needs an earlier frame with objects, none now,
		// and no wave running. Spawnbool starts false, so nothing spawns until some box has
		// existed.
		if (Spawnbool == true & i == 0 & Spawnando == false) {
			StartCoroutine (Spawn ());
			Spawnbool = false;
			Debug.Log ("IIIIIIIIIINNNNNNNNNNNNNNVVVVVVk");

			
		}
		
		
		
	
}

public virtual IEnumerator  Spawn ()
{
	Spawnbool = false;
	Spawnando = true;
	
	
	
	// Places amountEnemies prefabs, drawing the prefab and spawn point independently, with a float
	// delay between yieldTimeMin and yieldTimeMax.
	for (var i = 0; i < amountEnemies; i = i + 1) {
		
		var prefab =enemyPrefabs [Random.Range(0, enemyPrefabs.Length)];
		
		var spawnPoint = spawnPoints [Random.Range(0, spawnPoints.Length)];
		
		Instantiate (prefab, spawnPoint.position, Mira.rotation);
		
		yield return	new WaitForSeconds(Random.Range(yieldTimeMin, yieldTimeMax));

				}
	Spawnando = false;
		}

	public virtual void Main ()
	{
	}
}
