using UnityEngine;
 

public class light_control : MonoBehaviour {
	
	public Light Light;
	
	private float timeout = 0.5f;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		 // The light reaches 15 for about 0.4 seconds (0.5 down to 0.1), then goes dark.
		 if (timeout > 0.1f) {
			timeout -= Time.deltaTime;
			Light.range = 15;
		} else {			
			Light.range = 0;
		}
		
	}
}
