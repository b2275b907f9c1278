using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the manager's points into the label every frame.
/// </summary>
public class DisplayScore : MonoBehaviour
{
    public Text scoreText;
    public float score;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        score = GameObject.Find("GameManager").GetComponent<GameManager>().points;
        scoreText.text = score.ToString();
    }
}
