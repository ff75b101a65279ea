/*
 * Modifiable float made of a base value plus lists of pending plus, minus, multiply and divide
 * operands, combined afresh each time Result is read. Adding an operand first tries to cancel an
 * equal operand of the opposite kind, so Plus(3) followed by Minus(3) leaves no trace. Every
 * Action raises ChangeValue, while Init resets the base and drops all operands without raising it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Planet.Model.Singleplayer.Entity;

namespace Planet.Tools.Extensions
{
    public class Value : IValue
    {
        /// <summary>
        /// Fixed evaluation order: all additions, then subtractions, then the product of
        /// multipliers, then division by the product of divisors. For example, base 10 with Plus(2)
        /// and Multiply(3) gives (10 + 2) × 3 = 36, not 10 × 3 + 2.
        /// </summary>
        private static readonly List<MathActionType> Sequence = new List<MathActionType> {
                MathActionType.Plus,
                MathActionType.Minus,
                MathActionType.Multiply,
                MathActionType.Divide };

        public Value(float baseValue = 0)
        {
            Init(baseValue);
        }

        private float _baseValue;
        private readonly Dictionary<MathActionType, List<float>> _mathActions = new Dictionary<MathActionType, List<float>>(new EnumExtensions.MathActionTypeComparer());

        public event Action ChangeValue;

        public float Result
        {
            get
            {
                float result = _baseValue;

                foreach (var type in Sequence)
                {
                    switch (type)
                    {
                        case MathActionType.Plus:
                            result += _mathActions[type].Sum();
                            break;
                        case MathActionType.Minus:
                            result -= _mathActions[type].Sum();
                            break;
                        case MathActionType.Multiply:
                            var mult = _mathActions[type].Aggregate(1f, (current, f) => current * f);
                            // An empty list aggregates to 1. A product within 1e-6 of zero is also
                            // treated as 1, so Multiply(0) has no effect.
                            result *= Math.Abs(mult) < 1e-6f ? 1 : mult;
                            break;
                        case MathActionType.Divide:
                            var div = _mathActions[type].Aggregate(1f, (current, f) => current * f);
                            // The same guard applies to division, so a zero divisor leaves the
                            // result unchanged instead of dividing by zero.
                            result /= Math.Abs(div) < 1e-6f ? 1 : div;
                            break;
                    }
                }

                return result;
            }
        }

        public void Action(float val, MathActionType type)
        {
            // When an opposite operand is cancelled, this value is not stored; ChangeValue is
            // raised either way.
            if (!ReduceMathOperations(val, type))
                _mathActions[type].Add(val);

            OnChangeValue();
        }

        public void Divide(float val)
        {
            Action(val, MathActionType.Divide);
        }

        public void Init(float baseValue)
        {
            // Called from the constructor to create the four operand lists; calling it later
            // discards all modifiers.
            _baseValue = baseValue;

            foreach (var type in Sequence)
            {
                _mathActions[type] = new List<float>();
            }
        }

        public void Minus(float val)
        {
            Action(val, MathActionType.Minus);
        }

        public void Multiple(float val)
        {
            Action(val, MathActionType.Multiply);
        }

        public void Plus(float val)
        {
            Action(val, MathActionType.Plus);
        }

        private void OnChangeValue()
        {
            if (ChangeValue != null)
                ChangeValue();
        }

        /// <summary>
        /// Removes the first operand of the opposite kind within 1e-6 of val and reports whether
        /// one was found. Matching is by value, not sign: Multiply(2) then Divide(2) cancel, but
        /// Plus(3) then Plus(-3) are both stored.
        /// </summary>
        private bool ReduceMathOperations(float val, MathActionType type)
        {
            bool result = false;

            MathActionType otherType = MathActionType.Plus;

            switch (type)
            {
                case MathActionType.Plus:
                    otherType = MathActionType.Minus;
                    break;
                case MathActionType.Minus:
                    otherType = MathActionType.Plus;
                    break;
                case MathActionType.Multiply:
                    otherType = MathActionType.Divide;
                    break;
                case MathActionType.Divide:
                    otherType = MathActionType.Multiply;
                    break;
            }

            if (_mathActions.ContainsKey(otherType))
            {
                for (var i = 0; i < _mathActions[otherType].Count; i++)
                {
                    var mathVal = _mathActions[otherType][i];
                    if (Math.Abs(mathVal - val) < 1e-6f)
                    {
                        _mathActions[otherType].RemoveAt(i);

                        result = true;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
