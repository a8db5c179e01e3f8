// Stands in for DevExpress.XtraEditors.Controls enumerations (button kinds, text styles, borders) and DevExpress.XtraEditors.ImageLocation.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Combo, SpinUp, SpinDown, SpinRight, SpinLeft, Minus, Plus, Redo, Undo, OK, Delete, DropDown, Search, Clear, Separator }
    public enum TextEditStyles { Standard, HideTextEditor, DisableTextEditor }
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }
    public enum CheckStyles { Standard, Style1, Style2, Style3, Style4, Style5, Style6, Style7, Style8, Style9, Style10, Style11, Style12, Style13, Style14, Style15, Style16, UserDefined, Radio, Default }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }
    public enum InplaceType { Standalone, Grid, Bars, Layout }
    public enum ShowDropDown { SingleClick, DoubleClick, Never }
    public enum SearchMode { None, OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum PopupCloseMode { Normal, Immediate, Cancel, CloseUpKey, ButtonClick }
    public enum ResizeMode { Default, FrameResize, LiveResize }
    public enum CheckState3 { Unchecked, Checked, Indeterminate }
    public enum GlyphAlignment { Default, Near, Center, Far }
    public enum DetailLevel { Full, Minimum }
    public enum HighlightStyle { Default, Standard, Skinned }
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }
    public enum TextEditAutoSizeMode { None, Default }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
    public enum ImageAlignToText { None, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, TopLeft, TopCenter, TopRight, BottomLeft, BottomCenter, BottomRight }
    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
    public enum ScrollUIMode { Default, Classic, Desktop, Touch, Fluent }
    public enum GroupStyle { Default, Light, Title, Card }
    public enum SplitFixedPanel { None, Panel1, Panel2 }
    public enum SplitPanelVisibility { Both, Panel1, Panel2 }
    public enum DropDownArrowStyle { Default, SplitButton, Show, Hide }
    public enum PopupContentAlignment { Left, Right }
}
