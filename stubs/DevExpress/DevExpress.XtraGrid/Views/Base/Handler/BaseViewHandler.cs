// Stands in for DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler: receives the grid's mouse and keyboard input for a view and raises the view's events.
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view) { View = view; }
        public BaseView View { get; }

        protected internal virtual void OnKeyDown(KeyEventArgs e) => View?.RaiseKeyDown(e);
        protected internal virtual void OnKeyUp(KeyEventArgs e) => View?.RaiseKeyUp(e);
        protected internal virtual void OnKeyPress(KeyPressEventArgs e) => View?.RaiseKeyPress(e);
        protected internal virtual void OnClick(MouseEventArgs ev) => View?.RaiseClick(ev);
        protected internal virtual void OnDoubleClick(MouseEventArgs ev) => View?.RaiseDoubleClick(ev);
        protected internal virtual bool OnMouseDown(MouseEventArgs ev) { View?.RaiseMouseDown(ev); return false; }
        protected internal virtual bool OnMouseUp(MouseEventArgs ev) { View?.RaiseMouseUp(ev); return false; }
        protected internal virtual bool OnMouseMove(MouseEventArgs ev) { View?.RaiseMouseMove(ev); return false; }
        /// <summary>Handles a key the grid passes on; true when the view used it.</summary>
        public virtual bool ProcessKey(KeyEventArgs e) { OnKeyDown(e); return e.Handled; }
        /// <summary>Whether the view wants a key the form would otherwise use.</summary>
        public virtual bool NeedKey(DevExpress.Utils.Controls.NeedKeyType keyType) => false;
        protected GridControl Grid => View?.GridControl;
    }
}
