using UnityEngine;

// a fighter; it is alive while its health is above 0
public class Character : MonoBehaviour
{
    public float health = 100f;
}
