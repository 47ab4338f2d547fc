/*
 * Replaces the current scene with the one named when LoadLevel is called.
 */
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine;

public class Splash : MonoBehaviour 
{
    public void LoadLevel(string level){
        SceneManager.LoadScene(level);
    }
}
