/*
 * Each frame while spin is set, rotates this object or its parent about the vertical axis at speed
 * times direction degrees per second, reversing the axis when clockwise is false.
 */
using UnityEngine;

public class SpinFree : MonoBehaviour {
    
    [Tooltip("Spin: Yes or No")]
    public bool spin;

    [Tooltip("Spin the parent object instead of the object this script is attached to")]
    public bool spinParent;

    public float speed = 10;


    [HideInInspector]
    public bool clockwise = true;

    [HideInInspector]
    public float direction = 1;

    [HideInInspector]
    public float directionChangeSpeed = 2;

    // Update is called once per frame
    void Update ()
    {

        // A direction below 1 climbs back at 2/directionChangeSpeed per second; for example, from
        // -1 with the default 2 it reaches 1 after about two seconds, and the last step can
        // overshoot 1 slightly.
        if (direction < 1)
        {
            direction = direction + (Time.deltaTime / (directionChangeSpeed / 2));
        }


        if (spin)
        {
            if (clockwise)
            {
                // With spinParent set, the object needs a parent, because transform.parent is used
                // directly.
                if (spinParent)
                {
                    transform.parent.transform.Rotate(Vector3.up, speed * direction * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(Vector3.up, speed * direction * Time.deltaTime);
                }
            }
            else
            {
                if (spinParent)
                {
                    transform.parent.transform.Rotate(-Vector3.up, speed * direction * Time.deltaTime);
                }
                else
                {
                    transform.Rotate(-Vector3.up, speed * direction * Time.deltaTime);
                }
                
            }
        }
    }
}
