namespace EvnoTec.ZaldeLix.Internal.Calculator
{
    /// <summary>
    /// A calculator value: a vector, a real or an integer, with its kind.
    /// </summary>
    public struct CalcValueType
    {
        public ValueTypeEnum Type;
        public object Value;
    }
}
