using UnityEngine;

public class Shoot : MonoBehaviour {
    //bool to check whether player is currently firing
    public bool firing;

    //laser prefab
    public GameObject laser;
    AudioSource laser_sound;

    //direction for spawning of laser
    public int direction = 1;

    // Start is called before the first frame update
    void Start()
    {
        laser_sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only one laser exists at a time. Laser clears firing when it hits Earth, and Bounce
        // clears it when a sphere is hit.
        if (!firing)
        {
            //if shooting to the right
            if (Input.GetKeyDown("x"))
            {
                laser_sound.Play();
                // Laser reads this value at spawn; 1 moves right and 2 moves left.
                direction = 1;
                firing = true; //set to true to avoid multiple lasers
                // Spawned 0.2 units to the side of the player, in the firing direction.
                Instantiate(laser, transform.position + new Vector3(0.2f, 0, 0), Quaternion.identity); //spawn laser
            }
            else if (Input.GetKeyDown("z"))
            {
                laser_sound.Play();
                direction = 2;
                firing = true; //set to true to avoid multiple lasers
                Instantiate(laser, transform.position - new Vector3(0.2f, 0, 0), Quaternion.identity); //spawn laser
            }
        }
    }
}
