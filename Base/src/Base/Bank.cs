/*
 * Keeps Drawable objects in a dictionary keyed by int, created in the constructor. Unload empties
 * it. Load does nothing and ToUnload always returns false unless a subclass overrides them.
 */
using Base.Collections;

namespace Base
{
    public class Bank
    {
        private MultiValueDictionary<int, Drawable> m_layerObjectsList;

        public Bank()
        {
            m_layerObjectsList = new MultiValueDictionary<int, Drawable>();
        }

        public virtual bool ToUnload()
        {
            return false;
        }

        public virtual void Unload()
        {
            m_layerObjectsList.Clear();
        }

        public virtual void Load()
        {
        }

        public MultiValueDictionary<int, Drawable> LayerObjectsList
        {
            get { return m_layerObjectsList;}
            set { m_layerObjectsList = value;}
        }
    }
}
