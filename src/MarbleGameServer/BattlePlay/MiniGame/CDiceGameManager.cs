using System;
using System.Collections.Generic;

namespace MarbleGameServer.BattlePlay.MiniGame
{
    // The lucky dice mini game: three lucky numbers, the hero's three rolls (rolled by the server in advance) and the prizes.
    public class CDiceGameManager
    {
        public enum PRIZE_TYPE : byte
        {
            FIRST = 0,
            SECOND,
            THIRD,
            FOURTH,
            FIFTH,
        }

        const byte MAX_ROLL_COUNT = 3;

        public CDiceGameManager()
        {
            lucky_numbers = new short[MAX_ROLL_COUNT];
            user_dices = new CPairDice[MAX_ROLL_COUNT];
            user_numbers = new short[MAX_ROLL_COUNT];
            prize_benefits = new Dictionary<PRIZE_TYPE, long>();
        }

        public long cost { get; private set; }
        public short[] lucky_numbers { get; private set; }
        public CPairDice[] user_dices { get; private set; }
        public short[] user_numbers { get; private set; }
        public byte player_roll_count { get; private set; }
        public Dictionary<PRIZE_TYPE, long> prize_benefits { get; private set; }
        public long result_benefit { get; private set; }

        // long cost, 3 x short lucky number, 3 x (short dice1, short dice2), byte rolls done,
        // 5 x long prize (FIRST..FIFTH), long result benefit
        public void overwrite(CPacketParser parser)
        {
            cost = (long)parser.pop();
            for (int i = 0; i < MAX_ROLL_COUNT; ++i)
            {
                lucky_numbers[i] = (short)parser.pop();
            }
            for (int i = 0; i < MAX_ROLL_COUNT; ++i)
            {
                short number1 = (short)parser.pop();
                short number2 = (short)parser.pop();
                user_dices[i] = new CPairDice(number1, number2);
                user_numbers[i] = (short)(number1 + number2);
            }
            player_roll_count = (byte)parser.pop();
            foreach (PRIZE_TYPE type in Enum.GetValues(typeof(PRIZE_TYPE)))
            {
                prize_benefits[type] = (long)parser.pop();
            }
            result_benefit = (long)parser.pop();
        }

        public void on_roll_notify(byte roll_count)
        {
            player_roll_count = roll_count;
        }

        public int calc_remain_count()
        {
            return MAX_ROLL_COUNT - player_roll_count;
        }

        // the lucky number that a roll hit, or -1
        public int find_matched_index(byte roll_index)
        {
            return Array.IndexOf(lucky_numbers, user_numbers[roll_index]);
        }
    }
}
