/*
 * Wraps a class named JPK.Manipulators.JpkVersionReader, loaded from the assembly the base handler
 * resolves for "JPK", and drives it entirely through reflection. The constructor loads the
 * assembly, looks up the type and creates one instance of it. Each property below fetches the
 * same-named property of that instance on every access and converts its value to a fixed .NET
 * type. Read and Import invoke parameterless methods of those names on the instance. Values set
 * through the properties go straight to that one object, so a later Read or Import call on it sees
 * them.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using Optima.Common.DataAccess;
using Optima.Common.Logic.DynamicAssembly;
using Optima.Common.Logic.JPK;

[Localizable(false)]
internal class JpkVersionReaderHandler : DynamicAssemblyHandler
{
    /// <summary>
    /// Assembly returned by GetAssembly(false); when it is null, the constructor throws and no
    /// object is produced.
    /// </summary>
    private Assembly _asm = null;
    /// <summary>
    /// Reflected type used for every property and method lookup below; it is not reassigned after
    /// construction.
    /// </summary>
    private Type _type = null;
    /// <summary>
    /// The single reflected instance that holds all state read and written by the members below.
    /// </summary>
    private object _instance = null;

    public JpkVersionReaderHandler(IDataContext dataContext):base(dataContext,"JPK")
    {
        this._asm = this.GetAssembly(false);

        // Type and instance are resolved by the same full name; Assembly.CreateInstance uses the
        // public parameterless constructor and returns null when no type of that name exists.
        if(_asm!=null)
        {
            this._type = this._asm.GetType("JPK.Manipulators.JpkVersionReader");
            this._instance = this._asm.CreateInstance("JPK.Manipulators.JpkVersionReader");
        }

        // Each check below passes null, so _checkException always throws when reached. The checks
        // run in order, so a missing assembly is reported before a missing type or instance, and a
        // constructed object always has non-null _type and _instance.
        if (_asm==null)
        {
            this._checkException(null, "assemply==null JpkVersionReaderHandler");
        }

        if (_type==null)
        {
            this._checkException(null,"type==null JpkVersionReaderHandler");
        }
        if (_instance==null)
        {
            this._checkException(null, "instance==null JpkVersionReaderHandler");
        }
    }

    /// <summary>
    /// Maps to the target's DateOd. The lookup is repeated on every get and set, and
    /// _checkException throws naming the member when the loaded type lacks it. DataOd further down
    /// maps to a different target property.
    /// </summary>
    public DateTime DateOd
    {
        get
        {
            // GetProperty by name finds only public properties, and the result is not cached
            // between calls.
            PropertyInfo prop = this._type.GetProperty("DateOd");
            this._checkException(prop, "DateOd");

            // Convert.ToDateTime turns a null value into DateTime.MinValue; any other value is
            // converted, and this throws if that is impossible.
            return Convert.ToDateTime(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("DateOd");
            this._checkException(prop, "DateOd");

            // SetValue needs the target property to be writable and to accept a DateTime;
            // otherwise reflection throws.
            prop.SetValue(this._instance, value, null);
        }
    }

    /// <summary>
    /// Same lookup-and-convert pattern as DateOd, for the target's DateDo.
    /// </summary>
    public DateTime DateDo
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("DateDo");
            this._checkException(prop, "DateDo");

            return Convert.ToDateTime(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("DateDo");
            this._checkException(prop, "DateDo");

            prop.SetValue(this._instance, value, null);
        }
    }
    /// <summary>
    /// Int wrappers use Convert.ToInt32, which maps a null target value to 0 and throws on values
    /// outside the Int32 range.
    /// </summary>
    public int Wariant
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("Wariant");
            this._checkException(prop, "Wariant");

            return Convert.ToInt32(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("Wariant");
            this._checkException(prop, "Wariant");

            prop.SetValue(this._instance, value, null);
        }
    }
    /// <summary>
    /// Same int pattern, for the target's Cel.
    /// </summary>
    public int Cel
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("Cel");
            this._checkException(prop, "Cel");

            return Convert.ToInt32(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("Cel");
            this._checkException(prop, "Cel");

            prop.SetValue(this._instance, value, null);
        }
    }
    /// <summary>
    /// String wrappers such as this use Convert.ToString, so a null target value comes back as an
    /// empty string, not null.
    /// </summary>
    public String Kod
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("Kod");
            this._checkException(prop, "Kod");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("Kod");
            this._checkException(prop, "Kod");

            prop.SetValue(this._instance, value, null);
        }
    }
    public String KodSystemowy
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("KodSystemowy");
            this._checkException(prop, "KodSystemowy");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("KodSystemowy");
            this._checkException(prop, "KodSystemowy");

            prop.SetValue(this._instance, value, null);
        }
    }
    public String WersjaSchemy
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("WersjaSchemy");
            this._checkException(prop, "WersjaSchemy");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("WersjaSchemy");
            this._checkException(prop, "WersjaSchemy");

            prop.SetValue(this._instance, value, null);
        }
    }
    public String KodUrzedu
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("KodUrzedu");
            this._checkException(prop, "KodUrzedu");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("KodUrzedu");
            this._checkException(prop, "KodUrzedu");

            prop.SetValue(this._instance, value, null);
        }
    }
    public String DomyslnyKodWaluty
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("DomyslnyKodWaluty");
            this._checkException(prop, "DomyslnyKodWaluty");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("DomyslnyKodWaluty");
            this._checkException(prop, "DomyslnyKodWaluty");

            prop.SetValue(this._instance, value, null);
        }
    }
    

    /// <summary>
    /// Invokes the target's public parameterless Read method with an empty argument array. If the
    /// type has no such method, the call is skipped without an error instead of going through
    /// _checkException. Exceptions thrown inside the target arrive wrapped in
    /// TargetInvocationException.
    /// </summary>
    public void Read()
    {
        if(this._type!=null)
        {
            MethodInfo read = this._type.GetMethod("Read");
            if(read!=null)
            {
                Object[] parameters = new object[0] { };
                read.Invoke(this._instance, parameters);
            }
        }
    }
    /// <summary>
    /// Bool wrappers use Convert.ToBoolean, which maps a null target value to false.
    /// </summary>
    public bool StatusPlatnosciNiePodlega
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("StatusPlatnosciNiePodlega");
            this._checkException(prop, "StatusPlatnosciNiePodlega");

            return Convert.ToBoolean(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("StatusPlatnosciNiePodlega");
            this._checkException(prop, "StatusPlatnosciNiePodlega");

            prop.SetValue(this._instance, value, null);
        }
    }

    public int FormaPlatnosciId
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("FormaPlatnosciId");
            this._checkException(prop, "FormaPlatnosciId");

            return Convert.ToInt32(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("FormaPlatnosciId");
            this._checkException(prop, "FormaPlatnosciId");

            prop.SetValue(this._instance, value, null);
        }
    }
    public bool FormaPlatnosciZKontrahenta
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("FormaPlatnosciZKontrahenta");
            this._checkException(prop, "FormaPlatnosciZKontrahenta");

            return Convert.ToBoolean(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("FormaPlatnosciZKontrahenta");
            this._checkException(prop, "FormaPlatnosciZKontrahenta");

            prop.SetValue(this._instance, value, null);
        }
    }
    public bool ZakladanieKartKontrahentow
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("ZakladanieKartKontrahentow");
            this._checkException(prop, "ZakladanieKartKontrahentow");

            return Convert.ToBoolean(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("ZakladanieKartKontrahentow");
            this._checkException(prop, "ZakladanieKartKontrahentow");

            prop.SetValue(this._instance, value, null);
        }
    }

    /// <summary>
    /// The string form sits next to the bool RejestrZakupow flag below; both are separate target
    /// properties, and this class does not keep them in step.
    /// </summary>
    public string RejestrZakupowAsString
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("RejestrZakupowAsString");
            this._checkException(prop, "RejestrZakupowAsString");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("RejestrZakupowAsString");
            this._checkException(prop, "RejestrZakupowAsString");

            prop.SetValue(this._instance, value, null);
        }
    }

    public string RejestrSprzedazyAsString
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("RejestrSprzedazyAsString");
            this._checkException(prop, "RejestrSprzedazyAsString");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("RejestrSprzedazyAsString");
            this._checkException(prop, "RejestrSprzedazyAsString");

            prop.SetValue(this._instance, value, null);
        }
    }

    public bool RejestrSprzedazy
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("RejestrSprzedazy");
            this._checkException(prop, "RejestrSprzedazy");

            return Convert.ToBoolean(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("RejestrSprzedazy");
            this._checkException(prop, "RejestrSprzedazy");

            prop.SetValue(this._instance, value, null);
        }
    }

    public bool RejestrZakupow
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("RejestrZakupow");
            this._checkException(prop, "RejestrZakupow");

            return Convert.ToBoolean(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("RejestrZakupow");
            this._checkException(prop, "RejestrZakupow");

            prop.SetValue(this._instance, value, null);
        }
    }

    /// <summary>
    /// DataOd and DataDo are target properties separate from DateOd and DateDo above, so setting
    /// one pair does not change the other.
    /// </summary>
    public DateTime DataOd
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("DataOd");
            this._checkException(prop, "DataOd");

            return Convert.ToDateTime(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("DataOd");
            this._checkException(prop, "DataOd");

            prop.SetValue(this._instance, value, null);
        }
    }

    public DateTime DataDo
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("DataDo");
            this._checkException(prop, "DataDo");

            return Convert.ToDateTime(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("DataDo");
            this._checkException(prop, "DataDo");

            prop.SetValue(this._instance, value, null);
        }
    }

    public String File
    {
        get
        {
            PropertyInfo prop = this._type.GetProperty("File");
            this._checkException(prop, "File");

            return Convert.ToString(prop.GetValue(this._instance, null));
        }
        set
        {
            PropertyInfo prop = this._type.GetProperty("File");
            this._checkException(prop, "File");

            prop.SetValue(this._instance, value, null);
        }
    }

    /// <summary>
    /// Config is unwrapped at the reflection boundary. The getter reads the target's Config and, if
    /// that is an IJpkConfig, returns its JpkConfigInstance. The setter stores
    /// value.JpkConfigInstance, not value itself. Unlike the other properties, a missing Config
    /// property is not reported through _checkException.
    /// </summary>
    public IJpkConfig Config
    {
        get
        {
            if(this._type!=null)
            {
                // The as cast gives null when the stored object does not implement IJpkConfig, and
                // the getter then returns null.
                IJpkConfig jpkConfig = this._type.GetProperty("Config").GetValue(this._instance, null) as IJpkConfig;
                if (jpkConfig != null)
                    return jpkConfig.JpkConfigInstance as IJpkConfig;
                else
                    return null;
            }
            else
                return null;

        }
        set
        {
            if(this._type!=null)
            {
                // value must be non-null, because its JpkConfigInstance is read before SetValue
                // runs.
                this._type.GetProperty("Config").SetValue(this._instance, value.JpkConfigInstance, null);
            }
        }
    }

    /// <summary>
    /// Mirrors Read for the target's Import method. It is skipped when the method is missing;
    /// otherwise it is invoked with no arguments on the same instance, so values set beforehand
    /// apply.
    /// </summary>
    public void Import()
    {
        if (this._type != null)
        {
            MethodInfo read = this._type.GetMethod("Import");
            if (read != null)
            {
                Object[] parameters = new object[0] { };
                read.Invoke(this._instance, parameters);
            }
        }
    }

    /// <summary>
    /// Throws a plain Exception whose Polish message names the missing member whenever value is
    /// null. Properties pass the looked-up PropertyInfo; the constructor passes null to force the
    /// throw.
    /// </summary>
    private void _checkException(Object value, String name)
    {
        if(value==null)
        {
            String message = String.Format("Nie zdefiniowano property/metody w klasie JPK.JpkConfig. Brakująca metoda: {0}", name);
            throw new Exception(message);
        }
    }

    /// <summary>
    /// The override is empty, so this handler adds no assembly-version update step of its own.
    /// </summary>
    protected override void UpdateAssemblyVersion()
    {
    }
}
