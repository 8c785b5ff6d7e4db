using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Turns the camera rig about the world-up axis while an arrow key is held; the left arrow wins if
/// both are held.
/// </summary>
public class camera_control: MonoBehaviour
{
    float camera_turn = 30.0f;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by frame time gives 30 degrees per second at any frame rate.
        float angle = camera_turn * Time.deltaTime;
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Rotate(Vector3.up, angle);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(Vector3.up, -angle);
        }

    }
}
