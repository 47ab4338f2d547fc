using UnityEngine;

// a fighter's AI; TeamSpawner hands it the nearest living enemy
public class AIBrain : MonoBehaviour
{
    public Character target;
}
