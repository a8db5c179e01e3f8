/*
 * Evaluates expression text that embeds dynamic parameters and variables. It parses "@PAR ...
 * PAR@" declarations and "?@ ... @?" definitions from the source into a dictionary of
 * DynamicParameter objects. It substitutes "??NAME" references and definitions with formatted
 * values, then evaluates each innermost "{...}" block through DynamicExpression and splices the
 * result back into the text. The Compute overloads all strip declarations, replace references,
 * evaluate braces and finally turn "\{" and "\}" into plain braces, while ComputeBool hands the
 * substituted text to EvaluateCondition instead. Variables come from DynamicVariables, optionally
 * topped up with upper-cased runtime variables read from an OptimaObjectTypeInfoClass object, and
 * the parameter dictionary is built lazily from Source and dropped whenever Source changes.
 */
using System;
using System.Collections.Generic;
using Optima.Common.Logic.Properties;
using System.Text;
using System.Text.RegularExpressions;
using Optima.Common.Helpers;

using CDNBase;

using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Services.ServiceOrderQueries;

namespace Optima.Common.Logic.DynamicParametersLanguage
{
		/// <summary>
		/// Klasa konsumująca dynamiczne parametry. Jeśli zmienia się słownik
		/// parametrów, wartości obecne w słowniku powinny zostać przydzielone
		/// do listy parametrów wywołaniem metody
		/// SetDynamicParametersValues.
		/// </summary>
		public class DynamicExpressionManager
		{
				// wyrażenie
				private string _src;
				// oryginalne wyrażenie
				private string _optSrc;

				// dodatkowe zmienne możliwe do wykorzystania przy obliczaniu wartości wyrażeń
				private IDictionary<string, DynamicVariable> _dynamicVariables;

				// obiekt opisujący obiekt dla którego analizowane wyrażenie powstało
				private OptimaObjectTypeInfoClass _OOTI;
				// Zmienne jakie są możliwe dla OOTI które będą standardowo pobrane
				IList<string> _VariablesNamesForOOTI;

				// lista dynamicznych parametrów - lista będzie tworzona przy pierwszym
				// odwołaniu do niej (nie jest tworzona w konstruktorze, ponieważ przy
				// konwertowaniu z formatu XML mogą być problemy w konwertowaniu typów
				// generycznych)
				IDictionary<string, DynamicParameter> _dynamicParameters;

				// lista DynamicParameter, które sa checked w PKiKA
				IList<object> _checkedIDs;

				// jaki jezyk w wyrazeniu
				public ScriptLanguageType ScriptLanguageType;

				/// <summary>
				/// Login passed to every DynamicExpression created here and to ServiceOrderQuery;
				/// it is assigned only by the constructor that takes it and otherwise stays null.
				/// </summary>
				private CDNBase.ILogin _login;

				// ostatni błąd, który wystąpił podczas obliczania
				private string _LastError;
				/// <summary>
				/// FindOutsideText writes a delimiter message here only while it is still empty, an
				/// exception in _ComputeStep1 overwrites it, and Compute(string), Compute() and
				/// ComputeForFileName clear it at their start.
				/// </summary>
				public string LastError
				{
						get
						{
								return _LastError;
						}
				}

				#region "Konstruktory"

				/// <summary>
				/// Variables, OOTI, checked IDs and the parameter dictionary stay null, and
				/// ScriptLanguageType keeps its default value until Source or SourceOrg is set.
				/// </summary>
				public DynamicExpressionManager()
				{
						this._src = string.Empty;
						this._optSrc = string.Empty;
						this._VariablesNamesForOOTI = new List<string>();
						this._LastError = string.Empty;
				}

				/// <summary>
				/// Konstruktor z wyrażeniem i listą zmiennych.
				/// </summary>
				/// <param name="Source">Wyrażenie.</param>
				/// <param name="dynamicVariables">Lista zmiennych jakie oczekuje wyrażenie</param>
				public DynamicExpressionManager(string Source, IDictionary<string, DynamicVariable> dynamicVariables)
				{
						this._src = string.Empty;
						this._optSrc = string.Empty;
						this._VariablesNamesForOOTI = new List<string>();
						this._LastError = string.Empty;

						// Null and empty sources both become string.Empty, so the scanning
						// methods, which read Length, never receive null from here.
						if (Source == null || string.IsNullOrEmpty(Source))
								Source = string.Empty;

						// Working copy and original start equal; Compute() later overwrites only
						// _src, which is why SourceOrg can still return the untouched text.
						_optSrc = Source;
						_src = _optSrc;
						_dynamicVariables = dynamicVariables;
						// The language tag found in the source decides how FindOutsideText treats
						// backslash-escaped quotes and how EscapeSpecialChars escapes inserted
						// values.
						this.ScriptLanguageType = DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(_src);
				}

				public DynamicExpressionManager(string Source, IDictionary<string, DynamicVariable> dynamicVariables, OptimaObjectTypeInfoClass _ooti)
				{
						this._src = string.Empty;
						this._optSrc = string.Empty;
						this._VariablesNamesForOOTI = new List<string>();
						this._LastError = string.Empty;

						if (Source == null || string.IsNullOrEmpty(Source))
								Source = string.Empty;

						_optSrc = Source;
						_src = _optSrc;
						_dynamicVariables = dynamicVariables;
						// The OOTI setter already fills the names list when it is empty and writes
						// the object variables; the two calls below run both steps again on the
						// same objects.
						this.OOTI = _ooti;
						this.InitVariablesNamesForOOTI();
						this.FillDynamicVariablesFromOOTI();
						this.ScriptLanguageType = DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(_src);
				}

				public DynamicExpressionManager(string Source, IDictionary<string, DynamicVariable> dynamicVariables, IList<object> checkedIDs)
				{
						this._src = string.Empty;
						this._optSrc = string.Empty;
						this._VariablesNamesForOOTI = new List<string>();
						this._LastError = string.Empty;

						if (Source == null || string.IsNullOrEmpty(Source))
								Source = string.Empty;

						_optSrc = Source;
						_src = _optSrc;
						_dynamicVariables = dynamicVariables;
						// Checked IDs feed Zaznaczenia(...) expressions and are handed to each
						// DynamicParameter parsed from the source.
						_checkedIDs = checkedIDs;
						this.ScriptLanguageType = DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(_src);
				}

				public DynamicExpressionManager(CDNBase.ILogin login, string Source, IDictionary<string, DynamicVariable> dynamicVariables, OptimaObjectTypeInfoClass _ooti)
				{
						this._src = string.Empty;
						this._optSrc = string.Empty;
						this._VariablesNamesForOOTI = new List<string>();
						this._LastError = string.Empty;

						if (Source == null || string.IsNullOrEmpty(Source))
								Source = string.Empty;

						// The login must be stored before OOTI is assigned, because the setter
						// runs FillDynamicVariablesFromOOTI, which may create a ServiceOrderQuery
						// with it.
						this._login = login;

						_optSrc = Source;
						_src = _optSrc;
						_dynamicVariables = dynamicVariables;
						this.OOTI = _ooti;
						this.InitVariablesNamesForOOTI();
						this.FillDynamicVariablesFromOOTI();

						this.ScriptLanguageType = DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(_src);
				}

				public DynamicExpressionManager(string Source, IDictionary<string, DynamicVariable> dynamicVariables, OptimaObjectTypeInfoClass _ooti, IList<object> checkedIDs)
				{
						this._src = string.Empty;
						this._optSrc = string.Empty;
						this._VariablesNamesForOOTI = new List<string>();
						this._LastError = string.Empty;

						if (Source == null || string.IsNullOrEmpty(Source))
								Source = string.Empty;

						// ScriptLanguageType is read from the source, as in the other
						// overloads.
						_optSrc = Source;
						_src = _optSrc;
						_dynamicVariables = dynamicVariables;
						// The field is assigned directly here, so the setter's work runs only
						// once, through the two explicit calls that follow.
						_OOTI = _ooti;
						_checkedIDs = checkedIDs;
						this.InitVariablesNamesForOOTI();
						this.FillDynamicVariablesFromOOTI();
						this.ScriptLanguageType = DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(_src);
				}

				/// <summary>
				/// Właściwość zawierająca wyrażenie.
				/// </summary>
				public string Source
				{
						get
						{
								return this._src;
						}
						// Only the working copy changes; SourceOrg keeps its old text. Dropping
						// the dictionary forces the next DynamicParameters read to reparse the new
						// text, so values set earlier must be restored with
						// SetDynamicParametersValues.
						set
						{
								if (value == null || string.IsNullOrEmpty(value))
										value = string.Empty;

								this._src = value;
								// po zmianie wyrażenia asocjacja wyrażenia z parametrami się unieważnia
								if (this._dynamicParameters != null)
								{
										this._dynamicParameters.Clear();
										this._dynamicParameters = null;
								}
								this.ScriptLanguageType = DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(_src);
						}
				}

				public string SourceOrg
				{
						get
						{
								return this._optSrc;
						}
						// Unlike Source, a null value is stored as is in both copies;
						// ReadScriptLanguage returns None for it.
						set
						{
								this._optSrc = value;
								this._src = _optSrc;
								// po zmianie wyrażenia asocjacja wyrażenia z parametrami się unieważnia
								if (this._dynamicParameters != null)
								{
										this._dynamicParameters.Clear();
										this._dynamicParameters = null;
								}
								this.ScriptLanguageType = DynamicParametersLanguage.DynamicExpressionManager.ReadScriptLanguage(_src);
						}
				}

				/// <summary>
				/// Właściwość umożliwiająca przekazanie listy zmiennych językowych.
				/// </summary>
				public IDictionary<string, DynamicVariable> DynamicVariables
				{
						get
						{
								return this._dynamicVariables;
						}
						set
						{
								this._dynamicVariables = value;
						}
				}

				/// <summary>
				/// Właściwość umożliwiająca przekazanie obiektu OOTI.
				/// </summary>
				public OptimaObjectTypeInfoClass OOTI
				{
						get
						{
								return this._OOTI;
						}
						// The names list is filled only when empty, so repeated assignments
						// through this setter do not grow it; FillDynamicVariablesFromOOTI then
						// adds or updates the object variables, or removes them when the value is
						// null.
						set
						{
								this._OOTI = value;
								if (_VariablesNamesForOOTI == null || _VariablesNamesForOOTI.Count == 0)
								{
										this.InitVariablesNamesForOOTI();
								}

								this.FillDynamicVariablesFromOOTI();
						}
				}

				/// <summary>
				/// Właściwość odczytująca (i w razie potrzeby wcześniej tworząca)
				/// listę dynamicznych parametrów na podstawie wyrażenia bieżącego.
				/// </summary>
				public IDictionary<string, DynamicParameter> DynamicParameters
				{
						// The dictionary is created from the current Source on first read and
						// reused until Source or SourceOrg changes; parsing throws
						// ArgumentException for an unterminated declaration or definition.
						get
						{
								if (this._dynamicParameters == null)
								{
										CreateDynamicParametersList();
								}
								return this._dynamicParameters;
						}
				}

				/// <summary>
				/// Właściwość do przekazywania listy DynamicParameter, które sa checked w PKiKA.
				/// </summary>
				public IList<object> CheckedIDs
				{
						get
						{
								return this._checkedIDs;
						}
						set
						{
								this._checkedIDs = value;
						}
				}

				#endregion

				/// <summary>
				/// Metoda przekazująca zmienne ze słownika do bieżących parametrów.
				/// </summary>
				/// <param name="dynamicParameters"></param>
				public void SetDynamicParametersValues(IDictionary<string, DynamicParameter> dynamicParameters)
				{
						// Reading the property builds the dictionary first if needed. Only names
						// present on both sides are updated, by copying the five value fields;
						// type, format and other parsed settings stay as they are, and extra keys
						// in the argument are ignored.
						if (this.DynamicParameters.Count > 0)
						{
								foreach (KeyValuePair<string, DynamicParameter> de in dynamicParameters)
								{
										DynamicParameter _dynv;
										if (this._dynamicParameters.TryGetValue(de.Key, out _dynv))
										{
												_dynv.BooleanValue = de.Value.BooleanValue;
												_dynv.Value = de.Value.Value;
												_dynv.DateTimeValue = de.Value.DateTimeValue;

												_dynv.ComplexValueID = de.Value.ComplexValueID;
												_dynv.ComplexValueCode = de.Value.ComplexValueCode;
										}
								}
						}
				}

				/// <summary>
				/// Metoda przekazująca zmienne z podanego słownika do listy.
				/// Domyślnie lista jest pusta.
				/// </summary>
				/// <param name="dynamicParameters"></param>
				public void AddDynamicParameters(IDictionary<string, DynamicParameter> dynamicParameters)
				{
						// Uses the field directly, so the dictionary must already exist, for
						// example after reading DynamicParameters. Parsed entries win over the
						// argument; only missing names are added, and the argument's
						// DynamicParameter instances are then shared by both dictionaries.
						foreach (KeyValuePair<string, DynamicParameter> de in dynamicParameters)
						{
								// jeżeli na liście nie ma podanej zmiennej, to wstawiana jest ona do listy
								// (w przeciwnym wypadku nie jest zmieniana, ponieważ lista wstępnie jest
								// wypełniana pustymi wartościami rozpoznanymi z wyrażenia
								DynamicParameter _dynv;
								if (!this._dynamicParameters.TryGetValue(de.Key, out _dynv))
								{
										this._dynamicParameters.Add(de.Key, de.Value);
								}
						}
				}

