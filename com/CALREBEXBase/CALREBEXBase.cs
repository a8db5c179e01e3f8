// The program's own COM library CALREBEXBase written from its .NET callers.
using System.Collections;

namespace CALREBEXBase
{
    /// <summary>Session the objects of the CALREBEX schema live in.</summary>
    public interface ISession
    {
    }

    /// <summary>Collection of session objects: the members its implementers and callers name.</summary>
    public interface ICollection : IEnumerable
    {
        new IEnumerator GetEnumerator();
        object this[object vIndex] { get; }
        int Count { get; }
        object AddNew(object vClone = null);
        void Delete(object vWhere);
        void Resync(object vWhere = null);
        ISession Session { get; }
        void RemoveObjectsFromSession();
        void RemoveObjectFromSession(object pObject);
    }

    /// <summary>A collection read through a recordset (the COM interface derives from ICollection).</summary>
    public interface IAdoCollection : ICollection
    {
    }

    public interface ISessionable
    {
        ISession Session { get; }
    }

    public interface ISaveable
    {
        int ROSaveMode { get; set; }
    }

    public interface IIdentity
    {
        int ID { get; }
    }

    public interface IOptimaObjectTypeInfo
    {
        int ID { get; }
    }

    public interface IStateable
    {
        object State { get; set; }
    }

    public interface IVerifiable
    {
        void Verify();
    }

    public interface IOnDeleteObject
    {
    }

    public interface IInitializeRS
    {
    }

    public interface IInitializeSession
    {
    }

    public enum SessionType
    {
    }

    public enum InitializeType
    {
    }

    public enum SaveType
    {
    }
}
