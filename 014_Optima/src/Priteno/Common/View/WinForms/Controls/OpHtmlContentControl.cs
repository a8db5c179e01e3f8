/*
 * Renders HTML supplied as a string in a DevExpress HtmlContentControl. It first pulls embedded
 * data-URI images out of img src attributes and CSS background-image rules into a named image
 * collection, and rewrites the markup and CSS to refer to them by name. InitializeFromHtml drives
 * that pipeline: it gathers styles from style elements when none are passed, runs the img pass and
 * then the CSS pass over one shared collection, and assigns styles, images and template. Other
 * members show or hide rendered elements, re-raise vertical scrollbar changes as an event of this
 * control, and map ReadOnly onto Enabled. A nested context forwards the HTML engine's mouse,
 * focus, selection and link callbacks to the control.
 */
using HtmlAgilityPack;
using DevExpress.XtraEditors;
using DevExpress.Utils.Html;
using System;
using DevExpress.Utils;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Utils.Html.Internal;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using System.Web;
using System.Drawing;
using Optima.Common.Logic;

using IReadOnlySupport = Optima.Common.View.WinForms.Controls.IReadOnlySupport;
using PritenoContext = Optima.Common.Logic.OptimaContext;
namespace Priteno.Common.View.WinForms.Controls
{
	public class OpHtmlContentControl : HtmlContentControl, IReadOnlySupport
	{
		#region Fields

		/// <summary>
		/// Only ever incremented and never reset, not even by Clear, so the generated names image1,
		/// image2, ... stay unique across every load into the same control, whether they come from
		/// img tags or CSS.
		/// </summary>
		private int _imageCounter = 0;
		/// <summary>
		/// Assigned only in CreateScrollInfo; ResetScroll depends on that having run.
		/// </summary>
		private DevExpress.XtraEditors.HtmlContentControlScrollInfo _scrollInfo;
		/// <summary>
		/// Designer container created by InitializeComponent and disposed in Dispose.
		/// </summary>
		private IContainer components = null;

		#endregion

		#region Constructors

		public OpHtmlContentControl()
		{
			InitializeComponent();
		}

		#endregion

		#region Public methods

		public void InitializeFromHtml(string html)
		{
			InitializeFromHtml(html, string.Empty);
		}

		public void InitializeFromHtml(string html, string cssStyles)
		{
			// string.Copy throws on a null html, so callers must pass a string; the copy is what
			// gets rewritten through ref below.
			var htmlCopy = string.Copy(html);

			UniversalImageCollection images;
			// Caller-supplied styles take priority; the contents of the document's style elements
			// are used only when cssStyles is null or empty.
			if (string.IsNullOrEmpty(cssStyles))
			{
				var doc = new HtmlDocument();
				doc.LoadHtml(htmlCopy);

				cssStyles = GetStylesFromHeader(doc);
			}
			// The img pass runs first and creates the collection; the CSS pass adds to that same
			// collection, so both kinds of images end up together and the shared counter keeps
			// their names apart.
			images = GetHtmlNodesCollection(ref htmlCopy);
			images = GetCssStylesCollection(ref cssStyles, images);

			HtmlTemplate.Styles = cssStyles;
			HtmlImages = images;
			// The template is assigned last, after the styles and the image collection whose
			// generated names the rewritten markup and CSS point to.
			HtmlTemplate.Template = htmlCopy;
		}

		/// <summary>
		/// Resets template, styles and images but not _imageCounter, so a later load continues
		/// numbering from where the previous one stopped.
		/// </summary>
		public void Clear()
		{
			HtmlTemplate.Styles = string.Empty;
			HtmlImages = null;
			HtmlTemplate.Template = string.Empty;
		}


		#endregion



		#region Private methods

		/// <summary>
		/// Creates a collection when none is given, lets SetImagesFromHtmlTag rewrite html and fill
		/// it, and returns the collection it filled.
		/// </summary>
		UniversalImageCollection GetHtmlNodesCollection(ref string html, UniversalImageCollection images = null)
		{
			if (images == null)
			{
				images = new UniversalImageCollection();
			}
			SetImagesFromHtmlTag(ref html, images);
			return images;
		}

		#region HTML Tag <Img>

		/// <summary>
		/// Same pattern as GetHtmlNodesCollection, but it rewrites CSS text through
		/// SetImagesFromCSSTag.
		/// </summary>
		UniversalImageCollection GetCssStylesCollection(ref string styles, UniversalImageCollection images = null)
		{
			if (images == null)
			{
				images = new UniversalImageCollection();
			}
			SetImagesFromCSSTag(ref styles, images);
			return images;
		}

