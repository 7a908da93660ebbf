using System;
using System.Diagnostics;

namespace Highscores2 {
    /// <summary>
    /// Time source in DateTime ticks (100 ns) that can run faster or slower or jump. Init must run
    /// before NowTicks is read.
    /// </summary>
    public class Timing
    {
        static Stopwatch timer;
        static long baseTicks;
        static double tickScale;

        public static void Init()
        {
            baseTicks = DateTime.Now.Ticks;
            timer = Stopwatch.StartNew();
            // Converts stopwatch ticks to 100 ns ticks, e.g. a frequency of 3,000,000 gives about
            // 3.33.
            tickScale = 10000000.0 / Stopwatch.Frequency;
        }

        public static long NowTicks
        {
            get
            {
                return baseTicks + (long)(timer.ElapsedTicks * tickScale);
            }
        }

        // Dilate time. 1 is normal speed. Higher values => faster time.
        public static void AdjustRate(double mul)
        {
            // Scales all elapsed time since Init, not just later time, so NowTicks shifts at once:
            // 10 s elapsed with mul 2 reads as 20 s.
            tickScale *= mul;
        }

        // Instantly jump our notion of time by the specified number of ticks.
        public static void JumpTime(long ticks)
        {
            // A negative value moves time back.
            baseTicks += ticks;
        }
    }
}
