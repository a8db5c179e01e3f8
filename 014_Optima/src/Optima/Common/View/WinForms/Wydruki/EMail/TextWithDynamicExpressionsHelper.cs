/*
 * Replaces each brace-delimited expression in a text with the value DynamicExpressionManager
 * computes for it, and copies the text outside braces unchanged. The public entry starts a
 * character scanner at position 0 and depth 0. The scanner shares that position and brace depth by
 * reference with its own recursive calls, so an inner brace pair is evaluated first and its result
 * is pasted into the enclosing expression.
 */
using CDNBase;
using Optima.Common.Logic.DynamicParametersLanguage;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Concurrent;
using Optima.Common.Logic;

namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    public static class TextWithDynamicExpressionsHelper
    {

        /// <summary>
        /// Zwraca tekst z obliczonymi dynamicznymi parametrami
        /// </summary>
        /// <param name="orginalText">Tekst z dynamicznymi parametrami</param>
        public static string ComputeTextWithDynamicExpressions(ILogin login, string orginalText, IDictionary<string, DynamicVariable> dynVar, OptimaObjectTypeInfoClass _ooti)
        {
            System.Text.StringBuilder sb;

            int i = 0;

            int brDep = 0;

            sb = ComputeTextWithDynamicExpressions(login, orginalText, ref i, ref brDep, dynVar, _ooti);

            string txt = sb.ToString();

            return txt;

        }

        /// <summary>
        /// State 0 copies plain text, state 1 collects expression text in ds, and state 2 collects
        /// a single-quoted literal. For example, in "A{x{y}z}B" the inner "{y}" is computed, say to
        /// "Y", and then "{xYz}" is computed and placed between "A" and "B". An expression still
        /// open when the text ends is left out of the result.
        /// </summary>
        private static StringBuilder ComputeTextWithDynamicExpressions(ILogin login, string orginalText, ref int pos, ref int brDep, IDictionary<string, DynamicVariable> dynVar, OptimaObjectTypeInfoClass _ooti)
        {
            StringBuilder rs = new StringBuilder();
            StringBuilder ds = new StringBuilder();

            int state = 0;


            while (pos < orginalText.Length)
            {
                char s = orginalText[pos];

                if (state == 0)
                {
                    // A '}' seen in state 0 is copied as plain text.
                    if (s == '{')
                    {
                        state = 1;
                        brDep++;
                    }
                    else
                    {
                        rs.Append(s);
                    }

                }
                else if (state == 1)
                {
                    if (s != '}')
                    {

                        // The opening quote still falls through and is appended to ds below, so
                        // the literal keeps both quotes.
                        if (s == '\'')
                        {
                            state = 2;
                        }

                        if (s == '{')
                        {
                            // The recursive call starts at this same '{', raises brDep and returns
                            // with pos on the matching '}', which the pos++ at the end of the loop
                            // then skips.
                            StringBuilder b = ComputeTextWithDynamicExpressions(login, orginalText, ref pos, ref brDep, dynVar, _ooti);

                            ds.Append(b);
                        }
                        else
                        {
                            ds.Append(s);
                        }

                    }
                    else
                    {
                        // A depth above 1 means this scanner was entered for a nested pair, so it
                        // hands the computed value back to its caller.
                        if (brDep > 1)
                        {
                            brDep--;

                            string nn = "{" + ds.ToString() + "}";
                            string nd = "";
                            DynamicExpressionManager ndfm = new DynamicExpressionManager(login, nn, dynVar, _ooti);

                            // If the computation fails, the value is an empty string and scanning
                            // continues.
                            try
                            {
                                nd = ndfm.Compute(nn);
                            }
                            catch
                            {
                                nd = "";
                            }

                            ds = new StringBuilder();

                            rs.Append(nd);

                            // Returning before pos++ leaves pos on this '}' for the caller.
                            return rs;
                        }
                        else
                        {
                            brDep = 0;

                            state = 0;

                            string n = "{" + ds.ToString() + "}";
                            string d = "";
                            DynamicExpressionManager dfm = new DynamicExpressionManager(login,n, dynVar, _ooti);

                            try
                            {
                                d = dfm.Compute(n);
                            }
                            catch
                            {
                                d = "";
                            }

                            ds = new StringBuilder();

                            rs.Append(d);
                        }
                    }

                }
                else if (state == 2)
                {
                    // Braces inside quotes are kept as text and do not open or close an
                    // expression.
                    if (s != '\'')
                    {
                        ds.Append(s);

                    }
                    else
                    {
                        ds.Append(s);
                        state = 1;

                    }

                }

                pos++;
            }

            return rs;

        }
    }
}
