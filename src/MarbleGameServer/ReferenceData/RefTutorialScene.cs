/*
 * Parses a tutorial scene's index and its trigger. timing_type says whether the playdata value or
 * the client_type value starts the scene. Both columns are parsed on every row, so each must hold
 * a valid enum name even when it is not the trigger. CLIENT_TYPE_DATA has only NONE.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A scene of the tutorial: its operator speeches, played when a play-data message comes (PLAYDATA)
    // or when the client reaches a point (CLIENT).
    public class RefTutorialScene
    {
        public enum TIMING_TYPE : byte
        {
            PLAYDATA,
            CLIENT,
        }

        public enum CLIENT_TYPE_DATA : byte
        {
            NONE,
        }

        public RefTutorialScene(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.timing_type = (TIMING_TYPE)Enum.Parse(typeof(TIMING_TYPE), param["timing_type"]);
            this.playdata = (PLAY_DATA_TYPE)Enum.Parse(typeof(PLAY_DATA_TYPE), param["playdata"]);
            this.client_type = (CLIENT_TYPE_DATA)Enum.Parse(typeof(CLIENT_TYPE_DATA), param["client_type"]);
            // The list starts empty and the constructor adds nothing, so any speeches are added to
            // it after the row is built.
            this.speeches = new List<COperatorSpeechData>();
        }

        public short idx { get; private set; }
        public TIMING_TYPE timing_type { get; private set; }
        public PLAY_DATA_TYPE playdata { get; private set; }
        public CLIENT_TYPE_DATA client_type { get; private set; }
        public List<COperatorSpeechData> speeches { get; private set; }
    }
}
