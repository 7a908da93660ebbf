/*
 * Contract for enum-like values: equality checks and an integer value.
 */
namespace Base
{
    public interface IEnum
    {
        void Equals(IEnum a_enum);
        bool EqualEquals(IEnum a_enum);
        int GetValue();
    }
}
