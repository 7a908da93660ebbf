/*
 * When the sinusoidal path reaches its end, detaches this updater from the trolley by clearing its
 * PositionUpdater and puts the trolley back at the updater's initial position.
 */
using Base;
using PlatformBase;
using PlatformBaseDataTypes;

namespace TempleDeath
{
    public class TrolleyPositionUpdater : SinusoidalPositionUpdater
    {
        private Movable m_trolley;
        

        public TrolleyPositionUpdater(SinusoidalPositionUpdaterParams a_params, Movable a_trolley)
            : base(a_params)
        {
            m_trolley = a_trolley;
        }

        public override void OnReachEnd()
        {
            base.OnReachEnd();
            m_trolley.PositionUpdater = null;
            //on se remet dans la position initiale
            m_trolley.LocalPosition = m_initialPosition;

        }
    }
}
