/*
 * Restores the statistics form's window position and size, period controls, fourteen list column
 * widths and the saved profiles from StatData.frm in the form directory. Every value is stored as
 * a length-prefixed string read back in a fixed order and converted to its target type. The read
 * is retried up to maxLoadAttempts times with a pause between tries, and stops at once when the
 * file or directory is missing. A button handler starts data collection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class StatisticsData : Form
	{
		/// <summary>
		/// Returns true only after the whole file has been read; returns false when the file or
		/// directory is missing or every attempt failed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadStatisticsDataForm()
		{
			bool flag = false;
			short collectionIndex;
			short profileIndex;
			FileStream fileStream = null;
			short fileVersion;
			int attempt = 0;
			// Each pass reopens and rereads the file from the start, so a failed pass leaves
			// nothing half-read for the next one.
			while (attempt < this.maxLoadAttempts)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "StatData.frm"), FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					// Only an 11-character header carries a version, taken from characters 8 to
					// 10; a header ending in "001" gives 1, while any other length or an
					// unparsable suffix gives 0.
					string header = binaryReader.ReadString();
					fileVersion = 0;
					if (header.Length == 11)
					{
						try
						{
							fileVersion = Convert.ToInt16(header.Substring(8, 3));
						}
						catch (Exception)
						{
							fileVersion = 0;
						}
					}
					// Values are read strictly in the order they were written, so inserting or
					// removing a field here shifts every value after it.
					base.Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					base.Size = new Size(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					this.numericUpDownPeriod.Value = Convert.ToInt16(binaryReader.ReadString());
					this.comboBoxPeriod.Text = binaryReader.ReadString();
					this.monthCalendarFrom.SetDate(Convert.ToDateTime(binaryReader.ReadString()));
					this.monthCalendarTo.SetDate(Convert.ToDateTime(binaryReader.ReadString()));
					this.checkBoxStrictPeriod.Checked = Convert.ToBoolean(binaryReader.ReadString());
					this.columnHeader1.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader2.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader3.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader4.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader5.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader6.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader7.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader8.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader9.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader10.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader11.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader12.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader13.Width = Convert.ToInt16(binaryReader.ReadString());
					this.columnHeader14.Width = Convert.ToInt16(binaryReader.ReadString());
					// The old profiles are dropped before reading; if a later read throws, the
					// partly filled new array stays in place until a retry or the method ends.
					this.profile = null;
					int profileCount = Convert.ToInt32(binaryReader.ReadString());
					this.profile = new StatisticsData.Profile[profileCount];
					profileIndex = 0;
					while (profileIndex < profileCount)
					{
						this.profile[profileIndex] = new StatisticsData.Profile();
						this.profile[profileIndex].Name = binaryReader.ReadString();
						// Files with version 0 have no stored title, so the title is read only for
						// version 1 or later.
						if (fileVersion >= 1)
						{
							this.profile[profileIndex].Title = binaryReader.ReadString();
						}
						int collectionCount = Convert.ToInt32(binaryReader.ReadString());
						// The inner loop runs to Collection.Length as created here rather than to
						// the stored count.
						this.profile[profileIndex].CreateCollection(collectionCount);
						collectionIndex = 0;
						while (collectionIndex < this.profile[profileIndex].Collection.Length)
						{
							// Each collection entry is 22 strings: six values followed by eight
							// No/Yes boolean pairs.
							this.profile[profileIndex].Collection[collectionIndex].Type = Convert.ToInt16(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].Currency = binaryReader.ReadString();
							this.profile[profileIndex].Collection[collectionIndex].Data = Convert.ToInt16(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].Text = binaryReader.ReadString();
							this.profile[profileIndex].Collection[collectionIndex].Number = binaryReader.ReadString();
							this.profile[profileIndex].Collection[collectionIndex].Chart = Convert.ToInt16(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].AccountedNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].AccountedYes = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].CollectNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].CollectYes = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].LastBillNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].LastBillYes = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].PaidNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].PaidYes = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].BilledNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].BilledYes = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].TerminatedNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].TerminatedYes = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].BillReferenceNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].BillReferenceYes = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].VerifiedNo = Convert.ToBoolean(binaryReader.ReadString());
							this.profile[profileIndex].Collection[collectionIndex].VerifiedYes = Convert.ToBoolean(binaryReader.ReadString());
							collectionIndex++;
						}
						profileIndex++;
					}
					// On success, the stream is closed and the retry loop exits with true.
					fileStream.Close();
					flag = true;
					break;
				}
				catch (Exception ex)
				{
					try
					{
						// fileStream is null when the constructor itself threw, and the empty
						// catch absorbs the failure to close it.
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// A missing file or directory cannot be fixed by waiting, so both end the loop
					// with false.
					if (ex is FileNotFoundException)
					{
						flag = false;
						break;
					}
					else if (!(ex is DirectoryNotFoundException))
					{
						// Any other error, including a malformed value, sleeps for
						// timeBetweenSaveLoad and then retries until the attempt limit is reached.
						Thread.Sleep(this.timeBetweenSaveLoad);
					}
					else
					{
						flag = false;
						break;
					}
				}
				attempt++;
			}
			// If every attempt failed, flag is still false here.
			return flag;
		}

		/// <summary>
		/// Hands the click straight to CollectData.
		/// </summary>
		private void buttonCollectData_Click(object sender, EventArgs e)
		{
			this.CollectData();
		}
	}
}
