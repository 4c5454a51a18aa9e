/*
 * Each frame, pushes colliders tagged CanDestroy within Radius away from this object, then
 * schedules its own removal 0.2 seconds later.
 */
using UnityEngine;
 
public class PhysicalExplosion : MonoBehaviour {
	public float Radius;
	public float Force;

	void Update () {

		Collider[] _colliders = Physics.OverlapSphere(transform.position,Radius);
		for(int i = 0; i < _colliders.Length; i++){
			if(_colliders[i].CompareTag("CanDestroy"))
			{
				// Objects without a Rigidbody get one so the explosion force can move them.
				if(!_colliders[i].GetComponent<Rigidbody>())
				{
					_colliders[i].gameObject.AddComponent<Rigidbody>();
				}	
				_colliders[i].GetComponent<Rigidbody>().AddExplosionForce(Force,transform.position,Radius,0);
			}
		}
		Destroy(gameObject, 0.2f); 
	}
	
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position,Radius);
	}
 
}
