/*
 * Declares helper types nested in the form: two enums with explicit short values, small holder
 * classes whose Copy methods take field values from another instance, and StreamString, which
 * moves UTF-16 strings over a stream. Each string is framed by a two-byte big-endian length prefix
 * followed by the encoded bytes. ReadString expects data written in exactly that layout, so writer
 * and reader must alternate calls in the same order on a shared stream.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.IO.Compression;

using Microsoft.Win32;

namespace Ekonomi
{
    public partial class ExportListBillRemind : System.Windows.Forms.Form
    {
        #region Variables

        private enum SqlTransactionType : short
        {
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10            
        }

        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2            
        }

        private partial class Backups
        {
            /// <summary>
            /// Sets defaults: empty strings, zero counts and false flags.
            /// </summary>
            public Backups()
            {
                string blank = "";
                Name = blank;
                Folder = blank;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }
            /// <summary>
            /// Overwrites every field listed here with the values held by copy, which must not be
            /// null.
            /// </summary>
            public void Copy(Backups copy)
            {
                Name = copy.Name;
                Folder = copy.Folder;
                Frequency = copy.Frequency;
                Overwrite = copy.Overwrite;
                Message = copy.Message;
                Database = copy.Database;
                Settings = copy.Settings;
                Users = copy.Users;
                DatabaseNumber = copy.DatabaseNumber;
            }
        }

        private class Titles
        {
            public string Name;

            /// <summary>
            /// Starts with an empty name rather than null.
            /// </summary>
            public Titles()
            {
                Name = "";
            }
            public void Copy(Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }
            public void Copy(StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        public class StreamString
        {
            public Stream ioStream;
            /// <summary>
            /// UnicodeEncoding is UTF-16 little-endian, so most characters take two bytes each.
            /// </summary>
            public UnicodeEncoding streamEncoding;

            /// <summary>
            /// initializes what is needed, but doesn't open anything yet
            /// </summary>
            /// <param name="ioStream">the Stream that is being manipulated</param>
            public StreamString(Stream ioStream)
            {
                // Only stores the stream; nothing in this class opens, closes or disposes it.
                this.ioStream = ioStream;
                streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// reads a string from the stream for a specified length
            /// </summary>
            /// <returns>string</returns>
            public string ReadString()
            {
                int len;
                string strTemp = "";

                // First byte is the high part and second the low part, e.g. bytes 1 and 44 give
                // 256 + 44 = 300 bytes to read.
                len = ioStream.ReadByte() * 256;
                len = ioStream.ReadByte() + len;
                byte[] inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than asked, so this loops until len bytes arrive or
                // Read returns 0.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
                {
                    offset += read;
                }
                // Decodes the whole buffer, so any bytes not filled by the loop stay zero and
                // decode as null characters.
                strTemp = streamEncoding.GetString(inBuffer);

                return strTemp;
            }

            /// <summary>
            /// writes a string to the stream
            /// </summary>
            /// <param name="outString">the string that will be written to the stream</param>
            /// <returns>int - how many bytes were saved</returns>
            public int WriteString(string outString)
            {
                int len;
                Byte[] outBuffer = streamEncoding.GetBytes(outString);

                len = outBuffer.Length;
                // The prefix can only hold 65535, so longer encodings are cut to that many bytes,
                // e.g. 40000 characters (80000 bytes) write only 65535.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                // Writes high byte then low byte, matching the order ReadString expects.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flushes so the prefix and payload reach the underlying stream before the call
                // returns.
                ioStream.Flush();

                // Adds two for the prefix to the full encoded length, e.g. "Hi" encodes to 4 bytes
                // and returns 6.
                return outBuffer.Length + 2;
            }
        }
        #endregion
    }
}
