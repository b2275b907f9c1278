/*
 * A wandering character picks random waypoints at its own height, walks toward them, and picks a
 * new one when it arrives, after 600 frames, or on any collision or trigger. When the object named
 * tempChar is within 10 units and Space is pressed, SocialValue is compared with the GameManager's
 * points. A gap of 10 or less awards a point, starts the wave animation and turns the character
 * toward tempChar; otherwise a point is taken away. Frame-counted timers run the cooldown, shown
 * by valueText turning red, and the length of the wave.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wave : MonoBehaviour
{
    public Vector3 waypoint;
    public int SocialValue;
    float dist;
    public Vector3 screenPos;
    public Text valueText;
    
    Animator anim;
    public bool doneWalking = true;
    float speed =4;


    public bool oob = false;

    public bool busy = false;

    /// <summary>
    /// Frames until waving is allowed again: 900 after a successful wave, 60 while the point gap is
    /// too large.
    /// </summary>
    float timer = 900;
    bool waveable = true;
    GameObject player;

    /// <summary>
    /// Frames a wave lasts while busy.
    /// </summary>
    float busytimer = 40;
    private float waypointTimer = 600;
    private bool hitWall = false;
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        waypointTimer--;
        speed = 4;
        anim.SetBool("waving", busy);
        player = GameObject.Find("tempChar");
        // Used both as the move distance and as the turn limit in radians for this frame.
        var step = speed * Time.deltaTime;



        var targetDir = waypoint - transform.position;
        var newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0);
        // waypointTimer counts Update calls, not seconds, so after 600 frames a new waypoint is
        // picked even if the current one was never reached.
        if (waypointTimer <= 0) { doneWalking = true; waypointTimer = 600; }
        if (doneWalking)
        {
            // Gives x and z within 1000 of the origin; y is then set to the current height so the
            // walk stays level.
            waypoint = Random.insideUnitSphere * 1000;
            waypoint.y = transform.position.y;
            doneWalking = false;
            oob = false;
            // After an invisiblewall trigger, only the next waypoint gets its x set to 90.
            if (hitWall) { waypoint.x = 90; hitWall = false; }

        }
        else
        {
            if (oob == true)
            {
                doneWalking = true;
            }
            else
            {
                if (busy == false)
                {
                    transform.position = Vector3.MoveTowards(transform.position, waypoint, step);
                    transform.rotation = Quaternion.LookRotation(newDir);
                    // MoveTowards lands exactly on the target once within step, so this exact
                    // float comparison does become true.
                    if (transform.position.x == waypoint.x && transform.position.z == waypoint.z) { doneWalking = true; }
                }
            }
        }
        if (oob == true) { doneWalking = true; }

        dist = Vector3.Distance(transform.position, player.transform.position);

        if (waveable == false)
        {
            timer--;
            valueText.color = Color.red;
        }

        if (timer <= 0)
        {
            waveable = true;
            valueText.color = Color.white;
        }

        // Checked every frame, so with SocialValue 20 and points 5 the timer keeps resetting to 60
        // until the gap drops to 10.
        if (Mathf.Abs(SocialValue - GameObject.Find("GameManager").GetComponent<GameManager>().points) > 10)
        {
            waveable = false;
            timer = 60;
        }
        if (dist <= 10)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                
               
                    // For example, SocialValue 12 with points 5 is a gap of 7, so points rise to
                    // 6.
                    if (waveable == true && Mathf.Abs(SocialValue - GameObject.Find("GameManager").GetComponent<GameManager>().points) <= 10)
                    {

                        GameObject.Find("GameManager").GetComponent<GameManager>().points++;
                        waveable = false;
                        timer = 900;
                        busy = true;
                        Debug.Log("I did it");
                    }
                    else
                    {
                        // Pressing during cooldown or with too large a gap costs a point.
                        GameObject.Find("GameManager").GetComponent<GameManager>().points--;
                    }
                

                
               
                
            }
        }

        // Walking is skipped while busy, so the character stands and turns toward tempChar until
        // busytimer runs out.
        if (busy == true)
        {
            var playerDir = GameObject.Find("tempChar").GetComponent<Transform>().position - transform.position;
            var newPlayerDir = Vector3.RotateTowards(transform.forward, playerDir, step, 0);
            transform.rotation = Quaternion.LookRotation(newPlayerDir);
            busytimer--;
        }

        if (busytimer <= 0)
        {
            busy = false;
            busytimer = 40;
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        oob = true;
        doneWalking = true;
    }
    private void OnTriggerEnter(Collider col)
	{
        oob = true;
		doneWalking = true;
		if(col.gameObject.name == "invisiblewall"){
			// Pushes the character 5 units along its own right before the new waypoint is picked.
			transform.position += transform.right * 5;
			hitWall = true;
		}
	}

}
