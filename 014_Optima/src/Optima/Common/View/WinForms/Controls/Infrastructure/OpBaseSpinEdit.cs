/*
 * Defines view-info subclasses for three DevExpress editors: spin, button and calc. All three
 * share the same overrides. Each one hands focus-rectangle drawing and focus state to
 * PainterHelper. UpdateFromEditor runs the base first, so the helper acts after the base has read
 * the editor. When an editor is hosted in-place in a grid, the content rectangle is not shrunk for
 * a focus rectangle; in every other case the base logic runs. The best-fit size from the base goes
 * through RepositoryItemBestFitCorrector together with the owning repository item, and the
 * corrected size is returned.
 */
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Registrator;
using DevExpress.Utils.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Drawing;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils.Design;
using DevExpress.Utils.Editors;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	public class OpBaseSpinEditViewInfo : BaseSpinEditViewInfo {
		public OpBaseSpinEditViewInfo(RepositoryItem item)
			: base(item) {
		}
		public override bool DrawFocusRect {
			get { return PainterHelper.DrawFocusRect(this); }
		}
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			PainterHelper.UpdateFocusFromEditor(this);
		}
		protected override void UpdateContentRectByFocusRect() {
			// The empty branch is deliberate: for a grid in-place editor that has an owner edit,
			// the content rectangle stays as the base computed it.
			if(OwnerEdit != null && this.InplaceType == InplaceType.Grid) {
			}
			else
				base.UpdateContentRectByFocusRect();
		}
		public override System.Drawing.Size CalcBestFit(Graphics g) {
			Size res = base.CalcBestFit(g);
			// The corrector's result replaces the base size; it is not added to it.
			res = RepositoryItemBestFitCorrector.CorrectBestFit(res, this.Owner);
			return res;
		}
	}
	/// <summary>
	/// Applies the same focus, content-rectangle and best-fit overrides as OpBaseSpinEditViewInfo,
	/// here to the button editor.
	/// </summary>
	public class OpButtonEditViewInfo : ButtonEditViewInfo {
		public OpButtonEditViewInfo(RepositoryItem item)
			: base(item) {
		}
		public override bool DrawFocusRect {
			get { return PainterHelper.DrawFocusRect(this); }
		}
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			PainterHelper.UpdateFocusFromEditor(this);
		}
		protected override void UpdateContentRectByFocusRect() {
			if(OwnerEdit != null && this.InplaceType == InplaceType.Grid) {
			}
			else
				base.UpdateContentRectByFocusRect();
		}
		public override System.Drawing.Size CalcBestFit(Graphics g) {
			Size res = base.CalcBestFit(g);
			res = RepositoryItemBestFitCorrector.CorrectBestFit(res, this.Owner);
			return res;
		}
	}
	/// <summary>
	/// Applies the same overrides again, here to the calc editor.
	/// </summary>
	public class OpCalcEditViewInfo : CalcEditViewInfo {
		public OpCalcEditViewInfo(RepositoryItem item)
			: base(item) {
		}
		public override bool DrawFocusRect {
			get { return PainterHelper.DrawFocusRect(this); }
		}
		protected override void UpdateFromEditor() {
			base.UpdateFromEditor();
			PainterHelper.UpdateFocusFromEditor(this);
		}
		protected override void UpdateContentRectByFocusRect() {
			if(OwnerEdit != null && this.InplaceType == InplaceType.Grid) {
			}
			else
				base.UpdateContentRectByFocusRect();
		}
		public override System.Drawing.Size CalcBestFit(Graphics g) {
			Size res = base.CalcBestFit(g);
			res = RepositoryItemBestFitCorrector.CorrectBestFit(res, this.Owner);
			return res;
		}
	}
}
