/*
 * Checks three binding helpers on controls placed on a shown form. Each binding is made with
 * DataSourceUpdateMode.Never, so the object changes only when a test calls WriteValue, and the
 * control only when it calls ReadValue. The first test vetoes one write through a before-update
 * hook. The second merges the control's date into the object's time. The third maps values through
 * a dictionary in each direction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Common.Converters;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The binding helpers forms use between a control and the edited object.
    /// </summary>
    public class BindingExtensionsTests
    {
        /// <summary>
        /// The edited object: Name is bound as text or looked up in the dictionaries, and When
        /// carries both a date and a time of day.
        /// </summary>
        public class Item
        {
            public string Name { get; set; }
            public DateTime When { get; set; }
        }

        /// <summary>
        /// A plain Control with a DateTime Value property, giving the binding a simple property to
        /// read and write.
        /// </summary>
        public class DateBox : Control
        {
            public DateTime Value { get; set; }
        }

        /// <summary>
        /// A plain Control with an int Value, so the object's string Name has to be converted to
        /// int and back by the dictionary converter.
        /// </summary>
        public class NumberBox : Control
        {
            public int Value { get; set; }
        }

        [Fact]
        public void CancelledWriteKeepsTheObjectsValueAndOtherWritesGoThrough()
        {
            var item = new Item { Name = "stary" };
            using (var form = new Form())
            using (var box = new TextBox())
            {
                form.Controls.Add(box);
                // Placing the box on a shown form gives it a BindingContext, which the binding
                // needs before WriteValue can reach the object.
                form.Show();
                Binding binding = box.DataBindings.Add("Text", item, "Name", true, DataSourceUpdateMode.Never);
                // The hook sees the value about to be written and cancels only when it equals
                // "zablokowany"; any other text goes through.
                binding.OnBeforeDataSourceUpdate((sender, e) => e.Cancel = (string)e.Value == "zablokowany");

                box.Text = "zablokowany";
                binding.WriteValue();
                // The cancelled write leaves the object's earlier value in place.
                Assert.Equal("stary", item.Name);

                box.Text = "nowy";
                binding.WriteValue();
                Assert.Equal("nowy", item.Name);
            }
        }

        [Fact]
        public void DatePartControlKeepsTheTimeOfTheObject()
        {
            var item = new Item { When = new DateTime(2020, 1, 1, 10, 30, 15) };
            using (var form = new Form())
            using (var box = new DateBox())
            {
                form.Controls.Add(box);
                form.Show();
                Binding binding = box.DataBindings.Add("Value", item, "When", true, DataSourceUpdateMode.Never);
                // The converter gets a getter for the object's current When and takes its time
                // part from there. Writing 2021-05-06 00:00 therefore gives 2021-05-06 10:30:15.
                binding.CreateDateTimePartConverter(() => item.When, DateTimePartType.Time);

                box.Value = new DateTime(2021, 5, 6);
                binding.WriteValue();

                Assert.Equal(new DateTime(2021, 5, 6, 10, 30, 15), item.When);
            }
        }

        [Fact]
        public void DictionaryConverterMapsEachDirectionThroughItsOwnTable()
        {
            var item = new Item { Name = "dwa" };
            using (var form = new Form())
            using (var shown = new NumberBox())
            using (var edited = new NumberBox())
            {
                form.Controls.Add(shown);
                form.Controls.Add(edited);
                form.Show();
                // This binding gets only an object-to-control table ("dwa" to 2); its
                // control-to-object table is null.
                Binding toControl = shown.DataBindings.Add("Value", item, "Name", true, DataSourceUpdateMode.Never);
                new Optima.Common.View.WinForms.Common.Converters.DictionaryBindingConverter<int, string>(toControl, null, new Dictionary<string, int> { { "dwa", 2 } });
                Binding toObject = edited.DataBindings.Add("Value", item, "Name", true, DataSourceUpdateMode.Never);
                // The second argument maps control to object (3 to "trzy") and the third maps
                // object to control, so this binding can only write.
                new Optima.Common.View.WinForms.Common.Converters.DictionaryBindingConverter<int, string>(toObject, new Dictionary<int, string> { { 3, "trzy" } }, null);

                // ReadValue sends the object's "dwa" through the object-to-control table, giving
                // 2.
                toControl.ReadValue();
                Assert.Equal(2, shown.Value);

                edited.Value = 3;
                // WriteValue sends the control's 3 through the control-to-object table, giving
                // "trzy".
                toObject.WriteValue();
                Assert.Equal("trzy", item.Name);
            }
        }
    }
}
