/*
 * Starts a game when another script sets the static initiate flag: spawns the planet, counts the
 * static countdown from 5 down to 0 in one-second steps with sounds at 3 and 0, then sets
 * gameInitiated.
 */
using UnityEngine;
using System.Collections;

public class StartNewGame : MonoBehaviour {
    
    public GameObject planet; 
    
    public static int countdown = 5;
    public static bool gameInitiated;
    public static bool initiate;
    public static bool startedGame; 
    
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// initiate is cleared at once so the coroutine starts only one time per request.
		if(initiate)
		{
			startedGame = true; 
			StartCoroutine(initiateGame());
			
			initiate = false; 
		}
	}

	public IEnumerator initiateGame()
	{
	    Instantiate(planet);
	     
		//countdown
		for (int i = 0; i < 6; i++)
		{
			if(BackUI.mobile)
			{
				yield return new WaitForSeconds(0.1f);
				   
			}
			
			countdown = 5 - i; 
		    if(countdown == 3)
		    {
		        ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.countdown); 
		    }
		    
		    if(countdown == 0)
		    {
		        ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.startGame); 
		    }
			yield return new WaitForSeconds(1);
		}
		gameInitiated = true; 
	}
  
}
