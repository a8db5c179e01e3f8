using System;
using System.Windows.Forms;
using Optima.Common.View;
using Optima.Common.View.Presenters.RejestrOperacji;
using Optima.Common.View.WinForms;
using Optima.Common.Helpers;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.RejestrOperacji
{
	[ViewAttribute(ViewId.RejestrOperacjiDokumentLista)]
	[ProcedureAttribute(Optima.Common.ProcedureId.RejestrOperacjiDokumentLista)]
	public partial class RejestrOperacjiDokumentListaView : OpListForm, IRejestrOperacjiDokumentListaView
	{
		/// <summary>
		/// Stays null when the parameterless constructor is used; only the four-argument
		/// constructor creates a presenter.
		/// </summary>
		private readonly RejestrOperacjiDokumentListaPresenter presenter = null;

		#region Constructors

		/// <summary>
		/// Konstruktor wywoływany przez framework
		/// </summary>
		public RejestrOperacjiDokumentListaView()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Konstruktor tworzący listę operacji dla wskazanego dokumentu
		/// </summary>
		/// <param name="context">Kontekst, który jest przekazywany do listy jako pierwszy parametr</param>
		/// <param name="useConfigDb">Czy korzystać z bazy konfiguracyjnej</param>
		/// <param name="dokumentTyp">Typ dokumentu</param>
		/// <param name="dokumentId">Identyfikator dokumentu</param>
		public RejestrOperacjiDokumentListaView(ViewContext context, bool useConfigDb, int dokumentTyp, int dokumentId) : base(context)
		{
			InitializeComponent();
			 
      // The presenter is built after InitializeComponent, so the grid and buttons already exist
      // when it receives this view.
      presenter = new RejestrOperacjiDokumentListaPresenter(this, useConfigDb, dokumentTyp, dokumentId);
			AttachPresenter(presenter);
      
		}
		#endregion


    #region Init
	    protected override void Dispose(bool disposing)
	    {
	      // No container is assigned in InitializeComponent, so components can be null and is then
	      // skipped.
	      if (disposing && (components != null))
	      {
	        components.Dispose();
	      }
	      // Runs even when disposing is false, so the base form still releases its own resources.
	      base.Dispose(disposing);
	    }
    #endregion

		/// <summary>
		/// Implementacja metody wchodzącej w kontrakt IView
		/// </summary>
		void Optima.Common.View.IView.Close()
		{
			Close();
		}

		/// <summary>
		/// Event przekazywany na zewnątrz, żeby po załadowaniu okna można było wykonać
		/// jego modyfikację lub jakąś bardziej funkcyjną rzecz
		/// </summary>
		event EventHandler IView.Load
		{
			// Forwards to the form's Load event, so handlers added through IView run when the
			// window loads.
			add { this.Load += value; }
			remove { this.Load -= value; }
		}

		/// <summary>
		/// Właściwość służy do określenia widoczności okna
		/// </summary>
		bool IView.Visible
		{
			get { return this.Visible; }
		}

		/// <summary>
		/// Metoda jest implementacją IView.Initialize.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
		}
	}
}
