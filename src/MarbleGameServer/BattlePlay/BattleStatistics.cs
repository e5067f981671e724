/*
 * Holds a team's win points, win and loss counts and win percentage. The increase methods clamp
 * each result between zero and the type's maximum instead of wrapping or going negative. win_ratio
 * does not follow the counts automatically: refresh_winratio must be called after they change.
 */
using System;

namespace MarbleGameServer.BattlePlay
{
    /// <summary>
    /// 양팀의 통계를 나타내는 클래스
    /// </summary>
    public class BattleStatistics
    {
        public int win_point = 0;
        public int win_count = 0;
        public int lose_count = 0;
        public float win_ratio = 0.0f;

        public void overwrite(BattleStatistics stat)
        {
            this.win_point = stat.win_point;
            this.win_count = stat.win_count;
            this.lose_count = stat.lose_count;
            this.win_ratio = stat.win_ratio;
        }

        public void refresh_winratio()
        {
            // Gives a percentage from 0 to 100; for example, 3 wins and 1 loss give 75. With no
            // games played it returns 0 instead of dividing by zero.
            this.win_ratio = this.win_count + this.lose_count == 0 ? 0.0f : (float)this.win_count / (float)(this.win_count + this.lose_count) * 100.0f;
        }

        public void increase_winpoint(int val)
        {
            this.win_point = increase(this.win_point, val);
        }

        public void increase_wincount(int val)
        {
            this.win_count = increase(this.win_count, val);
        }

        public void increase_losecount(int val)
        {
            this.lose_count = increase(this.lose_count, val);
        }

        public void increase_winratio(float val)
        {
            this.win_ratio = increase_float(this.win_ratio, val);
        }
        
        /// <summary>
        /// Relies on unchecked int wraparound: a positive add that wraps negative, such as
        /// Int32.MaxValue plus 1, is clamped to Int32.MaxValue. A negative add that ends at or
        /// below zero, such as 5 plus -8, gives 0.
        /// </summary>
        private int increase(int prev_val, int add_val)
        {
            if (add_val == 0)
                return prev_val;

            int result = prev_val;

            if (add_val > 0)
            {
                if ((prev_val + add_val) < 0)//오버플로 체크
                {
                    result = Int32.MaxValue;
                }
                else
                {
                    result += add_val;
                }
            }
            else
            {
                if ((prev_val + add_val) <= 0)
                {
                    result = 0;
                }
                else
                {
                    result += add_val;
                }
            }

            return result;
        }

        /// <summary>
        /// A negative add that ends at or below zero gives 0; for example, 10 plus -15 gives 0. An
        /// add of zero takes the positive branch and leaves the value unchanged.
        /// </summary>
        private float increase_float(float prev_val, float add_val)
        {
            float result = prev_val;

            if (add_val >= 0.0f)
            {
                if ((prev_val + add_val) < 0.0f)
                {
                    result = float.MaxValue;
                }
                else
                {
                    result += add_val;
                }
            }
            else
            {
                if ((prev_val + add_val) <= 0.0f)
                {
                    result = 0;
                }
                else
                {
                    result += add_val;
                }
            }

            return result;
        }

        /// <summary>
        /// Sets the count directly with no clamping, and win_ratio keeps its old value until
        /// refresh_winratio is called.
        /// </summary>
        public void overwrite_wincount(int win_count)
        {
            this.win_count = win_count;
        }
    }
}
