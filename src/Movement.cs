/*
 * Drives the player from the arrow keys. Up and down move it along its facing, left and right turn
 * it, and Space starts a 40-frame wave that holds it still. Speeds are set after moving, so each
 * frame moves with the value set on the frame before.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public GameObject character;
    private Animator anim;

    public float speed = 4.5f;
    private float dirspeed = 40f;
    bool waving = false;
    float wavetimer = 40;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("speed", speed);
        anim.SetBool("waving", waving);

        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(Vector3.up * dirspeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Rotate(Vector3.down * dirspeed * Time.deltaTime);
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.position += transform.forward * speed * Time.deltaTime; 

        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.position -= transform.forward * speed * Time.deltaTime;

        }
        // Holding up or down sets 20 for the next frame, so the initial 4.5 applies only on the
        // first frame.
        if (Input.GetKey(KeyCode.DownArrow) == false && Input.GetKey(KeyCode.UpArrow) == false)
        {
            speed = 0;
        }
        else
        {
            speed = 20;
        }
        if (Input.GetKey(KeyCode.LeftArrow) == false && Input.GetKey(KeyCode.RightArrow) == false)
        {
            dirspeed = 0;
        }
        else
        {
            dirspeed = 80;
        }
        if(Input.GetKeyDown(KeyCode.Space))
        {
            waving = true;
        }
        // Runs after the 20 above, so during a wave the next frame's move and the animator both
        // get 0, even with an arrow held.
        if(waving == true)
        {
            speed = 0;
            wavetimer--;
        }
        if(wavetimer <= 0)
        {
            waving = false;
            wavetimer = 40;
        }
    }
}
