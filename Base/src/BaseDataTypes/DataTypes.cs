namespace BaseDataTypes
{
    /// <summary>
    /// A flag held by reference, so that a reward and the saved progress share it.
    /// </summary>
    public class BoolClass
    {
        public bool MyBool;
    }

    /// <summary>
    /// A counter held by reference, as BoolClass.
    /// </summary>
    public class IntClass
    {
        public int MyInt;
    }
}
