/*
 * Expands text mixing literal characters with brace-delimited dynamic expressions, replacing each
 * outermost {…} with the value DynamicExpressionManager computes. The worker walks the string once
 * and shares the character index and nesting depth by ref with its recursive calls. This way a
 * nested expression is computed first, and its value becomes part of the enclosing expression's
 * text. Single-quoted parts inside an expression are copied as they are, so braces in them do not
 * nest.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using CDNBase;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;


namespace Optima.Common.View.WinForms.Wydruki
{
	public static class TextWithDynamicExpressionsHelper
	{
		public static string ComputeTextWithDynamicExpressions(CDNBase.ILogin login, string orginalText, IDictionary<string, DynamicVariable> dynVar, OptimaObjectTypeInfoClass _ooti)
		{
			System.Text.StringBuilder sbo;
			int j = 0;
			int i = 0;
			sbo = ComputeTextWithDynamicExpressions(login, orginalText, ref i, ref j, dynVar, _ooti);
			return sbo.ToString();
		}

		/// <summary>
		/// Example a{x{y}}b: a is copied and the first { sets depth 1, then x is collected. The
		/// second { recurses with the index still on it, so the call re-reads it and sets depth 2.
		/// The first } drops depth to 1, computes {y} and returns its value v. The caller appends v
		/// and its loop step skips that }. The last } computes {xv}, and then b is copied.
		/// </summary>
		private static System.Text.StringBuilder ComputeTextWithDynamicExpressions(CDNBase.ILogin login, string orginalText, ref int currCharIndex, ref int currentL, IDictionary<string, DynamicVariable> dynVar, OptimaObjectTypeInfoClass _ooti)
		{
			System.Text.StringBuilder sbLocalStringResult = new StringBuilder();
			System.Text.StringBuilder sbLocalStringExpression = new StringBuilder();
			int stringPart = 0;
			
			while (currCharIndex < orginalText.Length)
			{
				char currChar = orginalText[currCharIndex];
				if (stringPart == 0) // interpretacja tekstu
				{
					if (currChar != '{')
						sbLocalStringResult.Append(currChar);
					else
					{
						stringPart = 1; // przejście na tryb interpretacji wyrażenia dynamicznego
						currentL++;
					}
				}
				else if (stringPart == 1) // interpretacja wyrażenia dynamicznego
				{

					if (currChar != '}')
					{
						// The opening quote is still appended by the else branch below.
						if (currChar == '\'')
							stringPart = 2;
						if (currChar == '{')
						{
							System.Text.StringBuilder sb2Local = ComputeTextWithDynamicExpressions(login, orginalText, ref currCharIndex, ref currentL, dynVar, _ooti);
							sbLocalStringExpression.Append(sb2Local);
						}
						else
							sbLocalStringExpression.Append(currChar);
					}
					else
					{
						if (currentL > 1)
						{
							currentL--;
							string dynamicExpression = "{" + sbLocalStringExpression.ToString() + "}";
							string expressionValue = "";
							DynamicExpressionManager dem_subdynamicExpression = new DynamicExpressionManager(login, dynamicExpression, dynVar, _ooti);
							try
							{
								expressionValue = dem_subdynamicExpression.Compute(dynamicExpression);
							}
							catch
							{
								// A failing computation yields an empty string instead of an
								// exception.
								expressionValue = "";
							}
							sbLocalStringExpression = new StringBuilder();
							sbLocalStringResult.Append(expressionValue);
							return sbLocalStringResult;
						}

						currentL = 0;

						// przejście na tryb interpretacji stringa
						stringPart = 0;
						string dynamicExpression2 = "{" + sbLocalStringExpression.ToString() + "}";

						string expressionValue2 = "";
						DynamicExpressionManager dem_dynamicExpression2 = new DynamicExpressionManager(login, dynamicExpression2, dynVar, _ooti);
						try
						{
							expressionValue2 = dem_dynamicExpression2.Compute(dynamicExpression2);
						}
						catch
						{
							expressionValue2 = "";
						}

						sbLocalStringExpression = new StringBuilder();
						sbLocalStringResult.Append(expressionValue2);
					}

				}
				else if (stringPart == 2) // interpretacja stałej string (nazwy kolumny)
				{
					if (currChar != '\'')
						sbLocalStringExpression.Append(currChar);
					else
					{
						sbLocalStringExpression.Append(currChar);
						stringPart = 1; // powrót na tryb obsługi wyrażenia (po interpretacji stałej string)
					}
				}
				else
				{ } // to nie może się zdarzyć
				currCharIndex++;
			}
			// If the text ends inside an expression, its collected characters are dropped without
			// being computed.
			return sbLocalStringResult;
		}
	}
}
