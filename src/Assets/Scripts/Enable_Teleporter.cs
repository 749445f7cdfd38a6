using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enable_Teleporter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        //check whether boss died
        if (GameObject.FindGameObjectsWithTag("Boss").Length == 0)
        {
            // While no Boss exists, a new coroutine starts every frame; each one checks again
            // after one second.
            StartCoroutine("WaitForRespawn");
        }
    }

    //wait a second for boss to completely destroy before enabling return
    IEnumerator WaitForRespawn()
    {
        yield return new WaitForSecondsRealtime(1f);
        //if boss is dead -> show teleporter out
        if (GameObject.FindGameObjectsWithTag("Boss").Length == 0){
            transform.Find("Teleport_Start").gameObject.SetActive(true);
        }
    }
}
