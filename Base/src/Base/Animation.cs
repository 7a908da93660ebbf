/*
 * Tracks the progress of a timed animation as an integer clock between 0 and TotalTime, advanced
 * by update calls with elapsed milliseconds. Play and PlayBackward choose the direction: from a
 * pause they resume at the current clock, and from any other state they restart from 0 or from
 * TotalTime. When the clock reaches an end, update wraps it in Looping mode, turns the direction
 * around in Pingpong mode and marks Ended in Single mode. Subclasses read clock against TotalTime
 * to derive their values.
 */
namespace Base
{
    public class Animation
    {
        public enum PlayMode { Single, Looping, Pingpong };
        public enum State { Playing, PlayingBackward, Stopped, Paused, Ended };
        public enum Interpolation { Linear, Cubic };
        /// <summary>
        /// Durations, in the clock's unit (ms).
        /// </summary>
        public enum Time { Medium = 1000 };

        protected Interpolation m_interpolationType;
        protected State m_status;
        protected PlayMode m_playingMode;
        protected int m_clock;
        protected int m_totalTime;

        // constructor
        public Animation()
        {
            // Only the play mode is set here, so status starts as Playing (the first enum member)
            // and clock and TotalTime start at 0 until they are assigned.
            PlayingMode = PlayMode.Single;
        }

        public Interpolation InterpolationType 
        {
            get { return m_interpolationType; }
            set { m_interpolationType = value; }
        }

        public State Status 
        {
            get { return m_status; }
            set { m_status = value; }
        }

        public PlayMode PlayingMode 
        {
            get { return m_playingMode; }
            set { m_playingMode = value; }
        }

        public int clock 
        {
            get { return m_clock; }
            set { m_clock = value; }
        }

        public int TotalTime 
        {
            get { return m_totalTime; }
            set { m_totalTime = value; }
        }

        public void Play()
        {
            // Resuming from Paused leaves the clock alone; from any other state, including Ended
            // or already Playing, the clock restarts at 0.
            if (Status == State.Paused)
            {
                Status = State.Playing;
            }
            else
            {
                clock = 0;
                Status = State.Playing;
            }
        }

        public void PlayBackward()
        {
            if (Status == State.Paused)
            {
                Status = State.PlayingBackward;
            }
            else
            {
                // Backward playback starts from the end, so the clock counts down toward 0.
                clock = TotalTime;
                Status = State.PlayingBackward;
            }
        }



        public void Reset()
        {
            clock = 0;
            Status = State.Stopped;
        }

        public void Pause()
        {
            Status = State.Paused;
        }

        public void update(int a_elaspedTime)
        {
            if (Status == State.Playing)
            {
                clock += a_elaspedTime;
                if (clock >= TotalTime)
                {
                    if (PlayingMode == PlayMode.Looping)
                    {
                        // The overshoot is kept: with TotalTime 1000, clock 950 and 100 ms
                        // elapsed, the clock reaches 1050 and wraps to 50.
                        clock -= TotalTime;
                    }
                    else if(PlayingMode == PlayMode.Pingpong)
                    {
                        // Status is set to Paused first so that PlayBackward keeps the current
                        // clock instead of resetting it to TotalTime; counting down then starts
                        // from wherever the clock overshot.
                        Status = State.Paused;
                        PlayBackward();
                    }
                    else
                    {
                        // In Single mode the clock is left at or past TotalTime.
                        Status = State.Ended;
                    }
                }
            }
            else if (Status == State.PlayingBackward)
            {
                clock -= a_elaspedTime;
                if (clock <= 0)
                {
                    if (PlayingMode == PlayMode.Looping)
                    {
                        clock += TotalTime;
                    }
                    else if (PlayingMode == PlayMode.Pingpong)
                    {
                        // The same Paused trick makes Play keep the clock, which may be below 0,
                        // instead of resetting it.
                        Status = State.Paused;
                        Play();
                    }
                    else
                    {
                        Status = State.Ended;
                    }
                }
            }
        }
    }
}
