using UnityEngine;
using System.Collections;

public class KillExplosion : MonoBehaviour {

    // Use this for initialization

    void Start () {
        StartCoroutine(lifeTimer());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public IEnumerator lifeTimer()
    {
        // replayBlock stays true for the explosion's 0.5 second lifetime and is cleared before it
        // is destroyed.
        BackUI.instance.replayBlock = true;
        yield return new WaitForSeconds(0.5f);
        BackUI.instance.replayBlock = false;
        Destroy(gameObject);
    }
}
