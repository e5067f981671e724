using System.Collections.Generic;

// An emoticon, by the id of the RefItem that sells it: its animation frames and its text code.
public class RefEmoticon
{
    public RefEmoticon(Dictionary<string, string> param)
    {
        this.item_id = short.Parse(param["item_id"]);
        this.resource = param["resource"];
        this.framerate = int.Parse(param["framerate"]);
        this.iconname = param["iconname"];
        this.text = param["text"];
    }

    public short item_id { get; private set; }
    public string resource { get; private set; } // frame sprite name prefix
    public int framerate { get; private set; }
    public string iconname { get; private set; }
    public string text { get; private set; }

    public static RefEmoticon find_by_item_id(short item_id)
    {
        return CSingletonMonobehaviour<CGameReferences>.Instance.ref_emoticons[item_id];
    }
}
