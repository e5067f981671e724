using System.Collections.Generic;

// A speech of the tutorial's operator in a scene; method_name, when not empty, is a CTutorialManager
// coroutine started with parameter.
public class COperatorSpeechData
{
    public COperatorSpeechData(Dictionary<string, string> param)
    {
        // All six keys must be present; the dictionary indexer throws KeyNotFoundException for a
        // missing one.
        this.scene_idx = short.Parse(param["scene_idx"]);
        this.text = param["text"];
        this.face_sprite = param["face_sprite"];
        this.method_name = param["method_name"];
        this.parameter = param["parameter"];
        // focus_scale is parsed with the invariant culture, so "1.5" reads the same on any device
        // locale.
        this.focus_scale = float.Parse(param["focus_scale"], System.Globalization.CultureInfo.InvariantCulture);
    }

    public short scene_idx { get; private set; }
    public string text { get; private set; }
    public string face_sprite { get; private set; }
    public string method_name { get; private set; }
    public string parameter { get; private set; }
    public float focus_scale { get; private set; }
}
