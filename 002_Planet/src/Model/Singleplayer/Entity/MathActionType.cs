/*
 * Operation selector for IValue.Action; None shares the value 0 with Plus, so a comparison cannot
 * tell them apart.
 */
namespace Planet.Model.Singleplayer.Entity
{
    // ReSharper disable once InconsistentNaming
    public enum MathActionType
    {
        None = Plus,
        Plus = 0,
        Minus = 1,
        Multiply = 2,
        Divide = 3
    }
}
