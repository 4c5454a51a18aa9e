/*
 * A shield object that lasts five seconds; on touching a dot-tagged collider, it spawns an
 * explosion there, destroys both objects and updates the shared score and asteroid counters.
 */
using UnityEngine;
using System.Collections;

public class Shield : MonoBehaviour {
    
    void Start()
    {
        StartCoroutine(limitedLife());
    }
    
    public IEnumerator limitedLife()
    {
        yield return new WaitForSeconds(5);
         Destroy(gameObject);
         BackUI.shield = 0; 
    }

	// Update is called once per frame
	void Update () {
	}
    
    void OnTriggerEnter(Collider col)
    {
        Debug.Log("collided"); 
        if (col.gameObject.tag.Equals("dot"))
        {
            GameObject explosion = Instantiate(ResourceClass.instance.explode); 
            explosion.transform.position = col.gameObject.transform.position; 
            Destroy(col.gameObject);
            // Lowers DotGenerator's count of live asteroids, since this one is gone.
            DotGenerator.numberOfAsteroidsCreatedAtm--;
            BackUI.score += 2; 
            BackUI.asteroidsDestroyed++;
            
            Destroy(gameObject);
        }
    }
}
