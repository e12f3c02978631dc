/*
 * Small nested data holders for the customer-group form, each with a constructor that sets
 * defaults and a Copy method that overwrites its fields from another instance. Alongside them sit
 * a stream helper that frames UTF-16 strings with a two-byte big-endian length prefix, and two
 * enums backed by short. The holders share no state, and Copy assigns field by field, so string
 * fields end up referring to the same immutable strings.
 */
using System;
using System.IO;
using System.Text;

namespace Ekonomi
{
	public partial class CustomerGroupAdd : System.Windows.Forms.Form
	{
		private partial class Vats
		{
			/// <summary>
			/// Overwrites Name and Percentage with the values from copy; passing null throws a
			/// NullReferenceException.
			/// </summary>
			public void Copy(Vats copy)
			{
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}

		private class PriceGroup
		{
			public string Name;

			public PriceGroup()
			{
				Name = "";
			}

			public void Copy(PriceGroup copy)
			{
				Name = copy.Name;
			}
		}

		private class DatabaseConnections
		{
			public string Name;
			public string FileName;
			public string DataSource;
			public bool WindowsAuthentication;
			public string Username;
			public string Password;
			public bool IntegratedSecurity;
			public bool UserInstance;
			public short ConnectTimeOut;
			public bool UseUserForSQLAuth;

			/// <summary>
			/// Defaults favour Windows authentication: WindowsAuthentication, IntegratedSecurity,
			/// UserInstance and UseUserForSQLAuth start true, strings start empty and
			/// ConnectTimeOut starts at 30.
			/// </summary>
			public DatabaseConnections()
			{
				string empty = "";
				Name = empty;
				FileName = empty;
				DataSource = empty;
				WindowsAuthentication = true;
				Username = empty;
				Password = empty;
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}

			public void Copy(DatabaseConnections copy)
			{
				Name = copy.Name;
				FileName = copy.FileName;
				DataSource = copy.DataSource;
				WindowsAuthentication = copy.WindowsAuthentication;
				Username = copy.Username;
				Password = copy.Password;
				IntegratedSecurity = copy.IntegratedSecurity;
				UserInstance = copy.UserInstance;
				ConnectTimeOut = copy.ConnectTimeOut;
				UseUserForSQLAuth = copy.UseUserForSQLAuth;
			}
		}

		private class Countries
		{
			public string Name;
			public string Currency;

			public Countries()
			{
				string empty = "";
				Name = empty;
				Currency = empty;
			}

			public void Copy(Countries copy)
			{
				Name = copy.Name;
				Currency = copy.Currency;
			}
		}

		private class Backups
		{
			public string Name;
			public string Folder;
			public short Frequency;
			public bool Overwrite;
			public short Message;
			public bool Database;
			public bool Settings;
			public bool Users;
			public short DatabaseNumber;

			/// <summary>
			/// Every flag starts false, every numeric field starts at zero and both strings start
			/// empty.
			/// </summary>
			public Backups()
			{
				string empty = "";
				Name = empty;
				Folder = empty;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				Settings = false;
				Users = false;
				DatabaseNumber = 0;
			}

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

			public Titles()
			{
				Name = "";
			}

			public void Copy(Titles copy)
			{
				Name = copy.Name;
			}
		}

		private class StandardDiscounts
		{
			public float Percent;

			public StandardDiscounts()
			{
				Percent = 0f;
			}

			public void Copy(StandardDiscounts copy)
			{
				Percent = copy.Percent;
			}
		}

		public class StreamString
		{
			/// <summary>
			/// UnicodeEncoding with default settings is UTF-16 little-endian, so each character
			/// takes two or four bytes.
			/// </summary>
			public Stream ioStream;
			public UnicodeEncoding streamEncoding;

			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new UnicodeEncoding();
			}

			/// <summary>
			/// Reads a big-endian two-byte length, then loops because Read may return fewer bytes
			/// than requested; prefix bytes 1 and 44 mean 1*256+44 = 300 bytes. If the stream ends
			/// early, the unread tail of the buffer stays zero and is still decoded.
			/// </summary>
			public string ReadString()
			{
				int len = ioStream.ReadByte() * 256;
				len = ioStream.ReadByte() + len;
				byte[] inBuffer = new byte[len];
				int offset = 0;
				int read;
				while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0)
				{
					offset += read;
				}
				return streamEncoding.GetString(inBuffer);
			}

			/// <summary>
			/// Writes the length as high byte then low byte, so 300 bytes gives 1 and 44. It then
			/// writes the payload, flushes, and returns the encoded byte count plus the two prefix
			/// bytes.
			/// </summary>
			public int WriteString(string outString)
			{
				byte[] outBuffer = streamEncoding.GetBytes(outString);
				int len = outBuffer.Length;
				// Capping at 65535 keeps the length within what the two prefix bytes can hold.
				if (len > UInt16.MaxValue)
				{
					len = UInt16.MaxValue;
				}
				ioStream.WriteByte((byte)(len / 256));
				ioStream.WriteByte((byte)(len & 255));
				ioStream.Write(outBuffer, 0, len);
				ioStream.Flush();
				return outBuffer.Length + 2;
			}
		}

		/// <summary>
		/// Each Multi value directly follows its single-row counterpart.
		/// </summary>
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

		/// <summary>
		/// Values rise with the level of access, from None at 0 to Full at 2.
		/// </summary>
		public enum UserAccess : short
		{
			None = 0,
			Limited = 1,
			Full = 2
		}
	}
}
