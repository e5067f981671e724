/*
 * Wraps one die object and its six side children. change_number chooses a rotation for the rolled
 * value and moves that value's material onto the top side. play_motion records each side's
 * rotation and starts an animation. restore and apply_rotation then swap side rotations around the
 * animation using the recorded values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CDiceModel
{
    private GameObject parent;
    private List<GameObject> sides;
    private List<Material> materials;
    private Queue<Quaternion> rotations;

    /// <summary>
    /// Static, but rebuilt by every constructor, so all models share the most recently built list
    /// of six rotations, one per number.
    /// </summary>
    private static List<Quaternion> dice_number_quats;
    
    private Quaternion postani_rot;
    private List<Quaternion> final_rotations;

    /// <summary>
    /// Index of the side that receives the rolled number's material.
    /// </summary>
    private static readonly byte UPSIDE = 1;

    public GameObject Parent
    {
        get { return parent; }
    }

    public CDiceModel(GameObject obj)
    {
        parent = obj;
        sides = new List<GameObject>();
        materials = new List<Material>();
        rotations = new Queue<Quaternion>();
        final_rotations = new List<Quaternion>();

        dice_number_quats = new List<Quaternion>();
        dice_number_quats.Add(Quaternion.AngleAxis(-90f, new Vector3(-1, 0, 0)));
        dice_number_quats.Add(Quaternion.AngleAxis( 90f, new Vector3(0, -1, 0)));
        dice_number_quats.Add(Quaternion.AngleAxis(-90f, new Vector3(0, 0, -1)));
        dice_number_quats.Add(Quaternion.AngleAxis( 90f, new Vector3(0, 0, -1)));
        dice_number_quats.Add(Quaternion.AngleAxis(180f, new Vector3(0, 0, -1)));
        dice_number_quats.Add(Quaternion.AngleAxis( 90f, new Vector3(-1, 0, 0)));
    }

    public void add_side(GameObject obj, Material mat)
    {
        sides.Add(obj);
        materials.Add(mat);
    }

    public void change_number(Int16 number)
    {
		// Numbers 1 to 6 map to list indexes 0 to 5.
		Int16 real_number = (Int16)(number - 1);
        postani_rot = dice_number_quats[real_number];

		sides [UPSIDE].renderer.material = materials [real_number];
		
		// The other five materials go in order onto the non-top sides. For example, number 3 puts
		// material 2 on side 1 and materials 0, 1, 3, 4, 5 on sides 0, 2, 3, 4, 5.
		Queue<Int16> idx = new Queue<Int16>();
		for (Int16 i = 0; i < sides.Count; ++i) {
			if(i == real_number)
			{
				continue;
			}

			idx.Enqueue(i);
		}
		
		for (int i = 0; i < sides.Count; ++i)
		{
			if(i == UPSIDE) 
			{
				continue;
			}

			sides[i].renderer.material = materials [idx.Dequeue ()];
		}
    }

    public void play_motion(string ani_name)
    {
        Parent.SetActive(true);

        rotations.Clear();
        for (int i = 0; i < sides.Count; ++i)
        {
            rotations.Enqueue(sides[i].transform.rotation);
        }

        parent.animation.Play(ani_name);
    }

    public void change_position(GameObject root)
    {
        parent.transform.parent = root.transform;
    }

    public void restore()
    {
        // Dequeues one recorded rotation per side, so the queue must hold exactly one entry per
        // side from play_motion or apply_rotation.
        if (parent.animation.isPlaying)
        {
            sides.ForEach(delegate(GameObject obj)
            {
                obj.transform.rotation = rotations.Dequeue();
            });
        }
    }

    public void apply_rotation()
    {
        if (parent.animation.isPlaying)
        {
            rotations.Clear();
            final_rotations.Clear();
            // While animating, each side's rotation is recorded unrotated and then turned by the
            // chosen number's rotation; once the animation stops, the last turned values are
            // reapplied.
            sides.ForEach(delegate(GameObject obj)
            {
                rotations.Enqueue(obj.transform.rotation);
                obj.transform.rotation *= postani_rot;
                final_rotations.Add(obj.transform.rotation);
            });
        }
        else
        {
            for (int i = 0; i < final_rotations.Count; ++i)
            {
                sides[i].transform.rotation = final_rotations[i];
            }
        }
    }
}
