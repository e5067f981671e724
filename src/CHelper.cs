/*
 * Static helpers shared by the game client. They attach animation clips to characters, place the
 * board's tile highlight borders, and show the fund money and its stacked money boxes. They also
 * apply emoticon sprites, send a change-active-item packet, wire button messages, and show system
 * popups. The highlight and money helpers all work on GameObjects looked up by resource type in
 * CResourceLoader's GameResources. The animation helpers feed the root object's legacy Animation
 * component.
 */
using MarbleGameServer;
using MarbleGameServer.BattlePlay;
using MarbleGameServer.Dice;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CHelper
{
    /// <summary>
    /// Parameterless callback that waiting_and runs after its delay.
    /// </summary>
    public delegate void Func();

    /// <summary>
    /// Rotations about the up axis for the highlight border. The bottom line and first corner share
    /// 45 degrees, and the side line and second corner share 135 degrees.
    /// </summary>
    private static Quaternion BOTTOMLINE_ANGLE = Quaternion.AngleAxis(45, Vector3.up);
    private static Quaternion SIDELINE_ANGLE = Quaternion.AngleAxis(135, Vector3.up);
    private static Quaternion CORNER01_ANGLE = Quaternion.AngleAxis(45, Vector3.up);
    private static Quaternion CORNER02_ANGLE = Quaternion.AngleAxis(135, Vector3.up);
    private static Quaternion CORNER03_ANGLE = Quaternion.AngleAxis(225, Vector3.up);
    private static Quaternion CORNER04_ANGLE = Quaternion.AngleAxis(315, Vector3.up);



    /// <summary>
    /// Instantiates the asset only to reach its Animation component. It copies that component's
    /// clip onto root under the asset's name, then destroys the temporary instance on every exit
    /// path.
    /// </summary>
    public static void apply_animation(GameObject root, UnityEngine.Object obj, WrapMode mode)
    {
        GameObject mesh_wrapper = (GameObject)GameObject.Instantiate(obj);
        UnityEngine.Animation anim = mesh_wrapper.GetComponent<UnityEngine.Animation>();
        if (null == anim)
        {
            Debug.LogError("Cannot find Animation component. Check your animation file setting : Rig - AnimationType - Legacy");
            GameObject.DestroyImmediate(mesh_wrapper);
            return;
        }
        AnimationClip clip = anim.clip;
        string name = obj.name;
        // Sets the wrap mode on the clip object itself before adding it, so the mode travels with
        // the clip.
        clip.wrapMode = mode;

        try
        {
            // A failure to add is logged with the root's name instead of being thrown, and the
            // temporary instance is still destroyed.
            root.animation.AddClip(clip, name);
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("{0}\nroot name : {1}", e.Message, root.name));
            GameObject.DestroyImmediate(mesh_wrapper);
            return;
        }

        GameObject.DestroyImmediate(mesh_wrapper);
    }


    /// <summary>
    /// Adds an asset that is itself an AnimationClip straight to root, with no temporary instance.
    /// CPlayer.load_animations calls it only after checking that the object is an AnimationClip.
    /// </summary>
    public static void apply_animation_from_clip_object(GameObject root, UnityEngine.Object obj, WrapMode mode)
    {
        AnimationClip clip = obj as AnimationClip;
        string name = obj.name;
        clip.wrapMode = mode;

        try
        {
            root.animation.AddClip(clip, name);
            
        }
        catch (Exception e)
        {
            Debug.LogError(string.Format("{0}\nroot name : {1}", e.Message, root.name));
            return;
        }

        
    }

    /// <summary>
    /// Coroutine body: it does nothing until it is passed to StartCoroutine, then runs fn after
    /// delay seconds.
    /// </summary>
    public static IEnumerator waiting_and(float delay, Func fn)
    {
        yield return new WaitForSeconds(delay);
        fn();
    }

    /// <summary>
    /// Hides both border variants and then shows the one that fits the block at the tile's
    /// position. Corner blocks get the big border, turned per corner. Other blocks get the normal
    /// border, turned for a horizontal or a side line.
    /// </summary>
    public static void set_block_select_highlight(short block_number)
    {
        Vector3 city_pivot = CSingletonMonobehaviour<CGameBoardManager>.Instance.get_tile(MarbleGameServer.ReferenceData.LOAD_TYPE.main, block_number).transform.position;
        visible_block_highlight(false);

        RESOURCE_TYPE sub_type = RESOURCE_TYPE.BLOCK_BORDER_NORMAL;
        
        GameObject borders = CResourceLoader.get_loader().GameResources[sub_type];
        // Activates the parent that holds the border objects, so the child border shown below can
        // actually appear.
        borders.transform.parent.gameObject.SetActive(true);

        if (CGameUtility.is_corner_block(block_number))
        {
            CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.BLOCK_BORDER_NORMAL].SetActive(false);
            sub_type = RESOURCE_TYPE.BLOCK_BORDER_BIG;
             borders = CResourceLoader.get_loader().GameResources[sub_type];

             // Only blocks 0, 10, 20 and 30 set a rotation here. A corner block with any other
             // number keeps the big border's previous rotation.
             switch (block_number)
             {
                 case 0:
                     borders.transform.rotation = CORNER01_ANGLE;
                     break;
                 case 10:
                     borders.transform.rotation = CORNER02_ANGLE;
                     break;
                 case 20:
                     borders.transform.rotation = CORNER04_ANGLE;
                     break;
                 case 30:
                     borders.transform.rotation = CORNER03_ANGLE;
                     break;
             }           
        }
        else
        {
            CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.BLOCK_BORDER_BIG].SetActive(false);
            if (CGameUtility.is_horizontal_line(block_number))
            {
                borders.transform.rotation = BOTTOMLINE_ANGLE;
            }
            else
            {
                borders.transform.rotation = SIDELINE_ANGLE;
            }
        }

        borders.transform.position = city_pivot;
        borders.SetActive(true);
    }

    public static void visible_block_highlight(bool visible)
    {
        CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.BLOCK_BORDER_NORMAL].SetActive(visible);
        CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.BLOCK_BORDER_BIG].SetActive(visible);
    }

    /// <summary>
    /// Shows the amount as comma-separated text and activates one money box per full 50000 units.
    /// The count is clamped between 1 and MAX_MONEYBOX_STACK. The method returns early if the text
    /// resource is not loaded.
    /// </summary>
    public static void update_fundmoney(long howmuch)
    {
        if (!CResourceLoader.get_loader().GameResources.ContainsKey(RESOURCE_TYPE.MONEYBOX_HOWMUCH))
        {
            return;
        }

        CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.MONEYBOX_HOWMUCH ].SetActive(true);

        TextMesh textmesh = CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.MONEYBOX_HOWMUCH].GetComponent<TextMesh>();

        textmesh.text = string.Format(CGameUtility.convert_to_comma(howmuch));

        // For example, 120000 gives 2 boxes, 30000 gives 0, which is clamped up to 1, and a very
        // large amount stops at MAX_MONEYBOX_STACK.
        int visible_count = (int)(howmuch / 50000L);
        visible_count = Mathf.Clamp(visible_count, 1, CResourceLoader.MAX_MONEYBOX_STACK);

        // All boxes are hidden first, so a smaller amount never leaves boxes from a larger earlier
        // amount showing.
        for (int i = 0; i < CResourceLoader.MAX_MONEYBOX_STACK; ++i)
        {
            CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.MONEYBOX_01 + i].SetActive(false);
        }

        // Zero or negative amounts keep their text but show no boxes, even though the clamp gave
        // at least 1.
        if (howmuch <= 0)
        {
            return;
        }



        for (int i = 0; i < visible_count; ++i)
        {
            CResourceLoader.get_loader().GameResources[RESOURCE_TYPE.MONEYBOX_01 + i].SetActive(true);
        }
    }

    /// <summary>
    /// Returns the index of the last entry before the first zero. For example, [3,1,0,2] gives 1.
    /// An empty list, or one starting with zero, also gives 0, the same result as a list where only
    /// index 0 is built.
    /// </summary>
    public static int get_latest_built_index(List<byte> built_objects)
    {
        int last_index = 0;

        for (int i = 0; i < built_objects.Count; ++i)
        {
            if (built_objects[i] == 0)
            {
                break;
            }
            last_index = i;
        }

        return last_index;
    }

    public static void apply_emoticon_by_item_id(UISprite item_img, short ref_item_id)
    {
        apply_emoticon(item_img, RefEmoticon.find_by_item_id(ref_item_id));
    }

    /// <summary>
    /// Points the sprite animation at the emoticon's frame prefix and frame rate. It then sets the
    /// static icon as the sprite and resizes it with MakePixelPerfect.
    /// </summary>
    public static void apply_emoticon(UISprite item_img, RefEmoticon emoticon)
    {
        UISpriteAnimation anim = item_img.GetComponent<UISpriteAnimation>();

        anim.namePrefix = emoticon.resource;
        anim.framesPerSecond = emoticon.framerate;

        // default 이미지 적용
        item_img.spriteName = emoticon.iconname;
        item_img.MakePixelPerfect();
    }

    /// <summary>
    /// Sends the database id of the owner's current active item in the given category.
    /// </summary>
    public static void send_change_active_item(ITEM_CATEGORY category)
    {
        CPacket change_active_item_packet = CPacket.create(PROTOCOL.CHANGE_ACTIVE_ITEM_REQ);
        change_active_item_packet.push(CSingleton<CUserManager>.Instance.Owner.ActiveItems[category].ItemDBID);
        change_active_item_packet.send();
    }

    /// <summary>
    /// Adds a UIButtonMessage to the named descendant of root, so clicking it calls the method
    /// named by function on root.
    /// </summary>
    public static void make_button_event(GameObject root, string button_name, string function)
    {
        UIButtonMessage event_receiver = CGameUtility.find_in(root, button_name).AddComponent<UIButtonMessage>();

        event_receiver.target = root;
        event_receiver.functionName = function;
    }

    /// <summary>
    /// Hides the loading popup and shows the update message box. Its OK button quits the
    /// application.
    /// </summary>
    public static void show_clientupdate_popup()
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SYSTEM_TYPE_01, false);

        CMessageBoxOneButton messagebox = CUIManager.get_uimanager().get_object(UISTATE.MESSAGEBOX_ONEBUTTON).GetComponent<CMessageBoxOneButton>();

        // Registered before show_msgbox, so the listener is in place when the box appears.
        messagebox.set_ok_listener(() =>
        {
            CGameUtility.quit();
        });

        CMessageBoxOneButton.show_msgbox(CSingletonMonobehaviour<CGameReferences>.Instance.ref_textdatas["POPUP_UPDATE_TEXT"].text_format, true);
    }

    /// <summary>
    /// shows loading Popup
    /// </summary>
    public static void show_loading_popup(bool visible)
    {
        CUIManager.get_uimanager().set_visible(UISTATE.POPUP_SYSTEM_TYPE_01, visible);
    }



    /// <summary>
    /// Waits until the end of the frame so the panel's content is laid out. Then it recalculates
    /// the scrollbars and sets the drag amount back to (0,0).
    /// </summary>
    public static IEnumerator refresh_scrolls(UIDraggablePanel draggable_panel)
    {
        yield return new WaitForEndOfFrame();

        draggable_panel.UpdateScrollbars(true);
        draggable_panel.SetDragAmount(0, 0, false);
    }

    /// <summary>
    /// Checks run in order: the recipe exists, the user has enough star money, and each ingredient
    /// is held in enough quantity. The first failure's code is returned.
    /// </summary>
    static ERROR_CODE validate_recipe(CUser user, short recipe_idx)
    {
        if (!CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelrecipe.Exists(obj=>obj.idx == recipe_idx))
        {
            return ERROR_CODE.JEWEL_ERR_CANNOT_FIND_RECIPE;
        }

        MarbleGameServer.ReferenceData.RefJewelRecipe target_recipe = CSingletonMonobehaviour<CGameReferences>.Instance.ref_jewelrecipe.Find(obj=>obj.idx == recipe_idx);

        if (user.star_money < target_recipe.cost)
        {
            return ERROR_CODE.NOT_ENOUGH_STAR;
        }
        
        // ref_stuffs and stuff_quantity are parallel lists, so entry i of one pairs with entry i
        // of the other.
        for(int i=0;i<target_recipe.ref_stuffs.Count;++i)
        {
            // 필요한 원석
            MarbleGameServer.ReferenceData.RefJewel needed_jewel = target_recipe.ref_stuffs[i];

            // 보유하지 않았으면 조합 불가능
            if(!user.jewel_inventory.has_item(needed_jewel.idx))
            {
                return ERROR_CODE.JEWEL_ERR_NOT_ENOUGH_STUFF;
            }

           
            short needed_jewel_quantity = target_recipe.stuff_quantity[i];
            CJewel user_jewel = user.jewel_inventory.get_item_by_refidx(needed_jewel.idx);

            // 원석의 개수가 부족하면 조합 불가능
            if(user_jewel.quantity < needed_jewel_quantity)
            {
                return ERROR_CODE.JEWEL_ERR_NOT_ENOUGH_STUFF_QUANTITY;
            }
        }

        return ERROR_CODE.SUCCESS;
    }


    /// <summary>
    /// Maps a channel id to its page-title text key. Ids without a case fall back to the
    /// single-play key set on the next line.
    /// </summary>
    public static string get_channel_textcode(byte channel_id)
    {
        string channel_textcode = "UI_PAGE_TITLE_GAMESTART_SINGLE";
        
        switch (channel_id)
        {
            case MarbleGameServer.ReferenceData.RefBattleGrade.SINGLE_CHANNEL_ID:
                channel_textcode = "UI_PAGE_TITLE_GAMESTART_SINGLE";
                break;
            case 1:
                channel_textcode = "UI_PAGE_TITLE_GAMESTART_ROOKIE";
                break;
            case 2:
                channel_textcode = "UI_PAGE_TITLE_GAMESTART_EXPERT";
                break;
            case 3:
                channel_textcode = "UI_PAGE_TITLE_GAMESTART_MASTER";
                break;
        }

        return channel_textcode;
    }
}
