// The program's own COM library ZIPMODLib written from its .NET callers.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace ZIPMODLib
{
    /// <summary>
    /// zlib packing in memory and between files. Every method reports through its last out
    /// parameter: 0 when it worked, else a zlib-style error code.
    /// </summary>
    public interface IZipTool
    {
        string p_PlikZrodlowy { get; set; }
        string p_PlikDocelowy { get; set; }
        void m_KompresujWPamieci(object vZrodlo, out object vCel, out int lRozmiarCelu, out int lKodBledu);
        void m_DekompresujWPamieci(object vZrodlo, out object vCel, out int lRozmiarCelu, out int lKodBledu);
        void m_KompresujPlik(out int lKodBledu, int lTryb);
        void m_DekompresujPlik(out int lKodBledu);
    }

    /// <summary>The coclass interface: new ZipTool() creates a ZipToolClass.</summary>
    [ComImport]
    [Guid("6E0B7E52-3E0C-4D4B-9C5E-2A1C2E7B5F10")]
    [CoClass(typeof(ZipToolClass))]
    public interface ZipTool : IZipTool
    {
    }

    /// <summary>
    /// ClassInterfaceType.None keeps COM from generating a class interface, so COM clients reach
    /// this object only through ZipTool and IZipTool. The members are public and virtual to
    /// implement them.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class ZipToolClass : ZipTool
    {
        // zlib return codes
        private const int Z_OK = 0;
        /// <summary>
        /// Z_ERRNO is returned for file-access failures and Z_STREAM_ERROR when the source is not a
        /// byte array. Z_DATA_ERROR covers a bad header, corrupt deflate data or a checksum
        /// mismatch.
        /// </summary>
        private const int Z_ERRNO = -1;
        private const int Z_STREAM_ERROR = -2;
        private const int Z_DATA_ERROR = -3;

        public virtual string p_PlikZrodlowy { get; set; }

        public virtual string p_PlikDocelowy { get; set; }

        public virtual void m_KompresujWPamieci(object vZrodlo, out object vCel, out int lRozmiarCelu, out int lKodBledu)
        {
            vCel = null;
            lRozmiarCelu = 0;
            // Anything other than a byte[], including null, gives Z_STREAM_ERROR with vCel null
            // and size 0. An empty array is valid and packs to the two header bytes, an empty
            // deflate stream and the trailer 00 00 00 01.
            byte[] source = vZrodlo as byte[];
            if (source == null)
            {
                lKodBledu = Z_STREAM_ERROR;
                return;
            }
            using (var output = new MemoryStream())
            {
                Compress(new MemoryStream(source, false), output);
                byte[] packed = output.ToArray();
                vCel = packed;
                lRozmiarCelu = packed.Length;
            }
            lKodBledu = Z_OK;
        }

        public virtual void m_DekompresujWPamieci(object vZrodlo, out object vCel, out int lRozmiarCelu, out int lKodBledu)
        {
            vCel = null;
            lRozmiarCelu = 0;
            byte[] source = vZrodlo as byte[];
            if (source == null)
            {
                lKodBledu = Z_STREAM_ERROR;
                return;
            }
            using (var output = new MemoryStream())
            {
                // On any error code the method returns before vCel is set, so callers get null and
                // size 0 rather than a partial result.
                lKodBledu = Decompress(new MemoryStream(source, false), output);
                if (lKodBledu != Z_OK)
                    return;
                byte[] unpacked = output.ToArray();
                vCel = unpacked;
                lRozmiarCelu = unpacked.Length;
            }
        }

        /// <summary>Packs p_PlikZrodlowy into p_PlikDocelowy. The program passes mode 0, the only one.</summary>
        public virtual void m_KompresujPlik(out int lKodBledu, int lTryb)
        {
            try
            {
                using (var input = File.OpenRead(p_PlikZrodlowy))
                using (var output = File.Create(p_PlikDocelowy))
                    Compress(input, output);
                lKodBledu = Z_OK;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                // IO, access and path errors, including a null or empty p_PlikZrodlowy or
                // p_PlikDocelowy, map to Z_ERRNO. Exceptions of any other type are not caught and
                // reach the caller.
                lKodBledu = Z_ERRNO;
            }
        }

        public virtual void m_DekompresujPlik(out int lKodBledu)
        {
            try
            {
                // The target is created or truncated before the header is read. It therefore
                // exists, possibly partly written, even when Z_DATA_ERROR comes back.
                using (var input = File.OpenRead(p_PlikZrodlowy))
                using (var output = File.Create(p_PlikDocelowy))
                    lKodBledu = Decompress(input, output);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                lKodBledu = Z_ERRNO;
            }
        }

        /// <summary>zlib stream (RFC 1950): header, deflate data, Adler-32 of the source.</summary>
        private static void Compress(Stream input, Stream output)
        {
            // 0x78 0x9C is a valid zlib header: method 8 sits in the low nibble of 0x78, the
            // dictionary bit in 0x9C is clear, and 0x789C = 30876 = 31 × 996. These are exactly
            // the checks Decompress makes.
            output.WriteByte(0x78);
            output.WriteByte(0x9C);
            var adler = new Adler32();
            // leaveOpen is true so that disposing the DeflateStream flushes the final block
            // without closing output, which still needs the four trailer bytes.
            using (var deflate = new DeflateStream(output, CompressionMode.Compress, true))
            {
                var buffer = new byte[81920];
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // The checksum covers the uncompressed bytes as read, not the deflate output.
                    adler.Update(buffer, read);
                    deflate.Write(buffer, 0, read);
                }
            }
            uint sum = adler.Value;
            // The trailer is written most significant byte first, the order in which Decompress
            // reads it back.
            output.WriteByte((byte)(sum >> 24));
            output.WriteByte((byte)(sum >> 16));
            output.WriteByte((byte)(sum >> 8));
            output.WriteByte((byte)sum);
        }

        private static int Decompress(Stream input, Stream output)
        {
            // ReadByte returns -1 at end of stream, so an input shorter than two bytes fails the
            // header check.
            int cmf = input.ReadByte();
            int flg = input.ReadByte();
            // compression method 8 (deflate), no preset dictionary, header check divisible by 31
            if (cmf < 0 || flg < 0 || (cmf & 0x0F) != 8 || (flg & 0x20) != 0 || ((cmf << 8) | flg) % 31 != 0)
                return Z_DATA_ERROR;
            var adler = new Adler32();
            try
            {
                // leaveOpen keeps input usable for the trailer check below.
                using (var inflate = new DeflateStream(input, CompressionMode.Decompress, true))
                {
                    var buffer = new byte[81920];
                    int read;
                    while ((read = inflate.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        adler.Update(buffer, read);
                        output.Write(buffer, 0, read);
                    }
                }
            }
            catch (InvalidDataException)
            {
                return Z_DATA_ERROR;
            }
            // the stream ends in the Adler-32 of the unpacked data, most significant byte first
            if (input.CanSeek)
            {
                // Two header bytes plus four trailer bytes make six the least a valid stream can
                // hold. The trailer is found from the end because the inflater may have buffered
                // input past the deflate data. A non-seekable input skips this check and returns
                // Z_OK after inflating.
                if (input.Length < 6)
                    return Z_DATA_ERROR;
                input.Seek(-4, SeekOrigin.End);
                uint stored = 0;
                for (int i = 0; i < 4; i++)
                    stored = (stored << 8) | (uint)input.ReadByte();
                if (stored != adler.Value)
                    return Z_DATA_ERROR;
            }
            return Z_OK;
        }

        private sealed class Adler32
        {
            /// <summary>
            /// Adler-32 starts with a = 1 and b = 0, so empty input sums to 1.
            /// </summary>
            private uint a = 1, b;

            public uint Value => (b << 16) | a;

            public void Update(byte[] data, int count)
            {
                for (int i = 0; i < count; i++)
                {
                    // Reducing by 65521, the Adler-32 modulus, after every byte keeps both sums
                    // below it, so the uint additions cannot overflow. For the single byte 0x61, a
                    // = 98 and b = 98, giving a Value of 0x00620062.
                    a = (a + data[i]) % 65521;
                    b = (b + a) % 65521;
                }
            }
        }
    }
}
