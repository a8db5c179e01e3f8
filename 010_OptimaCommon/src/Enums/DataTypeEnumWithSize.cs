/*
 * Pairs an ADO data type with a size and compares pairs by value, so two instances with the same
 * type and size are equal and hash alike; the one-argument constructor sets size 0.
 */
using ADODB;
using System.Diagnostics;

namespace Optima.Common.Enums
{
    [DebuggerDisplay("Typ = {DataType}, Size = {Size} ")]
    public class DataTypeEnumWithSize
    {
        private readonly DataTypeEnum dataType_;
        private readonly int size_;

        public DataTypeEnumWithSize(DataTypeEnum dataType)
        {
            this.dataType_ = dataType;
            this.size_ = 0;
        }

        public DataTypeEnumWithSize(DataTypeEnum dataType, int size)
        {
            this.dataType_ = dataType;
            this.size_ = size;
        }

        public DataTypeEnum DataType
        {
            get { return this.dataType_; }
        }

        public int Size
        {
            get { return this.size_; }
        }

        public bool Equals(DataTypeEnumWithSize other)
        {
            return DataType == other.DataType && Size == other.Size;
        }

        public override bool Equals(object obj)
        {
            DataTypeEnumWithSize d = (obj as DataTypeEnumWithSize);
            return d != null && Equals(d);
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR: a type hashing to 3 with size 10 gives 3 * 409 =
            // 1227, then 1227 ^ 10 = 1217.
            return DataType.GetHashCode() * 409 ^ Size.GetHashCode();
        }
    }
}
