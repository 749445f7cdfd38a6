using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Boss_Entrance : MonoBehaviour
{
    public GameObject sphere;
    bool spawning;
    public bool exited;

    // Start is called before the first frame update
    void Start()
    {
        spawning = false;
        exited = false;
    }

    //spawn inifinte spheres on boss arena entry
    private void OnTriggerStay(Collider coll)
    {
        GameObject obj = coll.gameObject;

        if (obj.tag == "Player")
        {
            if (!spawning)
            {
                // The spawning flag allows one Spawn_Ball coroutine at a time, so a ball appears
                // at most every 0.25 s while the player stays inside.
                StartCoroutine("Spawn_Ball");
            }

            // Cleared on every stay frame, so coming back into the entrance undoes an earlier
            // exit.
            exited = false;
        }
    }

    //if player left arena
    private void OnTriggerExit(Collider coll)
    {
        GameObject obj = coll.gameObject;

        if (obj.tag == "Player")
        {
            // Boss_Entered reads this flag to close Boss_Wall once the player is past the
            // entrance.
            exited = true;

            //destroy all spheres
            foreach (GameObject el in GameObject.FindGameObjectsWithTag("Sphere"))
            {
                Destroy(el);
            }
        }
    }

    //Spawn spheres from boss entrance
    IEnumerator Spawn_Ball()
    {
        spawning = true;

        GameObject ball = Instantiate(sphere, new Vector3(6f, 9f, 0f), Quaternion.identity);
       
        // The ball gets a fixed left-and-down launch velocity from a fixed spawn point.
        ball.GetComponent<Rigidbody>().velocity = new Vector3(-3, -1, 0);
       
        yield return new WaitForSecondsRealtime(.25f);

        spawning = false;
    }
}
