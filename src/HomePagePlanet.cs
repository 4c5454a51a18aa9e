using UnityEngine;

public class HomePagePlanet : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // This object is kept only while StartNewGame.initiate is false.
        if (StartNewGame.initiate)
        {
            Object.Destroy(gameObject);
        }

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
