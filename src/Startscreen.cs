using UnityEngine;

public class Startscreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Any held key or mouse button removes the start screen on that frame.
        if(Input.anyKey)
        {
            Destroy(gameObject);
        }
    }
}
