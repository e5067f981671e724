using System.Collections.Generic;

namespace MarbleGameServer.ReferenceData
{
    // A coupon sent by mail or won as a prize: a free draw of a pack.
    public class RefCharacterCoupon
    {
        public RefCharacterCoupon(Dictionary<string, string> param)
        {
            this.idx = short.Parse(param["idx"]);
            this.text_code = param["text_code"];
            this.resource = param["resource"];
            this.ref_jewelgacha = CSingletonMonobehaviour<CGameReferences>.Instance.ref_character_gachas[short.Parse(param["gacha"])];
        }

        public short idx { get; private set; }
        public string text_code { get; private set; }
        public string resource { get; private set; }
        public RefCharacterGacha ref_jewelgacha { get; private set; }
    }
}
