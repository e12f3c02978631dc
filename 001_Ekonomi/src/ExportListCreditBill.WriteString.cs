/*
 * Sends a string over a stream as one frame: the text is encoded, its byte count is capped at
 * 65535, written as two bytes with the high byte first, then the bytes follow and the stream is
 * flushed. The two enums list transaction kinds and access levels.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListCreditBill : Form
    {
        private enum SqlTransactionType : short
        {
            None = 0,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint,
        }

        public enum UserAccess : short
        {
            None = 0,
            Limited,
            Full
        }

        public partial class StreamString
        {
            public int WriteString(string outString)
            {
                int len;

                byte[] buffer = streamEncoding.GetBytes(outString);
                len = buffer.Length;

                // The prefix has only two bytes, so 70000 encoded bytes become 65535.
                len = (len > UInt16.MaxValue ? (int)UInt16.MaxValue : len);
                    
                // High byte first: for len 300 this writes 1, then the cast keeps 300 mod 256,
                // which is 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)len);
                
                ioStream.Write(buffer, 0, len);
                ioStream.Flush();

                // Counts the two prefix bytes plus the full encoded length, not the capped one.
                return buffer.Length + 2;
            }
        }
    }
}
