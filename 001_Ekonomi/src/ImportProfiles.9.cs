using System;
using System.Data;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class ImportProfiles : Form
	{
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

		public enum DataTypes : short
		{
			None,
			Int16,
			Int32,
			Int64,
			Double,
			String,
			MultiString,
			Date,
			Boolean,
			ID
		}

		private partial class DatabaseConnections
		{
			public void Copy(DatabaseConnections copy)
			{
				Name = copy.Name;
				FileName = copy.FileName;
				DataSource = copy.DataSource;
				WindowsAuthentication = copy.WindowsAuthentication;
				Username = copy.Username;
				this.Password = copy.Password;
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
				string text = "";
				Name = text;
				Currency = text;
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
			public Backups()
			{
				string text = "";
				Name = text;
				Folder = text;
				Frequency = 0;
				Overwrite = false;
				Message = 0;
				Database = false;
				this.Settings = false;
				this.Users = false;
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
				this.Settings = copy.Settings;
				this.Users = copy.Users;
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
				Percent = 0;
			}
			public void Copy(StandardDiscounts copy)
			{
				Percent = copy.Percent;
			}
		}

		// Defines the data protocol for reading and writing strings on our stream
		public class StreamString
		{
			public System.IO.Stream ioStream;
			public System.Text.UnicodeEncoding streamEncoding;

			public StreamString(System.IO.Stream ioStream)
			{
				this.ioStream = ioStream;
				streamEncoding = new System.Text.UnicodeEncoding();
			}

			public string ReadString()
			{
				int len;
				// The length is a two-byte prefix, high byte first. A payload of 300 bytes arrives
				// as 1 then 44, giving 1 * 256 + 44.
				len = this.ioStream.ReadByte() * 256;
				len += this.ioStream.ReadByte();
				byte[] inBuffer = new byte[len];
				// The buffer holds bytes, not characters. UnicodeEncoding uses two bytes per
				// character here, so "AB" arrives as a length of 4.
				this.ioStream.Read(inBuffer, 0, len);

				return this.streamEncoding.GetString(inBuffer);
			}

			public int WriteString(string outString)
			{
				var outBuffer = this.streamEncoding.GetBytes(outString);
				int len = outBuffer.Length;
				// Capping at 65535 keeps the length within the two prefix bytes. Longer payloads
				// send only their first 65535 bytes.
				if (len > System.UInt16.MaxValue)
				{
					len = (int)System.UInt16.MaxValue;
				}
				// The prefix is written high byte first, matching ReadString. For 300 bytes this
				// writes 1, then 44.
				this.ioStream.WriteByte((byte)(len / 256));
				this.ioStream.WriteByte((byte)(len & 255));
				this.ioStream.Write(outBuffer, 0, len);
				this.ioStream.Flush();

				// The return value counts the full encoded length plus the two prefix bytes, even
				// when the payload was capped.
				return outBuffer.Length + 2;
			}

		}
		/// <summary>
		/// This is a per-column rule with an optional numeric range. Both MinValue and MaxValue
		/// start at 0.
		/// </summary>
		public class Tables
		{
			public string Table;
			public string NotTable;
			public string Column;
			public string Text;
			public DataTypes DataType;
			public double MinValue;
			public double MaxValue;
			public Tables()
			{
				string text = "";
				Table = text;
				NotTable = text;
				Column = text;
				Text = text;
				DataType = DataTypes.None;
				MinValue = 0;
				MaxValue = 0;
			}
			public void Copy(Tables copy)
			{
				Table = copy.Table;
				NotTable = copy.NotTable;
				Column = copy.Column;
				Text = copy.Text;
				DataType = copy.DataType;
				MinValue = copy.MinValue;
				MaxValue = copy.MaxValue;
			}
		}
		/// <summary>
		/// DataTableColumn and DataTableType are index-aligned. Every method here resizes both
		/// together, so entry i of one belongs with entry i of the other.
		/// </summary>
		public class Profile
		{
			public string Name;
			public int Interval;
			public int SecSinceLastImport;
			public bool SaveLog;
			public string LogFolder;
			public bool FromFile;
			public bool FromFtp;
			public string FtpUserName;
			public string FtpPassword;
			public bool FtpUseBinary;
			public bool FtpUsePassive;
			public bool File;
			public string Path;
			public bool MeasureNone;
			public bool MeasureDelete;
			public bool MeasureMove;
			public bool MeasureChange;
			public string MeasureMovePath;
			public int MeasureChangeColumn;
			public string MeasureChangeValue;
			public int[] DataTableColumn;
			public int[] DataTableType;
			public Profile()
			{
				string text = "";
				Name = text;
				Interval = 3600;
				// This default of 90000 is larger than the default Interval of 3600.
				SecSinceLastImport = 90000;
				SaveLog = false;
				LogFolder = text;
				FromFile = true;
				FromFtp = false;
				FtpUserName = text;
				FtpPassword = text;
				FtpUseBinary = true;
				FtpUsePassive = true;
				File = false;
				Path = text;
				MeasureNone = true;
				MeasureDelete = false;
				MeasureMove = false;
				MeasureChange = false;
				MeasureMovePath = text;
				MeasureChangeColumn = 1;
				MeasureChangeValue = text;
				DataTableColumn = new int[0];
				DataTableType = new int[0];
			}
			public void Copy(Profile copy)
			{
				Name = copy.Name;
				Interval = copy.Interval;
				SecSinceLastImport = copy.SecSinceLastImport;
				SaveLog = copy.SaveLog;
				LogFolder = copy.LogFolder;
				FromFile = copy.FromFile;
				FromFtp = copy.FromFtp;
				FtpUserName = copy.FtpUserName;
				FtpPassword = copy.FtpPassword;
				FtpUseBinary = copy.FtpUseBinary;
				FtpUsePassive = copy.FtpUsePassive;
				File = copy.File;
				Path = copy.Path;
				MeasureNone = copy.MeasureNone;
				MeasureDelete = copy.MeasureDelete;
				MeasureMove = copy.MeasureMove;
				MeasureChange = copy.MeasureChange;
				MeasureMovePath = copy.MeasureMovePath;
				MeasureChangeColumn = copy.MeasureChangeColumn;
				MeasureChangeValue = copy.MeasureChangeValue;
				DataTableColumn = null;
				int num;
				// New arrays are allocated, so this profile never shares array instances with the
				// source profile.
				int[] array = new int[copy.DataTableColumn.Length];
				DataTableColumn = array;
				DataTableType = null;
				DataTableType = new int[copy.DataTableType.Length];
				num = 0;
				if (0 < array.Length)
				{
					do
					{
						ref int reference = ref DataTableColumn[num];
						reference = copy.DataTableColumn[num];
						ref int reference2 = ref DataTableType[num];
						reference2 = copy.DataTableType[num];
						num = num + 1;
					} while (num < DataTableColumn.Length);
				}
			}

			/// <summary>
			/// Replaces both arrays with zero-filled arrays of the given length. A negative length
			/// throws.
			/// </summary>
			public void CreateDataTables(int length)
			{
				DataTableColumn = null;
				int num;
				int num2;
				int[] array;
				int[] array2 = new int[length];
				DataTableColumn = array2;
				num2 = 0;
				if (0 < array2.Length)
				{
					do
					{
						DataTableColumn[num2] = 0;
						num2 = num2 + 1;
					} while (num2 < DataTableColumn.Length);
				}
				DataTableType = null;
				array = new int[length];
				DataTableType = array;
				num = 0;
				if (0 < array.Length)
				{
					do
					{
						DataTableType[num] = 0;
						num = num + 1;
					} while (num < DataTableType.Length);
				}
			}

			/// <summary>
			/// Grows both arrays by one and keeps the existing entries. The new last entry is 0 in
			/// each. For example, [5, 7] becomes [5, 7, 0].
			/// </summary>
			public void AddDataTable()
			{
				int num;
				int num2;
				int[] array;
				int[] array2;
				int[] array3;
				int length = DataTableType.Length;
				array2 = new int[length + 1];
				array = new int[DataTableColumn.Length + 1];
				num2 = 0;
				if (0 < length)
				{
					do
					{
						array2[num2] = DataTableType[num2];
						array[num2] = DataTableColumn[num2];
						num2 = num2 + 1;
					} while (num2 < DataTableType.Length);
				}
				array2[DataTableType.Length] = 0;
				array[DataTableColumn.Length] = 0;
				DataTableType = null;
				DataTableColumn = null;
				array3 = new int[array2.Length];
				DataTableType = array3;
				DataTableColumn = new int[array.Length];
				num = 0;
				if (0 < array3.Length)
				{
					do
					{
						ref int reference = ref DataTableType[num];
						reference = array2[num];
						ref int reference2 = ref DataTableColumn[num];
						reference2 = array[num];
						num = num + 1;
					} while (num < DataTableType.Length);
				}
			}

			/// <summary>
			/// Removes the entry at index from both arrays and shifts later entries down. For
			/// example, [a, b, c] with index 1 becomes [a, c]. When the arrays are already empty,
			/// nothing changes. The index must lie within the current length.
			/// </summary>
			public void DeleteDataTable(int index)
			{
				int num;
				int num2;
				int[] array;
				int[] array2;
				int DataTableType_Length = DataTableType.Length;
				if (DataTableType_Length != 0)
				{
					array2 = new int[DataTableType_Length];
					array = new int[DataTableColumn.Length];
					num2 = 0;
					if (0 < DataTableType_Length)
					{
						do
						{
							array2[num2] = DataTableType[num2];
							array[num2] = DataTableColumn[num2];
							num2 = num2 + 1;
						} while (num2 < DataTableType.Length);
					}
					DataTableType = null;
					DataTableColumn = null;
					DataTableType = new int[array2.Length - 1];
					DataTableColumn = new int[array.Length - 1];
					num = 0;
					// Entries before index are copied unchanged.
					if (0 < index)
					{
						do
						{
							ref int reference = ref DataTableType[num];
							reference = array2[num];
							ref int reference2 = ref DataTableColumn[num];
							reference2 = array[num];
							num = num + 1;
						} while (num < index);
					}
					num2 = index;
					// Entries after index move one place down, closing the gap left by the removed
					// entry.
					if (index < DataTableType.Length)
					{
						do
						{
							ref int reference3 = ref DataTableType[num2];
							reference3 = array2[num2 + 1];
							ref int reference4 = ref DataTableColumn[num2];
							reference4 = array[num2 + 1];
							num2 = num2 + 1;
						} while (num2 < DataTableType.Length);
					}
				}
			}
		}
	}
}
