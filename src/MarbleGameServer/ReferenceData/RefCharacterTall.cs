using System;
using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // How large a character's 3D model is drawn on each screen.
    public class RefCharacterTall
    {
        // each is also the name of the row's attribute
        public enum UI_PAGE_TYPE : byte
        {
            scalemode,
            scaleshop,
            scalematching,
        }

        public RefCharacterTall(Dictionary<string, string> param)
        {
            this.id = short.Parse(param["id"]);
            this.scales = new Dictionary<UI_PAGE_TYPE, float>();
            foreach (UI_PAGE_TYPE type in Enum.GetValues(typeof(UI_PAGE_TYPE)))
            {
                this.scales.Add(type, float.Parse(param[type.ToString()]));
            }
        }

        public short id { get; private set; }
        public Dictionary<UI_PAGE_TYPE, float> scales { get; private set; }

        public static float get_scale(UI_PAGE_TYPE type, short id)
        {
            return CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_talls[id].scales[type];
        }
    }
}