				#region "Metody obliczające wyrażenie"

				/// <summary>
				/// Metoda obliczająca podane wyrażenie na podstawie slownika parametrów dynamicznych
				/// i listy zaznaczonych rekordów.
				/// </summary>
				/// <param name="src"></param>
				/// <param name="dynamicParameters"></param>
				/// <param name="checkedIDs"></param>
				/// <returns></returns>
				public string Compute(string src, IDictionary<string, DynamicParameter> dynamicParameters, IList<object> checkedIDs)
				{
						if (src == null || string.IsNullOrEmpty(src))
								src = string.Empty;

						// Works on a local copy, so Source and _src stay unchanged, and LastError
						// is not cleared here.
						string _src = src;

						// Najpierw usun "szum".
						_src = this.RemoveBelkotFromSources(_src);

						// References are replaced before brace evaluation so expressions see
						// literal values; ReplaceQueryParameters also runs _ComputeStep1 after
						// each replacement it makes.
						_src = this.ReplaceQueryParameters(_src, dynamicParameters, checkedIDs);

						// d is false, so a block holding only a text parameter name is not wrapped
						// in apostrophes as it is for conditions.
						_src = _ComputeStep1(_src, dynamicParameters, checkedIDs, false);
						// oczyszczenie ze znaków specjalnych
						_src = this.UnEscapeOptimaHtmlText(_src);
						return _src;
				}


				/// <summary>
				/// Metoda obliczająca podane wyrażenie na podstawie slownika parametrów dynamicznych
				/// z uzyciem innych zmiennych.
				/// </summary>
				/// <param name="src"></param>
				/// <param name="dynamicParameters"></param>
				/// <param name="dynamicVariables"></param>
				/// <returns></returns>
				public string Compute(string src, IDictionary<string, DynamicParameter> dynamicParameters, IDictionary<string, DynamicVariable> dynamicVariables, IList<object> checkedIDs)
				{
						// Stored on the instance, so these variables stay in effect for later
						// calls; this overload does not run FillDynamicVariablesFromOOTI, so
						// object values in the new dictionary are not refreshed here.
						this.DynamicVariables = dynamicVariables;

						if (src == null || string.IsNullOrEmpty(src))
								src = string.Empty;

						string _src = src;

						// Najpierw usun "szum".
						_src = this.RemoveBelkotFromSources(_src);

						_src = this.ReplaceQueryParameters(_src, dynamicParameters, checkedIDs);

						_src = _ComputeStep1(_src, dynamicParameters, checkedIDs, false);
						// oczyszczenie ze znaków specjalnych
						_src = this.UnEscapeOptimaHtmlText(_src);
						return _src;
				}

				/// <summary>
				/// Metoda obliczająca podane wyrażenie na podstawie slownika parametrów dynamicznych
				/// z uzyciem innych zmiennych.
				/// </summary>
				/// <param name="src"></param>
				/// <param name="dynamicParameters"></param>
				/// <param name="dynamicVariables"></param>
				/// <returns></returns>
				public string Compute(string src, IDictionary<string, DynamicParameter> dynamicParameters, IDictionary<string, DynamicVariable> dynamicVariables, OptimaObjectTypeInfoClass _ooti)
				{
						// Z zaznaczeniami samego menadżera (CheckedIDs), jak wyrażenia liczone w ComputeHtmlString.
						return this.Compute(src, dynamicParameters, dynamicVariables, _ooti, this.CheckedIDs);
				}

				/// <summary>
				/// DynamicVariables must be assigned before OOTI, because the OOTI setter writes
				/// the object variables into whichever dictionary is current at that moment. After
				/// the setter the names list is no longer empty, so the check below is skipped and
				/// only Fill runs a second time.
				/// </summary>
				public string Compute(string src, IDictionary<string, DynamicParameter> dynamicParameters, IDictionary<string, DynamicVariable> dynamicVariables, OptimaObjectTypeInfoClass _ooti, IList<object> checkedIDs)
				{
						this.DynamicVariables = dynamicVariables;
						this.OOTI = _ooti;

						if (this._VariablesNamesForOOTI == null || this._VariablesNamesForOOTI.Count == 0)
						{
								this.InitVariablesNamesForOOTI();
						}
						FillDynamicVariablesFromOOTI();

						if (src == null || string.IsNullOrEmpty(src))
								src = string.Empty;

						string _src = src;

						// Najpierw usun "szum".
						_src = this.RemoveBelkotFromSources(_src);

						_src = this.ReplaceQueryParameters(_src, dynamicParameters, checkedIDs);

						_src = _ComputeStep1(_src, dynamicParameters, checkedIDs, false);
						// oczyszczenie ze znaków specjalnych
						_src = this.UnEscapeOptimaHtmlText(_src);
						return _src;
				}


				#region UzupełnianieGraficznegoHTMLoWartości

				/// <summary>
				/// Evaluates every top-level "{...}" block inside HTML and copies everything else
				/// verbatim, using the manager's own parameters, variables, OOTI and checked IDs. A
				/// character state machine keeps markup out of the evaluator: tags met inside an
				/// expression are set aside and written before its value, and HTML entities inside
				/// it are decoded first. For example "&lt;p&gt;{eNazwa}&lt;/p&gt;" yields
				/// "&lt;p&gt;", the value of eNazwa, then "&lt;/p&gt;".
				/// </summary>
				[System.ComponentModel.Localizable(false)]
				public string ComputeHtmlString(string srcHtml)
				{
						if (string.IsNullOrEmpty(srcHtml))
								return string.Empty;

						System.Text.StringBuilder result = new System.Text.StringBuilder();
						System.Text.StringBuilder bsHtml = new System.Text.StringBuilder();
						System.Text.StringBuilder bsExp = new System.Text.StringBuilder();
						System.Text.StringBuilder bsTag = new System.Text.StringBuilder();

						// Brace depth of the current expression; the expression ends when it drops
						// back to zero, so "{a{b}}" is evaluated as one block.
						Int32 nest = 0;
						// 0 - z tekstem
						// 1 - w tagu
						// 2 - w wyrażeniu
						// 3 - w start tag-u w wyrażeniu
						Int32 zkont = 0;
						char c;

						for (Int32 i = 0; i < srcHtml.Length; i++)
						{
								c = srcHtml[i];
								switch (zkont)
								{
										// A '<' switches to tag state and, not being '{', is
										// copied by the else branch; a '{' opens an expression and
										// goes into bsHtml rather than the result.
										case 0:
												if (c == '<')
														zkont = 1;
												if (c == '{')
												{
														nest += 1;
														zkont = 2;
														bsHtml.Append(c);
												}
												else
														result.Append(c);
												break;

										// Markup is copied unchanged up to '>', and braces inside
										// it are not counted, so a brace in an attribute never
										// opens an expression.
										case 1:
												if (c == '>')
														zkont = 0;
												result.Append(c);
												break;

										// bsHtml gathers the expression text including its braces,
										// while bsExp gathers the tags met inside it, which are
										// written out before the value.
										case 2:
												if (c == '<')
												{
														zkont = 3;
														bsExp.Append(c);
														bsTag = new System.Text.StringBuilder();
														bsTag.Append(c);
												}
												else
												{
														if (c == '{')
																nest += 1;
														if (c == '}')
																nest -= 1;

														bsHtml.Append(c);

														// The closing brace is already appended, so code
														// holds the whole "{...}" block that Compute
														// expects.
														if (nest == 0)
														{
																String code = bsHtml.ToString();

																// zamiana encji HTML w wyrażeniu na zwykłe znaki
																code = code.Replace("&lt;br&gt;", " ");
																code = code.Replace("&lt;br/&gt;", " ");

																// The "<br>" entities were replaced by spaces before
																// this general decoding so they cannot become real
																// tags in the code, and "&amp;" is decoded last so
																// "&amp;lt;" ends as "&lt;" rather than "<".
																code = code.Replace("&gt;", ">");
																code = code.Replace("&lt;", "<");
																code = code.Replace("&#39;", "'");
																code = code.Replace("&lsquo;", "'");
																code = code.Replace("&nbsp;", " ");
																code = code.Replace("&amp;", "&");

																code = code.Replace("<br>", " ");
																code = code.Replace("<br/>", " ");

																// Cleared before evaluation so the next expression
																// starts empty even when Compute throws.
																bsHtml.Clear();

																String newtext = "";
                                // Any exception is swallowed: the expression is replaced by
                                // nothing while the tags collected inside it are still written, so
                                // a broken expression vanishes from the output instead of stopping
                                // rendering.
                                try
                                {
                                    newtext = this.Compute(code, this.DynamicParameters, this.DynamicVariables, this.OOTI, this.CheckedIDs);
                                    // Line breaks in the value become "<br>" so they survive as
                                    // HTML.
                                    newtext = newtext.Replace(Environment.NewLine, "<br>");
                                }
                                catch
                                {
                                }

                                // Tags found inside the expression are emitted before its value,
                                // which keeps the surrounding markup balanced.
                                result.Append(bsExp);

																bsExp.Clear();
																result.Append(newtext);

																zkont = 0;
														}
												}
												break;

										// Inside a tag that interrupted an expression: characters
										// go to bsExp for output and to bsTag for the test below,
										// but never into the expression text.
										case 3:
												bsExp.Append(c);
												bsTag.Append(c);
												if (c == '>')
												{
														zkont = 2;
														String tagn = bsTag.ToString().ToLower().Trim();
														// Paragraph and span boundaries add a space to the
														// expression, so words on both sides of such a tag
														// do not run together; other tags, such as "<b>",
														// add nothing.
														if (tagn.Contains("<span>") || tagn.Contains("</span>") || tagn.Contains("<p>") || tagn.Contains("</p>") || tagn.Contains("<p ") || tagn.Contains("<span "))
																bsHtml.Append(" ");
												}
												break;
								}
						}

						// If the text ends while an expression is still open, its partial text and
						// the tags collected for it are not appended.
						return result.ToString();
				}

				#endregion
				/// <summary>
				/// Metoda obliczająca podane wyrażenie na podstawie list DynamicVariables
				/// i DynamicParameters.
				/// </summary>
				/// <returns></returns>
				public string Compute(string src)
				{
						// The text comes from the argument, but the parameter dictionary is parsed
						// from the manager's own Source, not from src; src must not be null, since
						// it is not normalised here.
						this._LastError = string.Empty;
						string _src = src;
						// Najpierw usun "szum".
						_src = this.RemoveBelkotFromSources(_src);

						_src = this.ReplaceQueryParameters(_src, this.DynamicParameters, this.CheckedIDs);

						_src = this._ComputeStep1(_src, this.DynamicParameters, this.CheckedIDs, false);
						// oczyszczenie ze znaków specjalnych
						_src = this.UnEscapeOptimaHtmlText(_src);

						return _src;
				}

				/// <summary>
				/// Metoda obliczająca wyrażenie z pola Source na podstawie pol
				/// DynamicParameters oraz DynamicVariables
				/// (pol ustawianych w konstruktorze lub we właściwościach).
				/// </summary>
				/// <returns></returns>
				public string Compute()
				{
						// Overwrites _src with the result, so a second call works on already
						// computed text. DynamicParameters is built on demand from the source
						// before it is stripped.
						this._LastError = string.Empty;
						IDictionary<string, DynamicParameter> _dynPars = this.DynamicParameters;
						_src = RemoveBelkotFromSources(_src);

						_src = this.ReplaceQueryParameters(_src, _dynPars, this._checkedIDs);

						_src = this._ComputeStep1(_src, _dynPars, this._checkedIDs, false);
						// oczyszczenie ze znaków specjalnych
						_src = this.UnEscapeOptimaHtmlText(_src);

						return _src;
				}

				/// <summary>
				/// Evaluates only the brace expressions of Source: whitespace is removed from each,
				/// and an expression for which Evaluate reports isResultOFIsEuqal as false stays as
				/// its original "{...}" text. Declarations, "??" references and "\{" escapes are
				/// not processed. The dictionary field is used without being built, and, as in
				/// Compute(), _src is overwritten with the result.
				/// </summary>
				public string ComputeForFileName()
				{
						this._LastError = string.Empty;
						_src = this._ComputeStep1(_src, this._dynamicParameters, this._checkedIDs, false, true);
						return _src;
				}


				/// <summary>
				/// Metoda obliczająca wyrażenie logiczne na podstawie podanych parametrow dynamicznych
				/// oraz listy zmiennych.
				/// </summary>
				/// <returns></returns>
				public bool ComputeBool(string src, IDictionary<string, DynamicParameter> dynamicParameters)
				{
						if (src == null || string.IsNullOrEmpty(src))
								src = string.Empty;

						string _src = src;

						// No declaration stripping and no unescaping here: the text goes straight
						// to parameter substitution and then to ComputeBoolStep1.
						_src = this.ReplaceQueryParameters(_src, dynamicParameters, this.CheckedIDs);

						return ComputeBoolStep1(_src, dynamicParameters);
				}


