using UnityEngine;

/// <summary>
/// Has no fields or logic; the mayor's social value is the Mayor.SocialValue field.
/// </summary>
public class SocialValue : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
