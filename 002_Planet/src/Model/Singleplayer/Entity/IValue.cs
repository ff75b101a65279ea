/*
 * Contract for a float value started from a base through Init and changed by arithmetic
 * operations, exposing Result and a ChangeValue event.
 */
using System;

namespace Planet.Model.Singleplayer.Entity
{
    public interface IValue
    {
        event Action ChangeValue;
        float Result { get; }

        void Action (float val, MathActionType type);

        void Divide (float val);

        void Init (float baseValue);

        void Minus (float val);

        void Multiple (float val);

        void Plus (float val);
    }
}
