/*
 * Readers run in the order add_func registered them. A tag whose asset is absent or has empty text
 * is logged and skipped, and its reader never runs.
 */
using System.Collections.Generic;
using UnityEngine;

// Gathers the readers of each reference table, then hands each its text from Resources/ReferenceData.
public class CReferenceLoader
{
    public delegate void LoadFunc(string text);

    List<KeyValuePair<string, LoadFunc>> funcs = new List<KeyValuePair<string, LoadFunc>>();

    public void add_func(string tagname, LoadFunc fn)
    {
        funcs.Add(new KeyValuePair<string, LoadFunc>(tagname, fn));
    }

    public void load()
    {
        foreach (KeyValuePair<string, LoadFunc> func in funcs)
        {
            TextAsset asset = (TextAsset)Resources.Load("ReferenceData/" + func.Key, typeof(TextAsset));
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                Debug.LogError("Missing reference data " + func.Key);
                continue;
            }
            func.Value(asset.text);
        }
        // The list is emptied after each pass, so a second load runs no reader until new ones are
        // added.
        funcs.Clear();
    }
}
