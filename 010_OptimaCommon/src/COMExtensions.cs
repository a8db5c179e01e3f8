using System;
using System.ComponentModel;
using CDNBase;

namespace Optima.Common
{
    /// <summary>
    /// Klasa pomocnicza do ujednolicenia wywołań CreateObject
    /// </summary>
    public static class COMExtensions
    {
        /// <summary>
        /// Rozszerzenie dla interfejsu <see cref="ISession"/>, powoduje zwrot typu obiektu COM jako T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="session"></param>
        /// <param name="classId"></param>
        /// <returns></returns>
        public static T CreateObject<T>(this ISession session, [Localizable(false)] string classId)
        {
            // The cast throws InvalidCastException if the created object does not implement T.
            return (T) session.CreateObject(classId, null);
        }

        /// <summary>
        /// Rozszerzenie dla interfejsu <see cref="IAdoSession"/>, powoduje zwrot typu obiektu COM jako T
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="session"></param>
        /// <param name="classId"></param>
        /// <returns></returns>
        public static T CreateObject<T>(this IAdoSession session, [Localizable(false)] string classId)
        {
            return (T)session.CreateObject(classId, null);
        }
        
        /// <summary>
        /// Returns null instead of throwing when the ProgID is not registered; callers must check
        /// for null.
        /// </summary>
        public static object CreateCOMObject(string progID)
        {
            object obj = null;
            Type t = Type.GetTypeFromProgID(progID);
            if (t != null)
            {
                // Activation can still throw, for example when the class is registered but fails
                // to start.
                obj = Activator.CreateInstance(t);
            }

            return obj;
        }
    }
}
