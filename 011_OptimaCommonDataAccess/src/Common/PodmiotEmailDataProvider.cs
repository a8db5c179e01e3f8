/*
 * PodmiotEmailDataProvider passes PodmiotDla.eMail and four filter strings, one per entity kind,
 * to PodmiotWithExtraColumnDataProvider. PodmiotEmailKey is an immutable value key made of entity
 * type, entity id and an optional representative id. Its equality, operators and hash code all use
 * those three parts.
 */
using System;
using Optima.Common.Helpers;

namespace Optima.Common.DataAccess.Common
{
    public class PodmiotEmailDataProvider : PodmiotWithExtraColumnDataProvider
    {
        public PodmiotEmailDataProvider(IDataContext dataContext, string filterKnt, string filterPra,
                                                    string filterUrz, string filterBnk)
            : base(dataContext, PodmiotDla.eMail, filterKnt, filterPra, filterUrz, filterBnk) { }
    }

    /// <summary>
    /// Формуляр завершения не принимал стринг. Он принимал идешники принимающего и лицо принимающего. Поэтому грид содержал информацию
    /// о типе и id того лица, в котором зафиксированы идешники получателей.
    /// </summary>
    public struct PodmiotEmailKey : IEquatable<PodmiotEmailKey>
    {
        private readonly int m_podTyp;
        private readonly int m_podId;
        /// <summary>
        /// Stored as object, so an int? without a value becomes null and one with a value becomes a
        /// boxed int.
        /// </summary>
        private readonly object m_przedstawicielId;

        public PodmiotEmailKey(int podTyp, int podId, int? przedstawicielId)
        {
            m_podTyp = podTyp;
            m_podId = podId;
            m_przedstawicielId = przedstawicielId;
        }

        public PodmiotEmailKey(PodmiotEmailKey clone)
        {
            m_podTyp = clone.PodTyp;
            m_podId = clone.PodId;
            m_przedstawicielId = clone.PrzedstawicielId;
        }

        public int PodTyp
        {
            get { return m_podTyp; }
        }
        public int PodId
        {
            get { return m_podId; }
        }
        public object PrzedstawicielId
        {
            get { return m_przedstawicielId; }
        }

        public bool Equals(PodmiotEmailKey other)
        {
            // Static object.Equals compares the boxed ids by value and treats two nulls as equal.
            return other.PodTyp == PodTyp && other.PodId == PodId && Equals(other.PrzedstawicielId, PrzedstawicielId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact type check rejects boxed values of any other type.
            if (obj.GetType() != typeof(PodmiotEmailKey)) return false;
            return Equals((PodmiotEmailKey)obj);
        }

        public override int GetHashCode()
        {
            // For PodTyp 1, PodId 2 and no representative: 1*449=449, 449^2=451, 451*449=202499,
            // and ^0 leaves 202499.
            return ((PodTyp * 449 ^ PodId) * 449) ^ (PrzedstawicielId != null ? PrzedstawicielId.GetHashCode() : 0);
        }

        public static bool operator ==(PodmiotEmailKey left, PodmiotEmailKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(PodmiotEmailKey left, PodmiotEmailKey right)
        {
            return !left.Equals(right);
        }
    }

}
