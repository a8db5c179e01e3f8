/*
 * Holds an immutable pair of an Int32 and a nullable Int32, built directly or from a data reader's
 * FirstId and SecondId columns. Equality, hashing and the == and != operators all compare by both
 * values, so equal pairs behave as equal keys in dictionaries and sets.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using Optima.Common.DataAccess.SqlClient;
using Optima.Common.Helpers;

namespace Optima.Common.Logic.Helpers
{
    [Localizable(false)]
    [DebuggerDisplay("FirstId = {FirstId}, SecondId = {SecondId} ")]
    public class TwoIntegers : IEquatable<TwoIntegers>
    {
        private readonly Int32 _firstId;
        private readonly Int32? _secondId;

        public Int32 FirstId
        {
            get { return _firstId; }
        }

        public Int32? SecondId
        {
            get { return _secondId; }
        }

        public TwoIntegers(Int32 firstId, Int32? secondId)
        {
            _firstId = firstId;
            _secondId = secondId;
        }

        /// <summary>
        /// Inicjuje nową instancję na podstawie danych z reader'a.
        /// </summary>
        public static TwoIntegers FromDataReader(IDataReader reader)
        {
            // A null reader yields null rather than an empty pair.
            if (reader != null)
                return new TwoIntegers(reader.GetSafeInt32("FirstId"), reader.GetSafeInt32("SecondId"));
            return null;
        }

        public Boolean IsEmpty
        {
            // FirstId of zero or a SecondId that is null or zero makes the pair empty, so (5,
            // null) and (5, 0) both count as empty even though FirstId is set.
            get { return FirstId == 0 || SecondId.IsNullOrDBNullOrZero(); }
        }

        public Boolean IsNotEmpty
        {
            get { return !IsEmpty; }
        }

        #region Equals

        public bool Equals(TwoIntegers other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Int32?.Equals treats two nulls as equal, so (3, null) equals (3, null), while (3,
            // null) differs from (3, 0).
            if (other.FirstId == FirstId)
                return other.SecondId.Equals(SecondId);
            return false;
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as TwoIntegers);
        }

        public override int GetHashCode()
        {
            // A null SecondId hashes to 0, so (2, null) and (2, 0) both give 2*509 ^ 0 = 1018;
            // they are unequal but may share a hash.
            return FirstId*509 ^ SecondId.GetHashCode();
        }

        public static bool operator ==(TwoIntegers left, TwoIntegers right)
        {
            // The static Object.Equals returns true for two nulls and false when only one is null,
            // and otherwise calls the Equals override.
            return Equals(left, right);
        }

        public static bool operator !=(TwoIntegers left, TwoIntegers right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region ToString

        public override string ToString()
        {
            return String.Format("FirstId: {0}, SecondId: {1}", FirstId, SecondId);
        }

        #endregion
    }
}
