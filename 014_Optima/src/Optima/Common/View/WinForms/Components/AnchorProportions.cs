/*
 * Describes how a control follows a change in its parent's size. Each axis has a move percentage,
 * the share of the size change added to the location, and a stretch percentage, the share added to
 * the size. Once a setter has run, move plus stretch on that axis is at most 100. Values come
 * either from an AnchorStyles mapping or from four explicit integers. The Percent and Change
 * properties turn them into fractions for layout code. AnchorProportionsConverter lets the
 * designer show the struct as an expandable property, parse and print it as a list-separated
 * string, and emit constructor calls for it in generated code.
 */
using Optima.Common.Helpers;
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Each axis keeps a move/stretch pair, and the setters keep the pair consistent by lowering
    /// the other member. Assign, AssignHorizontal and AssignVertical copy raw field values without
    /// that check.
    /// </summary>
    [Serializable]
    [TypeConverterAttribute(typeof(AnchorProportionsConverter))]
    public struct AnchorProportions
    {
        private int horizontalMove;
        private int verticalMove;
        private int horizontalStretch;
        private int verticalStretch;

        /// <summary>
        /// All four percentages are zero, so a control with these proportions neither moves nor
        /// resizes when its parent changes size. OpAdvancedAnchorer uses it as the default value.
        /// </summary>
        public static AnchorProportions Empty = new AnchorProportions(0,0,0,0);

        /// <summary>
        /// Maps standard anchoring to percentages per axis. Anchoring to both sides gives stretch
        /// 100. Anchoring to the first side (Left or Top) gives move 0, to the second side only
        /// gives move 100, and to neither side gives move 50. For example, Top | Right gives
        /// horizontal move 100 and vertical move 0, with no stretch.
        /// </summary>
        public AnchorProportions(AnchorStyles styles)
        {
            // A struct constructor has to assign every field before calling instance methods, so
            // the fields are zeroed before the helpers overwrite them.
            horizontalMove = 0;
            verticalMove = 0;
            horizontalStretch = 0;
            verticalStretch = 0;

            SetHorizontalProportions(styles);
            SetVerticalProportions(styles);
        }

        /// <summary>
        /// The fields are assigned first to satisfy the struct definite-assignment rule, and then
        /// each value goes through its setter again so the pairs are validated. Setter order
        /// matters: the stretch setters run last, so when move plus stretch exceeds 100 the stretch
        /// keeps its value and the move is cut. For (70, 0, 50, 0), assuming Between keeps in-range
        /// values, HorizontalMove = 70 cuts the stretch to 30. HorizontalStretch = 50 then restores
        /// 50 and cuts the move to min(70, 50) = 50.
        /// </summary>
        public AnchorProportions(int horizontalMove, int verticalMove, int horizontalStretch, int verticalStretch)
        {
            this.horizontalMove = horizontalMove;
            this.verticalMove = verticalMove;
            this.horizontalStretch = horizontalStretch;
            this.verticalStretch = verticalStretch;
            HorizontalMove = horizontalMove;
            VerticalMove = verticalMove;
            HorizontalStretch = horizontalStretch;
            VerticalStretch = verticalStretch;
        }

        /// <summary>
        /// Stretch percentage for width: the share of the parent's width change added to the
        /// control's width. Setting it may lower HorizontalMove so their sum stays within 100.
        /// </summary>
        [Description("Rozciąganie w poziomie w %")]
        public int HorizontalStretch
        {
            get { return horizontalStretch; }
            set
            {
                horizontalStretch = value;
                Validate(ref horizontalStretch, ref horizontalMove);
            }
        }

        /// <summary>
        /// Same rule as HorizontalStretch, applied to height and paired with VerticalMove.
        /// </summary>
        [Description("Rozciąganie w pionie w %")]
        public int VerticalStretch
        {
            get { return verticalStretch; }
            set
            {
                verticalStretch = value;
                Validate(ref verticalStretch, ref verticalMove);
            }
        }

        /// <summary>
        /// Move percentage for x: the share of the parent's width change added to the control's
        /// location. Setting it may lower HorizontalStretch.
        /// </summary>
        [Description("Przesuwanie w poziomie w %")]
        public int HorizontalMove
        {
            get { return horizontalMove; }
            set
            {
                horizontalMove = value;
                Validate(ref horizontalMove, ref horizontalStretch);
            }
        }

        /// <summary>
        /// Vertical counterpart of HorizontalMove, paired with VerticalStretch.
        /// </summary>
        [Description("Przesuwanie w pionie w %")]
        public int VerticalMove
        {
            get { return verticalMove; }
            set
            {
                verticalMove = value;
                Validate(ref verticalMove, ref verticalStretch);
            }
        }


        /// <summary>
        /// Fraction of the parent's width change that reaches the control's right edge: move plus
        /// stretch over 100. For example, move 25 and stretch 50 give 0.75.
        /// </summary>
        [Browsable(false)]
        public float HorizontalChange { get { return GetPercent(HorizontalStretch + HorizontalMove); } }

        [Browsable(false)]
        public float VerticalChange { get { return GetPercent(VerticalStretch + VerticalMove); } }

        /// <summary>
        /// These fractions feed the layout arithmetic; a stored 50 becomes 0.5.
        /// </summary>
        [Browsable(false)]
        public float HorizontalStretchPercent { get { return GetPercent(HorizontalStretch); } }

        [Browsable(false)]
        public float VerticalStretchPercent { get { return GetPercent(VerticalStretch); } }

        [Browsable(false)]
        public float HorizontalMovePercent { get { return GetPercent(HorizontalMove); } }

        [Browsable(false)]
        public float VerticalMovePercent { get { return GetPercent(VerticalMove); } }

        /// <summary>
        /// Formats with CurrentCulture, for example {HMove=0%, VMove=100%, HStretch=100%,
        /// VStretch=0%}. This text is for display only; AnchorProportionsConverter handles parsing.
        /// </summary>
        public override string ToString()
        {
            return "{" +
                "HMove=" + HorizontalMove.ToString(System.Globalization.CultureInfo.CurrentCulture) + "%, " +
                "VMove=" + VerticalMove.ToString(System.Globalization.CultureInfo.CurrentCulture) + "%, " +
                "HStretch=" + HorizontalStretch.ToString(System.Globalization.CultureInfo.CurrentCulture) + "%, " +
                "VStretch=" + VerticalStretch.ToString(System.Globalization.CultureInfo.CurrentCulture) + "%" +
                "}";
        }

        private void SetVerticalProportions(AnchorStyles styles)
        {
            SetProportions(styles, ref verticalStretch, ref verticalMove, AnchorStyles.Top, AnchorStyles.Bottom);
        }

        /// <summary>
        /// Shared per-axis rule, where first is the near side (Left or Top) and second the far
        /// side. The combined test comes first because a style holding both sides must stretch
        /// rather than stick to one side.
        /// </summary>
        private void SetProportions(
            AnchorStyles styles, ref int stretch, ref int move, AnchorStyles first, AnchorStyles second)
        {
            if (styles.ContainsFlag(first | second))
            {
                stretch = 100;
                move = 0;
            }
            else
            {
                stretch = 0;

                if (styles.ContainsFlag(first))
                {
                    move = 0;
                }
                else if (styles.ContainsFlag(second))
                {
                    move = 100;
                }
                else
                {
                    // Anchored to neither side: moving by half the parent's change keeps the
                    // control's distance to the parent's centre unchanged.
                    move = 50;
                }
            }
        }

        private void SetHorizontalProportions(AnchorStyles styles)
        {
            SetProportions(styles, ref horizontalStretch, ref horizontalMove, AnchorStyles.Left, AnchorStyles.Right);
        }

        /// <summary>
        /// Copies both axes field by field and skips the setter validation, so the source's pairs
        /// are taken as they are.
        /// </summary>
        public void Assign(AnchorProportions proportions)
        {
            AssignHorizontal(proportions);
            AssignVertical(proportions);
        }

        /// <summary>
        /// AssignHorizontal and AssignVertical let a caller take one axis from another value while
        /// keeping its own other axis.
        /// </summary>
        public void AssignHorizontal(AnchorProportions proportions)
        {
            this.horizontalMove = proportions.horizontalMove;
            this.horizontalStretch = proportions.horizontalStretch;
        }

        public void AssignVertical(AnchorProportions proportions)
        {
            this.verticalMove = proportions.verticalMove;
            this.verticalStretch = proportions.verticalStretch;
        }

        /// <summary>
        /// Called after actual is stored. It passes actual through Between(0, 100), then lowers
        /// bound to 100 - actual when needed, so actual + bound never exceeds 100. For example,
        /// actual 80 and bound 40 give bound 20. The bound is never raised.
        /// </summary>
        private void Validate(ref int actual, ref int bound)
        {
            actual = actual.Between(0, 100);
            bound = Math.Min(bound, 100 - actual);
        }

        /// <summary>
        /// Converts percentages to fractions: 100 becomes 1.0 and 0 stays 0.
        /// </summary>
        private float GetPercent(int value)
        {
            return value / 100f;
        }
    }

    /// <summary>
    /// Lets property grids and designer serializers handle AnchorProportions. The struct is shown
    /// as an expandable object with four sub-properties, typed as a list such as 50, 0, 50, 100,
    /// and written into generated code as a four-int constructor call.
    /// </summary>
    public class AnchorProportionsConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // InstanceDescriptor is what designer code generation asks for; string support comes
            // from the base TypeConverter.
            if (destinationType == typeof(InstanceDescriptor))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Parses text split on the first character of the culture's list separator, which is a
        /// comma in en-US. Each part is converted by the int converter before the count is checked,
        /// so a bad number fails there first; a count other than four raises ArgumentException.
        /// Blank text yields null. Values pass through the validating constructor, so 70, 0, 50, 0
        /// becomes 50, 0, 50, 0.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            string stringValue = value as string;
            if (stringValue == null)
            {
                return base.ConvertFrom(context, culture, value);
            }
            string text = stringValue.Trim();
            if (text.Length == 0)
            {
                return null;
            }
            if (culture == null)
            {
                culture = System.Globalization.CultureInfo.CurrentCulture;
            }
            char c = culture.TextInfo.ListSeparator[0];
            string[] texts = text.Split(c);
            int[] values = new int[texts.Length];
            TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = (int)intConverter.ConvertFromString(context, culture, texts[i]);
            }
            if (values.Length != 4)
            {
                throw new ArgumentException("Text \"" + text + "\" cannot be parsed. The expected text format is \"horizontalMove, verticalMove, horizontalStretch, verticalStretch\"");
            }
            return new AnchorProportions(
                horizontalMove: values[0],
                verticalMove: values[1],
                horizontalStretch: values[2],
                verticalStretch: values[3]);
        }

        /// <summary>
        /// For string, joins the four values with the list separator plus a space, in the
        /// constructor's parameter order that ConvertFrom reads back. For InstanceDescriptor,
        /// points generated code at the four-int constructor. Other cases fall back to the base
        /// converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if (value is AnchorProportions)
            {
                if (destinationType == typeof(string))
                {
                    AnchorProportions proportions = (AnchorProportions)value;
                    if (culture == null)
                    {
                        culture = System.Globalization.CultureInfo.CurrentCulture;
                    }
                    string separator = culture.TextInfo.ListSeparator + " ";
                    TypeConverter intConverter = TypeDescriptor.GetConverter(typeof(int));
                    string[] texts = new string[4];
                    int num = 0;
                    texts[num++] = intConverter.ConvertToString(context, culture, proportions.HorizontalMove);
                    texts[num++] = intConverter.ConvertToString(context, culture, proportions.VerticalMove);
                    texts[num++] = intConverter.ConvertToString(context, culture, proportions.HorizontalStretch);
                    texts[num++] = intConverter.ConvertToString(context, culture, proportions.VerticalStretch);
                    return string.Join(separator, texts);
                }
                if (destinationType == typeof(InstanceDescriptor))
                {
                    AnchorProportions proportions = (AnchorProportions)value;
                    System.Reflection.ConstructorInfo constructor = typeof(AnchorProportions).GetConstructor(
                        new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) });
                    if (constructor != null)
                    {
                        return new InstanceDescriptor(constructor, new object[] {
                            proportions.HorizontalMove,
                            proportions.VerticalMove,
                            proportions.HorizontalStretch,
                            proportions.VerticalStretch
                        });
                    }
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// The property grid calls this after a sub-property is edited, passing all four current
        /// values. Each value must be a boxed int, or an ArgumentException is thrown. The result
        /// goes through the validating constructor, so raising a move past 100 minus the stretch is
        /// cut back; for example, move 80 with stretch 50 returns move 50.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            if (propertyValues == null)
            {
                throw new ArgumentNullException("propertyValues");
            }
            object horizontalMove = propertyValues["HorizontalMove"];
            object verticalMove = propertyValues["VerticalMove"];
            object horizontalStretch = propertyValues["HorizontalStretch"];
            object verticalStretch = propertyValues["VerticalStretch"];
            if (horizontalMove == null || verticalMove == null || horizontalStretch == null || verticalStretch == null
                || !(horizontalMove is int && verticalMove is int) || !(horizontalStretch is int && verticalStretch is int))
            {
                throw new ArgumentException("IDictionary parameter contains at least one entry that is not valid. " +
                    "Ensure all values are consistent with the object's properties.");
            }
            return new AnchorProportions((int)horizontalMove, (int)verticalMove, (int)horizontalStretch, (int)verticalStretch);
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Orders the sub-properties in the same sequence as the constructor and the string form,
        /// instead of the default ordering.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(AnchorProportions), attributes).Sort(new string[]
                {
                    "HorizontalMove",
                    "VerticalMove",
                    "HorizontalStretch",
                    "VerticalStretch"
                });
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
