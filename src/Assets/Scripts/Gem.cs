using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gem : MonoBehaviour
{
    Rigidbody rb;
    public bool changing; //used to keep ChangeDirection from starting multiple times
    public float speed; //direction of gem

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Start sets a downward velocity, but the first ChangeDirection on the first Update flips
        // it. The gem therefore begins by moving up.
        rb.velocity = new Vector3(0f, speed*-1f, 0f);
        changing = true;
    }

    // Update is called once per frame
    void Update()
    {
        //rotate gem to make it look much more attractive
        transform.RotateAround(transform.position, transform.up, (Time.deltaTime*90f));
        transform.RotateAround(transform.position, transform.right, (Time.deltaTime*90f));

        //make sure ChangeDirection isn't started with multiple times
        if(changing){
            // The changing flag keeps one ChangeDirection running at a time, so the flip happens
            // about once a second.
            StartCoroutine("ChangeDirection");
        }
    }

    //inverse up and down movement every second
    IEnumerator ChangeDirection()
    {
        changing = false;

        // Only the y component is kept and negated; any x or z velocity is dropped.
        rb.velocity = new Vector3(0f, rb.velocity.y*-1f, 0f);

        yield return new WaitForSecondsRealtime(1f);

        changing = true;
    }
}
