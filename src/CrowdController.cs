using UnityEngine;

// handles populating the level with random NPCs. Note that this is only for the sake of aesthetics; all gameplay equations work
// regardless of whether CrowdController is present or not. 
public class CrowdController : MonoBehaviour
{
    // actual NPC that should be randomly spawned
    public GameObject peasant;
    // debug plane that is guiding NPC placement
    public Transform N;
    // array of areas where NPC should be placed 
    public Transform[] groups;
    // npc skin materials
    public Material[] skins;
    // amout of peasants per group
    private int amount = 10;
    // line length on which to distribute npcs
    private float spread = 14f;

    /// <summary>
    /// Spawns two staggered rows of `amount` NPCs per group, 20 per group with the current values,
    /// each facing the world origin.
    /// </summary>
    void Start()
    {
        // Spacing that puts the first and last NPC at the ends of the line, e.g. 14 / 9 ≈ 1.56
        // units, covering 0 to 14.
        float divider = spread / (amount - 1);

        foreach(Transform t in groups)
        {
            for(int i = 0; i < amount; i++)
            {
                // Front row: shifted up to ±0.5 along the line and 0 to 2 units back.
                Vector3 p = t.position + t.right * ((i * divider) + Random.Range(-0.5f, 0.5f)) - t.forward * Random.Range(0f, 2f);
                GameObject g = Instantiate(peasant, p, Quaternion.LookRotation(-p));
                Peasant pg = g.GetComponent<Peasant>();
                pg.SetSkin(skins[Random.Range(0, skins.Length)]);
                Animator anim = g.GetComponent<Animator>();
                // Random speed from 0.7 to 1 keeps neighbours out of sync.
                anim.SetFloat("Speed", Random.Range(0.7f, 1f));
                // Back row sits 2 to 4 units behind, so it never overlaps the front row.
                p = t.position + t.right * ((i * divider) + Random.Range(-0.5f, 0.5f)) - t.forward * (Random.Range(0f, 2f) + 2f);
                g = Instantiate(peasant, p, Quaternion.LookRotation(-p));
                pg = g.GetComponent<Peasant>();
                pg.SetSkin(skins[Random.Range(0, skins.Length)]);
                anim = g.GetComponent<Animator>();
                anim.SetFloat("Speed", Random.Range(0.7f, 1f));
            }
        }
    }
}
