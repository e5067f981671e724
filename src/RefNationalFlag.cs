using System.Collections.Generic;

// A country of the national ranking: its flag and the text code of its name.
public class RefNationalFlag
{
    public RefNationalFlag(Dictionary<string, string> param)
    {
        this.idx = short.Parse(param["idx"]);
        this.resource = param["resource"];
        this.text_code = param["text_code"];
    }

    public short idx { get; private set; }
    public string resource { get; private set; }
    public string text_code { get; private set; }

    // null for an unknown country
    public static RefNationalFlag find(short idx)
    {
        return CSingletonMonobehaviour<CGameReferences>.Instance.ref_national_flags.Find(obj => obj.idx == idx);
    }
}
