/*
 * Parses @PAR ... PAR@ declarations into DynamicParameter and checks the parsed name, prompt,
 * type, format and options. It writes a declaration back with MakeSource and parses it again. It
 * also stores and reads a value in the registry through parameters declared with REG(1).
 */
using System;
using Optima.Common.Logic.DynamicParametersLanguage;
using Xunit;

namespace Optima.Tests012
{
    public class DynamicParameterTests
    {
        [Fact]
        public void ParsesParDeclarationWithOptions()
        {
            // The picture @n-14.2 gives a decimal that may be negative, 14 wide with 2 decimals,
            // in a spin control. The leading & on the prompt is not kept in DisplayPrompt, and
            // TIP(=MSG) copies the MSG text.
            var p = new DynamicParameter("@PAR ?@n-14.2|Kwota|&Kwota minimalna:12.50@? MSG(Próg kwoty) TIP(=MSG) HIDE({eTyp}=1) PAR@");

            // Name is the upper-cased form of the second field; OrgName keeps it as written.
            Assert.Equal("KWOTA", p.Name);
            Assert.Equal("Kwota", p.OrgName);
            Assert.Equal("Kwota minimalna", p.DisplayPrompt);
            Assert.Equal(DynamicParameterValueType.DecimalNumber, p.ValueType);
            Assert.Equal(DynamicParameterControlType.Spin, p.ControlType);
            Assert.True(p.CanBeNegative);
            Assert.Equal(14, p.Size);
            Assert.Equal(2, p.DecimalPrecision);
            Assert.Equal(12.50m, p.Value);
            Assert.Equal("Próg kwoty", p.Tip);
            Assert.Equal("{eTyp}=1", p.HideExpression);

            // the declaration written back parses to the same parameter
            var again = new DynamicParameter(p.MakeSource());
            Assert.Equal(p.Name, again.Name);
            Assert.Equal(p.Format, again.Format);
            Assert.Equal(p.Value, again.Value);
            Assert.Equal(p.HideExpression, again.HideExpression);
        }

        [Fact]
        public void QuotedTextKeepsSeparatorsAndRegistryKeepsValue()
        {
            // Quotes around the default keep the separators | and :, and the space, inside the
            // value.
            var p = new DynamicParameter("@PAR ?@S255|Filtr|Filtr:'a|b: c'@? REG(1) PAR@");
            Assert.Equal("a|b: c", p.Value);
            Assert.True(p.ValueReadFromRegistry);

            // A unique area keeps the stored value from colliding with other runs.
            string area = "Tests012_" + Guid.NewGuid().ToString("N");
            p.Value = "zapamiętany";
            p.SaveValueInRegistry(area, false, false, 7);

            // This parameter declares an empty default and REG(1), so the value it shows can only
            // come from the registry.
            var read = new DynamicParameter("@PAR ?@S255|Filtr|Filtr:''@? REG(1) PAR@");
            read.ReadValueFromRegistry(area, false, false, 7);
            Assert.True(read.ValueReadFromRegistrySet);
            Assert.Equal("zapamiętany", read.Value);

            var missing = new DynamicParameter("@PAR ?@S255|Filtr|Filtr:''@? PAR@");
            missing.ReadValueFromRegistry(area, true, false, 7);
            // With no REG option and the first flag set to true, the read applies no value and the
            // flag stays false.
            Assert.False(missing.ValueReadFromRegistrySet);
        }
    }
}
