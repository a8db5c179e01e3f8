// The program's own COM library CALREBEXLib written from its .NET callers.
using System;

namespace CALREBEXLib
{
    public interface IProvideClassInfo
    {
        void GetClassInfo(out Type ppTI);
    }

    public interface IProvideClassInfo2
    {
        void GetClassInfo(out Type ppTI);
    }

    public interface ISupportErrorInfo
    {
    }
}
