/*
 * Converts text to and from a run of decimal digits, writing each character's ASCII code as
 * exactly three digits. Encoding pads the text to a fixed width, and decoding turns each
 * three-digit group back into a character and trims the padding.
 */
using System;
using System.Text;

namespace AsciiCodec
{
    internal class AsciiDigitCodec
    {

        internal static string EncodeToDigits(string pSource)
        {
            pSource = pSource.Trim();


            byte _bEnc = new byte();
            string _sReturn = string.Empty;

            if(pSource.Length < 340)
            {
                // Short input is padded with spaces to 340 characters, so the encoded result is at
                // least 1020 digits long; longer input is kept whole.
                pSource = pSource + new string(' ', 340 - pSource.Length);
            }

            System.Text.Encoding _enc = System.Text.Encoding.ASCII;

            for (int _iCntr = 1; _iCntr <= pSource.Length; _iCntr++)
            {
                _bEnc = _enc.GetBytes(pSource[_iCntr - 1].ToString())[0];
                _sReturn = _sReturn.Substring(0, (_iCntr - 1) * 3) + _bEnc.ToString("000");
            }
            return _sReturn;
        }

        internal static string DecodeFromDigits(string pSource)
        {

            System.Text.Encoding _enc = System.Text.Encoding.ASCII;
            string _sReturn = string.Empty;
            byte _bEnc;

            for (int _iCntr = 1; _iCntr <= pSource.Length; _iCntr = _iCntr + 3)
            {
                _bEnc = byte.Parse(pSource.Substring(_iCntr - 1, 3));
                // _iCntr takes the values 1, 4, 7, so _iCntr / 3 gives 0, 1, 2, which is the
                // current length of the result, and the new character is appended.
                _sReturn = _sReturn.Substring(0, _iCntr / 3) + _enc.GetChars(new byte[] { _bEnc })[0].ToString();
            }
            return _sReturn.Trim();
        }

    }
}
