using UnityEngine;

// Handles playing static vfx. To avoid cluttering the scene hierarchy with a bunch 
// of non-moving vfx objects, all of the vfx assets have been moved to the
// same gameobject and im setting them accordingly to the necessity. Everytime an effect is used, the object
// with vfx gets appropriately positioned, rotated and vfx gets played. 
public class Effects : MonoBehaviour {
    public ParticleSystem bloodParts;
    public static ParticleSystem bloodPartsS;
    public ParticleSystem sparkFX;
    public static ParticleSystem sparkFXS;
    /// <summary>
    /// Slice and Spark read these statics, so they need this Start to have run first.
    /// </summary>
    void Start()
    {
        // static references to the particle systems
        bloodPartsS = bloodParts;
        sparkFXS = sparkFX;
    }

    /// <summary>
    /// Each call moves the one shared blood system, so overlapping hits reuse the same particles.
    /// </summary>
    public static void Slice(Vector3 pos, Vector3 dir)
    {
        // position and rotate the particle system that is in
        // charge of the slicing effect
        bloodPartsS.transform.position = pos;
        bloodPartsS.transform.rotation = Quaternion.LookRotation(dir);
        bloodPartsS.Play();
    }

    /// <summary>
    /// Same single-object reuse as Slice, for the spark system.
    /// </summary>
    public static void Spark(Vector3 pos, Vector3 dir)
    {
        // position and rotate the particle system that is in 
        // charge of the sparks fx
        sparkFXS.transform.position = pos;
        sparkFXS.transform.rotation = Quaternion.LookRotation(dir);
        sparkFXS.Play();
    }
}
