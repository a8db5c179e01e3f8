/*
 * Hosts an embedded web browser with back, forward and home buttons that opens a portal page whose
 * address is built from configuration, key-number and operator data, and shows a generated offline
 * page when that page cannot be used. LoadPage wires the browser events and navigates once; from
 * then on every DocumentComplete and NavigateError goes through testNetworkConnection. That method
 * uses iBrowserState and networkError as a small state machine: the first blank load with a
 * working network redirects to GetTargetURL, while later blank loads, navigation errors or a CIV
 * client without a stored ID and PIN get an XSLT-rendered error page written straight into the
 * browser document. ShowHomePage resets both flags so the redirect can happen again, and
 * Initialize fills the resource paths the offline page template refers to.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Components;
using Optima.Common.Logic;
using Optima.Common.Logic.Services;
using Optima.Common.View.WinForms.Helpers;
using CDNBase;
using System.ServiceModel;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using System.Reflection;
using System.Resources;
using mshtml;
using System.Net.NetworkInformation;
using Optima.Common.View.WinForms.Controls;
using System.Runtime.InteropServices;
using Optima.Common.Helpers;
using SmartAssembly.Attributes;

namespace Optima.Common.View.WinForms.Controls
{
	[ToolboxItem(true), DoNotPruneType, Designer(typeof(Priteno.Common.View.WinForms.Design.Designers.OpBaseUserControlDesigner))]
	public class OpOnlineWindow : OpUserControl, ISessionView, IReadOnlySupport
	{
		#region Declarations

		private IAdoSession session							= null;
		private ViewContext context							= null;
		/// <summary>
		/// Set when no network is available or a navigation fails; while true,
		/// testNetworkConnection treats any loaded address as about:blank and goes straight to the
		/// offline page. Only the constructor and ShowHomePage set it back to false.
		/// </summary>
		private bool networkError							= false;
	    protected OpStatusMessageProvider messageProvider	= new OpStatusMessageProvider();
		string m_OnlineURL				= string.Empty;
        /// <summary>
        /// 0 means no redirect has been tried since the last reset; testNetworkConnection sets it
        /// to 1 after redirecting or after rendering the offline page, so a second blank load shows
        /// the offline page instead of redirecting again.
        /// </summary>
        int iBrowserState				= 0;
		/// <summary>
		/// Last enable state the browser reported for back and forward, kept so ReadOnly can
		/// restore the buttons when read-only mode ends.
		/// </summary>
		bool canBack					= false;
		bool canNext					= false;
		string resourcesPath			= string.Empty;
		string doubleSlashedPath		= string.Empty;
		long m_CustomerID				= 0;
		long m_CustomerPIN				= 0;
		IOptimaContext m_OptimaContext;
        /// <summary>
        /// Address for the single navigation in LoadPage; the constructor fills it from
        /// GetTargetURL outside design mode, and CustomHomePageURL can replace it before LoadPage
        /// runs.
        /// </summary>
        private string customHomePageURL = null;

		private System.ComponentModel.IContainer components = null;
		private OpButton uxBack;
		private OpButton uxNext;
		private OpButton uxHome;
		private AxSHDocVw.AxWebBrowser uxWebBrowser;
		#endregion


		#region OnlineWindows constructor

		public OpOnlineWindow()
		{			
			session				= null;
			context				= null;
			networkError		= false;
            
            customHomePageURL   = null;

            InitializeComponent();
            if (!DesignModeCheck.DesignMode)
            {
                // Skipped at design time, so the designer never queries the login, configuration
                // or session objects that GetTargetURL reads.
                customHomePageURL = this.GetTargetURL();
            }
            this.Session       = null;
		}

		#endregion
        
		
		#region OnlineWindows management

		public override void Initialize()
		{
			base.Initialize();

			m_OptimaContext				= Optima.Common.Logic.OptimaContext.Instance;
			ErpCustomerHelper erpInfo	= new ErpCustomerHelper(m_OptimaContext);
			m_CustomerID				= erpInfo.CustomerID;
			m_CustomerPIN				= erpInfo.CustomerPIN;

            iBrowserState               = 0;
            canBack                     = false;
            canNext                     = false;
			resourcesPath				= "res://" + Assembly.GetExecutingAssembly().Location;
			doubleSlashedPath			= resourcesPath.Replace("\\", @"\\");

            uxStatusMessageProvider.SetStatusMessage(uxBack, Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Poprzednia_strona);
            uxStatusMessageProvider.SetStatusMessage(uxNext, Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Nastepna_strona);
            uxStatusMessageProvider.SetStatusMessage(uxHome, Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Strona_glowna);


			resourcesPath				= "res://" + Assembly.GetExecutingAssembly().Location;
			doubleSlashedPath			= resourcesPath.Replace("\\", @"\\");

			uxStatusMessageProvider.SetStatusMessage(uxBack, Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Poprzednia_strona);
			uxStatusMessageProvider.SetStatusMessage(uxNext, Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Nastepna_strona);
			uxStatusMessageProvider.SetStatusMessage(uxHome, Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Strona_glowna);

            // For CIV clients, pop-ups a page asks for are cancelled inside the control, and a
            // non-empty address is passed to VirtualChannelHelper.RunClientWebBrowser instead;
            // other clients keep the browser's default new-window behaviour.
            this.uxWebBrowser.NewWindow3 += delegate (object sender, AxSHDocVw.DWebBrowserEvents2_NewWindow3Event e)
            {
                if (IsCIVKlient())
                {
                    e.cancel = true;
                    string url = e.bstrUrl;
                    if (!string.IsNullOrEmpty((url)))
                        VirtualChannelHelper.RunClientWebBrowser(url);
                }
            };

		}

		public override ContainerControl ContainerControl
		{
			get { return base.ContainerControl; }
			set 
			{ 
				base.ContainerControl = value;

				// The view context is taken only when the new container implements IContextable;
				// otherwise the previous context stays in place.
				if (value is IContextable) context = (value as IContextable).Context;
			}
		}

        /// <summary>
        /// Write-only; it has an effect only when set before LoadPage, which consumes the value.
        /// </summary>
        public string CustomHomePageURL { set { customHomePageURL = value; } }

		public void LoadPage()
		{
			this.uxWebBrowser.NavigateError				+= new AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler(uxWebBrowser_NavigateError);
			this.uxWebBrowser.CommandStateChange		+= new AxSHDocVw.DWebBrowserEvents2_CommandStateChangeEventHandler(uxWebBrowser_CommandStateChange);
            this.uxWebBrowser.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(uxWebBrowser_DocumentComplete);

			if (string.IsNullOrEmpty(customHomePageURL)) customHomePageURL = "about:blank";

			// The address is copied out and the field reset to about:blank, so a later LoadPage
			// without a new CustomHomePageURL opens a blank page, which testNetworkConnection may
			// then redirect to the portal.
			object tryLoad			= customHomePageURL;
            customHomePageURL = "about:blank";

            // Flagging a missing network before navigating makes the following DocumentComplete
            // render the offline page instead of redirecting.
            if (!NetworkInterface.GetIsNetworkAvailable()) networkError = true;
			this.uxWebBrowser.Navigate2(ref tryLoad);
		}

		#endregion

        #region WebBrowser manipulations

        private void uxWebBrowser_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
        {
            testNetworkConnection(e.uRL.ToString());
        }

        void uxWebBrowser_CommandStateChange(object sender, AxSHDocVw.DWebBrowserEvents2_CommandStateChangeEvent e)
        {
            // Command 1 is the browser's forward command and 2 its back command; other values,
            // such as -1 for a general toolbar update, are ignored.
            int command = Convert.ToInt32(e.command);
            bool enabled = System.Convert.ToBoolean(e.enable);
            switch (command)
            {
                case 1:
                    this.canNext = enabled;
                    this.uxNext.Enabled = enabled;
                    break;
                case 2:
                    this.canBack = enabled;
                    this.uxBack.Enabled = enabled;
                    break;
                default:
                    break;
            }
        }

        private void uxWebBrowser_NavigateError(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateErrorEvent e)
        {
            // networkError makes testNetworkConnection bypass the redirect branch whatever
            // iBrowserState is, so a failed navigation always ends on the offline page.
            networkError = true;
            testNetworkConnection("about:blank");
        }

        #endregion


		#region Style proporties overrides

        protected override Padding DefaultMargin
        {
            get { return OptimaLayout.DefaultEditorMargin; }
        }

		#endregion


		#region ISessionView Members

		public override void Init(IInitializer initializer)
		{
			// Double dispatch: the initializer receives this control typed as ISessionView and
			// decides how to set it up.
			initializer.Init((ISessionView)this);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IAdoSession Session
		{
			get { return session; }
			set
			{
				session = value;
			}
		}
		#endregion


		#region IReadOnlySupport Members

		/// <summary>
		/// Tryb "tylko do odczytu" został zmieniony.
		/// </summary>
		[Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged
		{
			add { Events.AddHandler(EventReadOnlyChanged, value); }
			remove { Events.RemoveHandler(EventReadOnlyChanged, value); }
		}

		/// <summary>
		/// Implementacja <see cref="ReadOnlyChanged"/> event.<br></br><br></br>
		/// Raise the event when read only state is changed.
		/// </summary>
		protected void OnReadOnlyChanged(EventArgs e)
		{
			var handler = Events[EventReadOnlyChanged] as EventHandler;
			if (handler != null) handler(this, e);
		}

		/// <summary>
		/// Key under which ReadOnlyChanged handlers are kept in the control's Events list.
		/// </summary>
		private static readonly object EventReadOnlyChanged					= new object();
		private bool m_readOnly												= false;
		/// <summary>
		/// Nothing in this class sets it to false, so the STYL0 stylesheet and an empty
		/// %%HIGH_RESOLUTION%% replacement are what get used.
		/// </summary>
		bool highResolution		= true;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ReadOnly
		{
			get { return m_readOnly; }
			set
			{
				// No change means no button updates and no ReadOnlyChanged event.
				if (ReadOnly != value)
				{
					m_readOnly			= value;
					if (m_readOnly)
					{
						uxBack.Enabled	= false;
						uxNext.Enabled	= false;
						uxHome.Enabled	= false;
					}
					else
					{
						// Back and forward return to the last state the browser reported through
						// CommandStateChange; home is always enabled again.
						uxBack.Enabled	= canBack;
						uxNext.Enabled	= canNext;
						uxHome.Enabled	= true;
					}
					// A read-only control leaves the tab order.
					TabStop								= !value;
					OnReadOnlyChanged(EventArgs.Empty);
				}
			}
		}

		#endregion


        private void uxBack_Click(object sender, EventArgs e)
        {
            // Exceptions from GoBack or GoForward, for example when there is no page in that
            // direction, are swallowed so the click simply does nothing.
            try
            {
                this.uxWebBrowser.GoBack();
            }
            catch { }
        }

        private void uxNext_Click(object sender, EventArgs e)
        {
            try
            {
                this.uxWebBrowser.GoForward();
            }
            catch { }
        }

		public void uxHome_Click(object sender, EventArgs e)
		{
            ShowHomePage();
		}

        public void ShowHomePage()
        {
            // Resetting both flags lets the next blank page redirect again; the portal address is
            // rebuilt on every call, and any exception from navigation is swallowed.
            iBrowserState           = 0;
            networkError            = false;
            m_OnlineURL             = GetTargetURL();
            object targetURL        = m_OnlineURL;

            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable()) networkError = true;
                this.uxWebBrowser.Navigate2(ref targetURL);
            }
            catch {}
        }

        #region Utility functions

        /// <summary>
        /// Native helper that writes its result into a caller-supplied ANSI buffer.
        /// </summary>
        [DllImport(@"cdnlib.dll")]
        private static extern void GenGuid([MarshalAs(UnmanagedType.BStr)] string szGuid,
                                              [MarshalAs(UnmanagedType.LPStr)] StringBuilder szResult);

        private static string GetStr(string szGuid)
        {
            // The buffer starts with room for 40 characters; whatever GenGuid writes into it is
            // returned as is.
            StringBuilder szBuf = new StringBuilder(40);
            GenGuid(szGuid, szBuf);
            return szBuf.ToString();
        }

        [System.ComponentModel.Localizable(false)]
        private static string String2Guid(long buforA, string buforB)
        {
            long aRM0 = (buforA & 0x000000FF) *  9;
            long aRM1 = (buforA & 0x0000FF00) / 256 * 7;
            long aRM2 = (buforA & 0x00FF0000) / 65536 * 13;
            var buforC = buforB;
            long abRM = buforA * (-2);


            string ARM0 = string.Format("{0:x4}", aRM0);
            string ARM1 = string.Format("{0:x4}", aRM1);
            string ARM2 = string.Format("{0:x4}", aRM2);
            string ABRM = string.Format("{0:x8}", abRM);
            
            // A negative long prints as 16 hex digits, so only its last eight are kept.
            if (ABRM.Length > 8) ABRM = ABRM.Substring(8, 8);

            var sResult = string.Format("{{{0}{1}{2}{3}{4}}}", ARM0, ARM1, ARM2, buforC, ABRM);
            return sResult;
        }

        private static bool IsCIVKlient()
        {
            // A nonzero CIV value selects the path where the portal login uses the stored ID and
            // PIN, and where links and pop-ups open outside the control.
            return Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.Application.CIV != 0;
        }

        private void testNetworkConnection(string tryLoc)
        {
            // Re-checking availability here lets a network that drops after LoadPage still lead to
            // the offline page.
            if (!NetworkInterface.GetIsNetworkAvailable()) networkError = true;

             string currentURL      = tryLoc;
            if (networkError) currentURL = "about:blank";

            // Missing or unparsable configuration values read as 0; a CIV client with both at 0
            // gets the error path even after a real page has loaded.
            long m_ID               = GetProfileValue("CIVKlientID");
            long m_PIN              = GetProfileValue("CIVKlientPIN");



            if (currentURL == "about:blank" || ((IsCIVKlient() && m_ID == 0 && m_PIN == 0)))
            {
                // Example: LoadPage with no custom address loads about:blank; with the network up
                // and iBrowserState 0 this redirects to the portal and sets the state to 1, so if
                // the portal also ends on about:blank the next pass renders the offline page.
                if (iBrowserState == 0 && !networkError)
                {
                    string redirectURL = this.GetTargetURL();
                    m_OnlineURL = redirectURL;
                    object targetURL = redirectURL;
                    this.uxWebBrowser.Navigate2(ref targetURL);
                    iBrowserState++;
                }
                else if (iBrowserState > 0 || networkError)
                {
                    // The transform input is a single ROOT/row element whose ID, errNumber,
                    // shortDesc and longDesc attributes carry the message; the stylesheet is the
                    // "offline" resource with its path placeholders filled by GetResString.
                    XmlDocument doc = new XmlDocument();
                    XmlDocument doc2 = new XmlDocument();
                    XmlElement rootEle = doc.CreateElement("ROOT");
                    doc.AppendChild(rootEle);
                    XmlNode l_rootNode = rootEle.AppendChild(doc.CreateElement("row"));
                    string xstring = GetResString("offline", "Optima.Common.View.WinForms.Transformaty.Transformaty");
                    doc2.PreserveWhitespace = true;
                    doc2.InnerXml = xstring;
                    XmlElement stylSmartLinkElement = doc2.CreateElement("LINK");
                    stylSmartLinkElement.SetAttribute("rel", "stylesheet");
                    stylSmartLinkElement.SetAttribute("type", "text/css");

                    if (highResolution)
                        stylSmartLinkElement.SetAttribute("href", resourcesPath + "/CSS/STYL0");
                    else
                        stylSmartLinkElement.SetAttribute("href", resourcesPath + "/CSS/STYL256");

                    // The template must contain a HEAD element, because the stylesheet link is
                    // appended to the node this lookup returns.
                    doc2.SelectSingleNode("//HEAD").AppendChild(stylSmartLinkElement);

                    l_rootNode.Attributes.SetNamedItem(doc.CreateAttribute("ID"));
                    l_rootNode.Attributes.SetNamedItem(doc.CreateAttribute("errNumber"));
                    l_rootNode.Attributes.SetNamedItem(doc.CreateAttribute("shortDesc"));
                    l_rootNode.Attributes.SetNamedItem(doc.CreateAttribute("longDesc"));


                    XmlAttribute id = l_rootNode.Attributes["ID"];
                    XmlAttribute errNumber = l_rootNode.Attributes["errNumber"];
                    XmlAttribute shortDesc = l_rootNode.Attributes["shortDesc"];
                    XmlAttribute longDesc = l_rootNode.Attributes["longDesc"];

                    id.Value = "";
                    errNumber.Value = "";
                    // A CIV client without an ID and PIN gets the invalid-credentials text with
                    // both values filled in; every other case gets the check-your-connection text.
                    if ((IsCIVKlient() && m_ID == 0 && m_PIN == 0))
                    {
                        shortDesc.Value = Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Nie_udalo_sie_nawiazac_polaczenia_z_serwerem_DALNERIX;
                        longDesc.Value = string.Format(Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Podano_niepoprawny_ID_lub_PIN, m_ID, m_PIN);
                    }
                    else
                    {
                        shortDesc.Value = Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Nie_udalo_sie_nawiazac_polaczenia_z_serwerem_DALNERIX;
                        longDesc.Value = Optima.Common.View.WinForms.Properties.Resources.OpOnlineWindow_Sprawdz_czy_komputer_jest_podlaczony_do_Internetu;    
                    }


                    XslCompiledTransform xslt = new XslCompiledTransform();
                    xslt.Load(doc2);
                    StringWriter writer = new StringWriter();
                    xslt.Transform(doc, XmlWriter.Create(writer));
                    string strOutput = writer.ToString();
                    // XmlWriter over a StringWriter declares UTF-16, so the declaration is
                    // rewritten to windows-1250, and escaped angle brackets in the output are
                    // turned back into literal tags before the page is written.
                    strOutput = strOutput.Replace("UTF-16", "windows-1250");
                    strOutput = strOutput.Replace("utf-16", "windows-1250");
                    strOutput = strOutput.Replace("&gt;", ">");
                    strOutput = strOutput.Replace("&lt;", "<");


                    try
                    {
                        // clear, writeln and close replace the current page with the generated
                        // HTML; any failure here, including a missing document, is swallowed, and
                        // iBrowserState is still set to 1 afterwards.
                        IHTMLDocument2 cb = this.uxWebBrowser.Document as IHTMLDocument2;
                        cb.clear();
                        cb.writeln(new object[] { strOutput });
                        cb.close();


                        IHTMLElementCollection links = cb.links;
                        foreach (HtmlElement link in links)
                        {

                            // Link clicks on the offline page go to link_Click, which acts only
                            // for CIV clients.
                            link.Click += new HtmlElementEventHandler(link_Click);
                        }
                    }
                    catch { }
                    iBrowserState = 1;
                }
            }
        }


        private void link_Click(object sender, HtmlElementEventArgs e)
        {
            // For CIV clients the clicked link's href is opened through UrlRunner with an empty
            // second argument; other clients keep the browser's own handling.
            if (IsCIVKlient())
            {
                HtmlElement element = (HtmlElement)sender;
                string tagetURL = element.GetAttribute("href");
                new UrlRunner(OptimaContext.Instance).Run(tagetURL, "");
            }
        }
        #endregion

        #region Overloaded functions from VCL

        [System.ComponentModel.Localizable(false)]
        public static string ComputeURLWithLoginData(string url)
        {
            long m_ID = GetProfileValue("CIVKlientID");
            long m_PIN = GetProfileValue("CIVKlientPIN");

            ILogin m_login = Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.LoginInfo;
            if (m_login != null)
            {
                IParametryOperatora m_params = m_login.OperatorParam;
            }

            long m_Key = 0;
            string sHasp = "";

            if (!IsCIVKlient())
            {
                string sHaspVal = m_login.Application.HASPKeyNumberEx;
                if (string.IsNullOrEmpty(sHaspVal)) sHaspVal = "0";
                sHasp = GetStr(sHaspVal);
                m_Key = Convert.ToInt64(sHaspVal) & 0xFFFFFFFF;

            }

            long m_ID_OP = m_login.OperatorID;
            string m_KOD = "";

            try
            {
                IAdoSession session = m_login.CreateSession();
                CDNHeal.IOperator m_RekOp = (CDNHeal.IOperator)session.CreateObject("CDN.Operatorzy", "Ope_OpeID=" + m_login.OperatorID);
                m_KOD = m_RekOp.Kod;

                GC.KeepAlive(session);
            }
            catch { m_KOD = ""; }

            string aRS;
            if (m_KOD.Length > 21) aRS = m_KOD.Substring(0, 21); else aRS = m_KOD;


            var aRA = new[] { -71, -91, -13, -45, -77, -93, -100, -116,
                                       -26, -58,  -97, -113,   -65,  -81,  -15, -47, -22, -54 };


            var aRB = new[] { 165, 164, 162, 224, 136, 157, 152, 151, 
                                    134, 143,  171, 141,  190,  189,  228,  227, 169, 168 };



            string aRD = "";

            var strLen = aRS.Length;

            for (int i = 0; i < strLen; i++)
            {
                int aRB_idx = aRS[i];
                if (aRS[i] >= 65 && aRS[i] <= 90)
                {
                    if (aRB_idx > 90) aRB_idx -= 26;
                    if (aRB_idx < 65) aRB_idx += 26;
                    aRD += string.Format("{0:x}", aRB_idx);
                }
                else
                {
                    for (int j = 0; j < 18; j++)
                    {
                        if (aRS[i] == aRA[j])
                        {
                            aRB_idx = aRB[j];
                            break;
                        }
                    }
                    aRD += string.Format("{0:x}", aRB_idx);
                }
            }
            var guidop = String2Guid(m_Key, aRD);

            // obliczenia wersji
            Version v = Assembly.GetExecutingAssembly().GetName().Version;

            var gara = OptimaContext.Instance.Version.ToString(4);

            url                       = url + "&hasp=" + sHasp;

            return url;
        }

        [System.ComponentModel.Localizable(false)]
        private string GetTargetURL()
        {
            long m_ID = GetProfileValue("CIVKlientID");
            long m_PIN = GetProfileValue("CIVKlientPIN");

            ILogin m_login = Optima.Common.Logic.OptimaContext.Instance.OptimaAccess.LoginInfo;
            if (m_login != null)
            {
                IParametryOperatora m_params = m_login.OperatorParam;
            }

            String redirectURL = "";
            long m_Key = 0;
            string sHasp = "";

            if (!IsCIVKlient())
            {
                string sHaspVal = m_login.Application.HASPKeyNumberEx;
                // An empty key number becomes "0" so Convert.ToInt64 can parse it, and the mask
                // keeps only its low 32 bits, the part String2Guid folds into ope.
                if (string.IsNullOrEmpty(sHaspVal)) sHaspVal = "0";
                sHasp = GetStr(sHaspVal);
                m_Key = Convert.ToInt64(sHaspVal) & 0xFFFFFFFF;

            }

            long m_ID_OP = m_login.OperatorID;
            string m_KOD = "";

            try
            {
                // The operator code is read through a new session; any failure leaves it empty,
                // which makes the encoded part of ope empty too.
                IAdoSession session = m_login.CreateSession();
                CDNHeal.IOperator m_RekOp = (CDNHeal.IOperator)session.CreateObject("CDN.Operatorzy", "Ope_OpeID=" + m_login.OperatorID);
                m_KOD = m_RekOp.Kod;

                GC.KeepAlive(session);
            }
            catch { m_KOD = ""; }

            string aRS;
            // Only the first 21 characters of the operator code are encoded.
            if (m_KOD.Length > 21) aRS = m_KOD.Substring(0, 21); else aRS = m_KOD;


            var aRA = new[] { -71, -91, -13, -45, -77, -93, -100, -116,
                                       -26, -58,  -97, -113,   -65,  -81,  -15, -47, -22, -54 };


            var aRB = new[] { 165, 164, 162, 224, 136, 157, 152, 151, 
                                    134, 143,  171, 141,  190,  189,  228,  227, 169, 168 };



            string aRD = "";

            var strLen = aRS.Length;

            // Uppercase letters A to Z are appended as their character code in lowercase hex
            // without padding. Other characters are looked up in aRA and, on a match, replaced
            // with the aRB value at the same position; otherwise their own code is used. Example:
            // "AB1" gives "41", "42" and, for '1' (49, not in aRA), "31", so aRD is "414231".
            for (int i = 0; i < strLen; i++)
            {
                int aRB_idx = aRS[i];
                if (aRS[i] >= 65 && aRS[i] <= 90)
                {
                    if (aRB_idx > 90) aRB_idx -= 26;
                    if (aRB_idx < 65) aRB_idx += 26;
                    aRD += string.Format("{0:x}", aRB_idx);
                }
                else
                {
                    for (int j = 0; j < 18; j++)
                    {
                        if (aRS[i] == aRA[j])
                        {
                            aRB_idx = aRB[j];
                            break;
                        }
                    }
                    aRD += string.Format("{0:x}", aRB_idx);
                }
            }
            var guidop = String2Guid(m_Key, aRD);

            // obliczenia wersji
            Version v = Assembly.GetExecutingAssembly().GetName().Version;


            redirectURL = "";

            // ToString(4) needs all four version parts to be defined, and it throws otherwise.
            var gara = OptimaContext.Instance.Version.ToString(4);

            if (!IsCIVKlient())
                redirectURL = "https://client-portal.example/PlatformaKlient/OptimaOnline/Default.aspx?data=" + sHasp + "&ver=" + gara + "&ope=" + guidop;
            else
                redirectURL = "https://client-portal.example/PlatformaKlient/OptimaOnline/Default.aspx?id=" + m_ID.ToString() + "&pin=" + m_PIN.ToString() + "&ver=" + gara + "&ope=" + guidop;

            return redirectURL;
        }


        [System.ComponentModel.Localizable(false)]
        private string GetResString(string itemName, string itemClass)
        {
            // Loads the named object from the given resource class and fills three placeholders:
            // %%RESOURCE_PATH%% with resourcesPath, %%RESOURCE_PATH_DOUBLE%% with
            // doubleSlashedPath and %%HIGH_RESOLUTION%% with "" or "256".
            System.Resources.ResourceManager language = new global::Optima.Common.View.WinForms.Properties.PlaceholderResourceManager(itemClass, typeof(OpOnlineWindow));
            object res = language.GetObject(itemName);
            string returnedValue = "";
            string highResNumber = "";
            if (!highResolution) highResNumber = "256";
            returnedValue = res.ToString();
            returnedValue = returnedValue.Replace("%%RESOURCE_PATH%%", resourcesPath);
            returnedValue = returnedValue.Replace("%%RESOURCE_PATH_DOUBLE%%", doubleSlashedPath);
            returnedValue = returnedValue.Replace("%%HIGH_RESOLUTION%%", highResNumber);

            return returnedValue;
        }

        /// <summary>
        /// A missing value and text that does not parse as Int32 both give 0. For example "123"
        /// gives 123, while "12a" and "3000000000" (outside the Int32 range) give 0, even though
        /// the return type is long.
        /// </summary>
        private static long GetProfileValue([System.ComponentModel.Localizable(false)] string _Nazwa)
        {
            int Wynik = 0;

            object val = null;
            val = Optima.Common.Logic.OptimaContext.Instance.ConfigAccess.GetValue(_Nazwa);
            if (val != null)
            {
                if (!Int32.TryParse(val.ToString(), out Wynik))
                    return 0;
            }

            return Wynik;

        }

        #endregion


		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (uxWebBrowser != null)
			{
				int tryWidth	= 0;
				// Example: back button bottom 30 with both margins 3 gives a top of 36, so a
				// 400×300 control holds a 400×264 browser spanning the full width below the
				// buttons.
				int tryTop		= uxBack.Bounds.Bottom + uxBack.Margin.Bottom + uxWebBrowser.Margin.Top;
				uxWebBrowser.Bounds = new Rectangle(0, tryTop, this.Width - tryWidth, this.Height - tryTop);
			}
		}

        protected override bool LazyScale { get { return true; } }


		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the three buttons and the browser control, applies localized layout and images,
		/// and wires the button clicks; browser events are attached later, in Initialize and
		/// LoadPage.
		/// </summary>
		[DoNotObfuscate]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(OpOnlineWindow));
			this.uxBack = new OpButton();
			this.uxNext = new OpButton();
			this.uxHome = new OpButton();
			this.uxWebBrowser = new AxSHDocVw.AxWebBrowser();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxWebBrowser)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// uxBack
			// 
			resources.ApplyResources(this.uxBack, "uxBack");
			this.uxBack.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxBack.ImageOptions.Image")));
			this.uxBack.Name = "uxBack";
			this.uxBack.Click += new System.EventHandler(this.uxBack_Click);
			// 
			// uxNext
			// 
			resources.ApplyResources(this.uxNext, "uxNext");
			this.uxNext.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxNext.ImageOptions.Image")));
			this.uxNext.Name = "uxNext";
			this.uxNext.Click += new System.EventHandler(this.uxNext_Click);
			// 
			// uxHome
			// 
			resources.ApplyResources(this.uxHome, "uxHome");
			this.uxHome.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxHome.ImageOptions.Image")));
			this.uxHome.Name = "uxHome";
			this.uxHome.Click += new System.EventHandler(this.uxHome_Click);
			// 
			// uxWebBrowser
			// 
			resources.ApplyResources(this.uxWebBrowser, "uxWebBrowser");
			this.uxWebBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("uxWebBrowser.OcxState")));
			// 
			// OpOnlineWindow
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxWebBrowser);
			this.Controls.Add(this.uxHome);
			this.Controls.Add(this.uxNext);
			this.Controls.Add(this.uxBack);
			this.Name = "OpOnlineWindow";
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxWebBrowser)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

    }
}
