// The program's own COM library CDNBase, written from its .NET callers: finds the class a ProgID or CLSID names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CDNBase
{
    /// <summary>
    /// The program's COM classes by ProgID and CLSID: classes of the loaded assemblies with [ProgId] or [Guid]
    /// (a COM-visible class without [ProgId] goes by its full name, as COM registration does), then those of the
    /// libraries in the program's folder, then classes the system registry knows.
    /// </summary>
    internal static class ComClassRegistry
    {
        private static readonly Dictionary<string, Type> Classes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private static readonly HashSet<Assembly> Scanned = new HashSet<Assembly>();
        private static bool _besideLoaded;

        internal static object Create(string classId)
        {
            Type type = Find(classId);
            if (type == null)
                throw Db.Error("Klasa " + classId + " nie jest zarejestrowana.", Db.REGDB_E_CLASSNOTREG);
            return Activator.CreateInstance(type);
        }

        private static Type Find(string classId)
        {
            lock (Classes)
            {
                Type type;
                if (Lookup(classId, out type))
                    return type;
                // An assembly named as the ProgID's library may not be loaded yet.
                int dot = classId.LastIndexOf('.');
                if (dot > 0 && !classId.StartsWith("{"))
                {
                    try { Assembly.Load(classId.Substring(0, dot)); }
                    catch (Exception) { }
                    if (Lookup(classId, out type))
                        return type;
                }
                // The libraries in the program's folder that nothing has loaded yet (a COM server whose classes no caller
                // names by type, as com/FenleTroSrv), loaded once: the program's folder stands for the COM registration.
                if (!_besideLoaded)
                {
                    _besideLoaded = true;
                    foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                    {
                        try { Assembly.LoadFrom(file); }
                        catch (Exception) { }
                    }
                    if (Lookup(classId, out type))
                        return type;
                }
            }
            // The system registry's classes (a runtime without COM activation has none).
            try
            {
                Guid clsid;
                return Guid.TryParse(classId, out clsid) ? Type.GetTypeFromCLSID(clsid, false) : Type.GetTypeFromProgID(classId, false);
            }
            catch (NotImplementedException)
            {
                return null;
            }
            catch (PlatformNotSupportedException)
            {
                return null;
            }
        }

        private static bool Lookup(string classId, out Type type)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && Scanned.Add(a)))
                Register(assembly);
            return Classes.TryGetValue(Key(classId), out type);
        }

        private static string Key(string classId)
        {
            Guid clsid;
            return Guid.TryParse(classId, out clsid) ? clsid.ToString("B").ToUpperInvariant() : classId;
        }

        private static void Register(Assembly assembly)
        {
            Type[] types;
            try { types = assembly.GetExportedTypes(); }
            catch (Exception) { return; }
            foreach (Type type in types)
            {
                if (!type.IsClass || type.IsAbstract || type.IsGenericTypeDefinition || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                var progId = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute), false);
                var guid = (GuidAttribute)Attribute.GetCustomAttribute(type, typeof(GuidAttribute), false);
                var visible = (ComVisibleAttribute)Attribute.GetCustomAttribute(type, typeof(ComVisibleAttribute), false);
                if (progId != null)
                    Add(progId.Value, type);
                else if (guid != null || (visible != null && visible.Value))
                    Add(type.FullName, type);
                if (guid != null)
                    Add(Key(guid.Value), type);
            }
        }

        private static void Add(string key, Type type)
        {
            if (!Classes.ContainsKey(key))
                Classes[key] = type;
        }
    }
}
