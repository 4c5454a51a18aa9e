using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class DotGenerator : MonoBehaviour
{
    public GameObject[] asteroids;
    public static System.Random rnd = new System.Random();
    public static int numberOfAsteroidsCreatedAtm = 0;
    public int numberGenerated = 0;
    public List<int> exclude = new List<int>();

    // Use this for initialization
    void Start()
    {
        //exclude middle empty space for asteroids
        for (int i = -10; i < 10; i++)
        {
            exclude.Add(i);
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (BackUI.gameOver == false && GameManager.gameStarted && StartNewGame.gameInitiated)
        {
            chooseToMakeDot();
        }

    }


    public void chooseToMakeDot()
    {
        
            // The cap on live objects rises by one per 100 points, rounded, e.g. score 250 allows
            // 4 at once.
            if (numberOfAsteroidsCreatedAtm < Mathf.RoundToInt(BackUI.score / 100f) + 1)
            {
                // The odds get better as level rises, e.g. level 100 gives 6 and a 1-in-7 chance
                // per frame, and they stop at 1-in-2.
                int luckLevel = Mathf.RoundToInt(10f - (BackUI.level / 25f));
                if (luckLevel <= 1)
                {
                    luckLevel = 1;
                }
                int luckyRandomNumber = rnd.Next(0, 1 + luckLevel);
                // Score 0 skips the roll, so the opening object spawns at once.
                if (luckyRandomNumber == 1 || BackUI.score == 0)
                {

                    generateDot();
                }
            }
        

    }
    

    private void generateDot()
    {

        // Z is -10..9 because Random.Next's upper bound is exclusive.
        int z = rnd.Next(-10, +10);
        // X is drawn from -12..12 while skipping the -10..9 band kept in exclude, so it is only
        // ever -12, -11, 10, 11 or 12.
        int x = RandomNumber(-12, +12, exclude);
        int prefabIndex = rnd.Next(0, 8);
        GameObject asteroid;
        // prefabIndex is 0..7, so asteroids must hold at least eight prefabs.
        asteroid = Instantiate<GameObject>(asteroids[prefabIndex]);
        asteroid.transform.position = new Vector3(x, 0, z);
        asteroid.transform.eulerAngles = new Vector3(x, z, x);
        numberGenerated++;
        numberOfAsteroidsCreatedAtm++;

    }

    /// <summary>
    /// RandomNumber function
    /// returns a random integer between minN and maxN, excluding any numbers within exNumbers
    /// </summary>
    /// <param name="minN">minimum random int</param>
    /// <param name="maxN">maximum random int</param>
    /// <param name="exNumbers">array of ints to exclude from the returns</param>
    public static int RandomNumber(int minN, int maxN, IEnumerable<int> exNumbers)
    {
        // get the first number from this...
        int numKeep = exNumbers.First();

        // as long as the last random number is in exNumbers, keep looking for a new one.
        while (exNumbers.Contains(numKeep))
        {
            numKeep = rnd.Next(minN, maxN + 1);
        }
        return numKeep;
    }
}
