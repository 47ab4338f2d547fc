using UnityEngine;

// holds the arena's shared state: whether the game is paused and the time scale that play runs at
public class ArenaController : MonoBehaviour
{
    public static bool pause;
    public static float arenaTimeScale = 1f;

    void Start()
    {
        // statics outlive a scene load and Restart/Quit are clicked while paused, so a new arena starts unpaused
        pause = false;
    }
}
