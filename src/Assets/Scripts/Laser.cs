using UnityEngine;

public class Laser : MonoBehaviour
{
    int direction;

    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.Find("Player");
        // Read once at spawn, so later shots do not redirect this laser. 1 means right; any other
        // value means left.
        direction = player.GetComponent<Shoot>().direction;
    }

    // Update is called once per frame
    void Update()
    {   
        //move left or right individually
        if(direction == 1){
            // Moves a fixed 0.05 units per frame, so the speed depends on the frame rate.
            transform.position += new Vector3(0.05f, 0, 0);
        }
        else{
            transform.position -= new Vector3(0.05f, 0, 0);
        }

        //grow length of laser
        transform.localScale += new Vector3(0.1f, 0, 0);
    }

    //if hits wall destroy it and bring player back into state of being able to fire another one
    private void OnTriggerEnter(Collider Coll)
    {
        GameObject obj = Coll.gameObject;

        //lasers dissapear on ground contact
        if (obj.tag == "Earth")
        {
            Destroy(gameObject);

            GameObject player = GameObject.Find("Player");
            // Resetting firing is what allows the next shot; otherwise Shoot stays blocked until a
            // sphere is hit.
            player.GetComponent<Shoot>().firing = false;
        }
    }
}
