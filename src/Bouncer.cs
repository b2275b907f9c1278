/*
 * Gates entry by score: when the object named tempChar collides, it either shows a refusal below
 * 50 points or destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bouncer : MonoBehaviour
{
    private float timer = 0;
    public Text bouncerText;
    public AudioSource mainsong;
    public AudioSource remix;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down once per frame, so the 180 set on refusal keeps the message up for about
        // three seconds at 60 frames per second.
        timer--;
        if(timer <= 0)
        {
            bouncerText.text = "";
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "tempChar")
        {
            if (GameObject.Find("GameManager").GetComponent<GameManager>().points < 50)
            {
                bouncerText.text = "You must have a social value of 50 or above to get in";
                timer = 180;
            }
            else
            {
                Destroy(gameObject);
            }

        }
    }
}
