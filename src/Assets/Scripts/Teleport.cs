/*
 * Moves any object tagged Player that enters this trigger to the current position of the scene
 * object named Teleport_End.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Teleport : MonoBehaviour
{
    //teleporter setup
    private void OnTriggerEnter(Collider Coll)
    {
        GameObject obj = Coll.gameObject;

            if (obj.tag == "Player")
            {
                //find end position
                Vector3 target = GameObject.Find("Teleport_End").transform.position;

                //change player position
                obj.transform.position = target;
            }
    }
}
