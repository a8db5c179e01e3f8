namespace Optima.Common.Logic.Helpers
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;

	using Optima.Common.DataAccess;
	using Optima.Common.DataAccess.SqlClient;
	using Optima.Common.Helpers;

	/// <summary>
	/// Obiekt z polami IntValue i StringValue
	/// </summary>
	[Localizable(false)]
	[DebuggerDisplay("IntValue = {IntValue}, StringValue = {StringValue} ")]
	public class IntAndString : IEquatable<IntAndString>
	{
		private readonly int _intValue;
		private readonly string _stringValue;

		/// <summary>
		/// Tworzy nową instancję klasy <see cref="IntAndString"/>.
		/// </summary>
		/// <param name="intValue">Wartość int.</param>
		/// <param name="stringValue">Wartość ciągu znaków.</param>
		public IntAndString(int intValue, string stringValue)
		{
			_intValue = intValue;
			_stringValue = stringValue;
		}

		/// <summary>
		/// Wartość numeryczna
		/// </summary>
		public int IntValue
		{
			get { return _intValue; }
		}

		/// <summary>
		/// Wartość tekstowa
		/// </summary>
		public string StringValue
		{
			get { return _stringValue; }
		}

		/// <summary>
		/// Zwraca true gdy identyfikator lub wartość są puste
		/// </summary>
		/// <value>True gdy identyfikator lub wartość są puste.</value>
		public bool IsEmpty
		{
			// A zero id alone makes the object empty, whatever the text.
			get { return IntValue == 0 || StringValue.IsNullOrDBNullOrZero(); }
		}

		/// <summary>
		/// Zwraca true gdy identyfikator i wartość nie są puste
		/// </summary>
		/// <value>True gdy identyfikator i wartość nie są puste.</value>
		public bool IsNotEmpty
		{
			get { return !IsEmpty; }
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals(IntAndString other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Both parts must match; text is compared case-sensitively.
			return other.IntValue == this.IntValue && Equals(other.StringValue, this.StringValue);
		}

		/// <summary>
		/// Zwraca ciąg zawierający nazwę obiektu.
		/// </summary>
		/// <returns>
		/// Ciąg reprezentujący bieżący obiekt.
		/// </returns>
		public override string ToString()
		{
			// Only the text is shown, so two objects with different ids can display the same way.
			return this.StringValue;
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
			return this.Equals(obj as IntAndString);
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
				// Unchecked lets IntValue * 503 wrap on large ids instead of throwing.
				return (this.IntValue * 503) ^ (this.StringValue != null ? this.StringValue.GetHashCode() : 0);
			}
		}

		/// <summary>
		/// Określa, czy dwa ciągi mają tę samą wartość.
		/// </summary>
		/// <param name="left">Pierwszy ciąg do porównania.</param>
		/// <param name="right">Drugi ciąg do porównania.</param>
		/// <returns><c>true</c>, jeżeli wartość <paramref name="left"/> jest taka sama jak wartość <paramref name="right"/>; w przeciwnym razie <c>false</c>.</returns>
		public static bool operator ==(IntAndString left, IntAndString right)
		{
			return Equals(left, right);
		}

		/// <summary>
		/// Określa, czy dwa ciągi mają różne wartości.
		/// </summary>
		/// <param name="left">Pierwszy ciąg do porównania.</param>
		/// <param name="right">Drugi ciąg do porównania.</param>
		/// <returns><c>true</c>, jeżeli wartość <paramref name="left"/> jest różna od wartości <paramref name="right"/>; w przeciwnym razie <c>false</c>.</returns>
		public static bool operator !=(IntAndString left, IntAndString right)
		{
			return !Equals(left, right);
		}

		/// <summary>
		/// Zwraca obiekt, jeżeli dostępne są pełne informację.
		/// </summary>
		/// <param name="reader">IDataReader.</param>
		/// <returns>Obiekt lub null.</returns>
		public static IntAndString FromDataReader(IDataReader reader)
		{
			if (reader == null)
			{
				return null;
			}

			// Reads the columns "Id" and "Description", unlike IdAndName, which reads "Name".
			return new IntAndString(reader.GetSafeInt32("Id"), reader.GetSafeString("Description"));
		}
	}
}
