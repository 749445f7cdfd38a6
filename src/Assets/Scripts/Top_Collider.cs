using UnityEngine;

public class Top_Collider : MonoBehaviour
{
    /// <summary>
    /// The trigger sits on a child, so the velocity read and written belongs to the parent sphere's
    /// Rigidbody.
    /// </summary>
    private void OnTriggerEnter(Collider coll)
    {
        GameObject obj = coll.gameObject;

        // Reflecting over an axis normal flips only that component. A wall turns (-4, 3, 0) into
        // (4, 3, 0); the ground or ceiling turns (4, -3, 0) into (4, 3, 0).
        if (obj.tag == "Wall")
        {
            //get current velocity of sphere and its parent
            Vector3 speed = gameObject.GetComponentInParent<Rigidbody>().velocity;

            //get normal of wall
            Vector3 normal = Vector3.right;

            //bounce off wall and get new direction
            Vector3 new_direction = Vector3.Reflect(speed, normal);

            //change direction of sphere
            (gameObject.GetComponentInParent<Rigidbody>()).velocity = new_direction;
        }
        else if(obj.tag == "Ground" || obj.tag == "Cieling"){
            //get current velocity of sphere and its parent
            Vector3 speed = gameObject.GetComponentInParent<Rigidbody>().velocity;

            //get normal of wall
            Vector3 normal = Vector3.down;

            //bounce off wall and get new direction
            Vector3 new_direction = Vector3.Reflect(speed, normal);

            //change direction of sphere
            (gameObject.GetComponentInParent<Rigidbody>()).velocity = new_direction;
        }
    }
}
