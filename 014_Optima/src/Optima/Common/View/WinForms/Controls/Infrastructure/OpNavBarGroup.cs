/*
 * Restates several properties of a DevExpress navigation-bar group without changing their
 * behaviour: every getter and setter below forwards straight to the inherited member, so
 * NavBarGroup alone stores and applies the values. Only the metadata changes. Each redeclared
 * property carries XtraSerializationVisibility.Hidden, which keeps it out of DevExpress layout
 * saving and restoring, while the Category, Editor, DefaultValue and Localizable attributes shape
 * how the designer's property grid shows and persists it. The sibling collection creates groups of
 * this type through CreateItem.
 */
namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
    using System.ComponentModel;
    using System.Drawing.Design;
    using DevExpress.Utils;
    using DevExpress.Utils.Design;
    using DevExpress.Utils.Editors;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraNavBar;

    /// <summary>
    /// Класс группы навигационной панели.
    /// </summary>
    public class OpNavBarGroup : NavBarGroup
    {
        /// <summary>
        /// Создает новый экземпляр класса <see cref="OpNavBarGroup"/>
        /// </summary>
        public OpNavBarGroup()
        {
        }

        /// <summary>
        /// Создает новый экземпляр класса <see cref="OpNavBarGroup"/>
        /// </summary>
        /// <param name="caption">Подпись группы</param>
        public OpNavBarGroup(string caption)
            : base(caption)
        {
        }

        /// <summary>
        /// Declared without override, so this hides the inherited Tag: the attributes here take
        /// effect only when the group is accessed as OpNavBarGroup, while code holding a
        /// NavBarGroup reference reaches the inherited property directly. The same holds for
        /// Caption, LargeImageIndex, SmallImageIndex and Visible.
        /// </summary>
        [DefaultValue(null)]
        [Editor(typeof(UIObjectEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(ObjectEditorTypeConverter))]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Category("Data")]
        public object Tag
        {
            get
            {
                return base.Tag;
            }

            set
            {
                base.Tag = value;
            }
        }

        /// <summary>
        /// Localizable(true) makes the designer keep the caption in resource files, so it can
        /// differ per culture.
        /// </summary>
        [Category("Appearance"), XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Localizable(true)]
        public string Caption
        {
            get
            {
                return base.Caption;
            }

            set
            {
                base.Caption = value;
            }
        }

        /// <summary>
        /// ImageList names the collection the ImageIndexesEditor offers images from, LargeImages
        /// here and SmallImages for SmallImageIndex; with DefaultValue(-1) the designer writes the
        /// index only when it differs from -1.
        /// </summary>
        [Category("Appearance"), DefaultValue(-1), XtraSerializableProperty(XtraSerializationVisibility.Hidden), Editor(typeof(ImageIndexesEditor), typeof(UITypeEditor)), Localizable(true), ImageList("LargeImages")]
        public int LargeImageIndex
        {
            get
            {
                return base.LargeImageIndex;
            }

            set
            {
                base.LargeImageIndex = value;
            }
        }

        [Category("Appearance"), DefaultValue(-1), Localizable(true), XtraSerializableProperty(XtraSerializationVisibility.Hidden), Editor(typeof(ImageIndexesEditor), typeof(UITypeEditor)), ImageList("SmallImages")]
        public int SmallImageIndex
        {
            get
            {
                return base.SmallImageIndex;
            }

            set
            {
                base.SmallImageIndex = value;
            }
        }

        [DefaultValue(true), XtraSerializableProperty(XtraSerializationVisibility.Hidden), Category("Appearance")]
        public bool Visible
        {
            get
            {
                return base.Visible;
            }

            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// Unlike the hidden properties above, these are overrides and replace the base member for
        /// every caller, yet the values still come from NavBarGroup; only the attributes differ.
        /// </summary>
        [Category("Appearance"), XtraSerializableProperty(XtraSerializationVisibility.Hidden), DefaultValue(-1)]
        public override int GroupClientHeight
        {
            get
            {
                return base.GroupClientHeight;
            }

            set
            {
                base.GroupClientHeight = value;
            }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Hidden), DefaultValue(0), Category("Appearance")]
        public override NavBarGroupStyle GroupStyle
        {
            get
            {
                return base.GroupStyle;
            }

            set
            {
                base.GroupStyle = value;
            }
        }

        [Category("Behavior"), DefaultValue(1), XtraSerializableProperty(XtraSerializationVisibility.Hidden), Editor(typeof(AttributesEditor), typeof(UITypeEditor))]
        public override NavBarDragDrop DragDropFlags
        {
            get
            {
                return base.DragDropFlags;
            }

            set
            {
                base.DragDropFlags = value;
            }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Hidden), DefaultValue(0), Category("Appearance")]
        public override NavBarImage GroupCaptionUseImage
        {
            get
            {
                return base.GroupCaptionUseImage;
            }

            set
            {
                base.GroupCaptionUseImage = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid, from IntelliSense, from designer-generated code and from
        /// layout serialization, so the designer neither shows nor persists a container name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), XtraSerializableProperty(XtraSerializationVisibility.Hidden), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string ControlContainerName
        {
            get
            {
                return base.ControlContainerName;
            }

            set
            {
                base.ControlContainerName = value;
            }
        }
    }
}
