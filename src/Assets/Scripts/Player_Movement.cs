/*
 * Drives the player's jetpack movement and health. Each frame, Update reads the vertical and
 * horizontal axes: while up is held the player thrusts upward, and otherwise a downward force is
 * added until a ground trigger is touched. Trigger callbacks keep the OnGround and OnCieling
 * flags, add health for gems, and start the hit coroutines for spheres or the boss. Both
 * coroutines share the invincible flag, so further contacts during the blink cost nothing.
 * Reloading the "Scrolling" scene ends the run when health reaches zero or the trophy is
 * collected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player_Movement : MonoBehaviour
{
    // Start is called before the first frame update
    Rigidbody rb;

    public bool invincible;
    public bool OnGround = false;
    public bool OnCieling = false;

    public float upward = 4f;
    public float downward = 10f;
    public int health = 3;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        OnGround = false;
        OnCieling = false;
    }

    // Update is called once per frame
    void Update()
    {
        float vertical = Input.GetAxisRaw("Vertical");
        float horizontal = Input.GetAxisRaw("Horizontal");

        //if rocket -> go upwards
        if (vertical > 0){
            transform.Find("Fire").gameObject.SetActive(true);
            AudioSource jetpack_sound = GameObject.Find("jetpack_sound").GetComponent<AudioSource>();
            if(!jetpack_sound.isPlaying) jetpack_sound.Play();

            // At the ceiling the vertical speed is zeroed so thrust cannot push further up, and
            // horizontal input is scaled by downward. For example, full right input gives 1 * 10 =
            // 10 units/s sideways, far faster than the unscaled horizontal speed used while
            // rising.
            if(!OnCieling){
              rb.velocity = new Vector3(horizontal, (vertical * upward), 0);
          }
          else{
            
              rb.velocity = new Vector3(horizontal * downward, 0, 0);
          }
        }
        else{
            transform.Find("Fire").gameObject.SetActive(false);
            GameObject.Find("jetpack_sound").GetComponent<AudioSource>().Stop();


            //fall down slowly
            if(!OnGround){
                // Airborne without thrust, a constant -9.8 downward force is added every frame, so
                // the fall speeds up until a ground trigger sets OnGround.
                rb.AddForce(new Vector3(horizontal , -9.8f, 0));
            }
            else{
              // On the ground the vertical speed is zeroed, so the fall stops instead of pushing
              // into the floor.
              rb.velocity = new Vector3(horizontal * downward, 0, 0);
            }
        }
    }


    //interaction with collectibles
    private void OnTriggerEnter(Collider coll)
    {
        GameObject obj = coll.gameObject;

            //collect gems
            if (obj.tag == "Gem")
            {
                //sound
                GameObject.Find("gem_sound").GetComponent<AudioSource>().Play();
                Destroy(obj);

                //one more life
                health += 1;
            }
            else if(obj.tag == "Sphere"){
                // The invincible flag is set at the start of hit and Boss_hit, which keeps
                // overlapping sphere or boss triggers from stacking damage.
                if(!invincible){
                    StartCoroutine("hit");                
                }
            }
            else if (obj.tag == "Boss")
            {
                if (!invincible)
                {
                    // Boss contact removes 3 health, so at the default of 3 a single touch reloads
                    // the scene.
                    StartCoroutine("Boss_hit");
                }
            }
            //end of game trophy collection
            else if(obj.tag == "Trophy"){
                GameObject.Find("gem_sound").GetComponent<AudioSource>().Play();
                SceneManager.LoadScene("Scrolling");
            }
            else if(obj.tag == "Ground"){
                // These flags are cleared only by OnTriggerExit with the same tag.
                OnGround = true;
            }
            else if(obj.tag == "Cieling"){
                OnCieling = true;
            }
    }

    private void OnTriggerExit(Collider coll)
    {
        GameObject obj = coll.gameObject;

        if(obj.tag == "Ground"){
            OnGround = false;
        }
        else if(obj.tag == "Cieling"){
            OnCieling = false;
        }
    }

    //when hit by sphere
    IEnumerator hit(){
        //make player invincible for a short time (can't be hit again)
        invincible = true;

        // Health is lowered before the check, so from 1 a sphere hit reaches 0 and loads the
        // "Scrolling" scene at once, with no blink.
        health -= 1;

        //if health is zero game has to restart
        if(health <= 0){
            SceneManager.LoadScene("Scrolling");
        }
        else{
          //fancy blinking to show one is invincible
          yield return new WaitForSecondsRealtime(0.05f);

          // The renderers of the player and its children go off and on twice in 0.05 s realtime
          // steps, so the invincibility lasts about 0.2 s.
          foreach(MeshRenderer rend in GetComponentsInChildren<MeshRenderer>()){
              rend.enabled = false;
          }
          yield return new WaitForSecondsRealtime(0.05f);

          foreach(MeshRenderer rend in GetComponentsInChildren<MeshRenderer>()){
              rend.enabled = true;
          }
          yield return new WaitForSecondsRealtime(0.05f);

          foreach(MeshRenderer rend in GetComponentsInChildren<MeshRenderer>()){
              rend.enabled = false;
          }
          yield return new WaitForSecondsRealtime(0.05f);

          foreach(MeshRenderer rend in GetComponentsInChildren<MeshRenderer>()){
              rend.enabled = true;
          }

          invincible = false;
        }
    }

    //3 hp points lost for hitting boss
    IEnumerator Boss_hit()
    {
        //make player invincible for a short time (can't be hit again)
        invincible = true;

        health -= 3;

        //if health is zero game has to restart
        if (health <= 0)
        {
            SceneManager.LoadScene("Scrolling");
        }
        else
        {
            //fancy blinking to show one is invincible
            yield return new WaitForSecondsRealtime(0.05f);

            foreach (MeshRenderer rend in GetComponentsInChildren<MeshRenderer>())
            {
                rend.enabled = false;
            }
            yield return new WaitForSecondsRealtime(0.05f);

            foreach (MeshRenderer rend in GetComponentsInChildren<MeshRenderer>())
            {
                rend.enabled = true;
            }
            yield return new WaitForSecondsRealtime(0.05f);

            foreach (MeshRenderer rend in GetComponentsInChildren<MeshRenderer>())
            {
                rend.enabled = false;
            }
            yield return new WaitForSecondsRealtime(0.05f);

            foreach (MeshRenderer rend in GetComponentsInChildren<MeshRenderer>())
            {
                rend.enabled = true;
            }

            invincible = false;
        }
    }
}
