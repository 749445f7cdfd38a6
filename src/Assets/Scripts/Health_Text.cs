using UnityEngine;
using UnityEngine.UI;

public class Health_Text : MonoBehaviour
{
    /// <summary>
    /// Must hold a Player_Movement component; the text is rebuilt from its health every frame.
    /// </summary>
    public GameObject player;
    Text health_text;

    // Start is called before the first frame update
    void Start()
    {
        //get text element
        health_text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        //change text by accessing health variable of player
        health_text.text = "Health: " + player.GetComponent<Player_Movement>().health;
    }
}
