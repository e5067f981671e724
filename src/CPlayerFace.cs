/*
 * Loads a character's face material and one texture per FACE_TYPE from the character's asset
 * bundle, and changes expression by swapping the material's main texture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The face of a character whose model has a face material ({resource}_fc001): a texture per FACE_TYPE, {resource}_{type}.
public class CPlayerFace : MonoBehaviour
{
    Material face_material;
    Dictionary<FACE_TYPE, Texture> faces;

    void Awake()
    {
        // Needs an initialized CPlayer on the same object and the character's bundle already
        // loaded; CPlayerManager adds this component only after player.initialize.
        CPlayer player = GetComponent<CPlayer>();
        AssetBundle bundle = CResourceLoader.get_loader().CharResources[player.RefChar.id];

        face_material = bundle.Load(string.Format("{0}_fc001", player.RefChar.resource), typeof(Material)) as Material;
        faces = new Dictionary<FACE_TYPE, Texture>();
        foreach (FACE_TYPE type in Enum.GetValues(typeof(FACE_TYPE)))
        {
            faces.Add(type, bundle.Load(string.Format("{0}_{1}", player.RefChar.resource, type), typeof(Texture)) as Texture);
        }
    }

    public void change_face(FACE_TYPE type)
    {
        face_material.mainTexture = faces[type];
    }
}
