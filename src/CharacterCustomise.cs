using UnityEngine;

// paints a fighter in its team's material
public class CharacterCustomise : MonoBehaviour
{
    // the fighter's renderers that take the team material
    public Renderer[] renderers;

    public void Customise(Material mat)
    {
        foreach (Renderer ren in renderers)
        {
            ren.sharedMaterial = mat;
        }
    }
}
