/*
 * Pauses and resumes the arena from the shared ArenaController.pause flag. Each frame it sets the
 * cursor lock, eases Time.timeScale toward 0 or the arena scale, and drives the Animator's Pause
 * bool, while the Pause button toggles the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    Animator anim;
    float dT;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the easing running while timeScale approaches zero.
        dT = Time.unscaledDeltaTime;
        if (ArenaController.pause)
        {
            Cursor.lockState = CursorLockMode.None;
            Time.timeScale = Mathf.Lerp(Time.timeScale, 0, dT * 20f);
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Time.timeScale = Mathf.Lerp(Time.timeScale, ArenaController.arenaTimeScale, dT * 20f);
        }
        anim.SetBool("Pause", ArenaController.pause);

        if (Input.GetButtonDown("Pause"))
        {
            ArenaController.pause = !ArenaController.pause;
        }
    }

    public void B_Continue()
    {
        ArenaController.pause = false;
    }
    public void B_Restart()
    {
        // timeScale is global, so it is reset before loading the scene.
        Time.timeScale = 1;
        SceneManager.LoadScene("Arena");
    }
    public void B_Quit()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
}
