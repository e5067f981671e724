/*
 * Shared static helpers for UI and board code: finding and wiring NGUI objects, cloning,
 * formatting numbers, times and colors, block geometry on the board, and a few calls into
 * singletons for popups, sounds and quitting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MarbleGameServer.Character;
using MarbleGameServer.Item;
using MarbleGameServer.ReferenceData;

public static class CGameUtility
{
    public delegate void Func();

    public const string ZERO_STR = "0";

    public static Color activate_color = Color.white;
    public static Color deactivate_color = new Color(0.5f, 0.5f, 0.5f);

    // Where players standing on one block are put, by how many share it.
    public static Vector3[] offset_on_block =
    {
        Vector3.zero,
        new Vector3(0.6f, 0, 0),
        new Vector3(-0.6f, 0, 0.6f),
        new Vector3(0.6f, 0, -0.6f),
    };

    /// <summary>
    /// Several currency types share one icon; a type missing from this map throws when indexed.
    /// </summary>
    public static Dictionary<CURRENCY_TYPE, string> currency_icons = new Dictionary<CURRENCY_TYPE, string>
    {
        { CURRENCY_TYPE.GAME_MONEY, "ms_icon_coin" },
        { CURRENCY_TYPE.STAR, "ms_icon_star" },
        { CURRENCY_TYPE.HEART, "ms_icon_heart" },
        { CURRENCY_TYPE.GAME_POINT, "ms_icon_point" },
        { CURRENCY_TYPE.MONEY, "ms_icon_star" },    // the paid money: stars
        { CURRENCY_TYPE.CASH, "ms_icon_cash" },
        { CURRENCY_TYPE.GOLD, "ms_icon_coin" },     // the older names of game money and stars
        { CURRENCY_TYPE.RUBY, "ms_icon_star" },
        { CURRENCY_TYPE.JEWEL, "ms_icon_coin" },    // what a jewel sells or refunds for: game money
    };

    // A child at any depth, by name (made on demand under a blank prefab).
    public static GameObject find_in(GameObject root, string name)
    {
        // Depth-first over the descendants in child order, so the first match wins when names
        // repeat; root itself is never tested.
        GameObject found = search(root, name);
        if (found != null)
        {
            return found;
        }
        // Reached only when no descendant has that exact name; Transform.Find also takes a slash
        // path such as "a/b" relative to root.
        Transform made = root.transform.Find(name);
        return made == null ? null : made.gameObject;
    }

    public static GameObject find_about_all_children(GameObject root, string name)
    {
        return find_in(root, name);
    }

    static GameObject search(GameObject root, string name)
    {
        foreach (Transform child in root.transform)
        {
            // Each child's whole subtree is searched before its next sibling.
            GameObject found = child.name == name ? child.gameObject : search(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void add_button_event(GameObject button, GameObject target, string function_name)
    {
        // Adds another UIButtonMessage on each call; the message names a method on target by
        // string.
        UIButtonMessage msg = button.AddComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = function_name;
    }

    public static GameObject clone(GameObject original)
    {
        // The copy takes the original's parent and its local position and scale, so it lands at
        // the same spot in the hierarchy.
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(original);
        copy.transform.parent = original.transform.parent;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localScale = original.transform.localScale;
        return copy;
    }

    public static Color HEX2COLOR(string hex)
    {
        // Reads the string as hex RGB with alpha left at 1; "ff8000" gives r 1, g 128/255 ≈ 0.502
        // and b 0.
        int rgb = Convert.ToInt32(hex, 16);
        return new Color(((rgb >> 16) & 0xff) / 255.0f, ((rgb >> 8) & 0xff) / 255.0f, (rgb & 0xff) / 255.0f);
    }

    public static string convert_to_comma(long value)
    {
        // Groups thousands with the current culture's separator: 1234567 gives 1,234,567 and 0
        // gives 0.
        return value.ToString("#,0");
    }

    // "01:02:03" from seconds.
    public static string convert_to_time(long seconds)
    {
        TimeSpan span = TimeSpan.FromSeconds(seconds);
        // TotalHours keeps hours past 24: 90061 seconds gives 25:01:01.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
    }

    // What is left of an item's term: days, else hours, else minutes.
    public static string convert_to_uitime_string(CItem item)
    {
        TimeSpan span = item.remain_time;
        // Each unit is truncated: 1 day 23 hours gives 1d, 59 minutes 59 seconds gives 59m, and a
        // term already past clamps to 0m.
        if (span.TotalDays >= 1)
        {
            return string.Format("{0}d", (int)span.TotalDays);
        }
        if (span.TotalHours >= 1)
        {
            return string.Format("{0}h", (int)span.TotalHours);
        }
        return string.Format("{0}m", Math.Max(0, (int)span.TotalMinutes));
    }

    public static int day_to_week(int days)
    {
        // Integer division: 13 days is 1 week.
        return days / 7;
    }

    // Stats are kept in tenths of a percent.
    public static string convert_stat_to_percentage(CHARACTER_STAT stat, short point)
    {
        // The stat does not affect the text; a point of 125 gives 12.5%.
        return string.Format("{0}%", point / 10.0f);
    }

    public static void apply_stat_color(UILabel label, CHARACTER_STAT stat, short point)
    {
        // Positive points get the parsed hex color, negative red and zero white.
        label.color = point > 0 ? HEX2COLOR("2f9d27") : (point < 0 ? Color.red : Color.white);
    }

    public static bool has_highgrade_characters(List<CCharacter> characters)
    {
        // True when at least one character has grade 3 or higher; an empty list gives false.
        return characters.Exists(obj => obj.grade >= 3);
    }

    // The board has 32 blocks, corners at 0, 8, 16 and 24: its four lines are sections 1 to 4.
    const int BLOCKS_OF_LINE = 8;

    public static byte get_block_section(int block_number)
    {
        // Blocks 0–7 give 1, 8–15 give 2 and 24–31 give 4; block 12 gives 2.
        return (byte)(block_number / BLOCKS_OF_LINE + 1);
    }

    public static bool is_corner_block(short block_number)
    {
        // Every multiple of 8 counts, including 0.
        return block_number % BLOCKS_OF_LINE == 0;
    }

    public static bool is_horizontal_line(short block_number)
    {
        // Sections 1 and 3 count as horizontal: block 20 is in section 3, so it gives true.
        return get_block_section(block_number) % 2 == 1;
    }

    public static void set_actioncard_img(RefActionCard card, UISprite card_img, bool make_pixel_perfect)
    {
        card_img.spriteName = card.resource_prefix;
        if (make_pixel_perfect)
        {
            card_img.MakePixelPerfect();
        }
    }

    public static void set_actioncard_frame(RefActionCard card, UISprite card_img, UILabel name_ui)
    {
        // The image is set without resizing, and the name is written only when a label is passed.
        set_actioncard_img(card, card_img, false);
        if (name_ui != null)
        {
            name_ui.text = card.card_name;
        }
    }

    public static void show_tutorial_exit_popup()
    {
        CMessageBoxTwoButtons.show_msgbox_by_textcode("UI_TUTORIAL_EXIT", () =>
        {
            // the scene's messages wait no more: the answer leads out of the battle
            CSingleton<CPlaydataDispatcher>.Instance.unlock();
            CSingletonMonobehaviour<CBattlePlaydataSender>.Instance.send_tutorial_cancel();
        });
    }

    public static void stop_all_ingame_sounds()
    {
        CSoundUtility.stop_all();
    }

    // The Taiwan build is the one that talks to the Taiwan servers.
    public static bool is_taiwan()
    {
        // True only when the network manager's server type is that one value.
        return CSingletonMonobehaviour<CNetworkManager>.Instance.server_type == SERVER_TYPE.MIROTRA_TEST_TAIWAN;
    }

    public static long get_current_ticks()
    {
        // DateTime.Now is local time, so these ticks shift with the time zone and daylight saving.
        return DateTime.Now.Ticks;
    }

    public static void quit()
    {
        Application.Quit();
    }
}
