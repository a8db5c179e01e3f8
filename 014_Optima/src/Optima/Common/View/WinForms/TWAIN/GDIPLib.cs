using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Optima.Common.View.WinForms.Properties;

namespace Optima.Common.View.WinForms.TWAIN
{
	/// <summary>
	/// Klasa zawierająca metody i elementy, dzięki którym możliwa jest komunikacja i operacje
    /// na obrazach zwracanych za pomocą biblioteki GDI+.
	/// </summary>
	public class GDIPLib
	{
		/// <summary>
		/// Lista wszystkich dostępnych kodeków graficznych.
		/// </summary>
		private static readonly ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
		/// <summary>
		/// Kodek obsługujący format graficzny TIFF.
		/// </summary>
		private ImageCodecInfo codecInfo;

		/// <summary>
		/// Metoda usuwający dowolny obiekt z pamięci.
		/// </summary>
		/// <param name="hObject">Uchwyt do obiektu.</param>
		/// <returns>0 - operacja się nie powiodła; inna wartość - operacja zakończyła się powodzeniem.</returns>
		[DllImport( "gdi32.dll" )]
		internal static extern int DeleteObject( IntPtr hObject );

		/// <summary>
		/// Metoda tworząca obiekt <see cref="Bitmap"/> z dowolnego źródła.
		/// </summary>
		/// <param name="gdiBitmapInfo">Uchwyt do nagłówka pliku graficznego.</param>
		/// <param name="gdiBitmapData">Uchwyt do danych pliku graficznego.</param>
		/// <param name="bitmap">Zmienna przyjmująca uchwyt do nowo utworzonego obiektu.</param>
		/// <returns>Zwraca wartość <see cref="GpStatus"/>.</returns>
		[DllImport( "GdiPlus.dll" )]
		internal static extern int GdipCreateBitmapFromGdiDib( IntPtr gdiBitmapInfo, IntPtr gdiBitmapData, ref IntPtr bitmap );

		/// <summary>
		/// Metoda zwalniający obiekt <see cref="Bitmap"/> z pamięci.
		/// </summary>
		/// <param name="bitmap">Uchwyt do obiektu.</param>
		/// <returns>Zwraca wartość <see cref="GpStatus"/>.</returns>
		[DllImport( "gdiplus.dll" )]
		internal static extern int GdipDisposeImage( IntPtr bitmap );

		/// <summary>
		/// Metoda tworząca bitmapę GDI z wskazanej bitmapy.
		/// </summary>
		/// <param name="bitmap">Uchwyt do obiektu bitmapy, z której ma zostać stworzona <see cref="Bitmap"/>.</param>
		/// <param name="hbitmap">Uchwyt do bitmapy GDI.</param>
		/// <param name="background">Kolor tła.</param>
		/// <returns>Zwraca wartość <see cref="GpStatus"/>.</returns>
		[DllImport( "gdiplus.dll", CharSet = CharSet.Unicode )]
		internal static extern int GdipCreateHBITMAPFromBitmap( IntPtr bitmap, ref IntPtr hbitmap, int background );

		/// <summary>
		/// Metoda blokująca obiekt pamięci globalnej.
		/// </summary>
		/// <param name="hglb">Uchwyt do pamięci.</param>
		/// <returns>Wskaźnik do pierwszego bajtu zablokowanej pamięci.</returns>
		[DllImport( "kernel32.dll" )]
		internal static extern IntPtr GlobalLock( IntPtr hglb );

		/// <summary>
		/// Metoda zwalniająca pamięć.
		/// </summary>
		/// <param name="hglb">Wskaźnik do pamięci.</param>
		/// <returns>Wskaźnik do zwolnionej pamięci.</returns>
		[DllImport( "kernel32.dll" )]
		internal static extern IntPtr GlobalFree( IntPtr hglb );

		/// <summary>
		/// Metoda odblokowująca obiekt pamięci globalnej.
		/// </summary>
		/// <param name="hglb">Uchwyt do pamięci.</param>
		/// <returns>Wartość różna od 0, jeżeli obiekt pozostaje zablokowany.</returns>
		[DllImport( "kernel32.dll" )]
		private static extern bool GlobalUnlock( IntPtr hglb );