				/// <summary>
				/// Metoda obliczająca wyrażenie logiczne na podstawie podanych parametrow dynamicznych
				/// oraz listy zmiennych.
				/// </summary>
				/// <returns></returns>
				public bool ComputeBool(string src)
				{
						if (src == null || string.IsNullOrEmpty(src))
								src = string.Empty;

						string _src = src;

						// Parameters are parsed from Source, as in Compute(string).
						_src = this.ReplaceQueryParameters(_src, this.DynamicParameters, this.CheckedIDs);

						return this.ComputeBoolStep1(_src, this.DynamicParameters);
				}


				/// <summary>
				/// Metoda obliczająca wyrażenie logiczne z pola Source na podstawie parametrow dynamicznych
				/// oraz listy zmiennych.
				/// </summary>
				/// <returns></returns>
				public bool ComputeBool()
				{
						// Overwrites _src with the substituted text and reads the dictionary field
						// as is, so when the text holds references the dictionary must already
						// have been built by reading DynamicParameters.
						this._src = this.ReplaceQueryParameters(this._src, this._dynamicParameters, this.CheckedIDs);
						return this.ComputeBoolStep1(this._src, this._dynamicParameters);
				}

				public string ComputeExpressionsOnly(string src, IDictionary<string, DynamicParameter> dynamicParameters, IList<object> checkedIDs)
				{
						if (src == null || string.IsNullOrEmpty(src))
								src = string.Empty;

						string _src = src;

						_src = this.ReplaceQueryParameters(_src, dynamicParameters, checkedIDs);

						_src = this._ComputeStep1(_src, dynamicParameters, checkedIDs, false);

						return _src;
				}

				#endregion

				#region "Metody reobliczające DynamicParametery"

				/// <summary>
				/// Metoda reobliczająca listę dynamicznych parametrów (wykonuje
				/// repozycjonowanie odpowiednich wartości wszędzie tam gdzie są
				/// zasilane parametrami - elementy explorera, bramki, wydruki).
				/// </summary>
				/// <param name="inheriteValue"></param>
				/// <param name="_area"></param>
				/// <param name="_std"></param>
				/// <param name="_collection"></param>
				/// <param name="_id"></param>
				public void RecomputeDynamicParameters(bool inheriteValue, [System.ComponentModel.Localizable(false)] string _area, bool _std, bool _collection, int _id)
				{
						// Registry values are read with area, standard flag, collection flag and
						// id; the filter-area arguments are passed empty.
						_Recompute(inheriteValue, false, _area, _std, _collection, _id, string.Empty, string.Empty, string.Empty);
				}

				public void RecomputeDynamicParametersWithinFilterArea(bool inheriteValue, bool _std, string _procName, string _listName, string _filterName)
				{
						// Filter-area variant: registry values are located by procedure, list and
						// filter name instead of area and id.
						_Recompute(inheriteValue, true, string.Empty, _std, false, 0, _procName, _listName, _filterName);
				}

				/// <summary>
				/// With inheriteValue, each parameter takes its value from a DynamicVariable of the
				/// same name, else from the registry when it asks for that, else, if no registry
				/// value was set, from its ValueExpression when that refers to other parameters.
				/// Then, whatever inheriteValue is, the validation, hide, disable and upper-case
				/// expressions are evaluated as conditions and the format text is evaluated.
				/// Parameters are handled one at a time, so an expression sees the values already
				/// assigned earlier in the same pass.
				/// </summary>
				private void _Recompute(bool inheriteValue, bool filtersArea, string _area, bool _std, bool _collection, int _id,
														string _procName, string _listName, string _filterName)
				{
						// The dictionary is built from Source if needed; only values of existing
						// entries change, so the enumeration stays valid.
						IEnumerator<KeyValuePair<string, DynamicParameter>> enu = this.DynamicParameters.GetEnumerator();
						while (enu.MoveNext())
						{
								DynamicParameter _dpar = enu.Current.Value;
								bool _dodalem = false;

								// jesli mozna bylo pobrac wartosc parametru z istniejacego slownika
								// DynamicVariables
								if (inheriteValue)
								{
										// An inherited value takes priority; _dodalem then blocks
										// the registry and expression steps for this parameter.
										if (!_dodalem && _dynamicVariables != null && _dynamicVariables.ContainsKey(_dpar.Name))
										{
												DynamicVariable _dvar = null;
												if (this._dynamicVariables.TryGetValue(_dpar.Name, out _dvar))
												{
														this.DynVar2DynPar(_dvar, _dpar);
														_dpar.ValueSetByInheritance = true;
														_dodalem = true;
												}
										}

										// jesli nie mozna - wyciagnac reczne z rejestru wszelkie wartosci domyslne
										if (!_dodalem && _dpar.ValueReadFromRegistry)
										{
												// The registry is read for every non-inherited
												// parameter with ValueReadFromRegistry; the next
												// step checks ValueReadFromRegistrySet before
												// computing a value.
												if (filtersArea)
														_dpar.ReadValueFromRegistryFiltersArea(_std, _procName, _listName, _filterName);
												else
														_dpar.ReadValueFromRegistry(_area, _std, _collection, _id);
										}

										if (!_dodalem && !_dpar.ValueReadFromRegistrySet)
										{
												// jesli parametr ma okreslone wyrazenie (najprawdopodobniej jest zapytaniem
												// o liste) to trzeba przeliczyc jego wartosc
												if (_dpar.ValueExpressionContainsParametersCalls)
												{
														// Runs the full Compute pipeline against this
														// manager's own dictionary and checked IDs, so
														// references to other parameters resolve to their
														// current values.
														_dpar.Value = this.Compute(_dpar.ValueExpression, this._dynamicParameters, this._checkedIDs);
														// For date and time types the computed text is
														// treated as a number and converted by evaluating
														// Cla2DateTime(...) with this manager's variables; a
														// null value yields the call "Cla2DateTime()".
														if (_dpar.ValueType == DynamicParameterValueType.Date || _dpar.ValueType == DynamicParameterValueType.Time || _dpar.ValueType == DynamicParameterValueType.DateTime)
														{
																// do operacji na wartościach dat czasu musimy mieć listę zmiennych
																DynamicExpression _exp = new DynamicExpression(_login);
																_exp.DynamicVariables = this.DynamicVariables;
																// dane liczbowe datetime trzeba przekonwertować na datetime natywne
																_dpar.DateTimeValue = Convert.ToDateTime(_exp.Evaluate("Cla2DateTime(" + _dpar.Value?.ToString() + ")", this.DynamicVariables, false));
														}
												}
										}
								}

								// parametr moze miec tez wyrazenie validation - sprawdzic je
								if (_dpar.ValidationExpression != null)
								{
										// Conditions go through ComputeBool, where a block holding
										// only a text parameter name is quoted before
										// EvaluateCondition.
										_dpar.ValidationResult = this.ComputeBool(_dpar.ValidationExpression, this._dynamicParameters);
								}

								// może mieć także ewentualne przeliczanie formatu
								if (_dpar.HideExpression != null)
								{
										_dpar.Hidden = this.ComputeBool(_dpar.HideExpression, this._dynamicParameters);
								}

								if (_dpar.DisableExpression != null)
								{
										_dpar.Disabled = this.ComputeBool(_dpar.DisableExpression, this._dynamicParameters);
								}

								if (_dpar.UpperCaseExpression != null)
								{
										_dpar.UpperCase = this.ComputeBool(_dpar.UpperCaseExpression, this._dynamicParameters);
								}

								if (_dpar.FormatExpression != null)
								{
										// ComputeExpressionsOnly keeps escaped braces escaped in
										// the format.
										_dpar.Format = this.ComputeExpressionsOnly(_dpar.FormatExpression, this._dynamicParameters, this._checkedIDs);
								}
								else
								{
										// Without a FormatExpression the Format text itself is
										// evaluated and overwritten, so its expressions are
										// replaced by values on the first pass and later passes
										// see only the result.
										_dpar.Format = this.ComputeExpressionsOnly(_dpar.Format, this._dynamicParameters, this._checkedIDs);
								}
						}
				}

				#endregion

				#region "Metody narzędziowe"

				/// <summary>
				/// Copies a variable into a parameter, converting between their value types. A date
				/// variable feeding a numeric parameter goes through ToLegacyDate, and
				/// DateTimeValue comes either from the date or from an integer read through
				/// ToDateTimeFromClarion. Complex, text and integer variables also fill
				/// ComplexValueID or ComplexValueCode, and a text variable feeding a date parameter
				/// is parsed as "Y-M-D" or "Y-M-D h:m:s[.f]". Conversion failures are swallowed and
				/// leave the earlier field values in place.
				/// </summary>
				public void DynVar2DynPar(DynamicVariable _dv, DynamicParameter _dp)
				{
						if (_dv.ValueType == DynamicVariableValueType.Date)
						{
								if (_dp.ValueType == DynamicParameterValueType.DecimalNumber
								||  _dp.ValueType == DynamicParameterValueType.IntegerNumber)
								{
										_dp.Value = _dv.DateTimeValue.ToLegacyDate();
								}
								else
								{
										_dp.Value = _dv.Value;
								}
						}
						else
						{
								_dp.Value = _dv.Value;
						}

						_dp.BooleanValue = _dv.BooleanValue;

						if (_dv.ValueType == DynamicVariableValueType.Date)
						{
								_dp.DateTimeValue = _dv.DateTimeValue;
						}
						else
						{
								// A non-date variable is tried as an integer date; a value that
								// does not convert keeps the parameter's previous DateTimeValue.
								try { _dp.DateTimeValue = Convert.ToInt32(_dv.Value).ToDateTimeFromClarion(); }
								catch { }
						}

						if (_dv.ValueType == DynamicVariableValueType.Complex)
						{
								_dp.ComplexValueID = _dv.ComplexValueID;
								_dp.ComplexValueCode = _dv.ComplexValueCode;
						}
						else if (_dv.ValueType == DynamicVariableValueType.Text)
						{
								// A null text value gives an empty code rather than null.
								_dp.ComplexValueCode = _dv.Value != null ? Convert.ToString(_dv.Value) : string.Empty;
						}
						else if (_dv.ValueType == DynamicVariableValueType.IntegerNumber)
						{
								// A null value gives ID 0; a value that does not convert leaves
								// the ID unchanged.
								try { _dp.ComplexValueID = _dv.Value != null ? Convert.ToInt32(_dv.Value) : 0; }
								catch { }
						}
						// dla parametrów datowych wartość tekstowa zmiennej jest zamieniana na datę
						if (_dp.ValueType == DynamicParameterValueType.Date || _dp.ValueType == DynamicParameterValueType.DateTime)
						{
								if (_dv.ValueType == DynamicVariableValueType.Text)
								{
										// wartosc zapisana jest w postaci yyyy-m-d h:m:s.fff
										// np. 2013-09-04 07:05:04.400
										try
										{
												string sDVVal = Convert.ToString(_dv.Value);
												// 16 characters is the length of the shortest
												// accepted full form, with a four-digit year and
												// single digits elsewhere. Date and time split at
												// the first space, and the fraction after '.' is
												// read as a whole number of milliseconds, so ".4"
												// gives 4 ms and ".400" gives 400 ms.
												if (sDVVal.Length >= "2013-9-1 7:3:5.4".Length)
												{
														Int32 spaceind = sDVVal.IndexOf(" ");
														if (spaceind >= 0)
														{
																string[] ymdpart = sDVVal.Sub(0, spaceind).Split('-');
																Int32 colind = sDVVal.IndexOf(":", spaceind);
																if (colind >= 0)
																{
																		Int32 poksind = sDVVal.IndexOf(".", colind);
																		Int32 sDVValLen = sDVVal.Length;
																		// Without a '.', the time runs to the end of the
																		// string; at least one character must follow the
																		// first colon.
																		if (poksind >= 0 || (colind + 1) < sDVVal.Length)
																		{
																				string[] hmspart;
																				if (poksind >= 0)
																						hmspart = sDVVal.Sub(spaceind + 1, poksind - spaceind - 1).Split(':');
																				else
																						hmspart = sDVVal.Sub(spaceind + 1, sDVValLen - spaceind - 1).Split(':');

																				Int32 Y = Convert.ToInt32(ymdpart[0]);
																				Int32 M = Convert.ToInt32(ymdpart[1]);
																				Int32 D = Convert.ToInt32(ymdpart[2]);

																				Int32 h = Convert.ToInt32(hmspart[0]);
																				Int32 m = Convert.ToInt32(hmspart[1]);
																				Int32 s = Convert.ToInt32(hmspart[2]);

																				Int32 x = 0;
																				if (poksind >= 0)
																				{
																						x = Convert.ToInt32(sDVVal.Sub(poksind + 1));
																				}
																				// Out-of-range parts such as month 13, second 60 or
																				// more than 999 ms make the DateTime constructor
																				// throw, and the catch below swallows it.
																				_dp.DateTimeValue = new DateTime(Y, M, D, h, m, s, x);
																		}
																}
														}
												}
												// This parse also runs for full date-time strings:
												// splitting the whole text on '-' leaves the time
												// inside the third part, Convert.ToInt32 throws, and
												// the value set above stays. A plain "Y-M-D" string
												// of at least 8 characters skipped the first block
												// and is handled only here.
												if (sDVVal.Length >= "2013-9-1".Length)
												{
														string[] ymdpart = sDVVal.Split('-');
														Int32 Y = Convert.ToInt32(ymdpart[0]);
														Int32 M = Convert.ToInt32(ymdpart[1]);
														Int32 D = Convert.ToInt32(ymdpart[2]);
														_dp.DateTimeValue = new DateTime(Y, M, D);
												}
										}
										catch { }
								}
						}
						// Set for every variable, even when a conversion above failed.
						_dp.ValueSetByInheritance = true;
				}

