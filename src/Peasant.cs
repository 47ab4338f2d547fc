using UnityEngine;

// used to store references to NPC's renderers for faster access
public class Peasant : MonoBehaviour
{
    // references to npc's renderers
    public Renderer[] limbs;

    /// <summary>
    /// Assigns the same material asset to every limb, so no per-renderer copy is made.
    /// </summary>
    public void SetSkin(Material mat){
        foreach(Renderer ren in limbs)
        {
            ren.sharedMaterial = mat;
        }
    }
}
