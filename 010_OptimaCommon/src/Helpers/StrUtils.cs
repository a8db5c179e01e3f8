/*
 * Converts between text and byte buffers, using Base64 for binary data and code page 1250 for
 * text. It also escapes byte buffers so the encoded form holds no zero byte, and wraps
 * ZIPMODLib.ZipTool for compression in memory and on files. UUEncode and UUDecode are inverses
 * when the decoder gets only the used part of the encoder's output. Every compression wrapper
 * turns a non-zero ZipTool error code into an OptimaMessageException with TXR_blad_transmisji. The
 * class keeps no state, so each call stands alone.
 */
using System.Text;
using System.Data;
using System.Collections.Concurrent;
using Optima.Common.Exceptions;
using static Optima.Common.ViewResources.CommonResources;
using System;

namespace Optima.Common.Helpers
{
    public class StrUtils
    {
        public StrUtils()
        {
        }
        /// <summary>
        /// Appends each character in order; a null buffer gives an empty string rather than an
        /// exception.
        /// </summary>
        public string buf2str(char[] _buffer)
        {
            var str = "";

            if (_buffer == null) return str;

            for (var i = 0; i < _buffer.Length; i++)
            {
                str = str + _buffer[i];
            }
            return str;
        }


        /// <summary>
        /// _binary chooses Base64, which keeps any byte value, over decoding the bytes as code page
        /// 1250 text. A null buffer gives "" in both modes, and str2buf maps "" back to null.
        /// </summary>
        public string buf2str(byte[] _buffer, bool _binary)
        {
            var str = "";

            if (_buffer == null) return str;

            if (_binary)
            {
                str = Convert.ToBase64String(_buffer);
            }
            else
            {
                var nLangId = System.Text.Encoding.GetEncoding(1250);
                str = nLangId.GetString(_buffer);
            }
            return str;
        }


        /// <summary>
        /// Inverse of buf2str when given the same _binary flag. An empty string returns null, not
        /// an empty array, so callers must handle null. A null string is not caught by this check
        /// and goes on to the conversion call. In binary mode the text must be valid Base64, or
        /// FromBase64String throws FormatException.
        /// </summary>
        public byte[] str2buf(string _str, bool _binary)
        {
            byte[] buffer = null;

            if (_str == "") return buffer;


            if (_binary)
            {
                buffer = Convert.FromBase64String(_str);
            }
            else
            {
                var objEncoding = System.Text.Encoding.GetEncoding(1250);
                buffer = objEncoding.GetBytes(_str);
            }

            return buffer;
        }


        /// <summary>
        /// Escapes a buffer so the result holds no zero byte: 0 becomes the pair 1,1, 1 becomes
        /// 1,2, and other bytes are copied. The target is twice the source length, the worst case
        /// when every byte is 0 or 1, and _trgLen reports how much of it is used. Example: {0x41,
        /// 0x00, 0x01} gives {0x41, 1, 1, 1, 2} with _trgLen 5, followed by unused zero bytes.
        /// </summary>
        public void UUEncode(byte[] _srcBuf, out byte[] _trgBuf, out int _trgLen)
        {
            _trgBuf = new byte[2 * _srcBuf.Length];
            _trgLen = 0;
            int iSrcIdx;
            int iTrgIdx = 0;

            for (iSrcIdx = 0; iSrcIdx < _srcBuf.Length; iSrcIdx++)
            {
                if (_srcBuf[iSrcIdx] == 0)
                {
                    _trgBuf[iTrgIdx] = 1;
                    iTrgIdx++;
                    _trgBuf[iTrgIdx] = 1;
                }
                else if (_srcBuf[iSrcIdx] == 1)
                {
                    _trgBuf[iTrgIdx] = 1;
                    iTrgIdx++;
                    _trgBuf[iTrgIdx] = 2;
                }
                else
                {
                    _trgBuf[iTrgIdx] = _srcBuf[iSrcIdx];
                }
                // For an escaped byte this step moves past the second position of the pair.
                iTrgIdx++;
            }

            _trgLen = iTrgIdx;
        }