				/// <summary>
				/// Removes one copy of surroundBy from the start and then one from the end,
				/// optionally ignoring case: "{a}" with "{" becomes "a}", and a second call with
				/// "}" gives "a". When the start removal leaves the string shorter than surroundBy,
				/// the end test is skipped, so "{" with "{" gives "".
				/// </summary>
				public string RemoveSurroundingStrings(string src, [System.ComponentModel.Localizable(false)] string surroundBy, bool noCase)
				{
						string s = src;

						Int32 srcLen = src.Length;
						Int32 surroundByLen = surroundBy.Length;
						// Empty text, an empty surroundBy or one longer than the text returns the
						// text unchanged.
						if ((srcLen * surroundByLen) == 0 || srcLen < surroundByLen)
								return s;

						// tylko jednokrotne - nie ma potrzeby zapetlac tej metody, bo to
						// jedynie metoda narzedziowa usuwajaca trywialne zdania, ewentualne
						// powtorne jej wywolania ZALEZNE beda od wywolujacego
						if (noCase)
						{
								if (s.Substring(0, surroundByLen).ToUpper() == surroundBy.ToUpper())
										s = s.Substring(surroundByLen);

								srcLen = s.Length;
								if (srcLen >= surroundByLen && s.Substring(srcLen - surroundByLen, surroundByLen).ToUpper() == surroundBy.ToUpper())
										s = s.Substring(0, srcLen - surroundByLen);

						}
						else
						{
								if (s.Substring(0, surroundByLen) == surroundBy)
										s = s.Substring(surroundByLen);

								srcLen = s.Length;
								if (srcLen >= surroundByLen && s.Substring(srcLen - surroundByLen, surroundByLen) == surroundBy)
										s = s.Substring(0, srcLen - surroundByLen);
						}

						return s;
				}

				/// <summary>
				/// Strips at most one leading '{' and one trailing '}'; strings shorter than two
				/// characters come back unchanged, and "{}" becomes "".
				/// </summary>
				public string RemoveSurroundingExpressionTerminators(string src)
				{
						string s = src;

						if (s.Length < 2)
								return s;

						if (s.Substring(0, 1) == "{")
								s = s.Substring(1);

						if (s.Substring(s.Length - 1) == "}")
								s = s.Substring(0, s.Length - 1);

						return s;
				}

				/// <summary>
				/// Metoda znajduje koniec nazwy parametru dynamicznego zaczynającej się od podanego
				/// miejsca - pozycję ostatniego znaku przed najbliższym separatorem leżącym poza tekstem.
				/// </summary>
				/// <param name="findIn"></param>
				/// <param name="startFrom"></param>
				/// <returns></returns>
				[System.ComponentModel.Localizable(false)]
				public Int32 FindDynamicParameterEOV(String findIn, Int32 startFrom)
				{
						// The result starts at the last index and is lowered to the character just
						// before the earliest separator found outside quotes from startFrom. For
						// "^^ABC+1" from index 2, '+' at 5 gives 4, so the name is "ABC".
						Int32 endi = findIn.Length - 1;

						Int32 _findAt;
						string[] findeds = new string[] { " ", ")", "{", "}", "+", "-", "*", "\\", "/", "^", "=", ",", ";", "|", "<", ">", "\r", "\n" };
						foreach (string _findStr in findeds)
						{
								_findAt = this.FindOutsideText(_findStr, findIn, startFrom);
								if (((_findAt >= 0) && (((_findAt - 1) < endi))))
								{
										endi = _findAt - 1;
								}
						}

						// When the character at the result is itself separator-like, for example a
						// trailing '%' that is not in the list above, the end moves back one more,
						// so "^^ABC%" ends at index 4; empty text gives -1.
						if (endi >= 0)
						{
								Char endc = findIn.ToCharArray()[endi];
								endc.ToString();
								endc = findIn.ToCharArray()[endi];
								string endcs = endc.ToString();
								if (endcs != null)
								{
										Int32 apol = endcs.Length;
										if (apol == 1)
										{
												endc = endcs[0];
												switch (endc)
												{
														case ' ':
														case '%':
														case '*':
														case '+':
														case ',':
														case '-':
														case '/':
														case ';':
														case '<':
														case '>':
														case '\\':
														case '^':
														case '|':
														case '}':
																endi--;
																break;
												}
										}
								}
						}

						return endi;
				}

				/// <summary>
				/// Metoda znajduje określony string poza stringami w ''.
				/// </summary>
				/// <param name="findStr"></param>
				/// <param name="inStr"></param>
				/// <param name="startFrom"></param>
				/// <returns>Metoda zwraca pozycję znalezionego stringu</returns>
				[System.ComponentModel.Localizable(false)]
				public Int32 FindOutsideText(string findStr, string inStr, Int32 startFrom)
				{
						// The apostrophe is the text delimiter by default.
						return this.FindOutsideText(findStr, inStr, startFrom, "'");
				}

				/// <summary>
				/// Metoda znajduje określony string poza stringami w podanych znakach delimiterów.
				/// </summary>
				/// <param name="findStr"></param>
				/// <param name="inStr"></param>
				/// <param name="startFrom"></param>
				/// <returns>Metoda zwraca pozycję znalezionego stringu</returns>
				[System.ComponentModel.Localizable(false)]
				public Int32 FindOutsideText(string findStr, string inStr, Int32 startFrom, string _delimiter)
				{
						// Scans forward from startFrom, toggling an in-text flag at each delimiter
						// and testing findStr only while outside text; a '{' or '}' preceded by a
						// backslash is not a match. Searching "}" in "{'a}'}" from 0 skips the
						// quoted '}' at 3 and returns 5, and -1 means no match. The flag starts as
						// "outside" at startFrom, so starting inside a quoted part inverts it.
						Int32 f = -1;
						Int32 i = startFrom;
						bool ei = false;
						Int32 loi = inStr.Length;
						Int32 lfs = findStr.Length;

						while (i + lfs <= loi)
						{
								if (inStr.Substring(i, 1) == _delimiter)
								{
										// In JS and JE a delimiter preceded by one backslash does
										// not toggle the flag, but one preceded by two backslashes
										// does.
										if (this.ScriptLanguageType == ScriptLanguageType.JS || this.ScriptLanguageType == ScriptLanguageType.JE)
										{
												// w JS delimiter poprzedzony znakiem \ nie otwiera ani nie zamyka tekstu
												if (i > 0 && ((inStr.Substring(i - 1, 1) != @"\") || ((i > 1 && inStr.Substring(i - 2, 1) == @"\"))))
												{
														ei = !ei;
												}
										}
										else
										{
												ei = !ei;
										}
								}
								if (!ei)
								{
										// Testing after the toggle lets findStr "'" match at a
										// closing quote, where the flag has just turned off, but
										// never at an opening one.
										if (inStr.Substring(i, findStr.Length) == findStr)
										{
												if (findStr == "{" || findStr == "}")
												{
														// { lub } poprzedzone przez "\" nie są delimiterami
														if ((i == 0) || (inStr.Substring(i - 1, 1) != "\\"))
														{
																f = i;
																break;
														}
												}
												else
												{

														f = i;
														break;
												}
										}
								}

								i += 1;
						}


						// doliczenie pozostałych delimiterów do końca tekstu
						if ((i + lfs) > loi)
						{
								// Reached only when nothing was found: the last characters the
								// main loop could not test are still counted, with a plain toggle,
								// so an odd number of delimiters is noticed.
								while (i < loi)
								{
										if (inStr.Substring(i, 1) == _delimiter)
										{
												ei = !ei;
										}
										i += 1;
								}
						}

						// An unbalanced delimiter is recorded only when no earlier error exists;
						// the returned position is unaffected.
						if (ei && this._LastError == string.Empty)
						{
								this._LastError = string.Format(ParametryDynamiczne_Resources.Brakujący_delimiter_tekstu, _delimiter);
						}

						return f;
				}

				/// <summary>
				/// Metoda odwrócona do FindOutsideText.
				/// </summary>
				/// <param name="findStr"></param>
				/// <param name="inStr"></param>
				/// <param name="startFrom"></param>
				/// <returns>Metoda zwraca pozycję znalezionego stringu</returns>
				[System.ComponentModel.Localizable(false)]
				public Int32 FindOutsideTextRev(string findStr, string inStr, Int32 startFrom)
				{
						// Mirror of FindOutsideText that scans backward from startFrom and always
						// uses the apostrophe; when nothing matches it returns inStr.Length, not
						// -1, so callers must test for that value.
						Int32 f = inStr.Length;
						Int32 i = startFrom;
						bool ei = false;							// znaleziono apostrof
						Int32 loi = inStr.Length;
						Int32 lfs = findStr.Length;

						// uzupełnienie ewentualnych problemów z przekazanym bzdurnym podciągiem startowym
						if (i > (loi - findStr.Length))
								i = loi - findStr.Length;

						while (i >= 0)
						{
								if (inStr.Substring(i, 1) == "'")
								{
										ei = !ei;
								}
								if (!ei)
								{
										if (inStr.Substring(i, findStr.Length) == findStr)
										{
												if (findStr == "{" || findStr == "}")
												{
														// w parametrach wyrazen moze sie zdarzyc, iz { jest znakiem nie-delimiterem, takie przypadki
														// oznaczone sa przez poprzedzenie ich "\"
														if ((i == 0) || (inStr.Substring(i - 1, 1) != "\\"))
														{
																f = i;
																break;
														}
												}
												else
												{
														f = i;
														break;
												}
										}
								}

								i -= 1;
						}


						// doliczenie pozostałych apostrofów do początku tekstu
						if (i > 0)
						{
								// Unlike the forward search, this count also runs after a match,
								// so an unbalanced apostrophe before the match is reported too.
								while (i > 0)
								{
										if (inStr.Substring(i, 1) == "'")
										{
												ei = !ei;
										}
										i -= 1;
								}
						}

						if (ei && this._LastError == string.Empty)
						{
								this._LastError = ParametryDynamiczne_Resources.Brakujacy_apostrof;
						}
						return f;
				}

				/// <summary>
				/// Metoda wstawia wartości zmiennych tekstowych jeśli wyrażenie jest danego typu.
				/// </summary>
				/// <param name="str"></param>
				/// <returns></returns>
				public string WstawZmienneTekstowe(string str)
				{
						// Expands text variables in three passes: collect every "@TXT ^NAME=value
						// TXT@" declaration, remove all declarations, then replace each "^^NAME"
						// with its value. Names are trimmed and upper-cased, so references are
						// case-insensitive, while values are kept exactly, spaces included. For
						// "@TXT ^X = abc TXT@" the name is "X" and the value is " abc".
						string s = str;

						// słownik przechowujący wartości zmiennych tekstowych
						IDictionary<string, string> vars = new Dictionary<string, string>();

						// A separate helper instance does the searching, so its quote rules follow
						// its own default ScriptLanguageType, and any delimiter error lands in its
						// LastError, not in this one's.
						DynamicExpressionManager _exp = new DynamicExpressionManager();

						// szukanie kolejnych deklaracji zmiennych tekstowych
						Int32 lastPos = 0;
						while (true)
						{
								Int32 _pos = _exp.FindOutsideText("@TXT ", s, lastPos);
								if (_pos < 0)
										break;

								// Each declaration must end with " TXT@" and hold '^' and then '='
								// before that end; otherwise ArgumentException is thrown.
								Int32 _posE = _exp.FindOutsideText(" TXT@", s, _pos);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Niepoprawna_deklaracja_zmiennej_tekstowej_brak_końca_deklaracji);
								}

								Int32 _posK = _exp.FindOutsideText("^", s, _pos);
								if (_posK < 0 || _posK > _posE)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Niepoprawna_deklaracja_zmiennej_tekstowej_brak_początku_nazwy_zmiennej);
								}

								_posK += 1;

								Int32 _posV = _exp.FindOutsideText("=", s, _posK);
								if (_posV < 0 || _posV > _posE)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Niepoprawna_deklaracja_zmiennej_tekstowej_brak_separatora_nazwy_zmiennej_od_jej_wartości);
								}

								_posV += 1;

