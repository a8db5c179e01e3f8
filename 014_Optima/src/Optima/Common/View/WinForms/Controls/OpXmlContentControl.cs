/*
 * Shows HTML in an inner HTML control, either given directly or produced by running an XSLT over
 * XML on a background task. Results are cached under a hash of the inputs, and isGenerating
 * records which inputs are still being produced and whether they should be shown when done. Only
 * the most recent Initialize request is shown, so results that finish late for earlier inputs are
 * stored but not displayed. AddToCache lets callers produce output ahead of time without showing
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Collections.Concurrent;
using System.Threading.Tasks;

using OpHtmlContentControl = Priteno.Common.View.WinForms.Controls.OpHtmlContentControl;
namespace Optima.Common.View.WinForms.Controls
{
  [ToolboxItem(true)]
  public class OpXmlContentControl : OpUserControl, IReadOnlySupport
  {
    public OpXmlContentControl()
    {
      InitializeComponent();
    }

    #region Cache
    private readonly IDictionary<int, CacheEntry> cache = new ConcurrentDictionary<int, CacheEntry>();
    /// <summary>
    /// The value is true when the result should be shown as soon as it is ready, and false for
    /// AddToCache work nobody has asked to show yet.
    /// </summary>
    private readonly IDictionary<int, bool> isGenerating = new ConcurrentDictionary<int, bool>();
    /// <summary>
    /// Null after Clear, so no finished work is shown until a new Initialize call.
    /// </summary>
    private int? lastHashCode;

    public void InitializeFromHtml(string html)
    {
      if (html == null || html == string.Empty)
        return;

      int hashCode = GetHashCode(html, string.Empty, string.Empty);
      this.lastHashCode = hashCode;
      // Already being produced: switching the flag to true makes the task show it on completion,
      // which also covers work started by AddToCache.
      if (this.isGenerating.ContainsKey(hashCode))
      {
        this.isGenerating[hashCode] = true;
        return;
      }

      if (!this.cache.ContainsKey(hashCode))
      {
        this.isGenerating.Add(hashCode, true);
        this.StoreHtml(hashCode, html, string.Empty);
        return;
      }

      this.Display(hashCode);
    }

    /// <summary>
    /// For example, calling AddToCache(x, t) and then InitializeFromXmlWithTransform(x, t) hits the
    /// isGenerating branch while the task runs, or the cache branch once it has finished.
    /// </summary>
    public void InitializeFromXmlWithTransform(string xml, string xslt, string cssStyles)
    {
      int hashCode = GetHashCode(xml, xslt, cssStyles);
      this.lastHashCode = hashCode;
      if (this.isGenerating.ContainsKey(hashCode))
      {
        this.isGenerating[hashCode] = true;
        return;
      }

      if (!this.cache.ContainsKey(hashCode))
      {
        this.isGenerating.Add(hashCode, true);
        this.Pregenerate(hashCode, xml, xslt, cssStyles);
        return;
      }

      this.Display(hashCode);
    }

    public void InitializeFromXmlWithTransform(string xml, string xslt)
    {
      InitializeFromXmlWithTransform(xml, xslt, string.Empty);
    }

    public void AddToCache(string xml, string xslt, string cssStyles)
    {
      int hashCode = GetHashCode(xml, xslt, cssStyles);
      if (!this.cache.ContainsKey(hashCode) && !this.isGenerating.ContainsKey(hashCode))
      {
        this.isGenerating.Add(hashCode, false);
        this.Pregenerate(hashCode, xml, xslt, cssStyles);
      }
    }

    public void AddToCache(string xml, string xslt)
    {
      AddToCache(xml, xslt, string.Empty);
    }

    public void Clear()
    {
      this.lastHashCode = null;
      this.uxHtmlContentControl.Clear();
    }

    /// <summary>
    /// The transform runs on a thread-pool task; the cache entry is written before the key leaves
    /// isGenerating, so a later call finds the key in one of the two dictionaries.
    /// </summary>
    private void Pregenerate(int hashCode, string xml, string xslt, string cssStyles)
    {
      Task.Run(() =>
      {
        string html;
        try
        {
          html = Transform(xml, xslt);
        }
        catch (Exception)
        {
          // Removing the key lets a later request for the same inputs try again; the rethrown
          // exception ends up in the task, which is not awaited here.
          this.isGenerating.Remove(hashCode);
          throw;
        }
        this.cache[hashCode] = new CacheEntry(html, cssStyles);
        bool display = this.isGenerating[hashCode];
        this.isGenerating.Remove(hashCode);
        if (display)
        {
          this.Display(hashCode);
        }
      });
    }

    /// <summary>
    /// Makes no transformation and only stores the HTML, keeping the same asynchronous path and
    /// display rules as Pregenerate.
    /// </summary>
    private void StoreHtml(int hashCode, string html, string cssStyles)
    {
      Task.Run(() =>
      {
        this.cache[hashCode] = new CacheEntry(html, cssStyles);
        bool display = this.isGenerating[hashCode];
        this.isGenerating.Remove(hashCode);
        if (display)
        {
          this.Display(hashCode);
        }
      });
    }

    private void Display(int hashCode)
    {
      // Drops results for inputs that are no longer the latest request, including any that finish
      // after Clear.
      if (hashCode != this.lastHashCode)
        return;
      CacheEntry data = cache[hashCode];

      // Invoke runs the update on the inner control's UI thread, because Display is usually called
      // from a background task.
      this.uxHtmlContentControl.Invoke(new Action(() =>
      {
        if (String.IsNullOrEmpty(data.CssStyles))
          this.uxHtmlContentControl.InitializeFromHtml(data.Content);
        else
          this.uxHtmlContentControl.InitializeFromHtml(data.Content, data.CssStyles);
      }));
    }

    private string Transform(string xml, string xslt)
    {
      XslCompiledTransform transform = new XslCompiledTransform();
      using (StringReader sr = new StringReader(xslt))
      {
        using (XmlReader reader = XmlReader.Create(sr))
        {
          // EnableDocumentFunction with an XmlUrlResolver lets the stylesheet load further
          // documents through document().
          XsltSettings settings = new XsltSettings() { EnableDocumentFunction = true };
          transform.Load(reader, settings, new XmlUrlResolver());
        }
      }

      using (StringReader sr = new StringReader(xml))
      {
        using (XmlReader reader = XmlReader.Create(sr))
        {
          using (StringWriter sw = new StringWriter())
          {
            transform.Transform(reader, null, sw);
            return sw.ToString();
          }
        }
      }
    }

    private int GetHashCode(string xml, string xslt, string cssStyles)
    {
      // The anonymous type combines the hashes of all three strings, so the same xml, xslt and
      // cssStyles always give the same key; HTML input uses empty xslt and cssStyles.
      return new { xml, xslt, cssStyles }.GetHashCode();
    }

    private class CacheEntry
    {
      public CacheEntry(string content, string cssStyles)
      {
        this.Content = content;
        this.CssStyles = cssStyles;
      }

      public string Content { get; private set; }

      public string CssStyles { get; private set; }
    }
    #endregion
    #region Defaults
    public event EventHandler ReadOnlyChanged
    {
      add
      {
        base.Events.AddHandler(EventReadOnlyChanged, value);
      }
      remove
      {
        base.Events.RemoveHandler(EventReadOnlyChanged, value);
      }
    }

    protected void OnReadOnlyChanged(EventArgs e)
    {
      EventHandler handler = base.Events[EventReadOnlyChanged] as EventHandler;

      if (handler != null)
        handler(this, e);
    }

        #endregion
    #region Components

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion
    #region IReadOnlySupport Members
    /// <summary>
    /// Key shared by the add, remove and raise code for ReadOnlyChanged in the Events list.
    /// </summary>
    private static readonly object EventReadOnlyChanged = new object();

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool ReadOnly
    {
      get
      {
        return uxHtmlContentControl.ReadOnly;
      }

      // Only an actual change updates the inner control, takes the control out of the tab order
      // when it is read-only, and raises ReadOnlyChanged.
      set
      {
        if (ReadOnly != value)
        {
          TabStop = !value;
          uxHtmlContentControl.ReadOnly = value;
          OnReadOnlyChanged(EventArgs.Empty);
        }
      }
    }

        #endregion
        #region Variables
    private IContainer components;
    private OpHtmlContentControl uxHtmlContentControl;

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpXmlContentControl));
      this.uxHtmlContentControl = new OpHtmlContentControl();
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHtmlContentControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // uxHtmlContentControl
      // 
      resources.ApplyResources(this.uxHtmlContentControl, "uxHtmlContentControl");
      this.uxHtmlContentControl.Name = "uxHtmlContentControl";
      // 
      // OpXmlContentControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.uxHtmlContentControl);
      this.Name = "OpXmlContentControl";
      ((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.uxHtmlContentControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }

        #endregion
    }
}
