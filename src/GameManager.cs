/*
 * Holds the shared points score, requests 60 frames per second, and clamps negative points to zero
 * each frame.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public float points = 0;
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
    void Start()
    {
        points = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(points < 0)
        {
            points = 0;
        }
    }
}
