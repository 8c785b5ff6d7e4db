using UnityEngine;
using UnityEngine.SceneManagement;


public class menu_script: MonoBehaviour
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
            // Refills lives on leaving the menu, since the static count carries over between
            // scenes.
            player_script.player_life = 3;
            SceneManager.LoadScene("intro");
        }
        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }

    }
}
