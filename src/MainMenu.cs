/*
 * Loads a named scene, quits the application or opens a fixed web page.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

// handles main menu interaction. Absolutely straight forward.
public class MainMenu : MonoBehaviour
{
    public void LoadLevel(string level)
    {
        SceneManager.LoadScene(level);
    }
    public void QuitGame(){
        // Ignored when running inside the Unity editor.
        Application.Quit();
    }
    public void LoadURL(){
        Application.OpenURL("https://developer.example/");
    }
}
