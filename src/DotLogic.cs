using UnityEngine;

public class DotLogic : MonoBehaviour
{

    public GameObject explode;

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<Renderer>().material.color = UnityEngine.Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f); //random colour booster/meteor
    }

    void OnMouseDown()
    {
        GameObject explosion = Instantiate(explode);
        explosion.transform.position = transform.position;
        BackUI.score += BackUI.scoreMultiplier;
        BackUI.asteroidsDestroyed++;
        // The live count must drop whenever an object goes, or the spawn cap in chooseToMakeDot
        // stays filled.
        DotGenerator.numberOfAsteroidsCreatedAtm--;
        BackUI.asteroidsComboed++;
        Destroy(gameObject);

    }
    void FixedUpdate()
    {
        // Every object checks this each physics step, so one active nuke clears the whole field
        // and gives a point for each.
        if (BackUI.nuke > 0)
        {
            GameObject nukeExplosion = Instantiate(explode);
            nukeExplosion.transform.position = transform.position;
            BackUI.score++;
            BackUI.asteroidsDestroyed++;
            Destroy(gameObject);
            DotGenerator.numberOfAsteroidsCreatedAtm--;
        }


        // Game-over removal lowers the live count too.
        if (BackUI.gameOver == true)
        {
            GameObject gameOverExplosion = Instantiate(explode);
            gameOverExplosion.transform.position = transform.position;
            Destroy(gameObject);
            DotGenerator.numberOfAsteroidsCreatedAtm--;
        }

        if (BackUI.gameOver == true)
        {
            Destroy(gameObject);
        }

        if (BackUI.freeze > 0) //slow the asteroids if they're frozen
        {
            // While frozen the drift towards the origin is about 0.025 per step, e.g. 0.045 at
            // level 100.
            gameObject.transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, 0.025f + (0.0002f * BackUI.level));
            gameObject.transform.Rotate(Vector3.one);
        }
        else if (!gameObject.GetComponent<Renderer>().isVisible) //speed up off screen asteroids
        {

            // Off-screen objects close in faster, e.g. 0.222 per step at level 100, and never slower
            // than on screen.
            gameObject.transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, Mathf.Max(0.362f - (0.0014f * BackUI.level), 0.062f + (0.0002f * BackUI.level)));
            gameObject.transform.Rotate(new Vector3(3f, 3f, 3f));
        }
        else //the asteroids move quicker as the game progresses
        {
            gameObject.transform.position = Vector3.MoveTowards(transform.position, Vector3.zero, 0.062f+ (0.0002f * BackUI.level)); 

            gameObject.transform.Rotate(new Vector3(3f, 3f, 3f));
        }


    }
}
