/*
 * Parses one effect or sound entry of an active skill, tied to the skill by fk_skill_id. The
 * phase, resource type and action type are read as enum names through Enum.Parse, and the two
 * timing values are read as floats.
 */
using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // An effect or sound of an active skill, played at a phase of it.
    public class RefSkillResource
    {
        public RefSkillResource(Dictionary<string, string> param)
        {
            this.fk_skill_id = short.Parse(param["fk_skill_id"]);
            this.phase = (PHASE)Enum.Parse(typeof(PHASE), param["phase"]);
            this.res_type = (RES_TYPE)Enum.Parse(typeof(RES_TYPE), param["res_type"]);
            this.action_type = (ACTION_TYPE)Enum.Parse(typeof(ACTION_TYPE), param["action_type"]);
            this.resource = param["resource"];
            // float.Parse uses the current culture, so the decimal mark in the data must match it.
            // inst_gap and duration are stored exactly as given.
            this.inst_gap = float.Parse(param["inst_gap"]);
            this.duration = float.Parse(param["duration"]);
        }

        public short fk_skill_id { get; private set; }
        public PHASE phase { get; private set; }
        public RES_TYPE res_type { get; private set; }
        public ACTION_TYPE action_type { get; private set; }
        public string resource { get; private set; }
        public float inst_gap { get; private set; }
        public float duration { get; private set; }
    }
}
