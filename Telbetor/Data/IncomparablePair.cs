using System;

namespace Telbetor.Data
{
    public class IncomparablePair<TKeyType, TValueType>
    {
        public IncomparablePair(TKeyType key, TValueType value)
        {
            Key = key;
            Value = value;
        }
        /// <summary>
        /// Parameterless constructor for tools that create instances by reflection.
        /// </summary>
        private IncomparablePair()
        {
        }
        public TKeyType Key
        {
            get;
            set;
        }
        public TValueType Value
        {
            get;
            set;
        }
        // Override Equals methos so that two keys with exactly 
        // the sane Key are considered the same key and
        // therefor cannot be added to the dictionary together
        public override bool Equals(object? obj)
        {
            IncomparablePair<TKeyType, TValueType>? comparableObj = obj as IncomparablePair<TKeyType, TValueType>;
            if (comparableObj == null)
            {
                return false;
            }
            else
            {
                // A null Key throws here, although GetHashCode handles a null Key.
                return Key.Equals(comparableObj.Key);
            }
        }
        public override int GetHashCode()
        {
            return Key == null ? 0 : Key.GetHashCode();
        }
    }
}
