using UnityEngine;

public class AATeste : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Chartboost.CBBinding.init();//initialize chartboost as soon as game launches
		Chartboost.CBBinding.showInterstitial();
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// True means the back press went to an advertisement, so the game must not quit.
			if(Chartboost.CBBinding.onBackPressed()){
				return;
			}
			else{
				Application.Quit(); //makes back btn exit game if chartboost isn't showing a page
			}
		}	
	}
	void OnLevelWasLoaded (int level)
	{
		// Only the scene at build index 1 shows one.
		if (level == 1)   // a new scene 
		{
			Chartboost.CBBinding.showInterstitial();
		}
	}
}