								string _varName = s.Substring(_posK, _posV - 1 - _posK).Trim().ToUpper();
								string _varValue = s.Substring(_posV, _posE - _posV);

								// A repeated name keeps its first value; the exception from Add is
								// ignored.
								try
								{
										vars.Add(_varName, _varValue);
								}
								catch (Exception)
								{
								}

								lastPos = _posE + 1;
						}

						if (vars.Count == 0)
								return s;

						// usunięcie wszystkich deklaracji z wyrażenia
						lastPos = 0;
						// The search stays at 0 because each declaration found is cut out before
						// the next search.
						while (true)
						{
								Int32 _pos = _exp.FindOutsideText("@TXT ", s, lastPos);
								if (_pos < 0)
										break;

								Int32 _posE = _exp.FindOutsideText(" TXT@", s, _pos);
								if (_posE < 0)
								{
										// niekompletna deklaracja - pomijamy ją
										lastPos = _pos + ("@TXT ").Length;
										continue;
								}

								_posE += (" TXT@").Length;

								if (_pos == 0)
								{
										// wyrażenie zaczyna się od deklaracji zmiennej tekstowej
										s = s.Substring(_posE);
								}
								else
								{
										// One character immediately before the declaration is
										// removed along with it; a declaration at position 0 has
										// none.
										s = s.Substring(0, _pos - 1) + s.Substring(_posE);
								}
						}

						// wstawienie zmiennych tekstowych
						lastPos = 0;
						// lastPos is not moved after a replacement, so a substituted value is
						// scanned again and may expand further "^^" references, while an unknown
						// name is passed by moving one character on. With X = " abc", "1+^^X"
						// becomes "1+ abc".
						while (true)
						{
								Int32 _pos = _exp.FindOutsideText("^^", s, lastPos);
								if (_pos < 0)
										break;

								_pos += 2;

								Int32 _posE = _exp.FindDynamicParameterEOV(s, _pos);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Niepoprawne_odwołanie_do_zmiennej_tekstowej_brak_końca_odwołania);
								}

								string _varName = s.Substring(_pos, _posE - _pos + 1).ToUpper();
								string _varValue;

								if (vars.TryGetValue(_varName, out _varValue))
								{
										s = s.Substring(0, _pos - 2) + _varValue + s.Substring(_posE + 1);
								}
								else
								{
										lastPos = _pos + 1;
								}
						}

						return s;
				}
				#endregion

				#region "Konwertowanie stringów na wartości"
				/// <summary>
				/// dt changes only when Str2YMD recognises the text; otherwise the caller's value
				/// stays.
				/// </summary>
				public void Str2Date(string val, ref DateTime dt)
				{
						Int32 Y, M, D;
						if (this.Str2YMD(val, out Y, out M, out D))
						{
								dt = new DateTime(Y, M, D);
						}
				}

				/// <summary>
				/// The time is placed on the fixed date that Str2YMD uses as its default, the same
				/// date part ReplaceQueryParameter writes for Time values.
				/// </summary>
				public void Str2Time(string val, ref DateTime dt)
				{
						Int32 h, m, s, ms;
						if (this.Str2HMSmS(val, out h, out m, out s, out ms))
						{
								dt = new DateTime(1899, 12, 30, h, m, s, ms);
						}
				}

				/// <summary>
				/// One space-separated block is parsed as a date only; two blocks need both a valid
				/// date and a valid time; in every other case dt is left untouched.
				/// </summary>
				public void Str2DateTime(string val, ref DateTime dt)
				{
						string[] block = Convert.ToString(val).Split(' ');

						Int32 Y = 0, M, D;
						if (block.Length == 1)
								if (Str2YMD(val, out Y, out M, out D))
								{
										dt = new DateTime(Y, M, D);
								}

						if (block.Length == 2)
						{
								Int32 h, m, s, ms;
								Int32 D1, M1, Y1;
								bool isDate = Str2YMD(block[0], out Y1, out M1, out D1);
								bool isTime = Str2HMSmS(block[1], out h, out m, out s, out ms);

								if (isDate && isTime)
								{
										dt = new DateTime(Y1, M1, D1, h, m, s, ms);
								}
						}
				}


				/// <summary>
				/// Accepts "Y-M-D" or a five-character day number converted through
				/// ToDateTimeFromClarion; anything else returns false with the fixed default date
				/// in the out values. Non-numeric parts make Convert.ToInt32 throw rather than
				/// return false.
				/// </summary>
				public bool Str2YMD(string val, out Int32 Y, out Int32 M, out Int32 D)
				{
						bool result = false;
						Y = 1899;
						M = 12;
						D = 30;

						string[] block = val.Split('-');
						if (block.Length == 3)
						{
								Y = Convert.ToInt32(block[0]);
								M = Convert.ToInt32(block[1]);
								D = Convert.ToInt32(block[2]);
								result = true;
						}
						else
						{
								if (block.Length == 1 && val.Length == 5)
								{
										DateTime dt = Convert.ToInt32(val).ToDateTimeFromClarion();
										Y = dt.Year;
										M = dt.Month;
										D = dt.Day;
										result = true;
								}
						}

						return result;
				}

				/// <summary>
				/// Accepts "h:m:s" or "h:m:s.f"; the fraction is read as a whole number, so ".5"
				/// gives 5 and ".500" gives 500 milliseconds, and any other shape returns false
				/// with all parts 0.
				/// </summary>
				public bool Str2HMSmS(string val, out Int32 h, out Int32 m, out Int32 s, out Int32 ms)
				{
						bool result = false;
						h = 0;
						m = 0;
						s = 0;
						ms = 0;

						string[] block = val.Split(':');
						if (block.Length == 3)
						{
								h = Convert.ToInt32(block[0]);
								m = Convert.ToInt32(block[1]);

								string[] block2 = Convert.ToString(block[2]).Split('.');
								s = Convert.ToInt32(block2[0]);
								ms = 0;
								if (block2.Length == 2)
								{
										ms = Convert.ToInt32(block2[1]);
								}
								result = true;
						}

						return result;
				}

				#endregion


				#region "Metody prywatne"

				/// <summary>
				/// Metoda przeprowadza fazę tworzenia listę dynamicznych parametrów na podstawie
				/// wyrażenia (również parametry z definicjami).
				/// </summary>
				private void CreateDynamicParametersList()
				{
						// Parses the current Source into a new dictionary with two loops over a
						// local copy, first "@PAR ... PAR@" declarations and then "?@ ... @?"
						// definitions. Each block found becomes a DynamicParameter and is cut out
						// of the copy, so every search restarts at 0 and each loop ends when no
						// block remains; _src itself is not changed.
						if (this._dynamicParameters != null)
						{
								this._dynamicParameters.Clear();
								this._dynamicParameters = null;
						}

						this._dynamicParameters = new Dictionary<string, DynamicParameter>();

						// parametr typu @PAR ... PAR@
						string _src = this._src;

						Int32 _pos = 0;
						Int32 _posE;
						// Counts blocks from 1 so that EOL and ABC may repeat: an EOL found as the
						// second block is stored as "EOL2".
						Int32 _counter = 0;
						while (true)
						{
								_counter += 1;
								_pos = this.FindStartOfParametersParts(_src, 0);
								if (_pos < 0)
										break;

								// The end is the index just past " PAR@", or the position before a
								// following "@PAR " that starts first; -1 means the declaration is
								// unterminated.
								_posE = this.FindEndOfParametersParts(_src, _pos + 1);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Brak_zakończenia_deklaracji_parametru_dynamicznego);
								}

								// The text excludes the character at _posE, the same range
								// RemoveBelkotFromSources cuts out.
								DynamicParameter _dynPar = new DynamicParameter(_src.Substring(_pos, _posE - _pos), this.DynamicVariables, _checkedIDs);

                if (_dynPar.Name == "EOL")
                {
                    this._dynamicParameters.Add(_dynPar.Name + _counter.ToString(), _dynPar);
                }
                else if (_dynPar.Name == "ABC")
                {
                    this._dynamicParameters.Add(_dynPar.Name + _counter.ToString(), _dynPar);
                }
                else
                {
                    // Other names keep their first declaration; later duplicates are dropped.
                    try
                    {
                        this._dynamicParameters.Add(_dynPar.Name, _dynPar);
                    }
                    catch (Exception)
                    {
                        // Parametr już istnieje w słowniku ignorujemy
                    }
                }
							
								// For "@PAR a PAR@x", _pos is 0 and _posE is 11, leaving "x".
								_src = _src.Substring(0, _pos) + _src.Substring(_posE, _src.Length - _posE);
						}

						_pos = 0;
						while (true)
						{
								_pos = this.FindStartOfParameterDefinition(_src, 0);
								if (_pos < 0)
										break;

								// _posE is inclusive here, being the closing '?' or the last
								// character of the value after ':', hence the +1 in both
								// substrings.
								_posE = this.FindEndOfParameterDefinition(_src, _pos + 1);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Brak_zakończenia_definicji_parametru_dynamicznego);
								}

								DynamicParameter _dynPar = new DynamicParameter(_src.Substring(_pos, _posE - _pos + 1), this.DynamicVariables,_checkedIDs);
                try
                {
                    this._dynamicParameters.Add(_dynPar.Name, _dynPar);
                }
                catch (Exception)
                {
                    // Parametr już istnieje w słowniku ignorujemy
                }
                _src = _src.Substring(0, _pos) + _src.Substring(_posE + 1, _src.Length - _posE - 1);

						}
				}

				/// <summary>
				/// Metoda usuwa belkot w deklaracjach parametrów dynamicznych.
				/// </summary>
				/// <param name="a"></param>
				/// <returns></returns>
				private string RemoveBelkotFromSources(string a)
				{
						// Removes every "@PAR ... PAR@" declaration with the same cut as
						// CreateDynamicParametersList but without creating parameters, so
						// evaluation sees only the remaining text; an unterminated declaration
						// throws ArgumentException.
						string _src = a;

						// Najpierw usun "szum".
						Int32 _pos = 0;
						Int32 _posE;
						while (true)
						{
								_pos = this.FindStartOfParametersParts(_src, 0);
								if (_pos < 0)
										break;

								_posE = this.FindEndOfParametersParts(_src, _pos + 1);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Brak_zakończenia_deklaracji_parametru_dynamicznego);
								}
								_src = _src.Substring(0, _pos) + _src.Substring(_posE, _src.Length - _posE);
						}

						return _src;
				}

				/// <summary>
				/// Metoda podstawia wartości parametrów w odwołaniach typu zapytanie o listę
				/// oraz w definicjach parametrów.
				/// </summary>
				/// <param name="a"></param>
				/// <returns></returns>
				private string ReplaceQueryParameters(string a, IDictionary<string, DynamicParameter> b, IList<object> c)
				{
						// Replaces "??NAME" references and then inline "?@ ... @?" definitions
						// with formatted values from b. After each replacement the whole text runs
						// through _ComputeStep1 and the search restarts at 0, so brace expressions
						// are already evaluated here and a substituted value is scanned again.
						// Names missing from b, definitions whose parameter has a null value and
						// values that format to null are left as written.
						string _src = a;
						Int32 _pos = 0;
						Int32 _posE;
						string _paramName;
						string _paramFormat;

						while (true)
						{
								_pos = this.FindStartOfQueryForAList(_src, _pos);
								if (_pos < 0)
										break;

								// The name runs from after "??" to the character before the next
								// separator outside quotes; unlike FindDynamicParameterEOV, the
								// list has no backslash or '^', includes '"', and there is no
								// final step back.
								_posE = this.FindEndOfQueryForAList(_src, _pos + 2);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Brak_zakończenia_odwołania_do_parametru_dynamicznego);
								}

								// przeszukanie deklaracji w poszukiwaniu nazwy parametru
								_paramName = _src.Substring(_pos + 2, _posE - _pos - 2 + 1).ToUpper();

								// usunięcie przedrostków formatujących z deklaracji parametru
								_paramFormat = RemoveBelkotFromSources(ref _paramName, false);

								DynamicParameter _dynPar;
								// Format prefixes were stripped from the reference and collected
								// first, so "??_QDATA" looks up DATA with format "_Q".
								if (!b.TryGetValue(_paramName, out _dynPar))
								{
										// An unknown name stays in the text, and the search
										// continues from the reference's last character.
										_pos = _posE;
										continue;
								}

								string _val = this.ReplaceQueryParameter(_dynPar, _paramFormat);
								if (_val == null)
								{
										_pos = _posE;
										continue;
								}

								_src = _src.Substring(0, _pos) + _val + _src.Substring(_posE + 1, _src.Length - _posE - 1);

								// po podstawieniu wartości parametru całe wyrażenie
								// jest obliczane ponownie
								_src = this._ComputeStep1(_src, b, c, false);
								_pos = 0;
						}

						_pos = 0;

						while (true)
						{
								_pos = this.FindStartOfParameterDefinition(_src, _pos);
								if (_pos < 0)
										break;

								_posE = this.FindEndOfParameterDefinition(_src, _pos + 2);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Brak_zakończenia_definicji_parametru_dynamicznego);
								}

								// odczytanie nazwy parametru dynamicznego
								DynamicParameter _dynPar = new DynamicParameter(_src.Substring(_pos, _posE - _pos + 1), this.DynamicVariables, _checkedIDs);

								// The definition is parsed only to learn the parameter name;
								// value, type and format come from the entry already in b.
								DynamicParameter _dp;
								if (!b.TryGetValue(_dynPar.Name, out _dp) || _dp.Value == null)
								{
										_pos = _posE;
										continue;
								}

								string _format = _dp.Format;
								// Format flags are read as suffixes of the parameter's Format; a
								// local copy is passed by ref, so _dp.Format itself keeps its
								// text.
								_paramFormat = RemoveBelkotFromSources(ref _format, true);
								string _val = this.ReplaceQueryParameter(_dp, _paramFormat);

								if (_val == null)
								{
										_pos = _posE;
										continue;
								}

								_src = _src.Substring(0, _pos) + _val + _src.Substring(_posE + 1, _src.Length - _posE - 1);

								// po podstawieniu wartości parametru całe wyrażenie
								// jest obliczane ponownie
								_src = this._ComputeStep1(_src, b, c, false);
								_pos = 0;
						}

						return _src;
				}

				/// <summary>
				/// Pobiera wartość parametru i w razie potrzeby jej formatuje
				/// na wyrażenie tekstowe.
				/// </summary>
				/// <param name="_dynPar"></param>
				/// <param name="_paramFormat"></param>
				/// <returns></returns>
				[System.ComponentModel.Localizable(false)]
				private string ReplaceQueryParameter(DynamicParameter _dynPar, string _paramFormat)
				{
						// Turns a parameter value into insertable text. Text-like values are
						// escaped and quoted unless "_NQ" is present, numbers, booleans and IDs
						// stay bare unless "_Q" is present, and dates become SQL CONVERT(DATETIME,
						// ..., 120) calls unless a plain-format flag is given. "_XML_" finally
						// escapes the result for markup.
						string val = string.Empty;

						if (_dynPar.ControlType == DynamicParameterControlType.Option)
						{
								// For option controls, a value that converts to an integer is
								// inserted as a number and anything else as text.
								bool isConvertInt32 = false;
								Int32 valConverted = 0;

								try
								{
										valConverted = Convert.ToInt32(Convert.ToString(_dynPar.Value));
										isConvertInt32 = true;
								}
								catch (Exception)
								{
								}

								if (isConvertInt32)
								{
										val = Convert.ToString(valConverted);
										if (_paramFormat.IndexOf("_Q") >= 0)
										{
												val = @"'" + val + @"'";
										}
								}
								else
								{
										val = Convert.ToString(_dynPar.Value);
										if (_paramFormat.IndexOf("_NQ") < 0)
										{
												val = @"'" + EscapeSpecialChars(val, this.ScriptLanguageType) + @"'";
										}
								}
						}
						else
						{
								#region Typy parametrow
								switch (_dynPar.ValueType)
								{
										case DynamicParameterValueType.Text:
												// A text parameter with a nonzero complex ID and a
												// code inserts the code instead of Value; trailing
												// whitespace is trimmed in both cases.
												if (_dynPar.ComplexValueID != 0 && _dynPar.ComplexValueCode != null)
												{
														val = Convert.ToString(_dynPar.ComplexValueCode);
												}
												else
												{
														val = Convert.ToString(_dynPar.Value);
												}

												val = val.TrimEnd(null);

												if (_paramFormat.IndexOf("_NQ") < 0)
												{
														val = @"'" + EscapeSpecialChars(val, this.ScriptLanguageType) + @"'";
												}
												break;
										// true and false become 1 and 0.
										case DynamicParameterValueType.Boolean:
												val = (_dynPar.BooleanValue ? "1" : "0");
												if (_paramFormat.IndexOf("_Q") >= 0)
												{
														val = @"'" + val + @"'";
												}
												break;
										// A null Value converts to 0, while a text Value that is
										// not a number throws FormatException.
										case DynamicParameterValueType.IntegerNumber:
												val = Convert.ToString(Convert.ToInt32(_dynPar.Value));
												if (_paramFormat.IndexOf("_Q") >= 0)
												{
														val = @"'" + val + @"'";
												}
												break;

										case DynamicParameterValueType.DecimalNumber:
												{
														if (_dynPar.Value == null || Convert.ToString(_dynPar.Value) == string.Empty)
														{
																val = "0";
														}
														else
														{
																// wartość dziesiętna zapisywana z kropką jako separatorem
																System.Globalization.CultureInfo _ci = new System.Globalization.CultureInfo("en-US");
																// en-US formatting keeps a dot as the decimal
																// separator, so 1234.5 is written "1234.5" whatever
																// the current culture.
																val = Convert.ToString(Convert.ToDecimal(_dynPar.Value, _ci), _ci);
														}
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																val = @"'" + val + @"'";
														}
														break;
												}
										case DynamicParameterValueType.Complex:
												// By default the complex ID is inserted; "_RES2_"
												// inserts the code as escaped, quoted text instead.
												if (_paramFormat.IndexOf("_RES2_") < 0)
												{
														val = Convert.ToString(_dynPar.ComplexValueID);
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																val = @"'" + val + @"'";
														}
												}
												else
												{
														val = _dynPar.ComplexValueCode;
														if (_paramFormat.IndexOf("_NQ") < 0)
														{
																val = @"'" + EscapeSpecialChars(val, this.ScriptLanguageType) + @"'";
														}
												}
												break;
										case DynamicParameterValueType.Date:
												DateTime _dt_ = _dynPar.DateTimeValue;
												if (_paramFormat.IndexOf("_YMD_") < 0)
												{
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																// With "_Q" the whole CONVERT call becomes a quoted
																// string whose inner apostrophes are doubled, so it
																// can sit inside another quoted literal. Month 3 and
																// day 5 are written as 03 and 05.
																val = @"'CONVERT(DATETIME,''" + _dt_.Year.ToString() + @"-" + _dt_.Month.ToString("00") + @"-" + _dt_.Day.ToString("00") + @"'', 120)'";
														}
														else
														{
																val = "CONVERT(DATETIME,'" + _dt_.Year.ToString() + @"-" + _dt_.Month.ToString("00") + @"-" + _dt_.Day.ToString("00") + @"', 120)";
														}
												}
												else
												{
														// "_YMD_" writes the bare date with a four-digit
														// year, quoted only with "_Q".
														val = _dt_.Year.ToString("0000") + @"-" + _dt_.Month.ToString("00") + @"-" + _dt_.Day.ToString("00");
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																val = @"'" + val + @"'";
														}
												}
												break;
										case DynamicParameterValueType.Time:
												DateTime _tm_ = _dynPar.DateTimeValue;
												if (_paramFormat.IndexOf("_HMS_") < 0)
												{
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																// Time values go on a fixed date part with
																// three-digit milliseconds, so 7:05:04 and 40 ms is
																// written 07:05:04.040.
																val = @"'CONVERT(DATETIME,''1899-12-30 " + _tm_.Hour.ToString("00") + ":" + _tm_.Minute.ToString("00") + ":" + _tm_.Second.ToString("00") + @"." + _tm_.Millisecond.ToString("000") + @"'', 120)'";
														}
														else
														{
																val = "CONVERT(DATETIME,'1899-12-30 " + _tm_.Hour.ToString("00") + ":" + _tm_.Minute.ToString("00") + ":" + _tm_.Second.ToString("00") + @"." + _tm_.Millisecond.ToString("000") + @"', 120)";
														}
												}
												else
												{
														val = _tm_.Hour.ToString("00") + @":" + _tm_.Minute.ToString("00") + ":" + _tm_.Second.ToString("00") + @"." + _tm_.Millisecond.ToString("000");
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																val = @"'" + val + @"'";
														}
												}
												break;
										case DynamicParameterValueType.DateTime:
												DateTime _dtt_ = _dynPar.DateTimeValue;
												if (_paramFormat.IndexOf("_YMDHMS_") < 0)
												{
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																val = @"'CONVERT(DATETIME,''" + _dtt_.Year.ToString("0000") + @"-" + _dtt_.Month.ToString("00") + @"-" + _dtt_.Day.ToString("00") + @" " + _dtt_.Hour.ToString("00") + @":" + _dtt_.Minute.ToString("00") + @":" + _dtt_.Second.ToString("00") + @"." + _dtt_.Millisecond.ToString("000") + @"'', 120)'";
														}
														else
														{
																val = "CONVERT(DATETIME,'" + _dtt_.Year.ToString("0000") + @"-" + _dtt_.Month.ToString("00") + @"-" + _dtt_.Day.ToString("00") + @" " + _dtt_.Hour.ToString("00") + @":" + _dtt_.Minute.ToString("00") + @":" + _dtt_.Second.ToString("00") + @"." + _dtt_.Millisecond.ToString("000") + @"', 120)";
														}
												}
												else
												{
														val = _dtt_.Year.ToString("0000") + @"-" + _dtt_.Month.ToString("00") + @"-" + _dtt_.Day.ToString("00") + @" " + _dtt_.Hour.ToString("00") + @":" + _dtt_.Minute.ToString("00") + @":" + _dtt_.Second.ToString("00") + @"." + _dtt_.Millisecond.ToString("000");
														if (_paramFormat.IndexOf("_Q") >= 0)
														{
																val = @"'" + val + @"'";
														}
												}
												break;
										default:
												// Other value types must hold a string or null,
												// because Value is cast directly; "_DQ_" escapes it
												// and "_Q" quotes it.
												val = (string)_dynPar.Value;

												if (_paramFormat.IndexOf("_DQ_") >= 0)
												{
														val = EscapeSpecialChars(val, this.ScriptLanguageType);
												}

												if (_paramFormat.IndexOf("_Q") >= 0)
												{
														val = @"'" + val + @"'";
												}
												break;
								}
								#endregion
						}


						// Applied after quoting, so any apostrophes added above are themselves
						// turned into entities.
						if (_paramFormat.IndexOf("_XML_") >= 0)
						{
								val = this.ReplaceSpecialChars(val);
						}

						return val;
				}

				/// <summary>
				/// Overload that discards the tag position.
				/// </summary>
				public static ScriptLanguageType ReadScriptLanguage(string definicja)
				{
						int pos;
						return DynamicExpressionManager.ReadScriptLanguage(definicja, out pos);
				}


				/// <summary>
				/// Case-insensitive tag search: "[JS]" is tested first, then "[VB]", then "[JE]",
				/// and the first tag present wins, so text holding both "[vb]" and "[js]" is JS.
				/// "[SQL]" and untagged text both give None, and scriptPos ends as the winning
				/// tag's index or -1.
				/// </summary>
				public static ScriptLanguageType ReadScriptLanguage(string definicja, out int scriptPos)
				{
						scriptPos = -1;

						if (string.IsNullOrEmpty(definicja))
								return ScriptLanguageType.None;

						string _src = definicja.ToUpper();

						// Najpierw SQL. Tego nie musimy sprawdzać.
						scriptPos = _src.IndexOf("[SQL]");

						// potem czy JS.
						scriptPos = _src.IndexOf("[JS]");

						if (scriptPos >= 0)
								return ScriptLanguageType.JS;

						// czy VB
						scriptPos = _src.IndexOf("[VB]");

						if (scriptPos >= 0)
								return ScriptLanguageType.VB;

						// czy JE
						scriptPos = _src.IndexOf("[JE]");

						if (scriptPos >= 0)
								return ScriptLanguageType.JE;

						return ScriptLanguageType.None;
				}

				/// <summary>
				/// JS and JE escape backslashes first and then both quote kinds, so the backslashes
				/// added for quotes are not doubled: a'b\ becomes a\'b\\. Every other language,
				/// None included, only doubles apostrophes, so it's becomes it''s.
				/// </summary>
				public static string EscapeSpecialChars(string unescaped, ScriptLanguageType scriptLanguageType)
				{
						string s = unescaped;

						if (scriptLanguageType == ScriptLanguageType.JS || scriptLanguageType == ScriptLanguageType.JE)
						{
								s = unescaped.
										Replace(@"\", @"\\").
										Replace(@"'", @"\'").
										Replace("\"", "\\\"");
						}
						else
						{
								s = unescaped.Replace(@"'", @"''");
						}
						return s;
				}

				/// <summary>
				/// Applies the opposite replacements of EscapeSpecialChars for the same language,
				/// in the same order.
				/// </summary>
				public static string UnEscapeSpecialChars(string escaped, ScriptLanguageType scriptLanguageType)
				{
						if (scriptLanguageType == ScriptLanguageType.JS || scriptLanguageType == ScriptLanguageType.JE)
						{
								return escaped.
										Replace(@"\\", @"\").
										Replace(@"\'", @"'").
										Replace("\\\"", "\"");
						}
						else
						{
								return escaped.Replace(@"''", @"'");
						}
				}

				/// <summary>
				/// Metoda zamieniająca znaki specjalne wartości na encje XML
				/// (istniejące encje pozostają bez zmian).
				/// </summary>
				/// <param name="a">Wartość wyrażenia.</param>
				/// <returns></returns>
				[System.ComponentModel.Localizable(false)]
				private string ReplaceSpecialChars(string a)
				{
						// Double quotes become two apostrophes, which the final step turns into
						// &#039;&#039;. Bare '&' is escaped while the five known entities are left
						// alone, so running this twice does not double-escape.
						string _val = a;

						#region Tu rozszerzam o html
						_val = _val.Replace("\"", "''");
						int apos = 0;
						int foundat;
						while (true)
						{
								// After a bare '&' is replaced the position is not advanced, so
								// the next pass finds the new "&amp;" and skips over it: "a&b<c"
								// becomes "a&amp;b&lt;c".
								foundat = _val.IndexOf("&", apos);
								if (foundat >= 0)
								{
										if (_val.Length >= (foundat + "&#039;".Length) && _val.Substring(foundat, "&#039;".Length) == "&#039;")
												apos = foundat + "&#039;".Length;
										else if (_val.Length >= (foundat + "&quot;".Length) && _val.Substring(foundat, "&quot;".Length) == "&quot;")
												apos = foundat + "&quot;".Length;
										else if (_val.Length >= (foundat + "&amp;".Length) && _val.Substring(foundat, "&amp;".Length) == "&amp;")
												apos = foundat + "&amp;".Length;
										else if (_val.Length >= (foundat + "&gt;".Length) && _val.Substring(foundat, "&gt;".Length) == "&gt;")
												apos = foundat + "&gt;".Length;
										else if (_val.Length >= (foundat + "&lt;".Length) && _val.Substring(foundat, "&lt;".Length) == "&lt;")
												apos = foundat + "&lt;".Length;
										else if (foundat < (_val.Length - 1))
												_val = _val.Substring(0, foundat) + "&amp;" + _val.Substring(foundat + 1);
										else
												_val = _val.Substring(0, foundat) + "&amp;";

								}
								else
										break;
						}

						_val = _val.Replace("<", "&lt;");
						_val = _val.Replace(">", "&gt;");
						_val = _val.Replace("'", "&#039;");
						#endregion Tu rozszerzam o html

						return _val;
				}


				/// <summary>
				/// Strips known format flags from the start of a, or from its end when
				/// shortReference is true, repeating until none matches, and returns them
				/// concatenated in the order removed. A flag is never removed when it would empty
				/// the string. "_Q_YMD_DATA" leaves "DATA" and returns "_Q_YMD_"; callers only test
				/// the result with IndexOf, so the order of flags in it does not matter.
				/// </summary>
				[System.ComponentModel.Localizable(false)]
				private string RemoveBelkotFromSources(ref string a, bool shortReference)
				{
						string[] affName = new string[]{"_Q", "_NQ", "_DQ_", "_RES2_", "_YMD_",
                "_HMS_", "_YMDHMS_", "_XML_" };

						string format = string.Empty;

						bool flag;

						do
						{
								flag = false;
								foreach (string an in affName)
								{
										int alen = an.Length;
										if (!shortReference)
										{
												if (a.Length > alen && a.Substring(0, alen).ToUpper() == an)
												{
														a = a.Substring(alen);
														format += an;
														flag = true;
												}
										}
										else
										{
												if (a.Length > alen && a.Substring(a.Length - alen).ToUpper() == an)
												{
														a = a.Substring(0, a.Length - alen);
														format += an;
														flag = true;
												}
										}
								}
						} while (flag);
						return format;
				}

				/// <summary>
				/// Runs last in the Compute pipeline, after every search that treats a
				/// backslash-escaped brace as plain text.
				/// </summary>
				private string UnEscapeOptimaHtmlText(string a)
				{
						return a.Replace("\\{", "{").Replace("\\}", "}");
				}


				/// <summary>
				/// Evaluates brace expressions innermost first and splices each result into the
				/// text, restarting from the beginning after every replacement until no '{' outside
				/// quotes remains; a '{' as the very last character also ends the loop. For
				/// "{a+{b}}" the inner "{b}" is evaluated first, then the outer block over the
				/// substituted text. Blocks still holding "??", "?@" or "?#" are skipped. d selects
				/// condition mode and e file-name mode.
				/// </summary>
				private string _ComputeStep1(string a, IDictionary<string, DynamicParameter> b, IList<object> c, bool d, bool e = false)
				{
						Int32 lastPos = 0;
						Int32 _pos, _posE, _posNest, _posSQ;
						string _src = a;

						while (true)
						{
								_pos = this.FindOutsideText("{", _src, lastPos);
								if (_pos < 0 || _pos == _src.Length - 1)
										break;

								// A '{' with no '}' after it throws ArgumentException.
								_posE = this.FindOutsideText("}", _src, _pos);
								if (_posE < 0)
								{
										throw new System.ArgumentException(ParametryDynamiczne_Resources.Brak_zakończenia_wyrażenia);
								}

								// jeżeli w obszarze pomiędzy tutaj znaleziony wyrażeniem a jego ewentualnym zakończeiem,
								// znajduje się inne wyrażenie, to podstawiamy to nowe pod obliczenie...
								_posNest = this.FindOutsideText("{", _src, _pos + 1);
								// An inner '{' before this '}' means the current block is not
								// innermost, so the search resumes at the inner one.
								if (_posNest >= 0 && _posNest < _posE)
								{
										lastPos = _posNest;
										continue;
								}

                // jeżeli w obszarze pomiędzy tutaj znaleziony wyrażeniem a jego ewentualnym zakończeiem,
                // znajduje się odwołanie do parametru, to omijamy to wyrażenie...
                _posSQ = this.FindOutsideText("??", _src, _pos);
                // Blocks holding parameter references are left for substitution; the search
                // continues from their '}'.
                if (_posSQ >= 0 && _posSQ < _posE)
                {
                    lastPos = _posE;
                    continue;
                }

                _posSQ = this.FindOutsideText("?@", _src, _pos);
                if (_posSQ >= 0 && _posSQ < _posE)
                {
                    lastPos = _posE;
                    continue;
                }

                _posSQ = this.FindOutsideText("?#", _src, _pos);
                if (_posSQ >= 0 && _posSQ < _posE)
                {
                    lastPos = _posE;
                    continue;
                }

                // odczytanie nazwy parametru dynamicznego
                string _expName = _src.Substring(_pos, _posE - _pos + 1);

								#region "sprawdzenie czy na pewno dotyczy XML"
								bool _quoted = false;
								// A "{_Q" prefix marks an expression whose result is wrapped in
								// apostrophes; after "{_Q" is cut off, the trailing '}' is
								// stripped below.
								if (_expName.Length >= 3 && _expName.Substring(0, 3).ToUpper() == "{_Q")
								{
										_quoted = true;
										if (_expName.Length > 3)
										{
												_expName = _expName.Substring(3);
										}
										else
										{
												_expName = string.Empty;
										}
								}
								#endregion "sprawdzenie czy na pewno dotyczy XML"

								#region "sprawdzenie czy nie jest tylko samym parametrem dynamicznym"
								// czy samo wyrazenie nie jest parametrem dynamicznym?
								bool _plAsDynPar = false;
								string _plAsDynParName = string.Empty;
								// Condition mode only: a block that is a single name such as "{
								// NAME }" is remembered under its trimmed, upper-cased name, so a
								// text value can be quoted before EvaluateCondition.
								if (d)
								{
										Regex _rxCheakDynpar = new Regex(@"{[a-zA-Z0-9]+}");
										string _paramName = _expName;
										if (_paramName.Length > 2)
										{
												if (_paramName.Substring(0, 1) == @"{" && _paramName.Substring(_paramName.Length - 1, 1) == @"}")
												{
														_paramName = this.RemoveSurroundingStrings(_paramName, "{", true);
														_paramName = this.RemoveSurroundingStrings(_paramName, "}", true);
														_paramName = _paramName.Trim();

														_plAsDynParName = _paramName.ToUpper();

														_paramName = @"{" + _paramName + @"}";
												}
										}

										if (_rxCheakDynpar.IsMatch(_paramName))
										{
												_plAsDynPar = true;
										}
								}
								#endregion "sprawdzenie czy nie jest tylko samym parametrem dynamicznym"

								// usunięcie nawiasów otwierającego i zamykającego {} z definicji
								_expName = this.RemoveSurroundingStrings(_expName, "{", true);
								_expName = this.RemoveSurroundingStrings(_expName, "}", true);

								// obliczenie wartości znalezionego parametru (wyrażenia)
								string partVal = string.Empty;
								// Zaznaczenia(column[, ...]), in any letter case, turns the
								// checked IDs into a filter. With no checked IDs the block yields
								// an empty string; otherwise it yields "1=1", unless the
								// ZAZNACZENIA parameter exists and is true, in which case IDs 3
								// and 7 with column X give "X IN(3,7)". Only the text before the
								// first comma is used as the column.
								if (_expName.Length >= ("Zaznaczenia()").Length && _expName.Substring(0, ("Zaznaczenia(").Length).ToUpper() == "ZAZNACZENIA(" && _expName.Substring(_expName.Length - 1) == ")")
								{
										if (c != null && c.Count > 0)
										{
												partVal = @"1=1";

												DynamicParameter _dynPar_;
												if (b.TryGetValue("ZAZNACZENIA", out _dynPar_))
												{

														if (_dynPar_.BooleanValue == true)
														{
																string strIdTabNo = _expName.Substring("Zaznaczenia(".Length);
																Int32 prmlosc = strIdTabNo.IndexOf(",");
																if (prmlosc >= 0)
																{
																		strIdTabNo = strIdTabNo.Substring(0, prmlosc);
																}
																else
																{
																		strIdTabNo = strIdTabNo.Substring(0, strIdTabNo.Length - 1);
																}

																StringBuilder sb = new StringBuilder();

																sb.Append(strIdTabNo + " IN(");
																int counter = 0;
																foreach (Object k in c)
																{
																		int idTab = 0;
																		// An item may be a TypAndIdAndAtrID or a TypAndId,
																		// whose Id is used, or anything Convert.ToInt32
																		// accepts.
																		if (k is Optima.Common.Helpers.TypAndIdAndAtrID)
																		{
																				idTab = ((Optima.Common.Helpers.TypAndIdAndAtrID)k).Id;
																		}
																		else if (k is Optima.Common.Helpers.TypAndId)
																		{
																				idTab = ((Optima.Common.Helpers.TypAndId)k).Id;
																		}
																		else
																		{
																				idTab = Convert.ToInt32(k);
																		}

																		if (counter == 0)
																		{
																				sb.Append(idTab.ToString());
																		}
																		else
																		{
																				sb.Append("," + idTab.ToString());
																		}
																		counter++;

																}

																sb.Append(@")");

																partVal = sb.ToString();
														}
												}
										}
								}
								else
								{


										// Each expression gets a new DynamicExpression with the
										// stored login, evaluated against this manager's
										// variables.
										DynamicExpression _expr = new DynamicExpression(_login);
										try
										{

												bool isResultOFIsEuqal = false;
												string copyExpname = _expName;

												#region Usuniecie bialych znakow z nazwy wyrazenia
												// File-name mode removes whitespace with
												// UsunBialeZnaki before evaluation; copyExpname
												// keeps the original text.
												if (e)
												{


														_expName = _expr.UsunBialeZnaki(_expName);

												}
												#endregion Usuniecie bialych znakow z nazwy wyrazenia

												object resultDynamic = _expr.Evaluate(_expName, this._dynamicVariables, e, out isResultOFIsEuqal);
												// The original text is wrapped in two marker strings
												// instead of braces, so the restart below cannot
												// find it again; the markers become braces after the
												// loop.
												if (e && !isResultOFIsEuqal)
												{
														resultDynamic = @"_FOR_FILE_NAME_FROM_" + copyExpname + @"_FOR_FILE_NAME_TO_";
												}


												// These date variables show an empty string for the
												// fixed default date and ToDateString otherwise.
												if (resultDynamic is DateTime && (_expName.ToLower() == "edata" || _expName.ToLower() == "etermin" || _expName.ToLower() == "edatadok"))
												{
														DateTime _dataTmp = (DateTime)resultDynamic;
														if (_dataTmp.Year == 1899 && _dataTmp.Month == 12 && _dataTmp.Day == 30)
														{
																partVal = "";
														}
														else
														{
																partVal = _dataTmp.ToDateString();
														}
												}
												else if (resultDynamic is decimal && (_expName.ToLower() == "edozaplaty" || _expName.ToLower() == "edozaplatywal" || _expName.ToLower() == "edozaplatysys" || _expName.ToLower() == "ewartosc" || _expName.ToLower() == "ekwotadok"))
												{
														// These amount variables use "n2", two decimals with
														// the current culture's group separators; other
														// fractional results use en-US, so 2.5 is written
														// "2.5" in every culture.
														partVal = ((decimal)resultDynamic).ToString("n2");
												}
												else if (resultDynamic is decimal || resultDynamic is Single || resultDynamic is Double)
												{
														System.Globalization.CultureInfo _ci = new System.Globalization.CultureInfo("en-US");
														partVal = Convert.ToString(resultDynamic, _ci);
												}
												else
												{
														partVal = Convert.ToString(resultDynamic);
												}
										}
										catch (Exception ex)
										{
												// On failure, the partial result held in
												// TemporaryCalculations is inserted and the
												// exception message overwrites LastError.
												partVal = _expr.TemporaryCalculations;
												this._LastError = ex.Message;
										}
								}

								// jak wyrażenie było oznaczone _Q lub jest parametrem tekstowym to dodajemy apostrofy
								if (_quoted)
								{
										partVal = "'" + partVal + "'";
								}
								else if (_plAsDynPar)
								{
										// A parameter in b takes precedence over a variable of the
										// same name, and only Text types are quoted.
										bool _dodalem = false;
										DynamicParameter _dynPar;
										if (b != null)
										{
												if (b.TryGetValue(_plAsDynParName, out _dynPar))
												{
														if (_dynPar.ValueType == DynamicParameterValueType.Text)
														{
																partVal = "'" + partVal + "'";
														}
														_dodalem = true;
												}
										}

										DynamicVariable _dynVar;
										if (!_dodalem && this._dynamicVariables != null)
										{
												if (this._dynamicVariables.TryGetValue(_plAsDynParName.ToUpper(), out _dynVar))
												{
														if (_dynVar.ValueType == DynamicVariableValueType.Text)
														{
																partVal = "'" + partVal + "'";
														}
														_dodalem = true;
												}
										}
								}


								if (_pos == 0)
								{
										_src = partVal + _src.Substring(_posE + 1);
								}
								else
								{
										_src = _src.Substring(0, _pos) + partVal + _src.Substring(_posE + 1);
								}

								// Restarting at 0 lets an outer block around the replaced one be
								// found; a value containing an unescaped '{' is evaluated again as
								// well.
								lastPos = 0;
						}


						// Markers become braces only now, after the loop, so kept expressions
						// appear as "{...}" in the result.
						if (e)
						{
								_src = _src.Replace("_FOR_FILE_NAME_FROM_", "{");
								_src = _src.Replace("_FOR_FILE_NAME_TO_", "}");
						}

						return _src;
				}

				/// <summary>
				/// Substitutes brace expressions in condition mode, then evaluates what remains as
				/// a condition with a new DynamicExpression built on the same text and variables.
				/// </summary>
				private bool ComputeBoolStep1(string a, IDictionary<string, DynamicParameter> b)
				{
						string _src = a;

						_src = this._ComputeStep1(_src, b, this.CheckedIDs, true);

						DynamicExpression _exp = new DynamicExpression(_login, _src, this._dynamicVariables);

						return _exp.EvaluateCondition(_src);
				}

				private Int32 FindStartOfParametersParts(String findIn, Int32 startFrom)
				{
						return this.FindOutsideText("@PAR ", findIn, startFrom);
				}

				private Int32 FindEndOfParametersParts(String findIn, Int32 startFrom)
				{
						Int32 partDeclarationEnd = this.FindOutsideText(" PAR@", findIn, startFrom);
						Int32 partDeclarationBelkotEnd = this.FindOutsideText("@PAR ", findIn, startFrom);

						// oczyszczenie belkotu z definicji
						if (partDeclarationBelkotEnd >= 0)
						{
								if (partDeclarationBelkotEnd < partDeclarationEnd)
								{
										return partDeclarationBelkotEnd - 1;
								}
						}

						if (partDeclarationEnd >= 0)
						{
								partDeclarationEnd += " PAR@".Length;
						}

						return partDeclarationEnd;
				}

				private Int32 FindStartOfQueryForAList(String findIn, Int32 startFrom)
				{
						return this.FindOutsideText("??", findIn, startFrom);
				}

				[System.ComponentModel.Localizable(false)]
				private Int32 FindEndOfQueryForAList(String findIn, Int32 startFrom)
				{
						// Returns the index before the earliest separator outside quotes, or the
						// last index when none follows.
						Int32 endi = findIn.Length - 1;

						Int32 _findAt;
						string[] findeds = new string[] { " ", ")", "+", "-", "*", "/", "=", ",", ";",
            "|", "<", ">", "+", "\"", "\r", "\n", "{", "}" };
						foreach (string _findStr in findeds)
						{
								_findAt = this.FindOutsideText(_findStr, findIn, startFrom);
								if (((_findAt >= 0) && (((_findAt - 1) < endi))))
								{
										endi = _findAt - 1;
								}
						}

						return endi;
				}

				private Int32 FindStartOfParameterDefinition(String findIn, Int32 startFrom)
				{
						return this.FindOutsideText("?@", findIn, startFrom);
				}

				/// <summary>
				/// Returns the index of the closing '?' of "@?" when that comes before the next
				/// "?@". Otherwise the definition ends at the end of the value after the first ':',
				/// found by FindDynamicParameterEOV, or the result is -1 when there is no ':'.
				/// </summary>
				private Int32 FindEndOfParameterDefinition(String findIn, Int32 startFrom)
				{
						Int32 parameterEnd = this.FindOutsideText("@?", findIn, startFrom);
						Int32 parameterStart = this.FindOutsideText("?@", findIn, startFrom + 1);

						if (parameterEnd >= 0)
						{
								if (parameterEnd < parameterStart || parameterStart < 0)
								{
										return (parameterEnd + 1);
								}
						}

						// brak zamknięcia @? - koniec definicji wyznaczany jest za dwukropkiem
						Int32 doubleDotFound = this.FindOutsideText(":", findIn, startFrom);
						if (doubleDotFound < 0)
						{
								return -1;
						}

						return FindDynamicParameterEOV(findIn, doubleDotFound + 1);
				}


				/// <summary>
				/// Metoda inicjalizuje listę zmiennych, które oczekujemy będą przy użyciu zmiennych
				/// ze struktury OOTI. Bez tej metody wejdą one do DynamicVariables jako empty.
				/// </summary>
				[System.ComponentModel.Localizable(false)]
				private void InitVariablesNamesForOOTI()
				{
						// Names are upper case to match the keys written by the AddDynamicVariable
						// helpers, and FillDynamicVariablesFromOOTI uses the list to remove these
						// variables when OOTI is null. Each call appends to the list without
						// clearing it.
						_VariablesNamesForOOTI.Add("eTypZrodla".ToUpper());
						_VariablesNamesForOOTI.Add("eTyp".ToUpper());
						_VariablesNamesForOOTI.Add("ePodTyp".ToUpper());
						_VariablesNamesForOOTI.Add("eID".ToUpper());
						_VariablesNamesForOOTI.Add("eNazwa".ToUpper());
						_VariablesNamesForOOTI.Add("eNumer".ToUpper());
						_VariablesNamesForOOTI.Add("eOpis".ToUpper());
						_VariablesNamesForOOTI.Add("eData".ToUpper());
						_VariablesNamesForOOTI.Add("eDataDok".ToUpper());
						_VariablesNamesForOOTI.Add("eTermin".ToUpper());
						_VariablesNamesForOOTI.Add("ePodmiotTyp".ToUpper());
						_VariablesNamesForOOTI.Add("ePodmiotID".ToUpper());
						_VariablesNamesForOOTI.Add("eWartosc".ToUpper());
						_VariablesNamesForOOTI.Add("eKwotaDok".ToUpper());
						_VariablesNamesForOOTI.Add("eWaluta".ToUpper());

						_VariablesNamesForOOTI.Add("eEMail".ToUpper());
						_VariablesNamesForOOTI.Add("eEMailDW".ToUpper());
						_VariablesNamesForOOTI.Add("eOpeModID".ToUpper());
                        _VariablesNamesForOOTI.Add("eSerwisWartoscZleceniaSerwisowego".ToUpper());
						_VariablesNamesForOOTI.Add("eSerwisNazwaUrzadzeniaNaZleceniuSerwisowym".ToUpper());
				}

				/// <summary>
				/// Metoda uzupełnia listę przekazanych zmiennych (właściwość DynamicVariables)
				/// o wartości wyznaczone z właściwości OOTI.
				/// </summary>
				private void FillDynamicVariablesFromOOTI()
				{
						// With no object, the object variables are removed so values from an
						// earlier object do not remain; otherwise each is added or updated, and
						// some share a source, for example eTyp and eTypZrodla both take Type.
						if (this._OOTI == null)
						{
								if (_dynamicVariables != null)
								{

										foreach (string _varNo in _VariablesNamesForOOTI)
										{
												RemoveVarible(_varNo);
										}
								}
								return;
						}

						// A dictionary is created when none was supplied, so the helpers below can
						// rely on DynamicVariables being set.
						if (this._dynamicVariables == null)
						{
								this._dynamicVariables = new Dictionary<string, DynamicVariable>();
						}

						this.AddDynamicVariableIntegerNumber("eTypZrodla", this._OOTI.Type);
						this.AddDynamicVariableIntegerNumber("eTyp", this._OOTI.Type);
						this.AddDynamicVariableIntegerNumber("ePodTyp", this._OOTI.SubType);
						this.AddDynamicVariableIntegerNumber("eID", this._OOTI.ID);
						this.AddDynamicVariableText("eNazwa", this._OOTI.Name);
						this.AddDynamicVariableText("eNumer", this._OOTI.FullNumber);
						this.AddDynamicVariableText("eOpis", this._OOTI.Description);
						this.AddDynamicVariableDate("eData", this._OOTI.Date);
						this.AddDynamicVariableDate("eDataDok", this._OOTI.Date);
						this.AddDynamicVariableDate("eTermin", this._OOTI.DateLimit);
						this.AddDynamicVariableIntegerNumber("ePodmiotTyp", this._OOTI.SubjectType);
						this.AddDynamicVariableIntegerNumber("ePodmiotID", this._OOTI.SubjectId);
						this.AddDynamicVariableDecimalNumber("eWartosc", this._OOTI.Value);
						this.AddDynamicVariableDecimalNumber("eKwotaDok", this._OOTI.Value);
						this.AddDynamicVariableText("eWaluta", this._OOTI.Currency);
						this.AddDynamicVariableText("eEMail", this._OOTI.EMailTo);
						this.AddDynamicVariableText("eEMailDW", this._OOTI.EMailCC);

						// zmienne dla szczególnych typów obiektów
						this.AddDynamicVariablesForSpecialOtiTypes();
				}

				private void AddDynamicVariablesForSpecialOtiTypes()
				{
						// Only objects whose Type is 900 get the two service-order variables, read
						// through ServiceOrderQuery with the stored login and the object ID.
						if (this._OOTI.Type != 900)
								return;

						ServiceOrderQuery serviceOrderQuery = new ServiceOrderQuery(_login, this._OOTI.ID);

						AddDynamicVariableText("eSerwisWartoscZleceniaSerwisowego", serviceOrderQuery.GetGrossAmount());
						AddDynamicVariableText("eSerwisNazwaUrzadzeniaNaZleceniuSerwisowym", serviceOrderQuery.GetDeviceName());
				}

				private void RemoveVarible(string _name)
				{
						if (_dynamicVariables == null)
						{
								return;
						}

						// Keys are stored upper case, so the name is upper-cased; a missing key is
						// ignored.
						string name = _name.ToUpper();
						if (_dynamicVariables.ContainsKey(name))
						{
								_dynamicVariables.Remove(name);
						}
				}


				private void AddDynamicVariableIntegerNumber([System.ComponentModel.Localizable(false)] string _name, Int32 a)
				{
						DynamicVariable _dv = null;
						// An existing variable keeps its type and range and only receives the new
						// value; otherwise a Runtime variable is created under the upper-cased
						// name.
						if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out _dv))
						{
								_dv.Value = a;
								return;
						}

						this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), a, DynamicVariableValueType.IntegerNumber, DynamicVariableValueRange.Runtime));
				}

				/// <summary>
				/// Same add-or-update rule as the integer helper, creating Text variables.
				/// </summary>
				private void AddDynamicVariableText([System.ComponentModel.Localizable(false)] string _name, string a)
				{
						DynamicVariable _dv = null;
						if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out _dv))
						{
								_dv.Value = a;
								return;
						}

						this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), a, DynamicVariableValueType.Text, DynamicVariableValueRange.Runtime));
				}

				/// <summary>
				/// Same add-or-update rule, creating Date variables.
				/// </summary>
				private void AddDynamicVariableDate([System.ComponentModel.Localizable(false)] string _name, DateTime a)
				{
						DynamicVariable _dv = null;
						if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out _dv))
						{
								_dv.Value = a;
								return;
						}

						this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), a, DynamicVariableValueType.Date, DynamicVariableValueRange.Runtime));
				}

				/// <summary>
				/// Same add-or-update rule, creating DecimalNumber variables from a double.
				/// </summary>
				private void AddDynamicVariableDecimalNumber([System.ComponentModel.Localizable(false)] string _name, double a)
				{
						DynamicVariable _dv = null;
						if (this.DynamicVariables.TryGetValue(_name.ToUpper(), out _dv))
						{
								_dv.Value = a;
								return;
						}

						this.DynamicVariables.Add(_name.ToUpper(), new DynamicVariable(_name.ToUpper(), a, DynamicVariableValueType.DecimalNumber, DynamicVariableValueRange.Runtime));
				}
				#endregion
		}
}
