using UnityEngine;
using UnityEngine.SceneManagement;


public class intro_script: MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Refills lives before the level starts, since the static count carries over from
            // earlier play.
            player_script.player_life = 3;
            SceneManager.LoadScene("level1");
        }
        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }

    }
}
