using Microsoft.Xna.Framework;

namespace PlatformBaseDataTypes
{
    /// <summary>
    /// Settings of a LinearPositionUpdater: start, speed in units per second, the two ends of the
    /// path and whether it goes back and forth.
    /// </summary>
    public class LinearPositionUpdaterParams
    {
        public Vector2 InitialPosition;
        public float Speed;
        public Vector2 Limit1;
        public Vector2 Limit2;
        public bool BiDir;

        public LinearPositionUpdaterParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir = false)
        {
            InitialPosition = a_initialPosition;
            Speed = a_speed;
            Limit1 = a_limit1;
            Limit2 = a_limit2;
            BiDir = a_biDir;
        }
    }

    /// <summary>
    /// Linear settings plus the amplitude (Range) and angular speed (SinSpeed, radians per second)
    /// of the vertical wave.
    /// </summary>
    public class SinusoidalPositionUpdaterParams : LinearPositionUpdaterParams
    {
        public float Range;
        public float SinSpeed;

        public SinusoidalPositionUpdaterParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir, float a_range, float a_sinSpeed)
            : base(a_initialPosition, a_speed, a_limit1, a_limit2, a_biDir)
        {
            Range = a_range;
            SinSpeed = a_sinSpeed;
        }
    }

    /// <summary>
    /// Linear settings plus the vertical physics of LinearPositionUpdaterVPhysics.
    /// </summary>
    public class LinearPositionUpdaterVPhysicsParams : LinearPositionUpdaterParams
    {
        public float Mass;
        public float Gravity;
        public float Impulse;
        public float StartImpulseRatio;
        public float RoofY;
        public int MinSpeed;
        public int MaxSpeed;
        public bool Assistance;

        public LinearPositionUpdaterVPhysicsParams(Vector2 a_initialPosition, float a_speed, Vector2 a_limit1, Vector2 a_limit2, bool a_biDir = false)
            : base(a_initialPosition, a_speed, a_limit1, a_limit2, a_biDir)
        {
        }
    }

    /// <summary>
    /// The textures a SwitchTextureUpdater loads, the first one shown first.
    /// </summary>
    public class SwitchTextureUpdaterParams
    {
        public string[] TexNameFirstList;

        public SwitchTextureUpdaterParams(string[] TexNameFirstList)
        {
            this.TexNameFirstList = TexNameFirstList;
        }
    }
}
