// FormaterKomorkiFiltraView: declared nowhere in the first commit (013 holds its view interface and presenter).
// OpFilterBuilderControl opens it from the "..." button of a condition's value editor: it shows the column and the
// operation and edits the condition's operand (FilterOperand) in the forms FilterOperand.Parse reads: a value (in an
// editor of the column's kind), an expression ({...}) or a parameter asked of the user (?mask|name[:default]).
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Optima.Common.DataAccess.DataBase;
using Optima.Common.Logic.Filters;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters.Filters;
using Optima.Common.View.WinForms.Controls;

namespace Optima.Common.View.WinForms.Filters
{
    public class FormaterKomorkiFiltraView : OpForm, IFormaterKomorkiFiltraView
    {
        private readonly OpLabel uxOpis = new OpLabel();
        private readonly CheckEdit uxWyrazenie = new CheckEdit();
        private readonly CheckEdit uxParametr = new CheckEdit();
        private readonly OpTextBox uxNazwa = new OpTextBox();
        private readonly OpTextBox uxMaska = new OpTextBox();
        private readonly OpButton uxOK = new OpButton();
        private readonly OpButton uxAnuluj = new OpButton();
        private readonly FormaterKomorkiFiltraPresenter presenter;
        private BaseEdit uxWartosc;
        private FilterOperand operand;
        private string kolumna;
        private string operacja;

        public FormaterKomorkiFiltraView(ViewContext context) : base(context)
        {
            Text = "Formater komórki filtra";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 190);
            uxOpis.SetBounds(12, 12, 336, 20);
            uxWyrazenie.Text = "Wartość jest wyrażeniem";
            uxWyrazenie.SetBounds(12, 66, 336, 20);
            uxParametr.Text = "Pytaj o wartość (parametr: nazwa, maska)";
            uxParametr.SetBounds(12, 92, 336, 20);
            uxParametr.CheckedChanged += (s, e) => uxNazwa.Enabled = uxMaska.Enabled = uxParametr.Checked;
            uxNazwa.SetBounds(12, 118, 165, 20);
            uxMaska.SetBounds(183, 118, 165, 20);
            uxOK.Text = "OK";
            uxOK.DialogResult = DialogResult.OK;
            uxOK.SetBounds(192, 156, 75, 23);
            uxOK.Click += (s, e) => Zapisz();
            uxAnuluj.Text = "Anuluj";
            uxAnuluj.DialogResult = DialogResult.Cancel;
            uxAnuluj.SetBounds(273, 156, 75, 23);
            Controls.AddRange(new Control[] { uxOpis, uxWyrazenie, uxParametr, uxNazwa, uxMaska, uxOK, uxAnuluj });
            AcceptButton = uxOK;
            CancelButton = uxAnuluj;
            presenter = new FormaterKomorkiFiltraPresenter(this);
        }

        /// <summary>The operation of the condition as the filter control shows it.</summary>
        public string Operacja
        {
            get { return operacja; }
            set { operacja = value; uxOpis.Text = (kolumna + " " + value).Trim(); }
        }

        /// <summary>The operand edited, the column it compares (null when the column was not registered) and the
        /// column's value editor, whose kind the value editor of the dialog takes.</summary>
        public void LoadModel(FilterOperand operand, ColumnInfo column, RepositoryItemButtonEdit editor)
        {
            this.operand = operand;
            kolumna = column != null ? (column.Description ?? column.Name) : string.Empty;
            if (uxWartosc != null)
                Controls.Remove(uxWartosc);
            uxWartosc = editor != null ? editor.CreateEditor() : new TextEdit();
            uxWartosc.SetBounds(12, 40, 336, 20);
            uxWartosc.EditValue = operand.Value;
            Controls.Add(uxWartosc);
            uxWyrazenie.Checked = operand.ValueIsExpression;
            uxParametr.Checked = operand.HasParameter;
            uxNazwa.Text = operand.ParameterName;
            uxMaska.Text = operand.ParameterMask;
            uxNazwa.Enabled = uxMaska.Enabled = operand.HasParameter;
            Operacja = operacja;
        }

        private void Zapisz()
        {
            if (operand == null)
                return;
            operand.ValueIsExpression = uxWyrazenie.Checked;
            operand.Value = uxWyrazenie.Checked ? (object)uxWartosc.Text : uxWartosc.EditValue;
            operand.HasParameter = uxParametr.Checked;
            operand.ParameterName = uxParametr.Checked ? uxNazwa.Text : string.Empty;
            operand.ParameterMask = uxParametr.Checked ? uxMaska.Text : string.Empty;
        }
    }
}
