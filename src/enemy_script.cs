/*
 * Walks the object along its local forward axis at enemy_speed units per second, facing 90° or
 * 270° yaw depending on dir. The trigger named marker sets dir false and marker2 sets it true, so
 * the object paces between them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class enemy_script: MonoBehaviour
{
    float enemy_speed = 1.0f;
    bool dir = true; 

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float distance = enemy_speed * Time.deltaTime;
        if(dir == true)
        {
            // Translate moves in local space, so this frame's step follows the facing set on the
            // previous frame.
            transform.Translate(0, 0, distance);
            transform.eulerAngles = new Vector3(0f, 90f, 0f);
        }
        else
        {
            transform.Translate(0, 0, distance);
            transform.eulerAngles = new Vector3(0f, 270f, 0f);
        }
    }
    void OnTriggerEnter(Collider otherObject)
    {
        if(otherObject.name == "marker")
        {
            dir = false;
        }
        else if (otherObject.name == "marker2")
        {
            dir = true;
        }
    }
}
