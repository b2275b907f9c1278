/*
 * Steers where the camera faces. By default it turns toward a target point. WASD turn it by hand
 * and switch that auto-aim off. Any arrow key moves the target above the player and turns auto-aim
 * back on. Each frame ends by zeroing roll so the view stays level.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    GameObject player;
    private Vector3 cameraStart;
    private bool changePos = false;
    public float dirspeed4 = 1;
    bool change = true;
    // Start is called before the first frame update
    void Start()
    {
        cameraStart = new Vector3(31.639f, -1.467f, -2.544f);
    }

    // Update is called once per frame
    void Update()
    {
        // Turn limit in radians for RotateTowards, scaled by frame time; at 60 frames per second
        // that is about 0.067 radians per frame.
        float step = 4 * Time.deltaTime;


        player = GameObject.Find("tempChar");

        // Set by an arrow key on the previous frame, so the target follows the player one frame
        // after the press, seven units above it.
        if(changePos == true)
        {
            cameraStart = player.transform.position;
            cameraStart.y += 7;
            changePos = false;
        }
        if(change == true)
        {
            var targetDir = cameraStart - transform.position;
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir);
        }

        // Manual turns use dirspeed4 degrees per frame, not scaled by frame time, and clear change
        // so auto-aim stops pulling the view back.
        if(Input.GetKey("a"))
        {
            transform.Rotate(Vector3.down * dirspeed4);
            change = false;
        }
        if (Input.GetKey("d"))
        {
            transform.Rotate(Vector3.up * dirspeed4);
            change = false;
        }
        if (Input.GetKey("s"))
        {
            transform.Rotate(Vector3.right * dirspeed4);
            change = false;
        }
        if (Input.GetKey("w"))
        {
            transform.Rotate(Vector3.left * dirspeed4);
            change = false;
        }
        // Each arrow key also turns one step toward the current target, so while auto-aim is
        // already on the camera turns two steps per frame.
        if (Input.GetKey(KeyCode.UpArrow))
        {
            changePos = true;
            var targetDir = cameraStart - transform.position;
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir);
            change = true;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            changePos = true;
            var targetDir = cameraStart - transform.position;
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir);
            change = true;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            changePos = true;
            var targetDir = cameraStart - transform.position;
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir);
            change = true;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            changePos = true;
            var targetDir = cameraStart - transform.position;
            Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);
            transform.rotation = Quaternion.LookRotation(newDir);
            change = true;
        }
        // Rebuilds the rotation from Euler angles with z forced to 0, removing any roll the turns
        // above added.
        Quaternion rotation = transform.rotation;
        rotation.eulerAngles = new Vector3(rotation.eulerAngles.x, rotation.eulerAngles.y, 0);
        transform.rotation = rotation;
    }
}