		void SetImagesFromHtmlTag(ref string html, UniversalImageCollection images)
		{
			var doc = new HtmlDocument();
			doc.LoadHtml(html);

			var nodes = doc.DocumentNode.SelectNodes("//img");
			// SelectNodes yields null rather than an empty list when nothing matches; the early
			// return leaves html exactly as it was passed.
			if (nodes == null)
			{
				return;
			}
			foreach (var node in nodes)
			{
				// A missing src gives an empty string, which ConvertTotImage turns into null, so
				// the Attributes["src"] indexer below is only reached when the attribute exists.
				string src = node.GetAttributeValue("src", string.Empty);
				var image = ConvertTotImage(src);
      
				// Any src that is not one of the recognised data-URI forms keeps its original
				// value and gets no entry in the collection.
				if (image == null)
				{
					continue;
				}
				// Pre-increment, so the first image found is named image1.
				var imgName = "image" + ++_imageCounter;
				node.Attributes["src"].Value = imgName;
				images.Add(imgName, image);
			}

			// The whole document is serialised back into html whenever at least one img element
			// was found, even if none was replaced.
			using (var sw = new StringWriter())
			{
				doc.Save(sw);
				html = sw.ToString();
			}
		}
		#endregion

		#region Css Tag <style>

		void SetImagesFromCSSTag(ref string styles, UniversalImageCollection images)
		{
			// get all background-image values from styles
			var regex = "background-image:\\s*url\\(['\"](.*?)['\"]\\)";
			// The pattern needs a quote right after url( and another right before the closing
			// parenthesis, so unquoted url(...) values are not matched. Group 1 holds the text
			// between the quotes: url('data:image/png;base64,...') captures
			// data:image/png;base64,...
			var matches = Regex.Matches(styles, regex);

			// Distinct means a data URI used by several rules is decoded only once and gets one
			// name.
			IEnumerable<string> imgNames = matches.OfType<Match>().Select(m => m.Groups[1].Value).Distinct();
			foreach (var img in imgNames)
			{
				var image = ConvertTotImage(img);

				if (image == null)
				{
					continue;
				}
				var imgName = "image" + ++_imageCounter;
				// Replace swaps every occurrence of the URI text in the styles, so all rules that
				// used it now point to the same generated name.
				styles = styles.Replace(img, imgName);
				images.Add(imgName, image);
			}
		}
		#endregion

		/// <summary>
		/// Recognises three data-URI forms by searching for the prefix anywhere in src,
		/// case-insensitively, and decodes whatever follows the first comma. Base64 PNG becomes a
		/// Bitmap, base64 SVG becomes a DevExpress SvgImage, and URL-encoded SVG text becomes an
		/// SvgImage through the ToSvgImage extension applied to its UTF-8 bytes. Any other src
		/// returns null. Malformed base64 makes Convert.FromBase64String throw a FormatException,
		/// which propagates out of InitializeFromHtml.
		/// </summary>
		object ConvertTotImage(string src)
		{
			var base64PngTag = "data:image/png;base64,";
			if (src.IndexOf(base64PngTag, StringComparison.InvariantCultureIgnoreCase) > -1)
			{
				var @string = src.Substring(src.IndexOf(',') + 1);
				var bytes = Convert.FromBase64String(@string);
				using (MemoryStream ms = new MemoryStream(bytes))
				{
					using (var image = Image.FromStream(ms))
					{
						// GDI+ needs the source stream to stay open for an image loaded from it;
						// copying into a new Bitmap detaches the result, so both the stream and
						// the temporary image can be disposed here.
						return new Bitmap(image);
					}
				}
			}

			var base64SvgTag = "data:image/svg+xml;base64,";
			if (src.IndexOf(base64SvgTag, StringComparison.InvariantCultureIgnoreCase) > -1)
			{
				var @string = src.Substring(src.IndexOf(',') + 1);
				var bytes = Convert.FromBase64String(@string);
				using (MemoryStream ms = new MemoryStream(bytes))
				{
					return DevExpress.Utils.Svg.SvgImage.FromStream(ms); 
				}
			}

			var plainSvg = "data:image/svg+xml,";
			if (src.IndexOf(plainSvg, StringComparison.InvariantCultureIgnoreCase) > -1)
			{
				// The payload is URL-decoded first because plain SVG data URIs carry
				// percent-encoded markup; for example, %3Csvg becomes <svg.
				var @string = HttpUtility.UrlDecode(src.Substring(src.IndexOf(',') + 1));
				return Encoding.UTF8.GetBytes(@string).ToSvgImage();
			}

			return null;
		}

