/*
 * Runs a character the player wins over by waving. It picks random waypoints, re-picking on any
 * collision, trigger entry or every 600 frames. It also tracks whether the shared points are
 * within 10 of its SocialValue. A Space press within 10 units raises or lowers the points. A
 * successful wave makes it face the player for 80 frames and, 240 frames later, spawns the win
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mayor : MonoBehaviour
{

    private Animator anim;
    public Vector3 waypoint;
    public int SocialValue;
    public bool doneWalking = true;
    private float speed = 4;
    private float dist;
    public Vector3 screenPos;
    public GameObject Winscreen;
    public bool oob = false;
    public bool busy = false;
    private float timer = 900;
    private bool waveable = true;
    public Text valueText;
    GameObject player;
    private float busytimer = 80;
    private float waypointTimer = 600;
    bool hitWall = false;
    bool win = false;
    public float wintimer = 160;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();    
        // Overrides the inspector value, so the win screen appears 240 frames after the first
        // successful wave.
        wintimer = 240;
    }

    // Update is called once per frame
    void Update() {
        if(win == true)
        {
            wintimer--;
        }
        if(wintimer < 0)
        {
            Instantiate(Winscreen, new Vector3(0, 0, 0), Quaternion.identity);
            win = false;
            // An endless timer never drops below zero again, so a later wave can't spawn the
            // screen again.
            wintimer = float.PositiveInfinity;
        }
        // Frame counter that forces a new waypoint every 600 frames, about ten seconds at 60
        // frames per second.
        waypointTimer--;
        speed = 0;
        anim.SetBool("waving", busy);
        player = GameObject.Find("tempChar");

        float step = speed * Time.deltaTime;
        var targetDir = waypoint - transform.position;
        Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);

        if (waypointTimer <= 0)
        {
            doneWalking = true;
            waypointTimer = 600;
        }

        if (doneWalking == true)
        {
            // A random point within 1000 units of the world origin, flattened to the character's
            // own height so the route stays level.
            waypoint = Random.insideUnitSphere * 1000;
            waypoint.y = transform.position.y;
            doneWalking = false;
            oob = false;
            // The wall flag affects only the first waypoint picked after the hit, and is cleared
            // here.
            if (hitWall)
            {
                waypoint.x = 90;
                hitWall = false;
            }
        }
        else
        {
            if (oob == true)
            {
                doneWalking = true;
            }
            else
            {
                if (!busy)
                {
                    transform.position = Vector3.MoveTowards(transform.position, waypoint, step);
                    transform.rotation = Quaternion.LookRotation(newDir);
                    // MoveTowards returns the waypoint exactly once it is within one step, so
                    // exact equality on x and z detects arrival.
                    if (transform.position.x == waypoint.x)
                        if (transform.position.z == waypoint.z)
                        {
                            doneWalking = true;
                        }
                }
            }
        }
        if (oob == true)
        {
            doneWalking = true;
        }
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

        // Example: SocialValue 30 with 45 points is a gap of 15, so every frame the timer is put
        // back to 60 and the text stays red while the gap lasts.
        if (Mathf.Abs(SocialValue - GameObject.Find("GameManager").GetComponent<GameManager>().points) > 10)
        {
            waveable = false;
            timer = 60;
        }

        if (dist <= 10)
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Example: SocialValue 30 and 25 points is a gap of 5, so points become 26; with
                // 15 points the gap is 15 and points drop to 14.
                waveable = true;
                if (waveable == true && Mathf.Abs(SocialValue - GameObject.Find("GameManager").GetComponent<GameManager>().points) <= 10)
                {
                    GameObject.Find("GameManager").GetComponent<GameManager>().points++;
                    waveable = false;
                    timer = 900;
                    busy = true;
                    win = true;
                    Debug.Log("I did it");
                }
                else if(waveable == true)
                {
                    GameObject.Find("GameManager").GetComponent<GameManager>().points--;
                }
            }

        if (busy == true)
        {
            // Faces the player with the same step as walking while busytimer counts down its 80
            // frames.
            var playerDir = GameObject.Find("tempChar").GetComponent<Transform>().position - transform.position;
            Vector3 newPlayerDir = Vector3.RotateTowards(transform.forward, playerDir, step, 0.0f);

            transform.rotation = Quaternion.LookRotation(newPlayerDir);
            busytimer--;
        }
        if (busytimer <= 0)
        {
            busy = false;
            busytimer = 80;
        }

    }

    /// <summary>
    /// Any collision ends the current route; the next Update picks a new waypoint and clears oob.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        oob = true;
        doneWalking = true;
    }


    private void OnTriggerEnter(Collider col)
    {
        oob = true;
        doneWalking = true;
        // Pushes the character 5 units along its own right axis and flags the next waypoint pick.
        if(col.gameObject.name == "invisiblewall")
        {
            transform.position += transform.right * 5;
            hitWall = true;
        }
    }
}
