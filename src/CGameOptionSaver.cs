/*
 * Caches each option's toggle state from PlayerPrefs and copies the stored sound volume into the
 * sound utility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// The player's options, kept on the device.
public class CGameOptionSaver
{
    Dictionary<OPTION_TYPE, CToggleButton.STATE> states = new Dictionary<OPTION_TYPE, CToggleButton.STATE>();

    public void load()
    {
        foreach (OPTION_TYPE option in Enum.GetValues(typeof(OPTION_TYPE)))
        {
            // Each option is stored under its enum name; a missing key defaults to ON.
            states[option] = (CToggleButton.STATE)PlayerPrefs.GetInt(option.ToString(), (int)CToggleButton.STATE.ON);
        }
    }

    public CToggleButton.STATE get_state(OPTION_TYPE option)
    {
        // load must have run first; an option not yet in the dictionary throws.
        return states[option];
    }

    public void refresh_sound_volume()
    {
        // Stored as 0–100 with 100 as the default, so a stored 50 becomes 0.5.
        CSoundUtility.volume = PlayerPrefs.GetInt("SOUND_VOLUME", 100) / 100.0f;
    }
}
