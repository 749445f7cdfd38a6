using UnityEngine;

public class Boss_Entered : MonoBehaviour
{
    //check whether player entered boss area and whether player returned to main map
    private void OnTriggerStay(Collider coll)
    {
        GameObject obj = coll.gameObject;

        // The wall only closes while the player is in this area after leaving the entrance
        // trigger.
        if (obj.tag == "Player" && GetComponentInChildren<Boss_Entrance>().exited)
        {
            transform.Find("Boss_Entrance").transform.Find("Boss_Wall").gameObject.SetActive(true);
        }
    }
}
