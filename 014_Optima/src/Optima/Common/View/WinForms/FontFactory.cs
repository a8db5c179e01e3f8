namespace Optima.Common.View.WinForms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Optima.Common.Helpers;

    /// <summary>
    /// Klasa konfiguracji skalowania do rozmiaru czcionki.
    /// </summary>
    public static class FontFactory
    {
        /// <summary>
        /// Wartość domyślna do skalowania.
        /// </summary>
        /// <remarks>Oznacza brak skalowania 100%.</remarks>
        private static float fontFactor = 1.0F;

        /// <summary>
        /// Wartość domyślna czcionki.
        /// </summary>
        private static readonly Font defaultFont;

        /// <summary>
        /// Obecnie używana czcionka.
        /// </summary>
        private static Font currentFont;

        /// <summary>
        /// Event oznacza zmianę czcionki.
        /// </summary>
        public static event EventHandler CurrentFontChanged;

        /// <summary>
        /// Event oznacza zmianę czcionki.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void OnCurrentFontChanged(object sender, EventArgs e)
        {
            // The sender argument is ignored, and handlers always receive a null sender and
            // EventArgs.Empty.
            if (CurrentFontChanged != null)
            {
                CurrentFontChanged(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Minimalny współczynnik skalowania.
        /// </summary>
        public static readonly float MinFontFactor = 1.0f;

        /// <summary>
        /// Maksymalny współczynnik skalowania.
        /// </summary>
        public static readonly float MaxFontFactor = 2.0f;

        /// <summary>
        /// Zwraca informację czy został wybrany współczynik skalowania.
        /// </summary>
        /// <value>Logiczna informacja o wybranym factorze.</value>
        public static bool IsCustomFactor
        {
            get
            {
                // Exact comparison works because the setter stores the value returned by
                // NormalizeFontFactor, and 1.0F is the lower bound passed to it.
                return fontFactor != 1.0F;
            }
        }

        /// <summary>
        /// Zwraca lub ustawia współczynnik skalowania gridów.
        /// </summary>
        /// <value>Współczynnik przyjmuje wartość od 1.0 do 2.0.</value>
        public static float Factor
        {
            get
            {
                return fontFactor;
            }

            set
            {
                // Values are passed through Normalize with MinFontFactor and MaxFontFactor as
                // bounds before they are stored.
                float tmpValue = NormalizeFontFactor(value);

                // When the normalized value is unchanged, no font is created and no event is
                // raised.
                if (fontFactor != tmpValue)
                {
                    // Store the factor first, because ResizeFont reads Factor.
                    fontFactor = tmpValue;

                    // Always scale from defaultFont rather than currentFont, so repeated changes
                    // do not compound. For example, 8.25pt at 1.5 gives 12.375pt.
                    DevExpress.Utils.AppearanceObject.DefaultFont = currentFont = defaultFont.ResizeFont();

                    // Clear the cached scale factor so the next CurrentScaleFactor read computes
                    // it again for the new font.
                    _currentScaleFactor = null;

                    // Wywołuje zdarzenie zmiany wielkości czcionki.
                    OnCurrentFontChanged(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Zwraca klinezę.
        /// </summary>
        /// <remarks>
        /// Wyliczenie opiera się na klasie Graphics.
        /// </remarks>
        /// <see cref="https://docs.microsoft.com/en-us/archive/blogs/davidklinems/creating-dpi-independent-applications-for-net"/>
        public static SizeF CurrentScaleFactor
        {
            get
            {
                // Inicjuje wartość współczynnika skalowania.
                if (_currentScaleFactor == null)
                {
                    // The form is created and disposed at once, only for its side effects. If
                    // _currentScaleFactor is still null afterwards, Value throws
                    // InvalidOperationException.
                    using (OpForm f = new OpForm()) { }
                }

                return _currentScaleFactor.Value;
            }

            internal set
            {
                _currentScaleFactor = value;
            }
        }

        private static SizeF? _currentScaleFactor;

        /// <summary>
        /// Zwraca lub ustawia rozmiar czcionki interfejsu.
        /// </summary>
        /// <value>Rozmiar czcionki.</value>
        public static float CurrentFontSize
        {
            get
            {
                return currentFont.Size;
            }

            set
            {
                if (currentFont.Size != value)
                {
                    // The factor is relative to the default size, so the resulting font size can
                    // differ from value once the factor is normalized.
                    Factor = CalCulateFactor(value);
                }
            }
        }

        /// <summary>
        /// Zwraca lub ustawia obecnie używaną czcionkę.
        /// </summary>
        /// <value>Czcionka.</value>
        public static Font CurrentFont
        {
            get { return currentFont; }
            set
            {
                // This is a reference comparison, so an equal but distinct Font still
                // recalculates. Only its Size is used; the name and style are ignored.
                if (!ReferenceEquals(currentFont, value))
                {
                    Factor = CalCulateFactor(value);
                }
            }
        }

        /// <summary>
        /// Zwraca domyślną czcionkę.
        /// </summary>
        /// <value>Czcionka.</value>
        public static Font DefaultFont
        {
            get { return defaultFont; }
        }

        /// <summary>
        /// Zmienia rozmiar czcionki na podstawie dostępnego współczynnika.
        /// </summary>
        /// <param name="font">Bieżąca czcionka.</param>
        /// <returns>Czcionka o zmienionym rozmiarze.</returns>
        public static Font ResizeFont(this Font font)
        {
            return ResizeFont(font, Factor);
        }

        /// <summary>
        /// Zmienia rozmiar czcionki na podstawie dostępnego współczynnika.
        /// </summary>
        /// <param name="font">Bieżąca czcionka.</param>
        /// <param name="style">Nowy styl czcionki.</param>
        /// <returns>Czcionka o zmienionym rozmiarze.</returns>
        public static Font ResizeFont(this Font font, FontStyle style)
        {
            return ResizeFont(font, Factor, style);
        }

        /// <summary>
        /// Zmienia rozmiar czcionki na podstawie dostępnego współczynnika.
        /// </summary>
        /// <param name="font">Bieżąca czcionka.</param>
        /// <param name="factor">Współczynnik skalowania.</param>
        /// <returns>Czcionka o zmienionym rozmiarze.</returns>
        public static Font ResizeFont(this Font font, float factor)
        {
            return ResizeFont(font, factor, font.Style);
        }

        /// <summary>
        /// Zmienia rozmiar czcionki na podstawie dostępnego współczynnika.
        /// </summary>
        /// <param name="font">Bieżąca czcionka.</param>
        /// <param name="factor">Współczynnik skalowania.</param>
        /// <param name="style">Nowy styl czcionki.</param>
        /// <returns>Czcionka o zmienionym rozmiarze.</returns>
        public static Font ResizeFont(this Font font, float factor, FontStyle style)
        {
            // With factor 1 the same instance is returned, not a copy, so the caller may be
            // holding a shared font.
            return factor == 1f ? font : new Font(font.Name, font.Size * factor, style);
        }

        /// <summary>
        /// Wylicza współczynnik skalowania.
        /// </summary>
        /// <param name="font">Bieżąca czcionka.</param>
        /// <returns>Współczynnik skalowania.</returns>
        public static float CalCulateFactor(Font font)
        {
            return CalCulateFactor(font.Size);
        }

        /// <summary>
        /// Wylicza współczynnik skalowania.
        /// </summary>
        /// <param name="fontSize">Bieżący rozmiar czcionki.</param>
        /// <returns>Współczynnik skalowania.</returns>
        public static float CalCulateFactor(float fontSize)
        {
            // For example, 12.375 / 8.25 = 1.5.
            return fontSize / defaultFont.Size;
        }

        /// <summary>
        /// Normalizuje współczynnik zmiany rozmiaru czcionki.
        /// </summary>
        /// <param name="value">Body type value.</param>
        /// <returns>Znormalizowana współczynnik zmiany czcionki.</returns>
        public static float NormalizeFontFactor(float value)
        {
            value = value.Normalize(MinFontFactor, MaxFontFactor);
            return value;
        }

        /// <summary>
        /// Only the size is compared with the DevExpress default; the name and style are not.
        /// </summary>
        internal static bool IsNonDefaultFont(Control control) => !(control.Font.Size == DevExpress.Utils.AppearanceObject.DefaultFont.Size);

        /// <summary>
        /// Skaluje wielkość na podstawie dostępnego współczynnika..
        /// </summary>
        /// <param name="size">Początkowy rozmiar.</param>
        /// <returns>Zmieniony rozmiar.</returns>
        public static Size CalcSize(Size size)
        {
            return new Size(CalcWidth(size.Width), CalcHeight(size.Height));
        }

        /// <summary>
        /// Skaluje wysokość na podstawie dostępnego współczynnika..
        /// </summary>
        /// <param name="height">Wysokość początkowa.</param>
        /// <returns>Zmieniona wysokość.</returns>
        public static int CalcHeight(int height)
        {
            var sizeHeight = height * FontFactory.CurrentScaleFactor.Height;

            // Convert.ToInt32 rounds half to even. At factor 1.5, 21 gives 31.5, which becomes 32,
            // while 15 gives 22.5, which becomes 22.
            return Convert.ToInt32(sizeHeight);
        }

        /// <summary>
        /// Skaluje szerokość na podstawie dostępnego współczynnika.
        /// </summary>
        /// <param name="width">Początkowa wartość szerokości.</param>
        /// <returns>Zmieniona szerokość.</returns>
        public static int CalcWidth(int width)
        {
            var sizeWidth = width * FontFactory.CurrentScaleFactor.Width;

            return Convert.ToInt32(sizeWidth);
        }

        static FontFactory()
        {
            // Captured once at type initialization, before any factor change. Every later scaling
            // starts from this font.
            defaultFont = DevExpress.Utils.AppearanceObject.DefaultFont;
            currentFont = defaultFont;
        }
    }
}
