/*
 * A named, typed variable source tied to a factory and a parent value. Name and type are either
 * fixed by the four-argument constructor or, when left out, asked from the factory on every read.
 * Equality compares the resolved Name and Type together with the factory and parent. The
 * TypeConverter attribute lets designer serialization rebuild an instance through
 * DynamicVariableSourceConverter. PropertyChanged support is offered for subclasses through
 * OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Utils.DynamicLanguage.DynamicVariables;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
    [TypeConverter(typeof(DynamicVariableSourceConverter))]
    public class DynamicVariableSource : IEquatable<DynamicVariableSource>, INotifyPropertyChanged
    {
        private readonly IDynamicVariableSourceFactory _factory;
        private readonly INamedValue _parent;
        private readonly string _name;
        /// <summary>
        /// Nullable, so that "not given" differs from every enum value. The two-argument
        /// constructor leaves both this and _name null.
        /// </summary>
        private readonly DynamicVariableValueType? _type;

        public DynamicVariableSource(IDynamicVariableSourceFactory factory, INamedValue parent, string name, DynamicVariableValueType type) : this(factory, parent)
        {
            _name = name;
            _type = type;
        }

        public DynamicVariableSource(IDynamicVariableSourceFactory factory, INamedValue parent)
        {
            _factory = factory;
            _parent = parent;
        }

        /// <summary>
        /// The default is not cached. Each read calls the factory again, so a factory whose answer
        /// changes also changes Name.
        /// </summary>
        public virtual string Name => _name ?? Factory.GetDefaultName(this);

        public virtual DynamicVariableValueType Type => _type ?? Factory.GetDefaultType(this);

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDynamicVariableSourceFactory Factory => _factory;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public INamedValue Parent => _parent;

        public bool Equals(DynamicVariableSource other)
        {
            // Compares the resolved Name and Type, not the raw fields, so an explicit name equal
            // to the factory default counts as equal. Factory and Parent go through their own
            // Equals.
            return other != null &&
                   Equals(Name, other.Name) &&
                   Equals(Type, other.Type) &&
                   Equals(Factory, other.Factory) &&
                   Equals(Parent, other.Parent);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as DynamicVariableSource);
        }

        public override int GetHashCode()
        {
            var result = 0;
            result = AggregatedHashCode(result, _name);
            result = AggregatedHashCode(result, _type);
            result = AggregatedHashCode(result, Factory);
            result = AggregatedHashCode(result, Parent);
            return result;
        }

        private int AggregatedHashCode(int currentResult, object n)
        {
            n.NotNull(n1 => currentResult ^ n1.GetHashCode());

            return currentResult;
        }

        public override string ToString()
        {
            // Formats as "Name : Type", using the resolved values.
            return string.Format("{0} : {1}", Name, Type);
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for subclasses. It is a no-op when nobody is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