		/// <summary>
		/// Applies to every element carrying the class: it toggles Hidden and, when displayStyle is
		/// given, the CSS display value, then repaints once after the loop.
		/// </summary>
		public virtual void SetElementVisibleByClass(bool visible, string styleClass, CssDisplay? displayStyle = null)
        {
            var elements = FindElementsByClass(styleClass);
            foreach (var element in elements)
            {
                SetDisplayStyle(visible, element, displayStyle);
                element.Hidden = !visible;
            }
            Invalidate();
        }

        /// <summary>
        /// An unknown id is ignored, with no repaint.
        /// </summary>
        public virtual void SetElementVisibleById(bool visible, string elementId, CssDisplay? displayStyle = null)
        {
            var element = FindElementById(elementId);
            if (element == null) return;
            SetDisplayStyle(visible, element, displayStyle);
            element.Hidden = !visible;
            Invalidate();
        }

        /// <summary>
        /// With no displayStyle, only Hidden changes and the CSS display stays as it was. Otherwise
        /// visible applies the given value and hidden applies None; for example, (false,
        /// CssDisplay.Block) sets display to None.
        /// </summary>
        void SetDisplayStyle(bool visible, DxHtmlElement element, CssDisplay? displayStyle)
        {
            if (displayStyle == null) return;
            element.Style.SetDisplay(visible ? displayStyle.Value : CssDisplay.None);
        }
        #region Private methods

        /// <summary>
        /// The //style XPath selects style elements anywhere in the document, not only in head.
        /// Each element's inner text is appended followed by a line break, and an empty string is
        /// returned when there are none.
        /// </summary>
        string GetStylesFromHeader(HtmlDocument doc)
        {
            var styleNodesCollection = doc.DocumentNode.SelectNodes("//style");
            if (styleNodesCollection == null) return string.Empty;

            StringBuilder sb = new StringBuilder();
            foreach (var node in styleNodesCollection)
            {
                sb.Append(node.InnerText);
                sb.AppendLine();
            }
            return sb.ToString();
        }
        #endregion


        #endregion


		#region Scrolling
		/// <summary>
		/// Subscribers are kept in the control's Events list under VScrollBarValueChangedEvent; the
		/// handler attached in CreateScrollInfo is what raises it.
		/// </summary>
		public event EventHandler<VScrollBarValueChangedEventArgs> VScrollBarValueChanged
		{
			add
			{
				Events.AddHandler(VScrollBarValueChangedEvent, value);
			}
			remove
			{
				Events.RemoveHandler(VScrollBarValueChangedEvent, value);
			}
		}



		public void ResetScroll()
		{
			// Relies on _scrollInfo having been assigned by CreateScrollInfo.
			_scrollInfo.ResetScroll();
		}

		/// <summary>
		/// Key object used only for its identity in the Events list.
		/// </summary>
		private static readonly object VScrollBarValueChangedEvent = new object();

		/// <summary>
		/// Carries the scrollbar position read at the moment the change fired.
		/// </summary>
		public class VScrollBarValueChangedEventArgs : EventArgs
		{
			public VScrollBarValueChangedEventArgs(int vScrollBarValue)
			{
				VScrollBarValue = vScrollBarValue;
			}

			public int VScrollBarValue { get; }
		}

		#endregion

		#region Override

		protected override HtmlContentControlScrollInfo CreateScrollInfo()
		{
			_scrollInfo = base.CreateScrollInfo();
			// The handler is looked up on each change, so subscriptions made after the scroll info
			// was created still receive it. The sender passed on is the scrollbar, not this
			// control.
			_scrollInfo.VScrollBar.ValueChanged += (sender, args) =>
			{
				var vArgs = new VScrollBarValueChangedEventArgs(_scrollInfo.VScrollBar.Value);
				var handler = Events[VScrollBarValueChangedEvent] as EventHandler<VScrollBarValueChangedEventArgs>;

				if (handler == null)
				{
					return;
				}
				handler(sender, vArgs);
			};
			return _scrollInfo;
		}

		#endregion
		#region ReadOnly

		/// <summary>
		/// Key object identifying ReadOnlyChanged subscribers in the Events list.
		/// </summary>
		private static readonly object ReadOnlyChangedEvent = new object();

		public event EventHandler ReadOnlyChanged
		{
			add
			{
				Events.AddHandler(ReadOnlyChangedEvent, value);
			}
			remove
			{
				Events.RemoveHandler(ReadOnlyChangedEvent, value);
			}
		}

