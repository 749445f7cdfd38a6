using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawn_Spheres : MonoBehaviour
{
    /// <summary>
    /// Each flag lets its own coroutine run once at a time, so the two spawn loops run
    /// independently.
    /// </summary>
    bool ready;
    bool fill;

    public GameObject sphere;

    // Start is called before the first frame update
    void Start()
    {
        ready = true;
        fill = true;
    }

    // Update is called once per frame
    void Update()
    {
        //randomized spawn
        if(ready){
            StartCoroutine("Randomizer");
        }
        
        //to keep there being enough spheres
        if(fill){
            StartCoroutine("Fill");
        }
    }

    //randomized spawn of spheres
    IEnumerator Randomizer(){
        // Spawns one sphere at a fixed point, then waits 5 to 15 s before the next one.
        ready = false;
        
        //spawning sphere
        Instantiate(sphere, new Vector3(6.5f, 2f, 0f), Quaternion.identity);

        //random waiting times
        yield return new WaitForSecondsRealtime(Random.Range(5f, 15f));

        ready = true;
    }

    //spwan sphere if there are too little
    IEnumerator Fill(){
        // Spawns one sphere at x 11 at a random height from 2 to 7, then waits 1 to 15 s.
        fill = false;

        //create sphere on right side
        Instantiate(sphere, new Vector3(11f, Random.Range(2f, 7f), 0f), Quaternion.identity);

        yield return new WaitForSecondsRealtime(Random.Range(1f, 15f));

        fill = true;
    }
}