		/// <summary>
		/// Konstruktor klasy dostarczającej metody i elementy do komunikacji i operacji na obrazach zwracanych za pomocą biblioteki GDI+.
		/// </summary>
		public GDIPLib()
		{
		}

		/// <summary>
		/// Metoda służąca do tworzenia nowego obiektu <see cref="Bitmap"/> z DIBa.
		/// </summary>
		/// <param name="dib">Uchwyt do obiektu.</param>
		/// <returns>Nowy obiekt <see cref="Bitmap"/>.</returns>
		public Bitmap GetBitmapFromDIB( IntPtr dib )
		{
			// Uchwyt do obiektu DIB.
			IntPtr dibptr = GlobalLock( dib );
			// Uchwyt do danych obiektu.
			IntPtr pixptr = GetPixelInfo( dibptr );

			// Ustawienie kodeka graficznego na TIFF.
			if ( this.codecInfo == null )
				this.codecInfo = GetCodecInfo( "image/tiff" );

			// Uchwyt do obiektu bitmapy.
			IntPtr imgptr = IntPtr.Zero;
			// Status operacji.
			int status = GdipCreateBitmapFromGdiDib( dibptr, pixptr, ref imgptr );
			// In GDI+, a status of 0 means Ok. Any other status, or a zero handle, aborts the
			// conversion.
			if ( status != 0 || imgptr == IntPtr.Zero )
                throw new Exception( Properties.Resources.Błąd_konwertowania_do_formatu_bitmap );

			// Uchwyt do bitmapy GDI.
			IntPtr hbmpptr = IntPtr.Zero;
			// Bitmap.FromHbitmap copies the GDI bitmap into a managed Bitmap. That is why the
			// HBITMAP and the GDI+ image can be released right after the copy.
			status = GdipCreateHBITMAPFromBitmap( imgptr, ref hbmpptr, 0 );
			if ( status != 0 || hbmpptr == IntPtr.Zero )
                throw new Exception( Properties.Resources.Błąd_konwertowania_do_HBITMAP );

			// Tworzenie nowego obiektu typu Bitmap.
			Bitmap ret = Bitmap.FromHbitmap( hbmpptr );

			// Usuwanie bitmapy GDI z pamięci.
			DeleteObject( hbmpptr );
			// Usuwanie obiektu bitmapy ze źródła (DIB) z pamięci.
			GdipDisposeImage( imgptr );
			// Usuwanie źródła DIB z pamięci.
			GlobalUnlock( dib );
			GlobalFree( dib );

			// codecInfo is set only in this method. SaveFirstMultiFrame therefore has a TIFF
			// encoder only on an instance that has already converted at least one DIB.
			return ret;
		}

		/// <summary>
		/// Metoda służąca do zapisywania obrazu typu <see cref="Bitmap"/> do pliku (jako pierwszy wielostronicowy obraz).
		/// </summary>
		/// <param name="image">Obraz z twardego dysku.</param>
		/// <param name="path">Ścieżka do zapisywanego obrazu.</param>
		public void SaveFirstMultiFrame( Bitmap image, String path )
		{
			// Parametry enkodowania do późniejszego użycia.
			EncoderParameters ep = new EncoderParameters( 1 );
			// Czy obraz jest pierwszą stroną obrazu wielostronicowego.
			ep.Param[ 0 ] = new EncoderParameter( Encoder.SaveFlag, ( long ) EncoderValue.MultiFrame );
			// Zapisanie obrazu do pliku.
			image.Save( path, this.codecInfo, ep );
		}

		/// <summary>
		/// Metoda służąca do zapisania kolejnych stron do wielostronnicowego obrazu.
		/// </summary>
		/// <param name="image">Obraz, do którego zapisywane są kolejne strony.</param>
		/// <param name="frame">Strona dodana do wielostronnicowego obrazu.</param>
		public void SaveNextMultiFrame( Bitmap image, Bitmap frame )
		{
			// Parametry enkodowania.
			EncoderParameters ep = new EncoderParameters( 1 );
			// Kolejna strona wielostronnicowego obrazu.
			ep.Param[ 0 ] = new EncoderParameter( Encoder.SaveFlag, ( long ) EncoderValue.FrameDimensionPage );
			// Dodanie strony do obrazu wielostronicowego.
			image.SaveAdd( frame, ep );
		}

