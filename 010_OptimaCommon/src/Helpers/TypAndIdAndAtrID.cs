/*
 * An immutable key of three integers with value equality, usable in hash-based collections and
 * comparable with == and !=. Two instances are equal when Typ, Id and AtrId all match.
 */
using System;

namespace Optima.Common.Helpers
{
    public class TypAndIdAndAtrID : IEquatable<TypAndIdAndAtrID>, ITypAndId, IId
    {
        private readonly int _typ;
        private readonly int _id;
        private readonly int _atrId;

        public int Typ
        {
            get { return _typ; }
        }

        public int Id
        {
            get { return _id; }
        }

        public int AtrId
        {
            get { return _atrId; }
        }

        public TypAndIdAndAtrID(int typ, int id, int atrId)
        {
            _typ = typ;
            _id = id;
            _atrId = atrId;
        }

        /// <summary>
        /// The parameterless form yields the key (0, 0, 0).
        /// </summary>
        public TypAndIdAndAtrID() : this(0, 0, 0)
        {
        }

        public bool Equals(TypAndIdAndAtrID other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return other.Typ == Typ && other.Id == Id && other.AtrId == AtrId;
        }

        public override bool Equals(object obj)
        {
            TypAndIdAndAtrID other = obj as TypAndIdAndAtrID;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Multiplication binds before XOR, and overflow wraps in the default unchecked context.
        /// For (1, 2, 3): 1*421=421, 421^2=423, 423*421=178083, 178083^3=178080.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = Typ;
            hash = hash * 421 ^ Id;
            hash = hash * 421 ^ AtrId;
            return hash;
        }

        public static bool operator ==(TypAndIdAndAtrID left, TypAndIdAndAtrID right)
        {
            // The static object.Equals returns true for two nulls and false when only one is null,
            // and otherwise calls the overridden Equals.
            return Equals(left, right);
        }

        public static bool operator !=(TypAndIdAndAtrID left, TypAndIdAndAtrID right)
        {
            return !Equals(left, right);
        }

        [System.ComponentModel.Localizable(false)]
        public override string ToString()
        {
            return string.Format("Typ: {0}, ID: {1}, AtrId: {2}", Typ, Id, AtrId);
        }
    }
}
