/*
 * Supplies a completion value backed by ECompletion, with a creator that starts it at Tomb. The
 * Get methods return new instances holding Tomb, Demo or TheEnd, while the matching Set methods
 * overwrite this instance's value in place.
 */
using PlatformanceBase;
using Base;

namespace TempleDeath
{
    public class TempleDeathCompletionEnumCreator : IPlatformanceEnumCreator
    {
        public virtual PlatformanceCompletionEnum Create()
        {
            return new TempleDeathCompletionEnum(ECompletion.Tomb);
        }
    }

    public class TempleDeathCompletionEnum : PlatformanceCompletionEnum
    {
        private ECompletion m_eCompletion;

        public TempleDeathCompletionEnum(ECompletion a_eCompletion)
        {
            m_eCompletion = a_eCompletion;
        }

        /// <summary>
        /// Despite its name, this assigns rather than compares: it copies the other enum's integer
        /// value into this instance, cast to ECompletion. EqualEquals is the comparison.
        /// </summary>
        public override void Equals( IEnum a_enum)
        {
            m_eCompletion = (ECompletion)a_enum.GetValue();
        }

        public override bool EqualEquals(IEnum a_enum)
        {
            // Compares by integer value only, so any IEnum whose GetValue matches counts as equal.
            return m_eCompletion == (ECompletion)a_enum.GetValue();
        }
             
        public override int GetValue()
        {
            return (int)m_eCompletion;
        }

        public override IEnum GetDefault()
        {
            return new TempleDeathCompletionEnum(ECompletion.Tomb);
        }

        public override void SetDefault()
        {
            m_eCompletion = ECompletion.Tomb;
        }

        public override IEnum GetLeavePrincess()
        {
            return new TempleDeathCompletionEnum(ECompletion.Demo);
        }

        public override void SetLeavePrincess()
        {
            m_eCompletion = ECompletion.Demo;
        }

        public override IEnum GetPrincess()
        {
            return new TempleDeathCompletionEnum(ECompletion.TheEnd);
        }

        public override void SetPrincess()
        {
            m_eCompletion = ECompletion.TheEnd;
        }
    }
}
