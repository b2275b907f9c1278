using UnityEngine;

public class Faceplayer : MonoBehaviour
{
    public Vector3 newdir3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Finds the object named "Camera" by name every frame.
        var targetDir = GameObject.Find("Camera").GetComponent<Transform>().position - transform.position;

        // Rotate the forward vector towards the target direction by one step
        newdir3  = Vector3.RotateTowards(transform.forward, targetDir, 5, 0.0f);
        // Flattens the direction so the object only turns about the vertical axis.
        newdir3.y = 0;
        // Negating x and z turns the facing around by 180 degrees.
        newdir3.z *= -1;
        newdir3.x *= -1;

        // Calculate a rotation a step closer to the target and applies rotation to this object
        transform.rotation = Quaternion.LookRotation(newdir3);
    }
}
