using DevExpress.Utils;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Components.Html
{
    [ToolboxItem(true)]
    public class OpSvgImageCollection : SvgImageCollection
    {
        /// <summary>
        /// This container is created by InitializeComponent and disposed only when disposing is
        /// true.
        /// </summary>
        private IContainer components;
        
                public OpSvgImageCollection()
        {
            components = null;
            InitializeComponent();
        }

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
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
