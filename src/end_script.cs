using UnityEngine;
using UnityEngine.SceneManagement;


public class end_script: MonoBehaviour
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
            // The life count is static and survives scene loads, so it is reset here before
            // returning to the menu.
            player_script.player_life = 3;
            SceneManager.LoadScene("menu");
        }
        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }

    }
}
