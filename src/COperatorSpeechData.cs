using System.Collections.Generic;

// One line the operator says in a tutorial scene: its text and face, and the tutorial step it starts
// (a CTutorialManager coroutine named method_name, given parameter; focus_scale sizes the focus it may move).
public class COperatorSpeechData
{
    public COperatorSpeechData(Dictionary<string, string> param)
    {
        this.text = param["text"];
        this.face_sprite = param["face_sprite"];
        this.method_name = param["method_name"];
        this.parameter = param["parameter"];
        this.focus_scale = float.Parse(param["focus_scale"]);
    }

    public string text { get; private set; }
    public string face_sprite { get; private set; }
    public string method_name { get; private set; }
    public string parameter { get; private set; }
    public float focus_scale { get; private set; }
}
