namespace CalculatorApp
{
    /// <summary>
    /// DEG is first, so it is the default unit; CalcKeys cycles through the units in this order.
    /// </summary>
    public enum AngleUnitType
    {
        DEG,
        RAD,
        GRAD
    }
}
