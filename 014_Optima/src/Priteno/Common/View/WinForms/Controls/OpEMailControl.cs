/*
 * User control made of a label, an e-mail text box and a send button. Text typed in the box is
 * pushed into EMailAddressBoundVariable, which raises EMailAddressBoundVariableChanged so data
 * binding sees the new address. Each edit also re-evaluates whether the button is read-only.
 * Clicking the button hands the address, OOTI and ProcId to EmailService, so callers should set
 * those two properties before the user can send. OpEMailControlDesigner lets the inner text box
 * and button be edited and aligned in the designer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Optima.Common.Logic;
using Optima.Common.View.WinForms.Common;
using Priteno.Common.View.WinForms.Design.Designers;
using Optima.Common.Logic.Mail;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpForm = Optima.Common.View.WinForms.OpForm;
using CustomizedParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.CustomizedParentControlDesigner;
using ControlDesignerExtensions = Optima.Common.View.WinForms.Design.Designers.ControlDesignerExtensions;
using OpButton = Optima.Common.View.WinForms.Controls.OpButton;
using OpTextBox = Optima.Common.View.WinForms.Controls.OpTextBox;
using OpUserControl = Optima.Common.View.WinForms.OpUserControl;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls
{
  [Designer(typeof(OpEMailControlDesigner))]
  [System.ComponentModel.ToolboxItem(true)]
  public class OpEMailControl : OpUserControl
  {
    #region Buil-time properties

    /// <summary>
    /// Set from outside through OOTI and ProcId; both are read only when the send button is
    /// clicked.
    /// </summary>
    private OptimaObjectTypeInfoClass m_OOTI;
    private ProcedureId m_ProcId;

    #endregion

    #region Events

    /// <summary>
    /// Backing delegate for the change event, raised from the EMailAddressBoundVariable setter.
    /// </summary>
    private EventHandler m_EMailAddressBoundVariableChanged;
    public event EventHandler EMailAddressBoundVariableChanged
    {
      add { m_EMailAddressBoundVariableChanged += value; }
      remove { m_EMailAddressBoundVariableChanged -= value; }
    }

    #endregion

    #region Constructor

    public OpEMailControl()
    {
      m_OOTI = null;
      m_ProcId = 0;
      InitializeComponent();
    }

    #endregion

    #region Event invokers

    protected override bool LazyScale
    {
      get { return true; }
    }

    #endregion

    #region OnLoad

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Sets the button state for the text already present, then subscribes to TextChanged, so
      // edits made before the control loads do not reach EMailAddressBoundVariable through that
      // handler.
      LockUnLockEMailButton();
      this.EMailTextBox.TextChanged += new EventHandler(this.uxEMail_TextChanged);
    }

    #endregion

    /// <summary>
    /// Formularz, który zawiera ten kontrolek
    /// </summary>
    [Browsable(false)]
    public IView ParentView
    {
      // Returns null when the control is not on a form or when the form does not implement IView.
      get { return FindForm() as IView; }
    }


    /// <summary>
    /// Tekst, który znajduje się w Labelu 'Mail'
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string LabelText
    {
      set { this.uxEMailLabel.Text = value; }
    }


    /// <summary>
    /// Obiekt klasy OptimaObjectTypeInfoClass, używany do rozwijania makr
    /// </summary>
    [Description("Obiekt klasy OptimaObjectTypeInfoClass, używany do rozwijania makr")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public OptimaObjectTypeInfoClass OOTI
    {
      get { return m_OOTI; }
      set { m_OOTI = value; }
    }


    /// <summary>
    /// procedura, w ramach której wysyłany będzie EMail 
    /// </summary>
    [Description("Obiekt klasy OptimaObjectTypeInfoClass, używany do rozwijania makr")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ProcedureId ProcId
    {
      get { return m_ProcId; }
      set { m_ProcId = value; }
    }


    /// <summary>
    /// Zmienna (najcz. property COM), do której należy zabindować property z e-mailem
    /// </summary>
    [Description("Zmienna (najcz. property COM), do której należy zabindować property z e-mailem")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Bindable(true)]
    [Category("EMail")]
    public string EMailAddressBoundVariable
    {
      get { return this.EMailTextBox.Text; }
      // The event is raised on every assignment, even when the text is unchanged; the comparison
      // only avoids rewriting the text box, which would fire TextChanged again.
      set
      {
        if (this.EMailTextBox.Text != value)
        {
          this.EMailTextBox.Text = value;
        }
        if (m_EMailAddressBoundVariableChanged != null)
        {
          m_EMailAddressBoundVariableChanged(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// TextBox do edycji adresu e-mail
    /// </summary>
    [Browsable(false)]
#pragma warning disable 108
    [EditorBrowsable(EditorBrowsableState.Never)]
#pragma warning restore 108
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public OpTextBox EMailTextBox
    {
      get { return this.uxEMail; }
    }


    /// <summary>
    /// Button've do wysyłania e-maila
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public OpButton EMailButton
    {
      get { return this.uxEMailButton; }
    }

    #region uxEMail Event handlers

    private void uxEMail_Validated(object sender, EventArgs e)
    {
      this.Validate();
    }

    private void uxEMail_EditValueChanged(object sender, EventArgs e)
    {
      // Keeps the button's read-only state in step with the editor's value.
      LockUnLockEMailButton();
    }

    #endregion

    #region uxEMailButton event handlers

    /// <summary>
    /// The form is cast to OpForm explicitly, so the control has to sit on an OpForm for sending to
    /// work; the address comes straight from the text box.
    /// </summary>
    private void uxEMailButton_Click(object sender, EventArgs e)
    {
      EmailService emailService = new EmailService();
      emailService.Run(
        PritenoContext.Instance,
        (OpForm)FindForm(),
        this.uxEMail.Text, this.OOTI, this.ProcId);
    }
    #endregion

    #region Methods

    /// <summary>
    /// While the parent OpForm has a ViewMode other than ViewMode.Normal, the button keeps its
    /// current state. On any other host the state is always recomputed.
    /// </summary>
    public void LockUnLockEMailButton()
    {
      OpForm parentForm = this.ParentForm as OpForm;
      if (parentForm != null && parentForm.ViewMode != Optima.Common.View.ViewMode.Normal)
        return;

      // Read-only when the address is empty or the mail service says mail buttons should be off;
      // for example, an empty text gives read-only whatever the service returns.
      this.uxEMailButton.ReadOnly =
        string.IsNullOrEmpty(this.uxEMail.Text) ||
        MailService.ShouldDisableMailButtons(PritenoContext.Instance);
    }

    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private Optima.Common.View.WinForms.Controls.OpLabel uxEMailLabel;
    private Priteno.Common.View.WinForms.Design.Controls.OpTextBoxUnreparentable uxEMail;
    private Priteno.Common.View.WinForms.Design.Controls.OpButtonUnreparentable uxEMailButton;
    private Optima.Common.View.WinForms.Components.OpAnalyses analysesComponent;

    /// <summary>
    /// Disposes the designer container, if any, before the base class releases the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpEMailControl));
      this.uxEMailButton = new Priteno.Common.View.WinForms.Design.Controls.OpButtonUnreparentable();
      this.uxEMail = new Priteno.Common.View.WinForms.Design.Controls.OpTextBoxUnreparentable();
      this.uxEMailLabel = new Optima.Common.View.WinForms.Controls.OpLabel();
      this.analysesComponent = new Optima.Common.View.WinForms.Components.OpAnalyses();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxEMail.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // uxStatusMessageProvider
      // 
      this.uxStatusMessageProvider.SetStatusMessage(this.uxEMailButton, resources.GetString("uxEMailButton.StatusMessage"));
      this.uxStatusMessageProvider.SetStatusMessage(this.uxEMail, resources.GetString("uxEMail.StatusMessage"));
      // 
      // uxEMailButton
      // 
      resources.ApplyResources(this.uxEMailButton, "uxEMailButton");
      this.uxEMailButton.Image = "List18";
      this.uxEMailButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxEMailButton.ImageOptions.Image")));
      this.uxEMailButton.Name = "uxEMailButton";
      this.uxEMailButton.Click += new System.EventHandler(this.uxEMailButton_Click);
      // 
      // uxEMail
      // 
      resources.ApplyResources(this.uxEMail, "uxEMail");
      this.uxEMail.Name = "uxEMail";
      this.uxEMail.Properties.MaxLength = 60;
      this.uxEMail.EditValueChanged += new System.EventHandler(this.uxEMail_EditValueChanged);
      this.uxEMail.Validated += new System.EventHandler(this.uxEMail_Validated);
      // 
      // uxEMailLabel
      // 
      resources.ApplyResources(this.uxEMailLabel, "uxEMailLabel");
      this.uxEMailLabel.Name = "uxEMailLabel";
      // 
      // analysesComponent
      // 
      this.analysesComponent.ContainerControl = this;
      // 
      // OpEMailControl
      // 
      this.Appearance.Options.UseBackColor = true;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.uxEMailButton);
      this.Controls.Add(this.uxEMail);
      this.Controls.Add(this.uxEMailLabel);
      this.Name = "OpEMailControl";
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxEMail.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Feeds the typed text into the bound property; because the setter writes back only on a
    /// difference, this does not loop.
    /// </summary>
    private void uxEMail_TextChanged(object sender, EventArgs e) { EMailAddressBoundVariable = this.uxEMail.Text; }
  }

  /// <summary>
  /// Designer for OpEMailControl that exposes the inner text box and button for editing and
  /// snapping.
  /// </summary>
  [System.ComponentModel.Localizable(false)]
  public class OpEMailControlDesigner : CustomizedParentControlDesigner
  {
    private OpEMailControl _control;

    public override void Initialize(System.ComponentModel.IComponent component)
    {
      base.Initialize(component);

      _control = (OpEMailControl)component;
      drawAdornmentBorder = true;
      // Registers the child text box and button with the designer under their property names, so
      // they can be selected and edited on the design surface.
      ControlDesignerExtensions.EnableDesignMode(this, _control.EMailTextBox, "EMailTextBox");
      ControlDesignerExtensions.EnableDesignMode(this, _control.EMailButton, "EMailButton");
    }

    public override System.Collections.IList SnapLines
    {
      get
      {
        // Starts from the base snap lines and adds the default ones of both children, so other
        // controls can align to the text box and button.
        var snapLines = base.SnapLines;

        AddDefaultSnapLines(snapLines, _control.EMailTextBox);
        AddDefaultSnapLines(snapLines, _control.EMailButton);

        return snapLines;
      }
    }
  }
}
