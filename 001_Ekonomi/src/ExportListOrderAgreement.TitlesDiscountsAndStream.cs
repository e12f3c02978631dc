/*
 * Holds the form's private data records and a helper that frames strings on a stream. Backups,
 * Titles and StandardDiscounts each start with empty or zero values and take another instance's
 * values field by field through Copy. The enums name access levels and kinds of SQL operation.
 * StreamString writes each string as a two-byte big-endian length followed by its UTF-16 bytes,
 * and ReadString reverses that framing, so both ends must use the same layout.
 */
namespace Ekonomi {
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;

    public partial class ExportListOrderAgreement : Form {

        private class Backups {
            public string Name;
            public string Folder;
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public Int16 DatabaseNumber;
            public Backups() {
                string Item = "";
                this.Name = Item;
                this.Folder = Item;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }
            /// <summary>
            /// Overwrites every field with the matching one from copy; passing null throws a
            /// NullReferenceException on the first read.
            /// </summary>
            public void Copy(Backups copy) {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = copy.DatabaseNumber;
            }
        }

        private class Titles {
            public string Name;
            public Titles() {
                this.Name = "";
            }
            public void Copy(Titles copy) {
                this.Name = copy.Name;
            }
        }

        private class StandardDiscounts {
            public float Percent;
            public StandardDiscounts() {
                this.Percent = 0f;
            }
            public void Copy(StandardDiscounts copy) {
                this.Percent = copy.Percent;
            }
        }

        public enum UserAccess : short {
            None,
            Limited,
            Full
        }

        private enum SqlTransactionType : short {
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint
        }

        public class StreamString {
            public Stream ioStream;
            public System.Text.UnicodeEncoding streamEncoding;

            public StreamString(Stream ioStream) {
                this.ioStream = ioStream;
                this.streamEncoding = new System.Text.UnicodeEncoding();
            }

            /// <summary>
            /// Reads the high length byte first, then the low one: prefix bytes 1 and 44 give
            /// 1*256+44 = 300 bytes to read.
            /// </summary>
            public string ReadString() {
                int Length = this.ioStream.ReadByte() * 256;
                Length += this.ioStream.ReadByte();
                byte[] inBuffer = new byte[Length];
                int offset = 0, read;
                // Read may return fewer bytes than asked, so the loop keeps reading until Length
                // bytes arrive or the stream returns 0.
                while (offset < Length && (read = this.ioStream.Read(inBuffer, offset, Length - offset)) > 0) {
                    offset += read;
                }
                return this.streamEncoding.GetString(inBuffer);
            }

            public int WriteString(string outString) {
                int Length;
                byte[] outBuffer = this.streamEncoding.GetBytes(outString);
                Length = outBuffer.Length;
                // The prefix has only two bytes, so at most 65535 bytes of the encoded string are
                // written.
                if (Length > UInt16.MaxValue) {
                    Length = (int)UInt16.MaxValue;
                }
                // For "Hi", UTF-16 gives 4 bytes, so the prefix bytes are 0 and 4.
                this.ioStream.WriteByte((byte)(Length / 256));
                this.ioStream.WriteByte((byte)(Length & 0xFF));
                this.ioStream.Write(outBuffer, 0, Length);
                // Flushing after each string pushes any buffered bytes to the stream before
                // returning.
                this.ioStream.Flush();
                // Returns the full encoded length plus the two prefix bytes, 6 for "Hi".
                return outBuffer.Length + 2;
            }
        }
    }
}
