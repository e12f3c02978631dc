/*
 * Writes a string to a stream as a two-byte big-endian length prefix followed by its encoded
 * bytes, and declares enums for SQL operation kinds and user access levels.
 */
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ChangeBillDate : Form
	{
		public partial class StreamString
		{
			public int WriteString(string outString)
			{
				byte[] bytes = streamEncoding.GetBytes(outString);
				checked
				{
					int num = bytes.Length;
					// The length is capped at 65535 so it fits the two-byte prefix; for example,
					// 300 bytes writes 1, then 44, then the bytes.
					int num2 = (num <= 65535) ? num : 65535;
					num = num2;
					ioStream.WriteByte((byte)(num / 256));
					ioStream.WriteByte(unchecked((byte)num));
					ioStream.Write(bytes, 0, num);
					ioStream.Flush();
					return bytes.Length + 2;
				}
			}
		}

		private enum SqlTransactionType : short
		{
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

		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
	}
}
