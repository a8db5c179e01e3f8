/*
 * Exposes the JPK.Manipulators.JpkVersionReader type from the dynamically loaded "JPK" library as
 * typed properties and methods. The constructor loads the assembly and creates the reader with its
 * parameterless constructor, throwing if the assembly, type or instance is missing. Each typed
 * property looks up the same-named reader property on every access, throws through EnsureDefined
 * if it is absent, and converts the result with Convert. Read and Import call same-named reader
 * methods with no arguments and do nothing when the method is absent. The empty
 * UpdateAssemblyVersion override means this handler performs no update of its own.
 */
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicAssembly;
using Optima.Common.Logic.JPK;
using System;
using System.ComponentModel;
using System.Reflection;

namespace JpkVersionReaderLoader
{
  [Localizable(false)]
  internal class JpkVersionReaderHandler : DynamicAssemblyHandler
  {
    /// <summary>
    /// After the constructor returns normally, all three fields are non-null, because any null
    /// among them makes the constructor throw.
    /// </summary>
    private Assembly assembly;
    private Type readerType;
    private object readerInstance;

    public JpkVersionReaderHandler(IDataContext context)
      : base(context, "JPK")
    {
      this.assembly = this.GetAssembly(false);
      if (this.assembly != null)
      {
        this.readerType = this.assembly.GetType("JPK.Manipulators.JpkVersionReader");
        // Assembly.CreateInstance returns null when the type name is not found, which the checks
        // below turn into an exception.
        this.readerInstance = this.assembly.CreateInstance("JPK.Manipulators.JpkVersionReader");
      }
      // The checks run in the order assembly, type, instance, so the first missing piece decides
      // the message. For example, a null assembly throws before the type is examined.
      if (this.assembly == null)
        this.EnsureDefined(null, "assemply==null JpkVersionReaderHandler");
      if (this.readerType == null)
        this.EnsureDefined(null, "type==null JpkVersionReaderHandler");
      if (this.readerInstance != null)
        return;
      this.EnsureDefined(null, "instance==null JpkVersionReaderHandler");
    }

