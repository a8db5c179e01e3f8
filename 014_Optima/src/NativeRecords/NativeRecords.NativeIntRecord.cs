/*
 * Plain value type holding five public int fields, declared in order.
 */
namespace NativeRecords
{
    internal struct NativeIntRecord
    {
        public int FirstValue;
        public int SecondValue;
        public int ThirdValue;
        public int FourthValue;
        public int FifthValue;
    }
}
