/*
 * Mutable box around a value, with implicit conversions both ways. A bool can be passed where a
 * Ref<bool> is expected, and the box can be read back as the bool.
 */
namespace Misc
{
    public class Ref<T>
    {
        public Ref(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        public static implicit operator T(Ref<T> reference)
        {
            return reference.Value;
        }

        public static implicit operator Ref<T>(T value)
        {
            return new Ref<T>(value);
        }
    }
}