        /// <summary>
        /// Reverses UUEncode: the pair 1,1 becomes 0, 1,2 becomes 1, and other bytes are copied. A
        /// lone zero byte, or a 1 followed by anything other than 1 or 2, throws
        /// OptimaMessageException. Pass in only the first _trgLen bytes of the UUEncode output,
        /// because the unused tail of that buffer is zero and would be rejected. Example: {0x41, 1,
        /// 1, 1, 2} gives {0x41, 0, 1} with _trgLen 3.
        /// </summary>
        public void UUDecode(byte[] _srcBuf, out byte[] _trgBuf, out int _trgLen)
        {
            // Decoded output is never longer than the input, so the source length is enough.
            _trgBuf = new byte[_srcBuf.Length];
            _trgLen = 0;
            int iSrcIdx;
            int iTrgIdx = 0;
            // Records the last written target position; _trgLen is that position plus one.
            int iTrgEndIdx = 0;

            for (iSrcIdx = 0; iSrcIdx < _srcBuf.Length; iSrcIdx++)
            {
                if (_srcBuf[iSrcIdx] == 1)
                {
                    if (_srcBuf[iSrcIdx + 1] == 1)
                    {
                        iTrgEndIdx = iTrgIdx;
                        _trgBuf[iTrgEndIdx] = 0;
                        // Consumes the second byte of the pair so it is not read again as a byte
                        // of its own.
                        iSrcIdx++;
                    }
                    else if (_srcBuf[iSrcIdx + 1] == 2)
                    {
                        iTrgEndIdx = iTrgIdx;
                        _trgBuf[iTrgEndIdx] = 1;
                        iSrcIdx++;
                    }
                    else
                    {
						var ex = new OptimaMessageException(OptimaMessageId.Rpt_DekodowanieDefinicjiCry2);
						throw ex;
                    }
                }
                else
                {
                    if (_srcBuf[iSrcIdx] == 0)
                    {
						var ex = new OptimaMessageException(OptimaMessageId.Rpt_DekodowanieDefinicjiCry2);
						throw ex;
                    }
                    else
                    {
                        _trgBuf[iTrgIdx] = _srcBuf[iSrcIdx];
                        iTrgEndIdx = iTrgIdx;
                    }
                }
                iTrgIdx++;
            }

            _trgLen = iTrgEndIdx + 1;
        }


        /// <summary>
        /// Compresses in memory through ZipTool and returns the result as an object together with
        /// its length. A non-zero error code is raised with the code formatted into message
        /// parameter "1".
        /// </summary>
        public void Zip(byte[] _srcBuf, out object _trgBuf, out int _trgLen)
        {
            _trgLen = 2 * _srcBuf.Length;
            _trgBuf = new byte[_trgLen];
            var objZip = new ZIPMODLib.ZipTool();

            int lErrorCode;
            objZip.m_KompresujWPamieci(_srcBuf, out _trgBuf, out _trgLen, out lErrorCode);

            if (lErrorCode != 0)
            {
				var ex = new OptimaMessageException(
					OptimaMessageId.TXR_blad_transmisji,
					new MessageParameter("1", string.Format(Optima.Common.ViewResources.CommonResources.StrUtils_Zip_CompressionError, lErrorCode)));
				throw ex;
            }
        }


        /// <summary>
        /// Mirrors Zip, using the in-memory decompression call and the decompression error text.
        /// </summary>
        public void UnZip(byte[] _srcBuf, out object _trgBuf, out int _trgLen)
        {
            _trgLen = 10 * _srcBuf.Length;
            _trgBuf = new byte[_trgLen];
            var objZip = new ZIPMODLib.ZipTool();

            int lErrorCode;
            objZip.m_DekompresujWPamieci(_srcBuf, out _trgBuf, out _trgLen, out lErrorCode);

            if (lErrorCode != 0)
            {
				var ex = new OptimaMessageException(
					 OptimaMessageId.TXR_blad_transmisji, 
                     new MessageParameter("1", string.Format(Optima.Common.ViewResources.CommonResources.StrUtils_UnZip_DecompressionError, lErrorCode)));
				throw ex;
            }
        }


        /// <summary>
        /// The error code is checked here as in Zip, so failures are reported.
        /// </summary>
        public void ZipFile(string fileToZip, string zippedFile)
        {
            // ZipTool receives the file paths as properties rather than arguments, so both are set
            // before m_KompresujPlik runs.
            var objZip = new ZIPMODLib.ZipTool();
            objZip.p_PlikZrodlowy = fileToZip;
            objZip.p_PlikDocelowy = zippedFile;

            int lErrorCode;
            objZip.m_KompresujPlik(out lErrorCode, 0);

            if (lErrorCode != 0)
            {
				var ex = new OptimaMessageException(
					OptimaMessageId.TXR_blad_transmisji,
					new MessageParameter("1", string.Format(Optima.Common.ViewResources.CommonResources.StrUtils_Zip_CompressionError, lErrorCode)));
				throw ex;
            }
        }


        public void UnzipFile(string fileToUnzip, string unzippedFile)
        {
            // The paths go in through the same properties as in ZipFile, set before the
            // decompression call.
            var objZip = new ZIPMODLib.ZipTool();
            objZip.p_PlikZrodlowy = fileToUnzip;
            objZip.p_PlikDocelowy = unzippedFile;

            int lErrorCode;
            objZip.m_DekompresujPlik(out lErrorCode);

            if (lErrorCode != 0)
            {
				var ex = new OptimaMessageException(
					OptimaMessageId.TXR_blad_transmisji,
					new MessageParameter("1", string.Format(Optima.Common.ViewResources.CommonResources.StrUtils_UnZip_DecompressionError, lErrorCode)));
				throw ex;
            }
        }
    }
} // namespace Optima.Common.Helpers
