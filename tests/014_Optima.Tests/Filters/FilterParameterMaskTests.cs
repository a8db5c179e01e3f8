/*
 * Checks how a parameter picture becomes an editor mask. PictureParser yields the parser-side
 * Mask, MaskNamesMap translates its kind to the DevExpress mask type, and FormatTypeHelper.Apply
 * writes the mask onto a repository editor. One test follows a numeric picture onto a spin editor.
 * The other walks every parser mask kind onto a plain text editor.
 */
using System;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Filters.Parser;
using Xunit;

namespace Optima.Tests.WinForms.Filters
{
    /// <summary>
    /// The filter-parameter dialog (UstalParametryFiltraView) turns a parameter's picture into a Mask (012 PictureParser)
    /// and puts it on the editor it picked through MaskNamesMap (FormatTypeHelper.Apply).
    /// </summary>
    public class FilterParameterMaskTests
    {
        [Fact]
        public void NumericPictureGivesTheEditorANumericMaskWithTheParsedLengthAndNoSpinRange()
        {
            Mask mask = new PictureParser().Parse("@N10.2");
            Assert.Equal(MaskType.Numeric, mask.MaskType);
            Assert.Equal(DevExpress.XtraEditors.Mask.MaskType.Numeric, MaskNamesMap.GetName(mask.MaskType));

            // The spin editor starts with a nonzero range, so the test can see Apply reset
            // MinValue and MaxValue to zero.
            var spin = new RepositoryItemSpinEdit { MinValue = 1, MaxValue = 5 };
            FormatTypeHelper.Apply(mask, spin);

            Assert.Equal(DevExpress.XtraEditors.Mask.MaskType.Numeric, spin.Mask.MaskType);
            // 10 is the length the parser took from the picture, carried over to the editor's
            // MaxLength.
            Assert.Equal(10, spin.MaxLength);
            Assert.Equal(mask.Value, spin.Mask.EditMask);
            Assert.Equal('0', spin.Mask.PlaceHolder);
            Assert.Equal(0m, spin.MinValue);
            Assert.Equal(0m, spin.MaxValue);
        }

        [Fact]
        public void EveryParserMaskKindHasAnEditorAndAMaskType()
        {
            // Enum.GetValues checks every member of the parser's enum, so a kind that MaskNamesMap
            // cannot map fails this test.
            foreach (MaskType kind in Enum.GetValues(typeof(MaskType)))
            {
                var text = new RepositoryItemTextEdit();
                // A null PlaceHolder on the parser mask makes Apply fall back to the underscore
                // checked below, whatever the kind.
                FormatTypeHelper.Apply(new Mask { MaskType = kind, PlaceHolder = null }, text);
                Assert.Equal(MaskNamesMap.GetName(kind), text.Mask.MaskType);
                Assert.Equal('_', text.Mask.PlaceHolder);
            }
        }
    }
}