    /// <summary>
    /// Each typed property relies on the reader exposing a property with exactly the same name;
    /// nameof ties that name to this wrapper's name, so a rename here breaks the lookup at run
    /// time.
    /// </summary>
    public DateTime DateOd
    {
      get
      {
        // The PropertyInfo is looked up again on each get and set and is not cached.
        PropertyInfo property = this.readerType.GetProperty(nameof (DateOd));
        this.EnsureDefined(property, nameof (DateOd));
        // Convert.ToDateTime turns a null reader value into DateTime.MinValue.
        return Convert.ToDateTime(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DateOd));
        this.EnsureDefined(property, nameof (DateOd));
        // PropertyInfo.SetValue throws when the reader's property has no setter, or when its type
        // cannot accept a DateTime.
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public DateTime DateDo
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DateDo));
        this.EnsureDefined(property, nameof (DateDo));
        return Convert.ToDateTime(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DateDo));
        this.EnsureDefined(property, nameof (DateDo));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    /// <summary>
    /// Convert.ToInt32 turns a null reader value into 0, so a missing value and a zero value look
    /// the same here.
    /// </summary>
    public int Wariant
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (Wariant));
        this.EnsureDefined(property, nameof (Wariant));
        return Convert.ToInt32(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (Wariant));
        this.EnsureDefined(property, nameof (Wariant));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public int Cel
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (Cel));
        this.EnsureDefined(property, nameof (Cel));
        return Convert.ToInt32(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (Cel));
        this.EnsureDefined(property, nameof (Cel));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    /// <summary>
    /// Convert.ToString turns a null reader value into an empty string.
    /// </summary>
    public string Kod
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (Kod));
        this.EnsureDefined(property, nameof (Kod));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (Kod));
        this.EnsureDefined(property, nameof (Kod));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public string KodSystemowy
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (KodSystemowy));
        this.EnsureDefined(property, nameof (KodSystemowy));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (KodSystemowy));
        this.EnsureDefined(property, nameof (KodSystemowy));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public string WersjaSchemy
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (WersjaSchemy));
        this.EnsureDefined(property, nameof (WersjaSchemy));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (WersjaSchemy));
        this.EnsureDefined(property, nameof (WersjaSchemy));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public string KodUrzedu
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (KodUrzedu));
        this.EnsureDefined(property, nameof (KodUrzedu));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (KodUrzedu));
        this.EnsureDefined(property, nameof (KodUrzedu));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public string DomyslnyKodWaluty
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DomyslnyKodWaluty));
        this.EnsureDefined(property, nameof (DomyslnyKodWaluty));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DomyslnyKodWaluty));
        this.EnsureDefined(property, nameof (DomyslnyKodWaluty));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    /// <summary>
    /// Unlike the properties, Read does not throw when the type or method is missing; it simply
    /// returns. An exception thrown inside the reader's Read arrives wrapped in
    /// TargetInvocationException.
    /// </summary>
    public void Read()
    {
      if (!(this.readerType != null))
        return;
      MethodInfo method = this.readerType.GetMethod("Read");
      if (!(method != null))
        return;
      object[] objArray = new object[0];
      method.Invoke(this.readerInstance, objArray);
    }

    /// <summary>
    /// Convert.ToBoolean turns a null reader value into false.
    /// </summary>
    public bool StatusPlatnosciNiePodlega
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (StatusPlatnosciNiePodlega));
        this.EnsureDefined(property, nameof (StatusPlatnosciNiePodlega));
        return Convert.ToBoolean(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (StatusPlatnosciNiePodlega));
        this.EnsureDefined(property, nameof (StatusPlatnosciNiePodlega));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public int FormaPlatnosciId
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (FormaPlatnosciId));
        this.EnsureDefined(property, nameof (FormaPlatnosciId));
        return Convert.ToInt32(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (FormaPlatnosciId));
        this.EnsureDefined(property, nameof (FormaPlatnosciId));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public bool FormaPlatnosciZKontrahenta
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (FormaPlatnosciZKontrahenta));
        this.EnsureDefined(property, nameof (FormaPlatnosciZKontrahenta));
        return Convert.ToBoolean(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (FormaPlatnosciZKontrahenta));
        this.EnsureDefined(property, nameof (FormaPlatnosciZKontrahenta));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public bool ZakladanieKartKontrahentow
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (ZakladanieKartKontrahentow));
        this.EnsureDefined(property, nameof (ZakladanieKartKontrahentow));
        return Convert.ToBoolean(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (ZakladanieKartKontrahentow));
        this.EnsureDefined(property, nameof (ZakladanieKartKontrahentow));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    /// <summary>
    /// This string form and the bool RejestrZakupow below map to two separate reader properties,
    /// and the reader must define both.
    /// </summary>
    public string RejestrZakupowAsString
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrZakupowAsString));
        this.EnsureDefined(property, nameof (RejestrZakupowAsString));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrZakupowAsString));
        this.EnsureDefined(property, nameof (RejestrZakupowAsString));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public string RejestrSprzedazyAsString
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrSprzedazyAsString));
        this.EnsureDefined(property, nameof (RejestrSprzedazyAsString));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrSprzedazyAsString));
        this.EnsureDefined(property, nameof (RejestrSprzedazyAsString));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public bool RejestrSprzedazy
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrSprzedazy));
        this.EnsureDefined(property, nameof (RejestrSprzedazy));
        return Convert.ToBoolean(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrSprzedazy));
        this.EnsureDefined(property, nameof (RejestrSprzedazy));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public bool RejestrZakupow
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrZakupow));
        this.EnsureDefined(property, nameof (RejestrZakupow));
        return Convert.ToBoolean(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (RejestrZakupow));
        this.EnsureDefined(property, nameof (RejestrZakupow));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    /// <summary>
    /// DataOd and DataDo are separate from DateOd and DateDo. Each maps by name to its own reader
    /// property, so the reader must define all four.
    /// </summary>
    public DateTime DataOd
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DataOd));
        this.EnsureDefined(property, nameof (DataOd));
        return Convert.ToDateTime(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DataOd));
        this.EnsureDefined(property, nameof (DataOd));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public DateTime DataDo
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DataDo));
        this.EnsureDefined(property, nameof (DataDo));
        return Convert.ToDateTime(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (DataDo));
        this.EnsureDefined(property, nameof (DataDo));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    public string File
    {
      get
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (File));
        this.EnsureDefined(property, nameof (File));
        return Convert.ToString(property.GetValue(this.readerInstance, null));
      }
      set
      {
        PropertyInfo property = this.readerType.GetProperty(nameof (File));
        this.EnsureDefined(property, nameof (File));
        property.SetValue(this.readerInstance, value, null);
      }
    }

    /// <summary>
    /// Config uses a literal property name and skips EnsureDefined, so a missing type gives null or
    /// no change instead of an exception.
    /// </summary>
    public IJpkConfig Config
    {
      get
      {
        if (this.readerType == null)
          return null;
        // If the reader's value does not implement IJpkConfig, the cast yields null and the getter
        // returns null.
        IJpkConfig config = this.readerType.GetProperty("Config").GetValue(this.readerInstance, null) as IJpkConfig;
        // The getter returns the inner JpkConfigInstance of the reader's config (cast to
        // IJpkConfig), not the config object itself.
        return config != null ? config.JpkConfigInstance as IJpkConfig : null;
      }
      set
      {
        if (!(this.readerType != null))
          return;
        // The reader receives value.JpkConfigInstance, not the object passed in, so value must not
        // be null.
        this.readerType.GetProperty("Config").SetValue(this.readerInstance, value.JpkConfigInstance, null);
      }
    }

    /// <summary>
    /// Import behaves like Read: it returns silently when the type or method is missing, and
    /// otherwise invokes the method with an empty argument array.
    /// </summary>
    public void Import()
    {
      if (!(this.readerType != null))
        return;
      MethodInfo method = this.readerType.GetMethod("Import");
      if (!(method != null))
        return;
      object[] objArray = new object[0];
      method.Invoke(this.readerInstance, objArray);
    }

    /// <summary>
    /// This is the single failure path for both the constructor checks and the property lookups. It
    /// throws a plain Exception whose message is the given name.
    /// </summary>
    private void EnsureDefined(object member, string name)
    {
      if (member != null)
        return;
      throw new Exception(name);
    }

    /// <summary>
    /// The body is empty, so calling UpdateAssemblyVersion on this handler does nothing.
    /// </summary>
    protected override void UpdateAssemblyVersion()
    {
    }
  }
}
