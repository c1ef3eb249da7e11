using System;

namespace Telbetor.Data
{
    /// <summary>
    /// Ordering uses only Value, while equality and hashing use only Key. Two pairs can therefore
    /// be equal yet not compare as 0.
    /// </summary>
    public class ComparablePair<TKeyType, TValueType> : IComparable<ComparablePair<TKeyType, TValueType>>
        where TKeyType : IComparable<TKeyType>
        where TValueType : IComparable<TValueType>
    {
        /// <summary>
        /// Creates Pair with specified Key and Value;
        /// </summary>
        /// <param name="key">Object to be set as Key</param>
        /// <param name="value">Object to be set as Value</param>
        public ComparablePair(TKeyType key, TValueType value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Gets or sets Key
        /// </summary>
        public TKeyType Key
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets Value
        /// </summary>
        public TValueType Value
        {
            get;
            set;
        }
        public static bool operator ==(ComparablePair<TKeyType, TValueType> pair1, ComparablePair<TKeyType, TValueType> pair2)
        {
            // Throws NullReferenceException when the left operand is null.
            return pair1.Equals(pair2);
        }
        public static bool operator !=(ComparablePair<TKeyType, TValueType> pair1, ComparablePair<TKeyType, TValueType> pair2)
        {
            return !(pair1 == pair2);
        }
        public static bool operator <(ComparablePair<TKeyType, TValueType> pair1, ComparablePair<TKeyType, TValueType> pair2)
        {
            return pair1.CompareTo(pair2) < 0;
        }
        public static bool operator >(ComparablePair<TKeyType, TValueType> pair1, ComparablePair<TKeyType, TValueType> pair2)
        {
            return pair1.CompareTo(pair2) > 0;
        }
        public int CompareTo(ComparablePair<TKeyType, TValueType>? other)
        {
            // A null other throws.
            return Value.CompareTo(other.Value);
        }
        // Override Equals methos so that two keys with exactly 
        // the sane Key are considered the same key and
        // therefor cannot be added to the dictionary together
        public override bool Equals(object? obj)
        {
            ComparablePair<TKeyType, TValueType>? comparableObj = obj as ComparablePair<TKeyType, TValueType>;
            if (comparableObj is null)
            {
                return false;
            }
            else
            {
                return Key.Equals(comparableObj.Key);
            }
        }
        // Reques for HashCode uses the Key object's HashCode
        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }
    }
}
