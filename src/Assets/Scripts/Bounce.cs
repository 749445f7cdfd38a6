using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bounce : MonoBehaviour
{
    // Start is called before the first frame update
    Rigidbody rb;
    public GameObject sphere_prefab;
    public GameObject gem_prefab;
    public float vertical = 4f; //vertical speed of sphere
    public float horizontal = -4f; //horizontal speed of sphere
    /// <summary>
    /// Reset to false on each new half so it can be split again.
    /// </summary>
    public bool lasered; //used to make sure script isn't called twice

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.velocity = new Vector3(horizontal, vertical, 0);
    }

    // Update is called once per frame
    void Update() {}

    //different interaction depending on whether hit by laser
    private void OnTriggerEnter(Collider Coll)
    {
        GameObject obj = Coll.gameObject;

            //if hit by laser 
            if (obj.tag == "Laser" && lasered == false)
            {
                // Set before anything else so a second laser trigger on this sphere cannot split
                // it twice.
                lasered = true;
               
                //play hit sound
                GameObject.Find("pop_sound").GetComponent<AudioSource>().Play();
                
                //destroy laser
                Destroy(obj);

                StartCoroutine("Lasered");
            }
    }

    //if hit by laser divide into new spheres and enable to bounce
    IEnumerator Lasered()
    {
        Vector3 current_size = transform.localScale; //current size of sphere
        Vector3 current_position = transform.position;  //current position of sphere
       
        GameObject player = GameObject.Find("Player");
        // A hit frees the player to shoot again, just as a laser hitting the ground does.
        player.GetComponent<Shoot>().firing = false; //change script variable to allow player to fire again

        //destroy current sphere
        Destroy(gameObject);

        //only create new spheres if not too small yet
        if(current_size.x / 2f > 0.125f){
            //setup of sphere going upwards
            GameObject sphere_up = Instantiate(sphere_prefab, current_position, Quaternion.identity);
            // Set right after Instantiate, before the new sphere's Start runs, so Start launches
            // it with this vertical speed.
            sphere_up.GetComponent<Bounce>().vertical = 3f;
            sphere_up.transform.localScale = current_size / 2f;
            sphere_up.GetComponent<Bounce>().enabled = true;
            sphere_up.GetComponent<Bounce>().lasered = false;
            sphere_up.GetComponentInChildren<Top_Collider>().enabled = true;

            //setup of sphere going downwards
            GameObject sphere_down = Instantiate(sphere_prefab, current_position, Quaternion.identity);
            sphere_down.GetComponent<Bounce>().vertical = -3f;
            sphere_down.transform.localScale = current_size / 2f;
            sphere_down.GetComponent<Bounce>().enabled = true;
            sphere_down.GetComponent<Bounce>().lasered = false;
            sphere_down.GetComponentInChildren<Top_Collider>().enabled = true;

        }
        else{
            //chance to spawn gem upon destruction of sphere
           float r = Random.Range(-1f, 1f);
           // r is uniform in [-1, 1], so a gem drops about half the time.
           if(r > 0){
               Instantiate(gem_prefab, current_position, Quaternion.identity);
           }
        }

        yield return new WaitForSecondsRealtime(.25f); 
    }
}
