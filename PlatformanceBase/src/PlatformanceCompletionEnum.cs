/*
 * Defines a completion value whose concrete type is chosen elsewhere. Create forwards to a static
 * creator that must be registered first, and Hero and CheckPoint get their completion values that
 * way. In this class every method does nothing or returns a fixed default (false, 0 or null), so
 * real values come from subclasses that override them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Base;



namespace PlatformanceBase
{
    // ------------------------------------------------------------
    public interface IPlatformanceEnumCreator
    {
        /// <summary>
        /// Returns the concrete completion instance that Create hands out.
        /// </summary>
        PlatformanceCompletionEnum Create();
    }
    // ------------------------------------------------------------
    public class PlatformanceCompletionEnum : IEnum
    {
        //---------------------------------------------------------
        public static IPlatformanceEnumCreator m_Creator;

        // ------------------------------------------------------------
        public static PlatformanceCompletionEnum Create()
        {
            // Each call returns whatever the creator gives, which may or may not be a new object.
            return m_Creator.Create();
        }

        // ------------------------------------------------------------
        public virtual void Equals(IEnum a_enum)
        {
        }
        
        // ------------------------------------------------------------
        public virtual bool EqualEquals(IEnum a_enum)
        {
            // In this class no two values compare equal.
            return false;
        }
        
        // ------------------------------------------------------------
        public virtual int GetValue()
        {
            return 0;
        }
        
        // ------------------------------------------------------------
        public virtual IEnum GetDefault()
        {
            // Hero casts this result to PlatformanceCompletionEnum, so an override must return
            // that type or null.
            return null;
        }
        
        // ------------------------------------------------------------
        public virtual void SetDefault()
        {
        }
        
        // ------------------------------------------------------------
        public virtual IEnum GetLeavePrincess()
        {
            // Returns null here; only overrides give a real value.
            return null;
        }
        
        // ------------------------------------------------------------
        public virtual void SetLeavePrincess()
        {
        }
        
        // ------------------------------------------------------------
        public virtual IEnum GetPrincess()
        {
            // Returns null here, as GetLeavePrincess does.
            return null;
        }

        // ------------------------------------------------------------
        public virtual void SetPrincess()
        {
        }
    }//End PlatformanceCompletionEnum
}
