// Stand-in for the maker's Guard library: the checks src/ calls, in the namespaces it spells them with.
using System.Runtime.CompilerServices;

namespace Guard
{
    public static class ThrowIf
    {
        public abstract class Argument
        {
            public static void IsNull<T>(T value, [CallerArgumentExpression(nameof(value))] string name = null)
            {
                if (value is null)
                    throw new ArgumentNullException(name);
            }

            public static void IsIntPtrZero(nint value, [CallerArgumentExpression(nameof(value))] string name = null)
            {
                if (value == 0)
                    throw new ArgumentException("Pointer is zero", name);
            }

            public static void IsStructNotInitialized(bool isInitialized, [CallerArgumentExpression(nameof(isInitialized))] string name = null)
            {
                if (!isInitialized)
                    throw new ArgumentException("Struct is not initialized", name);
            }

            public static void Negative(int value, [CallerArgumentExpression(nameof(value))] string name = null)
            {
                if (value < 0)
                    throw new ArgumentOutOfRangeException(name, value, "Value is negative");
            }

            public static void NegativeOrZero(int value, [CallerArgumentExpression(nameof(value))] string name = null)
            {
                if (value <= 0)
                    throw new ArgumentOutOfRangeException(name, value, "Value is negative or zero");
            }
        }

        public abstract class Variable
        {
            public static void IsNull<T>(T value, [CallerArgumentExpression(nameof(value))] string name = null)
            {
                if (value is null)
                    throw new InvalidOperationException($"Variable {name} is null");
            }
        }

        public abstract class Field
        {
            public static void IsNull<T>(T value, [CallerArgumentExpression(nameof(value))] string name = null)
            {
                if (value is null)
                    throw new InvalidOperationException($"Field {name} is null");
            }

            public static void NegativeOrZero(int value, [CallerArgumentExpression(nameof(value))] string name = null)
            {
                if (value <= 0)
                    throw new InvalidOperationException($"Field {name} is negative or zero: {value}");
            }
        }

        public abstract class Precondition
        {
            public static void Failed(bool condition, string message)
            {
                if (!condition)
                    throw new InvalidOperationException($"Precondition failed: {message}");
            }
        }

        public abstract class Postcondition
        {
            public static void Failed(bool condition, string message)
            {
                if (!condition)
                    throw new InvalidOperationException($"Postcondition failed: {message}");
            }
        }

        public abstract class Invariant
        {
            public static void Failed(bool condition, string message)
            {
                if (!condition)
                    throw new InvalidOperationException($"Invariant failed: {message}");
            }
        }
    }
}

namespace Prisarix.Common.Guard
{
    // The same checks under the maker's second spelling: `Argument.IsNull(x)` after `using Prisarix.Common.Guard;`.
    public abstract class Argument : global::Guard.ThrowIf.Argument;

    public abstract class Variable : global::Guard.ThrowIf.Variable;

    public abstract class Field : global::Guard.ThrowIf.Field;

    public abstract class Postcondition : global::Guard.ThrowIf.Postcondition;
}
