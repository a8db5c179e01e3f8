/*
 * Validates an e-declaration XML string against an XSD and turns the validation errors into a
 * readable message, one line per faulty field. The XSD either comes from the schema location named
 * in the document or is passed in as text. validate builds the reader settings, then streams the
 * document through a validating XmlReader while mirroring the element nesting in a Tree.
 * ValidationCallBack, raised by the reader, marks the current tree node with the error, its text,
 * its schema type and its facet restrictions. Afterwards createNodeText walks the tree, and
 * tekstOdPath and tekst compose the messages, using the dictionary to translate type names. The
 * tree, the last text value and the dictionary are fields shared by these methods, so an instance
 * must run only one validation at a time.
 */
using CDNDeklaracje;
using CDNHlmn;
using Optima.Common.Logic.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace Optima.Common.Logic.EdeklaracjeXMLValidator
{
	/// <summary>
	/// Exposed to COM under the ProgId shown, with IEdeklaracjeValidator as the default interface
	/// and no class interface, so COM callers reach it only through Validate and ValidateOffline.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IEdeklaracjeValidator))]
	[Guid("C3034307-E113-4A25-B757-0D91563B499A")]
	[ProgId("CDN.EdeklaracjeValidator")]
	public class EdeklaracjeValidator : IEdeklaracjeValidator
	{
		/// <summary>
		/// Message used for every failure to obtain or apply the schema, both directly and as part
		/// of composed messages.
		/// </summary>
		private string brakSchematuMsg;
		/// <summary>
		/// Tree mirroring the open elements during one validation; validate creates it and clears
		/// it afterwards, and ValidationCallBack writes errors into its current node, so it is only
		/// valid while validate runs.
		/// </summary>
		private Tree druzewo;
		/// <summary>
		/// Value of the most recent text node, read by ValidationCallBack as the value of the field
		/// in error.
		/// </summary>
		private string _tekst;

		/// <summary>
		/// Maps lower-case schema type names to display names; an empty display name means no type
		/// name is shown.
		/// </summary>
		private Dictionary<string, string> listaSlowDoTlumaczenia = new Dictionary<string, string>();


		/// <summary>
		/// The message and the dictionary must be ready before any validation, since CreateSettings
		/// and tekst use them.
		/// </summary>
		public EdeklaracjeValidator()
		{
			brakSchematuMsg = Properties.Resources.EDelaracje_Validator_BrakSchematuEPUAP;
			uzupelnijListeSlow();
		}


		/// <summary>
		/// Metoda waliduje xml na podstawie schematu online
		/// </summary>
		/// <param name="xmlstring">dokument do walidacji</param>
		/// <param name="deklaracja">obiekt do przekazania błędów</param>
		/// <returns>tekst błędów walidacji</returns>
		public string Validate(string xmlstring, object deklaracja)
		{
			// An empty schema string makes validate fetch the schema named inside the document.
			return validate(xmlstring, "", deklaracja);
		}


		/// <summary>
		/// Metoda waliduje xml na podstawie schematu przekazanego wprost z aplikacji
		/// </summary>
		/// <param name="xmlString">dokument do walidacji</param>
		/// <param name="xsdString">tekst schematu</param>
		/// <param name="deklaracja"></param>
		/// <returns>tekst błędów walidacji</returns>
		public string ValidateOffline(string xmlString, string xsdString, object deklaracja)
		{
			// A null or empty xsdString also falls back to the online path in validate.
			return validate(xmlString, xsdString, deklaracja);
		}

		/// <summary>
		/// Shared body of both public entry points: choose the settings, read the whole document so
		/// the callback can record errors, then build the message from the tree.
		/// </summary>
		private string validate(string xmlString, string xsdString, object deklaracja)
		{
			druzewo = new Tree();

			XmlReaderSettings settings = null;

			if (string.IsNullOrEmpty(xsdString))
			{
				settings = CreateSettings(xmlString);
			}
			else
			{
				settings = createSettings(xmlString, xsdString);
			}

			// The handler is attached before XmlReader.Create takes the settings, so schema errors
			// reach ValidationCallBack and do not end the read.
			settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);
			try
			{
				using (StringReader sr = new StringReader(xmlString))
				{
					using (XmlReader reader = XmlReader.Create(sr, settings))
					{
						// The callback runs inside reader.Read(), before this loop body, so it
						// sees the tree and _tekst as the previous iteration left them.
						while (reader.Read())
						{
							// Cleared on every node so that a value never carries over to a later
							// element.
							_tekst = "";

							if (reader.NodeType == XmlNodeType.Element)
							{
								_tekst = "";

								// Opens a child node for every start tag; the error raised for
								// this element's content will land on it while it stays current.
								druzewo.CreateNode(reader.LocalName);

								// An empty element has no EndElement node, so it must be closed
								// here or later nodes would nest under it.
								if (reader.IsEmptyElement)
								{
									druzewo.CloseCurrentNode();
								}
							}

							if (reader.NodeType == XmlNodeType.Text)
							{
								// Kept until the next Read, so an error raised while reaching the
								// end tag can report the text that was checked.
								_tekst = reader.Value;
							}

							if (reader.NodeType == XmlNodeType.EndElement)
							{
								// Returns to the parent so that siblings and their errors attach
								// at the right level.
								druzewo.CloseCurrentNode();
								_tekst = "";
							}
						}
					}
				}
			}
			catch (XmlSchemaValidationException)
			{
				// Schema failures raised as exceptions during the read are reported with the same
				// message as a missing schema.
				throw new ApplicationException(brakSchematuMsg);
			}
		
			// The tree must be fully built before this call, because every error node is read from
			// it.
			string ret = createNodeText((IEDeklaracja)deklaracja, xmlString);
			// Dropping the tree ends the state of this validation; the next call creates a new
			// one.
			druzewo = null;
			return ret;
		}

		/// <summary>
		/// Fills the translation map once per instance. Keys must be unique and lower case, because
		/// Dictionary.Add throws on a duplicate and tloczyNazweTypu looks up type.ToLower().
		/// </summary>
		private void uzupelnijListeSlow()
		{
			// Plain text types map to an empty name; tekst handles these types on its own
			// length-only path.
			listaSlowDoTlumaczenia.Add("tznakowy", "");
			listaSlowDoTlumaczenia.Add("ttekstowy", "");
			listaSlowDoTlumaczenia.Add("token", "");
			listaSlowDoTlumaczenia.Add("tnrvatue", Properties.Resources.EdeklaracjeValidator_NIP_UE);
			listaSlowDoTlumaczenia.Add("tkodkraju", Properties.Resources.EDelaracjeValidator_Kod_kraju);
			listaSlowDoTlumaczenia.Add("tkodgminy", Properties.Resources.EDelaracjeValidator_KodGminy);
			listaSlowDoTlumaczenia.Add("tprocentowy", Properties.Resources.EDelaracjeValidator_Procent);
			listaSlowDoTlumaczenia.Add("tcalkowity", Properties.Resources.EDelaracjeValidator_Liczba);
			// This entry keeps the leading space that its display name was built with.
			listaSlowDoTlumaczenia.Add("tnaturalny", " " + Properties.Resources.EDelaracjeValidator_Liczba);
			listaSlowDoTlumaczenia.Add("trzeczywisty", Properties.Resources.EDelaracjeValidator_Liczba);
			listaSlowDoTlumaczenia.Add("tkwota2", Properties.Resources.EDelaracjeValidator_LiczbaWartosc);
			listaSlowDoTlumaczenia.Add("tkwotac", Properties.Resources.EDelaracjeValidator_LiczbaWartosc);
			listaSlowDoTlumaczenia.Add("tkwota2nieujemna", Properties.Resources.EDelaracjeValidator_LiczbaWartosc);
			listaSlowDoTlumaczenia.Add("tkwotacnieujemna", Properties.Resources.EDelaracjeValidator_LiczbaWartosc);
			listaSlowDoTlumaczenia.Add("tdata", Properties.Resources.EDelaracjeValidator_Data);
			listaSlowDoTlumaczenia.Add("tdataczas", Properties.Resources.EDelaracjeValidator_DataIGodzina);
			listaSlowDoTlumaczenia.Add("trok", Properties.Resources.Rok);
			listaSlowDoTlumaczenia.Add("tmiesiac", Properties.Resources.EDelaracjeValidator_Miesiac);
			listaSlowDoTlumaczenia.Add("tkwartal", Properties.Resources.EDelaracjeValidator_Kwartal);
			listaSlowDoTlumaczenia.Add("tadresemail", Properties.Resources.EDelaracjeValidator_AdresEmail);
			listaSlowDoTlumaczenia.Add("tnrnip", Properties.Resources.EDelaracjeValidator_NIP);
			listaSlowDoTlumaczenia.Add("tnrpesel", Properties.Resources.EDelaracjeValidator_PESEL);
			listaSlowDoTlumaczenia.Add("tnrregon", Properties.Resources.EDelaracjeValidator_REGON);
			listaSlowDoTlumaczenia.Add("tnrakc", Properties.Resources.EDelaracjeValidator_NrAkcyzowy);
			listaSlowDoTlumaczenia.Add("tnrkrs", Properties.Resources.EDelaracjeValidator_KRS);
			listaSlowDoTlumaczenia.Add("tnridentyfikacjipodatkowej", Properties.Resources.EDelaracjeValidator_NumerIdentyfikacjiPodatkowej);
			listaSlowDoTlumaczenia.Add("tnrdokumentustwierdzajacegotozsamosc", Properties.Resources.EDelaracjeValidator_NrDokTozsamosci);
			listaSlowDoTlumaczenia.Add("timie", Properties.Resources.EDelaracjeValidator_Imie);
			listaSlowDoTlumaczenia.Add("tmiejscowosc", Properties.Resources.EDelaracjeValidator_Miejscowosc);
			listaSlowDoTlumaczenia.Add("tnazwisko", Properties.Resources.EDelaracjeValidator_Nazwisko);
			listaSlowDoTlumaczenia.Add("tjednadmin", Properties.Resources.EDelaracjeValidator_NazwaWojewodztwaPowiatuGminy);
			listaSlowDoTlumaczenia.Add("tulica", Properties.Resources.EDelaracjeValidator_Ulica);
			listaSlowDoTlumaczenia.Add("tnrbudynku", Properties.Resources.EDelaracjeValidator_NrBudynku);
			listaSlowDoTlumaczenia.Add("tnrlokalu", Properties.Resources.EDelaracjeValidator_NrLokalu);
			listaSlowDoTlumaczenia.Add("tkodpocztowy", Properties.Resources.EDelaracjeValidator_KodPocztowy);
			listaSlowDoTlumaczenia.Add("tkodkrajuurodzenia", Properties.Resources.EDelaracjeValidator_KodKraju);
			listaSlowDoTlumaczenia.Add("tkodkrajuwydania", Properties.Resources.EDelaracjeValidator_KodKraju);
			listaSlowDoTlumaczenia.Add("tcelzlozenia", Properties.Resources.EDelaracjeValidator_CelZlozenia);
			listaSlowDoTlumaczenia.Add("tnrdokumentu", Properties.Resources.EDelaracjeValidator_NrDokumentu);
			listaSlowDoTlumaczenia.Add("twybor1", Properties.Resources.EDelaracjeValidator_PoleWyboru);
			listaSlowDoTlumaczenia.Add("twybor1_2", Properties.Resources.EDelaracjeValidator_PoleWyboru);
			listaSlowDoTlumaczenia.Add("twybor1_3", Properties.Resources.EDelaracjeValidator_PoleWyboru);

			//Dodane nowe typy zmiennych:
			listaSlowDoTlumaczenia.Add("t_identyfikatorubezpraporty_11", Properties.Resources.EDelaracjeValidator_PESEL);
		}

		/// <summary>
		/// Metoda tworzy ustawienia dla walidatora tworząc instancję schematu poprzez odwołanie do schematu online
		/// </summary>
		/// <param name="xmlString">dokument do walidacji - aby wydobyć odwołanie do schematu</param>
		/// <returns>ustawienia dla XMLReader</returns>
		public XmlReaderSettings CreateSettings(string xmlString)
		{
			XmlReaderSettings ret = new XmlReaderSettings();
			ret.CloseInput = true;

			XmlDocument doc = new XmlDocument();
			// The document is parsed here only to read the root attributes; malformed XML throws
			// from LoadXml before any schema work.
			doc.LoadXml(xmlString);
			
			// The indexer matches the qualified name, so only the literal prefix "xsi" is found.
			// The unprefixed name is tried next, then the no-namespace variant; without any of
			// them the document cannot be checked.
			XmlAttribute node = doc.DocumentElement.Attributes["xsi:schemaLocation"];
			if(node == null)
			{
				node = doc.DocumentElement.Attributes["schemaLocation"];
			}
			if(node == null)
			{
				node = doc.DocumentElement.Attributes["xsi:noNamespaceSchemaLocation"];
			}
			if(node == null)
			{
				throw new ApplicationException("Brak informacji o schemie e-Deklaracji.");
			}

			// A schemaLocation value of "ns loc" splits into two parts and registers loc for
			// namespace ns. Any other count uses the first part as the location with no namespace,
			// which fits the noNamespaceSchemaLocation form.
			string[] schemaLink = node.Value.Split(' ');
			try
			{
				// Schemas.Add loads and compiles the schema from the location, so network and
				// parse failures surface here and are mapped to application messages below.
				if(schemaLink.Length == 2)
					ret.Schemas.Add(schemaLink[0], schemaLink[1]);
				else
					ret.Schemas.Add("", schemaLink[0]);
			}

			catch(XmlException)
			{
				throw new ApplicationException(brakSchematuMsg);
			}
			catch(WebException ex)
			{
				// A 404 or 403 reply means the schema is not available, and it gets the plain
				// missing-schema message. Other network failures add the server error text through
				// the formatted resource.
				if(ex.Response != null && ex.Response is HttpWebResponse)
				{
					if(((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound || 
						((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Forbidden)
					{
						throw new ApplicationException(brakSchematuMsg);
					}
				}
				throw new ApplicationException(string.Format(Optima.Common.Logic.Properties.Resources.EDelaracjeValidator_BladPodczasPobieraniaDanychZSerwera, brakSchematuMsg, ex.Message));
			}
			catch(Exception ex)
			{
				// Any other failure, such as a schema that does not compile, keeps its own text in
				// parentheses after the missing-schema message.
				throw new ApplicationException(brakSchematuMsg + " (" + ex.Message + ")");
			}

			// ReportValidationWarnings sends warnings to the callback too, where they are ignored.
			// ProcessSchemaLocation lets the reader also load schemas that the document
			// references.
			ret.ValidationFlags = 
				XmlSchemaValidationFlags.ProcessInlineSchema |
				XmlSchemaValidationFlags.ProcessSchemaLocation |
				XmlSchemaValidationFlags.ReportValidationWarnings |
				XmlSchemaValidationFlags.ProcessIdentityConstraints;
		
			ret.ValidationType = ValidationType.Schema;

			return ret;
		}

		/// <summary>
		/// Metoda tworzy ustawienia dla walidatora tworząc instancję schematu na podstawie schematu
		/// </summary>
		/// <param name="xmlString">dokument do walidacji - aby wydobyć odwołanie do schematu</param>
		/// <param name="xsdString">tekst schematu, dzięki czemu nie ma potrzeby odwiedzania serwerów MF</param>
		/// <returns>ustawienia dla XMLReader</returns>
		private XmlReaderSettings createSettings(string xmlString, string xsdString)
		{
			XmlReaderSettings ret = new XmlReaderSettings();
			ret.CloseInput = true;

			string xmlnsValue = string.Empty;

			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xmlString);
			// The default xmlns is read as an ordinary attribute; when it is missing or empty, the
			// schema is registered for the empty namespace.
			XmlAttribute node = doc.DocumentElement.Attributes["xmlns"];
			if (node != null && !string.IsNullOrEmpty(node.Value))
			{
				xmlnsValue = node.Value;
			}

			try
			{
				XmlReader reader = XmlReader.Create(new StringReader(xsdString));
			
				// Compiles the schema from the text reader. Only XmlException is translated below;
				// other exceptions from Add reach the caller unchanged.
				ret.Schemas.Add(xmlnsValue, reader);
			}

			catch(XmlException)
			{
				throw new ApplicationException(Properties.Resources.EDelaracjeValidator_BladPodczasTworzeniaSchemyXsd);
			}

			ret.ValidationFlags = 
				XmlSchemaValidationFlags.ProcessInlineSchema |
				XmlSchemaValidationFlags.ProcessSchemaLocation |
				XmlSchemaValidationFlags.ReportValidationWarnings |
				XmlSchemaValidationFlags.ProcessIdentityConstraints;

			ret.ValidationType = ValidationType.Schema;

			return ret;
		}


		/// <summary>
		/// Metoda generuje tekst komunikatu zwracanego po walidacji
		/// </summary>
		/// <param name="deklaracja">schemat</param>
		/// <param name="xmlString">dokument do walidacji, w trybie offline używany do wygenerowania błędów</param>
		/// <returns>tekst z błędami</returns>
		string createNodeText(IEDeklaracja deklaracja, string xmlString)
		{
			druzewo.currentNode = druzewo.Root;
			TreeNode path = druzewo.currentNode;
			List<string> his = new List<string>();
			List<string> ret = new List<string>();
			while(path != null)
			{
				if(path.IsError)
				{
					// Several errors on the same element share a PathWithCount, so each path is
					// reported only once, in tree order.
					if(!his.Contains(path.PathWithCount))
					{
						his.Add(path.PathWithCount);
						ret.Add(tekstOdPath(path, deklaracja, xmlString));
					}
				}
				path = druzewo.NextNode();
			}

			return string.Join(Environment.NewLine, ret);
		}

		/// <summary>
		/// Chooses how to describe the location of an error from the parts of its '/'-separated
		/// PathWithCount: inside attachments, inside a worker section of the listed ZUS forms, or
		/// in the main document.
		/// </summary>
		private string tekstOdPath(TreeNode current, IEDeklaracja deklaracja, string xmlString)
		{
			string[] path = current.PathWithCount.Split('/');

			//Wykrywamy, czy błąd występuje w załączniku
			if (path.Length > 2 && path[1].ToLower() == "zalaczniki")
			{
				// The element after each "zalaczniki" segment names one attachment level, and each
				// deeper level is put in front of the ones above it. For
				// R/Zalaczniki/Zalacznik_A[2]/Zalaczniki/Zalacznik_B/P_5 the first level gives "A
				// NR 2", and the second gives "B" + attachment-to-attachment text + "A NR 2",
				// where NR stands for the localized resource.
				string elemName;
				string elemCount;
				string temp = "";
				string lastEl = path[0];

				foreach (string loop in path)
				{
					if (lastEl.ToLower() == "zalaczniki")
					{
						getNodeCount(loop, out elemName, out elemCount);
						string tempVar = replaceAttachmentNumbers(elemName);
						if (!string.IsNullOrEmpty(elemCount))
						{
							tempVar = tempVar + " " + Properties.Resources.EDeklaracjeValidator_NR + " " + elemCount;
						}

						if (temp.Length == 0)
							temp = tempVar;
						else
							temp = tempVar + " " + Properties.Resources.EdeklaracjeValidator_ZalacznikDoZalacznika + " " + temp;
					}
					lastEl = loop;
				}
				// The accumulated attachment text is passed in the attachment slot of the message;
				// the field name is shortened by prepareNameForTranslation.
				return tekst(current.FieldValue, current.FieldType, prepareNameForTranslation(current.LocalFieldName), current.Restrictions, " " + Properties.Resources.EDeklaracjeValidator_WZalaczniku + " " + temp, "");
			}

			//W głównym dokumencie wykrywamy załączniki PIT (Zestawienia PIT-11/PIT-40)
			if (path.Length > 3)
			{
				// Only paths of the form root/ZUSRCA|ZUSRSA|ZUSRPA/…III…/A/… take this branch,
				// where the employee's data is looked up in the document itself.
				if (path[2].Contains("III"))
				{
					if (path[3] == "A")
					{
						if (path[1] == "ZUSRCA" || path[1] == "ZUSRSA" || path[1] == "ZUSRPA")//Załączniki PIT11
						{
							XmlDocument doc = new XmlDocument();
							doc.LoadXml(xmlString);
							XmlNamespaceManager manager = null;
							string nsPrefix = "ns";
							string nsPrefixPath = string.Empty;

							// When the root has a default namespace, XPath needs a prefix for it,
							// so the prefix "ns" is bound to that namespace and added to every
							// step.
							if (doc.DocumentElement.Attributes != null)
							{
								XmlAttribute xmlnsAttr = doc.DocumentElement.Attributes["xmlns"];
								if (xmlnsAttr != null)
								{
									manager = new XmlNamespaceManager(doc.NameTable);
									manager.AddNamespace(nsPrefix, xmlnsAttr.Value);
									nsPrefixPath = nsPrefix + ":";
								}
							}
							// Turns A/B/C into ns:A/ns:B/ns:C. The path starts from the document
							// node, so the first step matches the root element; without a
							// namespace the path is used unchanged and the manager stays null.
							string wParh = nsPrefixPath + current.PathWithCount.Replace("/", "/" + nsPrefixPath);
							XmlElement pit = doc.SelectNodes(wParh, manager)[0] as XmlElement;

							// Joins the inner text of the first p2 and the first p1 descendants of
							// the selected element, and passes the result as the employee text.
							string zalacznikPit11 = pit.GetElementsByTagName("p2")[0].InnerText + " " + pit.GetElementsByTagName("p1")[0].InnerText;

							return tekst(current.FieldValue, current.FieldType, path[1] + " - " + prepareNameForTranslation(current.LocalFieldName), current.Restrictions, "", zalacznikPit11);
						}

					}
				}
			}
			// Errors outside attachments and the worker sections get no location text.
			return tekst(current.FieldValue, current.FieldType, prepareNameForTranslation(current.LocalFieldName), current.Restrictions, "", "");
		}

		/// <summary>
		/// Builds the message for one field: an unfilled-field or invalid-value sentence, an
		/// optional employee prefix, and then the type and restriction details. The result always
		/// ends with a space.
		/// </summary>
		private string tekst(string value, string type, string fieldName, FieldRestrictions restrictions, string tekstZalacznik, string tekstPracownik)
		{
			string retString = "";
			// An empty captured value is reported as a missing field, and a non-empty one as a
			// wrong value, with the value quoted.
			if (string.IsNullOrEmpty(value))
			{
				retString = string.Format(Properties.Resources.EDeklaracjeValidator_NieuzupelnionePole, fieldName, tekstZalacznik);
			}

			else
			{
				retString = string.Format(Properties.Resources.EDeklaracjeValidator_NiepoprawaWartoscWPolu, value, fieldName, tekstZalacznik);
			}

			if (!string.IsNullOrEmpty(tekstPracownik))
			{
				retString = string.Format(Properties.Resources.EDelaracjeValidator_Pracownik, tekstPracownik) + " - " + retString;
			}

			string type_text = tloczyNazweTypu(type);

			if (!string.IsNullOrEmpty(type))
			{
				// Text types report at most one length rule, checked in the order maximum, exact,
				// minimum, and never show the type name or the other facets. For example,
				// MaxLength "10" with a 12-character value returns only the maximum-length
				// sentence.
				if (type.ToLower() == "tznakowy" || type.ToLower() == "ttekstowy" || type.ToLower() == "token")
				{
					int length;
					if (restrictions == null)
					{
						return retString + " ";
					}
					if (!string.IsNullOrEmpty(restrictions.MaxLength) && int.TryParse(restrictions.MaxLength, out length) && value.Length > length)
					{
						return retString + " " + string.Format(Properties.Resources.EDeklaracjeValidator_MaksymalnaDlugoscTekstu, restrictions.MaxLength) + " ";
					}

					if (!string.IsNullOrEmpty(restrictions.Length) && int.TryParse(restrictions.Length, out length) && value.Length != length)
					{
						return retString + " " + string.Format(Properties.Resources.EDeklaracjeValidator_WymagadaDlugoscTekstu, restrictions.Length) + " ";
					}

					// A minimum of 1 or less gives no sentence, since for a value that is present
					// it adds nothing.
					if (!string.IsNullOrEmpty(restrictions.MinLength) && int.TryParse(restrictions.MinLength, out length) && value.Length < length && length > 1)
					{
						return retString + " " + string.Format(Properties.Resources.EDeklaracjeValidator_MinimalnaDlugoscTekstu, restrictions.MinLength) + " ";
					}

					return retString + " ";
				}
			}

			string restrictions_text = tloczOgraniczenie(restrictions);

			// Non-text types get type and restrictions in parentheses, for example tkwota2 with
			// MinInclusive 0 gives " (display name: value must be greater than or equal to 0)".
			// Only the part that is present is shown.
			if (!string.IsNullOrEmpty(type_text) && !string.IsNullOrEmpty(restrictions_text))
			{
				retString += " (" + type_text + ": " + restrictions_text + ")";
			}

			else if (!string.IsNullOrEmpty(type_text))
			{
				retString += " (" + type_text + ")";
			}

			else if (!string.IsNullOrEmpty(restrictions_text))
			{
				retString += " (" + restrictions_text + ")";
			}

			retString += " ";

			return retString;
		}


		/// <summary>
		/// Metoda tłumaczy typ na własny jeżeli ten znajduje się na liście
		/// </summary>
		/// <param name="type">typ elementu</param>
		/// <returns>przetłumaczony typ elementu</returns>
		private string tloczyNazweTypu(string type)
		{
			if(string.IsNullOrEmpty(type))
			{
				return "";
			}

			if (listaSlowDoTlumaczenia.ContainsKey(type.ToLower()))
			{
				return listaSlowDoTlumaczenia[type.ToLower()];
			}
			else
			{
				return type;
			}
		}

		/// <summary>
		/// Lists the facets that are set in a fixed order, joined by ", "; for null restrictions or
		/// no facets the result is an empty string.
		/// </summary>
		private string tloczOgraniczenie(FieldRestrictions restrictions)
		{
			if(restrictions == null)
				return "";

			List<string> list = new List<string>();

			if(!string.IsNullOrEmpty(restrictions.MinInclusive))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_WartoscMusiBycWiekszaLubRowna, restrictions.MinInclusive));
			}
			if(!string.IsNullOrEmpty(restrictions.MaxInclusive))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_WartoscMusiBycMniejszaLubRowna, restrictions.MaxInclusive));
			}
			if(!string.IsNullOrEmpty(restrictions.MinExclusive))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_WartoscMusiBycWiekszaNiz, restrictions.MinExclusive));
			}
			if(!string.IsNullOrEmpty(restrictions.MaxExclusive))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_WartoscMusiBycMniejszaNiz, restrictions.MaxExclusive));
			}
			if(!string.IsNullOrEmpty(restrictions.Length))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_DlugoscMusiWynoscic, restrictions.Length));
			}
			if(!string.IsNullOrEmpty(restrictions.MinLength))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_MinimalnaDlugosc, restrictions.MinLength));
			}
			if(!string.IsNullOrEmpty(restrictions.MaxLength))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_MaksymalnaDlugosc, restrictions.MaxLength));
			}
			if(!string.IsNullOrEmpty(restrictions.TotalDigits))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_IloscCyfr, restrictions.TotalDigits));
			}
			if(!string.IsNullOrEmpty(restrictions.FractionDigits))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_IloscCyfrPoPrzecinku, restrictions.FractionDigits));
			}
			if (!string.IsNullOrEmpty(restrictions.EnumerationValues))
			{
				list.Add(string.Format(Properties.Resources.EDeklaracjeValidator_DokuszczalneWartosci, restrictions.EnumerationValues));
			}

			return string.Join(", ", list);
		}

		/// <summary>
		/// Numbered fields such as P_12 are shown as their number, "12". Names of length 3 or less,
		/// such as P_1, and names whose suffix is not an integer are returned unchanged.
		/// </summary>
		private string prepareNameForTranslation(string fieldName)
		{
			string val = fieldName.ToLower();
			if (val.Length > 3)
			{
				if (val.Substring(0, 2) == "p_")
				{

					string val2 = val.Substring(2);
					int intval = 0;
					if (int.TryParse(val2, out intval))
					{
						return val2;
					}
				}
			}
			return fieldName;
		}

		/// <summary>
		/// Drops the "zalacznik_" prefix, case-insensitively, so Zalacznik_ABC becomes ABC. A name
		/// that is exactly the prefix, or shorter, is returned as is.
		/// </summary>
		private string replaceAttachmentNumbers(string fieldName)
		{
			string val = fieldName.ToLower();
			if (val.Length > 10)
			{
				if (val.Substring(0, 10) == "zalacznik_")
				{
					return fieldName.Substring(10);
				}
			}
			return fieldName;
		}

		/// <summary>
		/// Metoda rozdziela nazwę elementu xml od zapisu określającego indeks
		/// </summary>
		/// <param name="nameWIthCount">nazwa z indeksem</param>
		/// <param name="name">element bez indeksu</param>
		/// <param name="count">indeks elementu</param>
		private void getNodeCount(string nameWIthCount, out string name, out string count)
		{
						
			// "Name[3]" gives name "Name" and count "3", since the last character is removed.
			// Without both brackets the name is returned whole and the count is empty.
			name = nameWIthCount;
			count = "";
			if(nameWIthCount.Contains('[') && nameWIthCount.Contains(']'))
			{
				int start = nameWIthCount.IndexOf('[');
				name = nameWIthCount.Substring(0, start);
				count = nameWIthCount.Substring(start + 1);
				if(count.Length > 1)
				{
					count = count.Substring(0, count.Length - 1);
				}
				return;
			}
		}

		/// <summary>
		/// Referencja do metody walidacji eventa walidacji. nie udało mi się znaleźć inaczej dostępu do informacji o schemie
		/// a to jedyna metoda dająca informację o błędach walidacji.
		/// evenimenty bają również bardzo mało dokładne decsription o przyczynach błędwów.
		/// </summary>
		/// <param name="sender">XmlReader walidujący bieżący element</param>
		/// <param name="args">argumenty eventa</param>
		private void ValidationCallBack(Object sender, ValidationEventArgs args)
		{
			// Warnings are ignored; only errors are recorded on the tree.
			if(args.Severity == XmlSeverityType.Error)
			{
				XmlReader reader = (XmlReader)sender;
				string description = "";
				string type = "";
				FieldRestrictions fieldRestrictions = null;
				// A null SchemaElement means the element matched nothing in the schema, such as an
				// element in the wrong place; that case is handled in the else branch below.
				if(reader.SchemaInfo.SchemaElement != null)
				{
					if(reader.SchemaInfo.SchemaElement.ElementSchemaType.Annotation != null)
					{
						// The description is the text of the first markup node of the first
						// documentation entry of the element's type, and stays empty when any part
						// is missing.
						XmlSchemaDocumentation documentation = reader.SchemaInfo.SchemaElement.ElementSchemaType.Annotation.Items.OfType<XmlSchemaDocumentation>().FirstOrDefault();
						if (documentation != null && documentation.Markup != null && documentation.Markup.Length > 0 && documentation.Markup[0] != null)
						{
							description = documentation.Markup[0].InnerText;
						}
					}

					// Type name lookup: the validated type's name, then the name of the declared
					// type's base type, then the datatype's TypeCode. Any exception along the way
					// is swallowed and leaves whatever was found so far.
					try
					{
						type = reader.SchemaInfo.SchemaType.Name;
						if (reader.SchemaInfo.SchemaElement.SchemaType != null)
						{
							if (reader.SchemaInfo.SchemaElement.SchemaType.BaseXmlSchemaType != null && string.IsNullOrEmpty(type))
							{
								type = reader.SchemaInfo.SchemaElement.SchemaType.BaseXmlSchemaType.Name;
							}
							if (string.IsNullOrEmpty(type))
							{
								type = reader.SchemaInfo.SchemaElement.SchemaType.Datatype.TypeCode.ToString();
							}
						}
					}
					catch
					{
					}

					XmlSchemaDatatype dataType = reader.SchemaInfo.SchemaElement.ElementSchemaType?.Datatype;
					if (dataType != null)
					{

						// The facets are read through the non-public Restriction member of the
						// datatype; a null result means there is nothing to copy.
						object restriction = typeof(XmlSchemaDatatype).GetProperty("Restriction", BindingFlags.Instance | BindingFlags.NonPublic)
							.GetValue(dataType, null);

						if (restriction != null)
						{
							string dataTypeFormat = "";
							// Date and year types format their range facets with these patterns in
							// convertToFormat; all other types use plain ToString.
							if (type.ToLower() == "tdata")
							{
								dataTypeFormat = "yyyy-MM-dd";
							}
							if (type.ToLower() == "trok")
							{
								dataTypeFormat = "yyyy";
							}

							fieldRestrictions = new FieldRestrictions();
							object Enumeration = restriction.GetType().GetField("Enumeration", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object FixedFlags = restriction.GetType().GetField("FixedFlags", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object Flags = restriction.GetType().GetField("Flags", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object FractionDigits = restriction.GetType().GetField("FractionDigits", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object Length = restriction.GetType().GetField("Length", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object MaxExclusive = restriction.GetType().GetField("MaxExclusive", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object MaxInclusive = restriction.GetType().GetField("MaxInclusive", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object MaxLength = restriction.GetType().GetField("MaxLength", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object MinExclusive = restriction.GetType().GetField("MinExclusive", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object MinInclusive = restriction.GetType().GetField("MinInclusive", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object MinLength = restriction.GetType().GetField("MinLength", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);
							object TotalDigits = restriction.GetType().GetField("TotalDigits", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(restriction);

							// Flags prints as a comma-separated list of set facet names, for
							// example "MaxLength, MinLength". Each name, lowered and trimmed,
							// selects which of the fields read above is copied, so facets that are
							// not set stay null.
							foreach (string item in Flags.ToString().ToLower().Split(','))

							{
								string temItem = item.Trim();
								switch (temItem)
								{
									case "maxexclusive":
										fieldRestrictions.MaxExclusive = convertToFormat(MaxExclusive, dataTypeFormat);
										break;
									case "maxinclusive":
										fieldRestrictions.MaxInclusive = convertToFormat(MaxInclusive, dataTypeFormat);
										break;
									case "maxlength":
										fieldRestrictions.MaxLength = MaxLength.ToString();
										break;
									case "minexclusive":
										fieldRestrictions.MinExclusive = convertToFormat(MinExclusive, dataTypeFormat);
										break;
									case "mininclusive":
										fieldRestrictions.MinInclusive = convertToFormat(MinInclusive, dataTypeFormat);
										break;
									case "minlength":
										fieldRestrictions.MinLength = MinLength.ToString();
										break;
									case "totaldigits":
										fieldRestrictions.TotalDigits = TotalDigits.ToString();
										break;
									case "fractiondigits":
										fieldRestrictions.FractionDigits = FractionDigits.ToString();
										break;
									case "length":
										fieldRestrictions.Length = Length.ToString();
										break;
									case "enumeration":
										// Enumeration values are shown as "[a, b, c]". An empty
										// enumeration leaves an empty string, so tloczOgraniczenie
										// skips it.
										StringBuilder tempBuilder = new StringBuilder();
										var items = Enumeration as System.Collections.IEnumerable;
										if (items != null)
										{
											tempBuilder.Append("[");
											bool isEmpty = true;
											foreach (var enumerationItem in items)
											{
												if (!isEmpty)
													tempBuilder.Append(", ");
												tempBuilder.Append(enumerationItem.ToString());
												isEmpty = false;
											}
											if (isEmpty)
												tempBuilder.Clear();
											else
												tempBuilder.Append("]");
										}
										fieldRestrictions.EnumerationValues = tempBuilder.ToString();
										break;
								}
							}

							//Czytelność nie musi być wszędzie zachowana
							if (type.ToLower() == "tkodgminy")
							{
								// The allowed values are cleared for this type so that the message
								// shows no value list.
								fieldRestrictions.EnumerationValues = "";
							}



						}
					}

				}

				else
				{
					string temp = "";

					try
					{
						// With no schema element, the expected-element list is taken from the
						// non-public resource key and arguments of the exception behind the event.
						// It is used only for the invalid-element-content message with three
						// arguments, whose third argument is kept.
						XmlSchemaValidationException exResult = args.GetType().GetField("ex", BindingFlags.Instance | BindingFlags.NonPublic)
							.GetValue(args) as XmlSchemaValidationException;
						if (exResult != null)
						{
							string[] names = typeof(XmlSchemaException).GetField("args", BindingFlags.Instance | BindingFlags.NonPublic)
							.GetValue(exResult) as string[];
							string name = typeof(XmlSchemaException).GetField("res", BindingFlags.Instance | BindingFlags.NonPublic)
							.GetValue(exResult) as string;
							if (!string.IsNullOrEmpty(name) && names != null && names.Length == 3)
							{
								if (name.ToLower() == "sch_invalidelementcontentexpecting")
								{
									temp = names[2];
								}
							}
						}
					}
					catch { }

					// The error goes on the node that is current when the callback runs, with the
					// expected text as its name and a misplaced-element message. The return skips
					// the general Error call below.
					druzewo.currentNode.Error(temp, temp, "", "", "", null, string.Format(Properties.Resources.EDeklaracjeValidator_ElementWNieprawidlowymMiejscu, reader.LocalName, temp));
					return;
				}
				// Records the element, its description, the last captured text, the type, the
				// facets and the parser's own message on the current node.
				druzewo.currentNode.Error(reader.LocalName, reader.Name, description, _tekst, type, fieldRestrictions, args.Message);
			}
		}

		/// <summary>
		/// DateTime values are formatted with the given pattern when one is set. A formatting
		/// failure falls back to ToString, and null stays null.
		/// </summary>
		private string convertToFormat(object value, string format)
		{
			try
			{
				if (!string.IsNullOrEmpty(format) && value != null && value is DateTime)
				{
					DateTime tempDate = (DateTime)value;
					return tempDate.ToString(format);
				}
			}
			catch { }
			if (value == null)
				return null;
			return value.ToString();
		}
	}
}
