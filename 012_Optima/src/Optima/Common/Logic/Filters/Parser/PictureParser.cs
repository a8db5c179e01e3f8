/*
 * Turns a picture string into a Mask. Parse reads the type letter at index 1 and strips the first
 * two characters, plus the trailing type letter onward for P and K. It then sets MaskType from
 * maskTypesMapping and runs the handler registered for that letter. Handlers fill Value,
 * MaxLength, PlaceHolder or AllowNegativeValues: date and time pick a numbered format and may swap
 * its separator, while numeric builds a .NET custom numeric format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Optima.Common.Logic.Filters.Parser;


namespace Optima.Common.Logic.Filters.Parser
{
    [Localizable(false)]
    public class PictureParser
    {
        #region Pola prywatne

        /// <summary>
        /// Built in the constructor because the handlers are instance methods. It must have the
        /// same keys as maskTypesMapping, since Parse checks this dictionary and then indexes the
        /// other one.
        /// </summary>
        private readonly Dictionary<char, PictureHandler> pictureParserActions;

        private Mask mask;

        private static readonly List<char> singleCharacterFormatingNonMask = new List<char>()
			{
				'P',
				'K'
			};

        private static readonly Dictionary<char, MaskType> maskTypesMapping = new Dictionary<char, MaskType>()
		{
			{
				'D',
				MaskType.AdvancedDate
			},
			{
				'N',
				MaskType.Numeric
			},
			{
				'E',
				MaskType.Regex
			},
			{
				'S',
				MaskType.None
			},
			{
				'T',
				MaskType.AdvancedTime
			},
			{
				'P',
				MaskType.Simple
			},
			{
				'K',
				MaskType.Simple
			}
		};

        /// <summary>
        /// Maps a picture character to the separator it stands for, for example '_' to a space and
        /// '\'' to a comma. Date and time handlers apply it to the last character; the numeric
        /// handler only drops a leading one.
        /// </summary>
        private static readonly Dictionary<char, char> thosandSeparatorsMapping = new Dictionary<char, char>()
		{
			{'.', '.'},
			{'\'', ','},
			{'-', '-'},
			{'_', ' '}
		};

        private delegate void PictureHandler(Mask mask, string picture, char type);

        private static readonly Dictionary<int, string> datePictureMapping = new Dictionary<int, string>()
		{
			{1, "MM/dd/yy"},
			{2, "MM/dd/yyyy"},
			{3, "MMM dd, yyyy"},
			{4, "MMMM dd, yyyy"},
			{5, "dd/MM/yy"},
			{6, "dd/MM/yyyy"},
			{7, "dd MMM yy"},
			{8, "dd MMM yyyy"},
			{9, "yy/MM/dd"},
			{10, "yyyy/MM/dd"},
			{11, "yyMMdd"},
			{12, "yyyyMMdd"},
			{13, "MM/yy"},
			{14, "MM/yyyy"},
			{15, "yy/MM"},
			{16, "yyyy/MM"},
			{17, "d"},
            {18, "D"},
		};

        private static readonly Dictionary<int, string> timePictureMapping = new Dictionary<int, string>()
		{
			{1, "HH:mm"},
			{2, "HHmm"},
			{3, "hh:mmtt"},
			{4, "HH:mm:ss"},
			{5, "HHmmss"},
			{6, "hh:mm:sstt"},
			{7, "t"},
            {8, "T"},
		};

        #region ParserActions

        private void DateParserAction(Mask mask, string picture, char type)
        {
            try
            {
                picture = PictureParser.RemoveTypeSuffix(picture);
                char? dateSeparator;
                picture = PictureParser.ExtractFormattingCharacter(picture, out dateSeparator);
                int number;
                if (int.TryParse(picture, out number))
                {
                    string dateFormat = PictureParser.datePictureMapping[number];
                    if (dateSeparator.HasValue)
                        dateFormat = dateFormat.Replace('/', dateSeparator.Value);
                    mask.Value = dateFormat;
                }
            }
            catch (KeyNotFoundException e)
            {
                throw new ArgumentException("Nieprawidłowy format daty", e);
            }
        }

        private void NumericParserAction(Mask mask, string picture, char type)
        {
            bool allowNegativeValues = picture.StartsWith("-");
            if (PictureParser.thosandSeparatorsMapping.ContainsKey(picture[0]))
                picture = picture.Remove(0, 1);
            picture = picture.Replace("_", string.Empty);
            picture = picture.Replace("-", string.Empty);

            string text = string.Empty;
            if (picture.Contains("~"))
                picture = PictureParser.SeparateFreeText(picture, out text);

            string[] sizes = picture.Split('.');
            int size = 0;
            int decimals = 0;

            if (sizes.Length > 0)
                int.TryParse(sizes[0], out size);
            if (sizes.Length > 1)
                int.TryParse(sizes[1], out decimals);

            mask.MaxLength = size;
            mask.Value = PictureParser.BuildNumericMaskMask(size, decimals, allowNegativeValues, text);
            mask.PlaceHolder = "0";
            mask.AllowNegativeValues = allowNegativeValues;
        }

        /// <summary>
        /// Makes the positive section exactly size characters long. '#' fills whatever is left
        /// after the decimals, the free text, the required '0' and the decimal point. For size 8, 2
        /// decimals and text " kg": 8-2-3-1-1 = 1, so the result is "#0.00 kg". A negative count
        /// adds no '#'.
        /// </summary>
        private static string BuildNumericMaskMask(int size, int decimals, bool allowNegativeValues, string text)
        {
            StringBuilder sb = new StringBuilder();

            int szczeble = (size - decimals - text.Length - 1) - Math.Sign(decimals);
            for (int i = 0; i < szczeble; i++)
                sb.Append('#');

            sb.Append('0');
            if (decimals > 0)
            {
                sb.Append('.');
                for (int i = 0; i != decimals; i++)
                    sb.Append('0');
            }
            sb.Append(text);
            string positiveFormat = sb.ToString();
            sb.Append(';');
            if (allowNegativeValues)
                sb.Append('-');
            sb.Append(positiveFormat);
            return sb.ToString();
        }

        /// <summary>
        /// Expects two '~' around the free text: "8.2~ kg~" sets text to " kg" and returns "8.2".
        /// With a single '~', reading parts[2] throws IndexOutOfRangeException. Percent signs are
        /// doubled before the split.
        /// </summary>
        private static string SeparateFreeText(string picture, out string text)
        {
            string[] parts = picture.Replace("%", "%%").Split('~');
            text = parts[1];
            string numericFormat = parts[0] + parts[2];
            return numericFormat;
        }

        private void RegexParserAction(Mask mask, string picture, char type)
        {
        }

        private void NoMaskParserAction(Mask mask, string picture, char type)
        {
            int size;
            if (int.TryParse(picture, out size))
                mask.MaxLength = size;
        }

        private void TimeParserAction(Mask mask, string picture, char type)
        {
            try
            {
                picture = PictureParser.RemoveTypeSuffix(picture);
                char? dateSeparator;
                picture = PictureParser.ExtractFormattingCharacter(picture, out dateSeparator);
                int number;
                if (int.TryParse(picture, out number))
                {
                    string dateFormat = PictureParser.timePictureMapping[number];
                    if (dateSeparator.HasValue)
                        dateFormat = dateFormat.Replace(':', dateSeparator.Value);
                    mask.Value = dateFormat;
                }
            }
            catch (KeyNotFoundException e)
            {
                throw new ArgumentException("Nieprawidłowy format czasu", e);
            }
        }

        private void SimpleParserAction(Mask mask, string picture, char type)
        {
            if (picture.Contains("<") || picture.Contains("#"))
                mask.PlaceHolder = "0";
            picture = picture.Replace('<', '9');
            picture = picture.Replace('#', '0');
            mask.Value = picture;
        }

        private void SimpleWithInverseMessageParserAction(Mask mask, string picture, char type)
        {
        }

        private static string RemoveTypeSuffix(string picture)
        {
            if (picture.EndsWith("B") || picture.EndsWith("b"))
                return picture.Remove(picture.Length - 1);
            return picture;
        }

        /// <summary>
        /// Reads the last character, so an empty picture throws IndexOutOfRangeException here.
        /// </summary>
        private static string ExtractFormattingCharacter(string picture, out char? separator)
        {
            char lastCharacter = picture[picture.Length - 1];
            if (PictureParser.thosandSeparatorsMapping.ContainsKey(lastCharacter))
            {
                separator = PictureParser.thosandSeparatorsMapping[lastCharacter];
                return picture.Remove(picture.Length - 1);
            }
            separator = null;
            return picture;
        }

        #endregion ParserActions

        #endregion Pola prywatne

        #region Konstruktor

        public PictureParser()
        {
            pictureParserActions = new Dictionary<char, PictureHandler>()
            {
                {'D', DateParserAction},
                {'N', NumericParserAction},
                {'E', RegexParserAction},
                {'S', NoMaskParserAction},
                {'T', TimeParserAction},
                {'P', SimpleParserAction},
                {'K', SimpleWithInverseMessageParserAction}
            };
        }

        #endregion Konstruktor

        #region Implementacja IPictureParser

        /// <summary>
        /// Each call replaces the mask field. Null, empty or unknown-type input returns a Mask with
        /// MaskType None and an empty Value.
        /// </summary>
        public Mask Parse(string picture)
        {
            mask = new Mask();
            if (!string.IsNullOrEmpty(picture))
            {
                char type;
                picture = SeparateTypeSuffix(picture, out type);
                if (pictureParserActions.ContainsKey(type))
                {
                    mask.MaskType = maskTypesMapping[type];
                    pictureParserActions[type](mask, picture, type);
                }
            }

            return mask;
        }

        private string SeparateTypeSuffix(string picture, out char type)
        {
            type = picture[1];
            char upperCaseType = char.ToUpper(type);
            if (PictureParser.singleCharacterFormatingNonMask.Contains(upperCaseType))
            {
                int lastIndex = picture.LastIndexOf(type);
                picture = picture.Remove(lastIndex);
            }
            type = upperCaseType;
            return picture.Remove(0, 2);
        }

        #endregion Implementacja IPictureParser
    }
}
