using UnityEngine;

/// <summary>
/// Switches between the two tracks each time the player enters this trigger.
/// </summary>
public class MusicSwap : MonoBehaviour
{

    public AudioSource mainsong;
    public AudioSource remix;
    // Start is called before the first frame update
    void Start()
    {
        mainsong.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the object named "tempChar" counts as the player; other bodies do not switch the
        // music.
        if(other.gameObject.name == "tempChar")
        {
            if (mainsong.isPlaying)
            {
                remix.Play();
                mainsong.Stop();
            }
            else
            {
                mainsong.Play();
                remix.Stop();
            }
        }
    }
}
