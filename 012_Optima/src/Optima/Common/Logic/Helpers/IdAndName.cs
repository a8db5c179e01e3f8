namespace Optima.Common.Logic.Helpers
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;

	using Optima.Common.DataAccess;
	using Optima.Common.DataAccess.SqlClient;

	/// <summary>
	/// Obiekt z polami Id i Name
	/// </summary>
	[Localizable(false)]
	[DebuggerDisplay("Id = {Id}, Name = {Name} ")]
	public class IdAndName : IEquatable<IdAndName>
	{
		private readonly int _id;
		private readonly string _name;

		/// <summary>
		/// Tworzy nową instancję klasy <see cref="IdAndName"/>.
		/// </summary>
		/// <param name="id">Id.</param>
		/// <param name="name">Nazwa.</param>
		public IdAndName(int id, string name)
		{
			_id = id;
			_name = name;
		}

		/// <summary>
		/// Id
		/// </summary>
		public int Id
		{
			get
			{
				return _id;
			}
		}

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Zwraca obiekt, jeżeli dostępne są pełne informację.
		/// </summary>
		/// <param name="reader">IDataReader.</param>
		/// <returns>Obiekt.</returns>
		public static IdAndName FromDataReader(IDataReader reader)
		{
			if (reader == null)
			{
				return null;
			}

			// Reads the columns "Id" and "Name"; a reader with other column names needs a
			// different factory.
			return new IdAndName(reader.GetSafeInt32("Id"), reader.GetSafeString("Name"));
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals(IdAndName other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Name is compared ordinally and case-sensitively; two nulls count as equal.
			return Equals(other.Name, Name) && other.Id == Id;
		}

		/// <summary>
		/// Zwraca ciąg zawierający nazwę obiektu.
		/// </summary>
		/// <returns>
		/// Ciąg reprezentujący bieżący obiekt.
		/// </returns>
		public override string ToString()
		{
			return $"{Id} : {Name}";
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this instance.
		/// </summary>
		/// <returns>
		/// true if the specified <see cref="object"/> is equal to this instance; otherwise, false.
		/// </returns>
		/// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
		public override bool Equals(object obj)
		{
			return this.Equals(obj as IdAndName);
		}

		/// <summary>
		/// Zwraca skrót obiektu.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				// Matches Equals: equal objects share Name and Id, so they get equal hashes.
				// Unchecked lets the multiply wrap instead of throwing on overflow.
				return ((Name != null ? Name.GetHashCode() : 0) * 499) ^ this.Id;
			}
		}

		/// <summary>
		/// Określa, czy dwa ciągi mają tę samą wartość.
		/// </summary>
		/// <param name="left">Pierwszy ciąg do porównania.</param>
		/// <param name="right">Drugi ciąg do porównania.</param>
		/// <returns><c>true</c>, jeżeli wartość <paramref name="left"/> jest taka sama jak wartość <paramref name="right"/>; w przeciwnym razie <c>false</c>.</returns>
		public static bool operator ==(IdAndName left, IdAndName right)
		{
			// The static object.Equals handles null on either side, then calls the overridden
			// Equals.
			return Equals(left, right);
		}

		/// <summary>
		/// Określa, czy dwa ciągi mają różne wartości.
		/// </summary>
		/// <param name="left">Pierwszy ciąg do porównania.</param>
		/// <param name="right">Drugi ciąg do porównania.</param>
		/// <returns><c>true</c>, jeżeli wartość <paramref name="left"/> jest różna od wartości <paramref name="right"/>; w przeciwnym razie <c>false</c>.</returns>
		public static bool operator !=(IdAndName left, IdAndName right)
		{
			return !Equals(left, right);
		}
	}
}