		/// <summary>
		/// Raised only by the ReadOnly setter.
		/// </summary>
		protected void OnReadOnlyChanged(EventArgs e)
		{
			EventHandler handler = (EventHandler)Events[ReadOnlyChangedEvent];
			if (handler == null)
			{
				return;
			}
			handler(this, e);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual bool ReadOnly
		{
			// ReadOnly is simply the inverse of Enabled, so changing Enabled directly also changes
			// ReadOnly without raising ReadOnlyChanged.
			get { return !Enabled; }
			set
			{
				// The early return stops repeated assignments of the same value from raising the
				// event.
				if (ReadOnly == value)
				{
					return;
				}
				// TabStop is cleared as well, so a read-only control is skipped when tabbing.
				TabStop = !value;
				Enabled = !value;
				OnReadOnlyChanged(EventArgs.Empty);
			}
		}

		#endregion
		#region IReadOnlySupport Members

		#endregion

		#region Override

		protected override DxHtmlContext CreateHtmlContext()
		{
			// Hands the HTML engine a context bound to this control, which routes the engine's
			// callbacks to the members below.
			return new HtmlContentContext(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#region Nested classes

		/// <summary>
		/// Adapter between the DevExpress HTML engine and this control. It reports right-to-left
		/// layout, container, sender and skin from the control and forwards element events to the
		/// control's Raise methods. After mouse down, up, over and out, and after focus and blur,
		/// it repaints the control together with its children. Mouse move and click are forwarded
		/// without a repaint, and load and double-click are ignored.
		/// </summary>
		class HtmlContentContext : DxHtmlContext
		{
			private readonly OpHtmlContentControl _htmlContentControl;

			public HtmlContentContext(IHtmlContentControl htmlContentControl)
			{
				// CreateHtmlContext passes this control, so the as cast finds an
				// OpHtmlContentControl.
				_htmlContentControl = htmlContentControl as OpHtmlContentControl;
			}

			private void Update() => _htmlContentControl.Invalidate(true);

			public override bool GetRightToLeft()
			{
				return _htmlContentControl.IsRightToLeft;
			}


			/// <summary>
			/// The container lookup starts at the control's parent.
			/// </summary>
			protected override object GetContainerCore() => DxHtmlBinderHelper.FindContainer(_htmlContentControl.Parent);

			protected override object SenderCore
			{
				get { return _htmlContentControl; }
			}

			public override DevExpress.Skins.ISkinProvider SkinProvider
			{
				get { return _htmlContentControl.LookAndFeel; }
			}


			/// <summary>
			/// The cursor comes from the base GetCursor for the element under the pointer.
			/// </summary>
			protected override void SetCursor(DxHtmlElementBase element) => _htmlContentControl.Cursor = GetCursor(element);


			protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs ev)
			{
				_htmlContentControl.RaiseElementMouseDown(ev);
				Update();
			}

			protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs ev)
			{
				_htmlContentControl.RaiseElementMouseMove(ev);
			}

			protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs ev)
			{
				_htmlContentControl.RaiseElementMouseOut(ev);
				Update();
			}

			protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs ev)
			{
				_htmlContentControl.RaiseElementMouseOver(ev);
				Update();
			}

			protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs ev)
			{
				_htmlContentControl.RaiseElementMouseUp(ev);
				Update();
			}

			protected override void RaiseFocusCore(DxHtmlElementEventArgs ev)
			{
				_htmlContentControl.CheckFocusControl(ev.Element);
				Update();
			}

			protected override void RaiseBlurCore(DxHtmlElementEventArgs ev) => Update();

			protected override void RaiseLoadCore(DxHtmlElementEventArgs ev)
			{
			}

			protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs ev)
			{
			}

			protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs ev)
			{
				_htmlContentControl.RaiseElementMouseClick(ev);
			}

			protected override void OnSelectionChangedCallback(DxHtmlRootElement rootElement)
			{
				// The repaint is requested before subscribers hear about the selection change.
				_htmlContentControl.Invalidate();
				_htmlContentControl?.RaiseSelectedTextChanged();
			}

			protected override void OnInvalidatedCallback(DxHtmlRootElement rootElement)
				=> _htmlContentControl.Invalidate(true);

			protected override void RaiseOpenLinkCore(DxHtmlOpenLinkEventArgs ev)
			{
				// Only links with a non-empty href are opened, through UrlRunner with the
				// application's OptimaContext instance (aliased here as PritenoContext).
				if (ev.Element.IsLink && !String.IsNullOrEmpty(ev.HitInfo.Href))
				{
					new UrlRunner(PritenoContext.Instance).Run(ev.HitInfo.Href, "");
				}
				// Handled is set in every case, including when nothing was opened, so the engine
				// always sees the link event as handled.
				ev.Handled = true;
			}
		}


		void CheckFocusControl(DxHtmlElement element)
		{
			// Calls the base HtmlContentControl method named CheckFocusControl by name through
			// ReflectionHelper, passing the focused element. Renaming that base method or changing
			// its signature breaks this only at run time.
			ReflectionHelper.InvokeMethod(typeof(HtmlContentControl), this, "CheckFocusControl", new object[] { element });
		}

		#endregion
	}
}
