/*
 * Switches a character's skinned mesh between opaque and transparent material sets. initialize
 * must run before set_transparent, because it builds both arrays from the asset bundle. It loads a
 * body material named char_res_name and, when has_face is true, a face material with the _fc001
 * suffix, plus matching _trans variants. set_transparent then assigns one whole array to the
 * renderer.
 */
using UnityEngine;

public class CPlayerTransparent : MonoBehaviour
{
    private SkinnedMeshRenderer skinned_renderer;
    private Material[] trans_materials;
    private Material[] notrans_materials;

    public void initialize(SkinnedMeshRenderer renderer, AssetBundle bundle, string char_res_name, bool has_face)
    {
        skinned_renderer = renderer;

		if(has_face)
		{
			notrans_materials = new Material[2];
	        notrans_materials[0] = bundle.Load(char_res_name, typeof(Material)) as Material;
	        notrans_materials[1] = bundle.Load(string.Format("{0}_fc001", char_res_name), typeof(Material)) as Material;
		}
		else
		{
			notrans_materials = new Material[1];
			notrans_materials[0] = bundle.Load(char_res_name, typeof(Material)) as Material;
		}

        // The transparent materials are instantiated copies, while the opaque ones are used as
        // loaded from the bundle.
        Material trans_body_material = GameObject.Instantiate(bundle.Load(string.Format("{0}_trans", char_res_name), typeof(Material))) as Material;

        if(has_face)
        {
            trans_materials = new Material[2];
            trans_materials[0] = trans_body_material;

            Material trans_face_material = GameObject.Instantiate(bundle.Load(string.Format("{0}_fc001_trans", char_res_name), typeof(Material))) as Material;
			
            trans_materials[1] = trans_face_material;
        }
        else
        {
            trans_materials = new Material[1];
            trans_materials[0] = trans_body_material;
        }
    }

    public void set_transparent(bool trans)
    {
        // Body goes in slot 0 and face in slot 1, matching the renderer's material order.
        if (trans)
            skinned_renderer.materials = trans_materials;
        else
            skinned_renderer.materials = notrans_materials;
    }
}
