/*
 * Rotates JPEG images upright. RotateFile picks a temporary path and calls RotateJpeg, which loads
 * the image and lets RotateImageIf choose a RotateFlipType from an explicit angle or the EXIF
 * orientation tag. The chosen rotation is applied and the result is re-encoded as JPEG. When the
 * file is missing, is not a JPEG, or needs no change, the source path comes back instead. A new
 * rotated copy is registered with an OptimaContext for deletion on dispose.
 */
namespace Optima.Common.Logic.Helpers
{
	#region Using Directives

	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Linq;
	using log4net;
	using Optima.Common.Helpers;

	#endregion
	
	[Localizable(false)]
	public static class OpImageHelper
	{
	    private static int exifOrientationId = 0x0112; //274

		public static string RotateJpeg(string filePath, string newFilePath, int rotatingRate = 0, int quality = 90)
		{
			var fileInfo = new System.IO.FileInfo(filePath);

			if(!fileInfo.Exists)
				return filePath;

			if(!IsJpgFile(fileInfo.Extension))
				return filePath;

			// The image holds filePath open until the Dispose in finally, so the result is written
			// to the separate newFilePath.
			var image = Image.FromFile(filePath);
			try
			{
            // Catches files named .jpg or .jpeg that decode to another format.
            if (!image.RawFormat.Equals(ImageFormat.Jpeg)) 
                return filePath;

            var transformed = RotateImageIf(ref image, rotatingRate); //rotatingRate == 0 uses ExifImageOrientation
            if (!transformed) 
                return filePath;

            var encoder = GetEncoderInfo();
            // Quality is the JPEG encoder's 0–100 quality level.
            var param = new EncoderParameters { Param = { [0] = new EncoderParameter(Encoder.Quality, quality) } };
            image.Save(newFilePath, encoder, param);

            return newFilePath;
			}
			finally
			{
				image.Dispose();
			}
		}

        private static bool RotateImageIf(ref Image image, int rotatingRate = 0)
        {
            var flip = rotatingRate == 0 ? ExifOrientationType(image) : RotatingRateToRotateFlipType(rotatingRate);
            if(flip != RotateFlipType.RotateNoneFlipNone)
            {
                image.RotateFlip(flip);
				try
				{
					// Dropping the tag keeps EXIF-aware viewers from rotating the upright pixels
					// again. If the image has no such tag, as with an explicit angle on an
					// untagged file, removal throws and the error is only logged.
					image.RemovePropertyItem(exifOrientationId);
				}
				catch(Exception ex)
				{
					LogManager.GetLogger(typeof(OpImageHelper)).Error(ex);
				}
                
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Only 90, 180 and 270 rotate. Any other value, such as -90, means no change, so
        /// RotateJpeg returns the source path.
        /// </summary>
        private static RotateFlipType RotatingRateToRotateFlipType(int rotatingRate)
        {
            switch(rotatingRate)
            {
                case 90:
                    return RotateFlipType.Rotate90FlipNone;
                case 180:
                    return RotateFlipType.Rotate180FlipNone;
                case 270:
                    return RotateFlipType.Rotate270FlipNone;
                default:
                    return RotateFlipType.RotateNoneFlipNone;
            }
        }


		//https://sirv.com/help/articles/rotate-photos-to-be-upright/
		//https://www.exiv2.org/tags.html
		public enum ExifOrientations
		{
			Unknown = 0,
			TopLeft = 1,
			TopRight = 2,
			BottomRight = 3,
			BottomLeft = 4,
			LeftTop = 5,
			RightTop = 6,
			RightBottom = 7,
			LeftBottom = 8
		}
		
        public static RotateFlipType ExifOrientationType(Image image)
        {
            var fliptype = RotateFlipType.RotateNoneFlipNone;

            // Without the tag, or for Unknown, TopLeft or a value outside 1–8, no rotation or flip
            // is returned.
            if(image.PropertyIdList.Contains(exifOrientationId))
            {
                var prop = image.GetPropertyItem(exifOrientationId);

                var orientation = (ExifOrientations)BitConverter.ToUInt16(prop.Value, 0);
                switch(orientation)
                {
                    case ExifOrientations.BottomRight:
                    case ExifOrientations.BottomLeft:
                        fliptype = RotateFlipType.Rotate180FlipNone;
                        break;
                    case ExifOrientations.LeftTop:
                    case ExifOrientations.RightTop:
                        fliptype = RotateFlipType.Rotate90FlipNone;
                        break;
                    case ExifOrientations.RightBottom:
                    case ExifOrientations.LeftBottom:
                        fliptype = RotateFlipType.Rotate270FlipNone;
                        break;
                }

                // Mirrored orientations add RotateNoneFlipX by OR. For example, LeftTop gives
                // Rotate90FlipNone | RotateNoneFlipX = Rotate90FlipX, and BottomLeft gives
                // Rotate180FlipX.
                switch(orientation)
                {
                    case ExifOrientations.TopRight:
                    case ExifOrientations.BottomLeft:
                    case ExifOrientations.LeftTop:
                    case ExifOrientations.RightBottom:
                        fliptype |= RotateFlipType.RotateNoneFlipX;
                        break;
                }
            }

            return fliptype;
        }

        private static ImageCodecInfo GetEncoderInfo()
        {
            var codecs = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo ici = null;
            for(int i = 0; i < codecs.Length; i++)
            {
                // The first encoder with MIME type image/jpeg is used, or null if none exists.
                if(codecs[i].MimeType == "image/jpeg")
                {
                    ici = codecs[i];
                    break;
                }
            }

            return ici;
        }

		public static string RotateFile(string filePath, int rotatingRate = 0, OptimaContext context = null)
		{
			string fileTmpFullName = FileHelper.UniqueTmpFileNameWithNumberSuffix(filePath);
			string outputPath = RotateJpeg(filePath, fileTmpFullName, rotatingRate);
			if(outputPath.IsNullOrEmpty())
				return filePath;

            //Nie kasuj z apki, jeżeli kasuje OCR - plik jest właśnie przetwarzany /śmieciowe/
            if(!outputPath.PathEquals(filePath))
            {
                // Only a new file is registered, so returning the source path queues nothing for
                // deletion. Without a context, the shared OptimaContext.Instance owns the cleanup.
                if(context != null)
                {
                    context.AddFileToDeleteOnDispose(outputPath);
                }
                else
                {
                    OptimaContext.Instance.AddFileToDeleteOnDispose(outputPath);
                }
            }

			return outputPath;
		}
		/// <summary>
		/// Takes an extension with its dot, as FileInfo.Extension gives it, and accepts .jpg or
		/// .jpeg in any case.
		/// </summary>
		public static bool IsJpgFile(string ext)
		{
			if(ext.IsNullOrEmpty())
				return false;

			if(ext != null)
			{
				if(ext.Equals(".jpg", StringComparison.InvariantCultureIgnoreCase))
					return true;
				if(ext.Equals(".jpeg", StringComparison.InvariantCultureIgnoreCase))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Takes a full path rather than an extension and accepts .tif or .tiff in any case.
		/// </summary>
		public static bool IsTifFile(string fileFullPath)
		{
			var ext = System.IO.Path.GetExtension(fileFullPath);
			if(ext.IsNullOrEmpty())
				return false;

			if(ext != null)
			{
				if(ext.Equals(".tif", StringComparison.InvariantCultureIgnoreCase))
					return true;

				if(ext.Equals(".tiff", StringComparison.InvariantCultureIgnoreCase))
					return true;
			}

			return false;
		}
	}
}