		/// <summary>
		/// Metoda służąca do pobierania miejsca w pamięci, w którym mieszczą się dane obrazu.
		/// </summary>
		/// <param name="bmpptr">Początek nagłówka obrazu.</param>
		/// <returns>Instancja <see cref="IntPtr"/> wskazująca na początek danych obrazu.</returns>
		protected IntPtr GetPixelInfo( IntPtr bmpptr )
		{
			// Nagłówek obrazu.
			DibHeader bmi = new DibHeader();
			// This overload fills an existing object and needs a formatted class, which is why
			// DibHeader is a class and not a struct.
			Marshal.PtrToStructure<DibHeader>( bmpptr, bmi );

			// Jeżeli rozmiar obrazu nie został podany, wyliczamy go.
			if ( bmi.SizeImage == 0 )
				bmi.SizeImage = ( ( ( bmi.Width * bmi.BitCount + 31 ) & ~31 ) >> 3 ) * bmi.Height;

			// Miejsce zajmowane przez paletę kolorów.
			int palettesize = bmi.ClrUsed;
			// A ClrUsed of 0 at 8 bits per pixel or fewer means a full palette of 2^BitCount
			// entries. Above 8 bits with ClrUsed 0, there is no palette.
			if ( palettesize == 0 && bmi.BitCount <= 8 )
				palettesize = 1 << bmi.BitCount;
			// Each palette entry takes 4 bytes, so 256 entries take 1024 bytes.
			palettesize *= 4;

			// Miejsce w pamięci, w którym mieszczą się dane obrazu.
			int pixptr = bmi.Size + palettesize + ( int ) bmpptr;
			// Pixel data starts after the header (Size bytes) and the palette. An 8-bit image with
			// a 40-byte header starts at offset 40 + 1024 = 1064.
			return new IntPtr( pixptr );
		}

		/// <summary>
		/// Metoda zwracająca wskazany kodek graficzny.
		/// </summary>
		/// <param name="mimeType">Nazwa kodeka.</param>
		/// <returns>Kodek graficzny.</returns>
		private static ImageCodecInfo GetCodecInfo( String mimeType )
		{
			// Returns the first encoder whose MIME type matches exactly, case included. The
			// encoder list is fetched once per process.
			foreach ( ImageCodecInfo ici in encoders )
				if ( ici.MimeType == mimeType )
					return ici;

			// Returns null when no encoder matches, and that null is then stored in codecInfo.
			return null;
		}

		/// <summary>
		/// Klasa zawierająca instancje niezbędne do obsługi nagłówka <see cref="Bitmap"/>
		/// </summary>
		[StructLayout( LayoutKind.Sequential, Pack = 2 )]
		internal class DibHeader
		{
			/// <summary>
			/// Rozmiar nagłówka <see cref="DibHeader"/>.
			/// </summary>
			public int Size;
			/// <summary>
			/// Szerokość bitmapy.
			/// </summary>
			public int Width;
			/// <summary>
			/// Wysokość bitmapy.
			/// </summary>
			public int Height;
			/// <summary>
			/// Wartość określająca ilość płaszczyzn dla kanałów danych. Aby bitmapa mogła zostać stworzona, musi
			/// mieć ustawioną wartość na 1.
			/// </summary>
			public short Planes;
			/// <summary>
			/// Ilość bitów, którymi opisany jest jeden piksel.
			/// </summary>
			public short BitCount;
			/// <summary>
			/// Określony format dla obrazu skompresowanego.
			/// </summary>
			public int Compression;
			/// <summary>
			/// Rozmiar obrazu (w bajtach).
			/// </summary>
			public int SizeImage;
			/// <summary>
			/// Rozdzielczość w poziomie. Jednostkami są piksele na metr.
			/// </summary>
			public int XPelsPerMeter;
			/// <summary>
			/// Rozdzielczość w pionie. Jednostkami są piksele na metr.
			/// </summary>
			public int YPelsPerMeter;
			/// <summary>
			/// Ilość kolorów w palecie.
			/// </summary>
			public int ClrUsed;
			/// <summary>
			/// Ilość kolorów, koniecznych do wyświetlenia obrazu, jeżeli wartość jest nieokreślona, ustawiona na 0.
			/// </summary>
			public int ClrImportant;
		}
	}
}
