/*
 * Creates one effect object from Export/effect/ and the resource name, remembers its prefab
 * rotation, and keeps it hidden until used. run_effect detaches it and places it at a point.
 * follow_to parents it to a target at zero local offset. hide detaches it and turns it off.
 */
using UnityEngine;
using MarbleGameServer.ReferenceData;

// The effect object of one skill resource row (Export/effect/{resource}), shown where a skill plays.
public class CSkillEffect
{
    GameObject effect;
    Quaternion original_rotation;

    public CSkillEffect(RefSkillResource ref_skillres)
    {
        this.ref_skillres = ref_skillres;
        effect = (GameObject)GameObject.Instantiate(Resources.Load("Export/effect/" + ref_skillres.resource));
        original_rotation = effect.transform.rotation;
        effect.SetActive(false);
    }

    public RefSkillResource ref_skillres { get; private set; }

    public void run_effect(Vector3 pos, Quaternion quat, bool multiply_quaternion, byte player_index, byte alliance_index)
    {
        effect.transform.parent = null;
        effect.transform.position = pos;
        // With multiply_quaternion set, the given rotation is applied on top of the prefab's own
        // rotation; otherwise it replaces that rotation.
        effect.transform.rotation = multiply_quaternion ? quat * original_rotation : quat;
        // played again from its beginning
        effect.SetActive(false);
        effect.SetActive(true);
    }

    public void follow_to(Transform target)
    {
        effect.transform.parent = target;
        effect.transform.localPosition = Vector3.zero;
        effect.SetActive(true);
    }

    public void hide()
    {
        effect.transform.parent = null;
        effect.SetActive(false);
    }
}
