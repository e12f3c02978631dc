using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonFunctions;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.Threading;

namespace Ekonomi
{
	public partial class ImportFromFile : System.Windows.Forms.Form
	{
		#region Declarations
		
		private class MainDatabaseTables
		{
			public MainDatabaseTables()
			{
				Name = "";
				ShowName = "";
			}
			public System.String Name;
			public System.String ShowName;
		}
		
		private partial class DocumentSize
		{
			public DocumentSize()
			{
				X = 0d;
				Y = 0d;
				Name = "";
			}
			public double X;
			public double Y;
			public string Name;
		}
		
		#endregion
		
		#region Local methods

		// Global
		
		bool SaveListView()
		{
			
			// Open a binary file to save to
			
			FileStream outputStream = default(FileStream);
			int i = 0;
			// Retries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad ms between tries,
			// so a file briefly locked elsewhere does not lose the save.
			while (i < maxSaveAttempts)
			{
				try
				{
					outputStream = new FileStream(binDirectory + "Import_" + GetListViewFileName(importType) + ".bin", FileMode.Create);
					BinaryWriter bw = new BinaryWriter(outputStream);
					
					// Note that a signature is added to the top of the file.
					bw.Write("Saved_ListView_" + GetListViewFileName(importType));
					
					// Store the number of items in group list view
					bw.Write((listViewData.Items.Count).ToString());
					
					for (int j = 0; j < listViewData.Items.Count; j++)
					{
						bw.Write(listViewData.Items[j].Text);
						
						// The data field shown in the list is turned back into its table column
						// name. Only tables entries that apply to this import type (exact, "All"
						// or contained in importType) and are not excluded by NotTable count, and
						// the first match wins.
						for (int k = 0; k < tables.Length; k++)
						{
							if (tables[k].Table == importType || tables[k].Table == "All" || importType.Contains(tables[k].Table))
							{
								// If no entry matches, nothing is written for this item, and the
								// file can no longer be read back in step by LoadListView.
								if (tables[k].Text == listViewData.Items[j].SubItems[1].Text && tables[k].NotTable != importType)
								{
									bw.Write(tables[k].Column);
									break;
								}
							}
						}
						
					}
					
					outputStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						outputStream.Close();
					}
					catch (Exception)
					{
					}
					
					System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
				}
				i++;
			}
			
			try
			{
				outputStream.Close();
			}
			catch (Exception)
			{
			}
			
			return false;
			
		}
		
		// Global
		
		bool LoadListView()
		{
			
			// Open a binary file to load from
			
			FileStream inputStream = default(FileStream);
			
			int i = 0;
			// Reads the mappings written by SaveListView. The list is only appended to, so any
			// item added before a failure stays in listViewData.
			while (i < maxLoadAttempts)
			{
				try
				{
					ListViewItem listViewItem = default(ListViewItem);
					
					// Read stored file
					
					inputStream = new FileStream(binDirectory + "Import_" + GetListViewFileName(importType) + ".bin", FileMode.Open, FileAccess.Read);
					BinaryReader br = new BinaryReader(inputStream);
					
					// Read the signature.
					
					string stringTemp = br.ReadString();
					
					int itemCount = Convert.ToInt32(br.ReadString());
					
					for (int j = 0; j < itemCount; j++)
					{
						listViewItem = new ListViewItem();
						listViewItem.Text = br.ReadString();
						
						// The stored column text must be a whole number from 1 to the number of
						// columns in listView. Anything else rejects the whole file rather than
						// loading a partial mapping.
						try
						{
							int intTemp = Convert.ToInt32(listViewItem.Text);
							if (intTemp < 1 || intTemp > listView.Columns.Count)
							{
								inputStream.Close();
								return false;
							}
						}
						catch (Exception)
						{
							inputStream.Close();
							return false;
						}
						
						stringTemp = br.ReadString();
						string tableItem = "";
						// Uses the same table filter as SaveListView, so a mapping saved under one
						// import type resolves only under a type with the same matching entries.
						for (int k = 0; k < tables.Length; k++)
						{
							if (tables[k].Table == importType || tables[k].Table == "All" || importType.Contains(tables[k].Table))
							{
								if (tables[k].NotTable != importType && tables[k].Column == stringTemp)
								{
									tableItem = tables[k].Text;
									break;
								}
							}
						}
						if (tableItem == "")
						{
							inputStream.Close();
							return false;
						}
						listViewItem.SubItems.Add(tableItem);
						listViewData.Items.Add(listViewItem);
						
					}
					
					// After loading, the list is sorted ascending on the first column and the sort
					// state is reset to match.
					currentColumnData = 0;
					currentSortAscendingData = true;
					SortListView(listViewData, 0, true);
					
					inputStream.Close();
					
					return true;
				}
				catch (Exception e)
				{
					try
					{
						inputStream.Close();
					}
					catch (Exception)
					{
					}
					
					// A missing file returns at once, since retrying cannot help. Other errors,
					// such as a locked file, are retried after a pause.
					if (e is System.IO.FileNotFoundException)
					{
						return false;
					}
					else
					{
						System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
					}
				}
				i++;
			}
			
			return false;
			
		}
		
		// Global
		
		private void listView_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.All;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}
		
		// Global
		
		private void listView_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			
			// The first dropped file is read with true and the rest with false, so only the first
			// file gets the first-file handling of ReadFileIntoListView.
			ProcessStart();
			
			string[] s = (string[]) (e.Data.GetData(DataFormats.FileDrop, false));
			
			if (s.Length > 0)
			{
				ReadFileIntoListView(s[0], true);
			}
			
			if (1 < s.Length)
			{
				for (int i = 1; i < s.Length; i++)
				{
					ReadFileIntoListView(s[i], false);
				}
			}
			
			ProcessStop();
			
		}
		
		// Global
		
		private void buttonProfiles_Click(System.Object sender, System.EventArgs e)
		{
			
			if (importType.Contains("Customer"))
			{
				// The message only warns; the schedule window opens either way.
				if ((comboBoxTemplate.Text == "" || comboBoxCompany.Text == ""))
				{
					// The import must be based on a template and a company.
					string messageString = null;
					if (selectedLanguage == "en")
					{
						messageString = "A company and customer template must be selected before customers can be imported according to schedule.";
					}
					else if (selectedLanguage == "no")
					{
						messageString = "En bedrift og og kundema må velges før kunder kan importeres etter plan.";
					}
					else if (selectedLanguage == "de")
					{
						messageString = "Et selskab og en kundeskabelon skal vælges, før kunder kan importeres efter plan.";
					}
					else if (selectedLanguage == "fi")
					{
						messageString = "Yritys ja asiakasmalli on valittava ennen kuin asiakkaita voidaan tuoda aikataulun mukaisesti.";
					}
					else
					{
						messageString = "Ett företag och en kundmall måste väljas innan kunder kan importeras enligt schema.";
					}
					MessageBox.Show(messageString, GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			
			MakeFormVisible(ImportProfilesForm);
			
		}
		
		// Global
		
		private void backgroundWorker_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			DoBackgroundWork();
		}
		
		// Global
		
		private void DoBackgroundWork()
		{
			
			// Index 7 has no import type and ends the loop, so seven types are processed in this
			// fixed order: customers first, then templates, then orders.
			for (int importIndex = 0; importIndex < 8; importIndex++)
			{
				
				// Set the import type
				string importString;
				
				if (importIndex == 0)
				{
					importString = "Customer";
				}
				else if (importIndex == 1)
				{
					importString = "TemplateService";
				}
				else if (importIndex == 2)
				{
					importString = "TemplateFee";
				}
				else if (importIndex == 3)
				{
					importString = "TemplateServiceAgreement";
				}
				else if (importIndex == 4)
				{
					importString = "CustomerOrderService";
				}
				else if (importIndex == 5)
				{
					importString = "CustomerOrderFee";
				}
				else if (importIndex == 6)
				{
					importString = "CustomerOrderServiceAgreement";
				}
				else
				{
					break;
				}
				
				ImportFromFile.Profile[] profile = LoadImportProfile(importString);
				// A profile file that could not be read is neither run nor saved over.
				if (profile == null)
				{
					continue;
				}
				this.profile = profile;
				
				// Go through all import profiles
				
				for (int i = 0; i < profile.Length; i++)
				{
					var pr = profile[i];
					// SecSinceLastImport grows by the timer interval in seconds on each tick. The
					// import runs once it is strictly greater than Interval. With a 60000 ms timer
					// and Interval 120, it runs on the fourth tick (0, 60, 120, then 180 > 120).
					if (pr.SecSinceLastImport > pr.Interval)
					{
						// Interval is exceeded, run the import for this profile
						pr.SecSinceLastImport = 0;
						DoImportFromProfile(profile[i], importString);
					}
					else
					{
						// Interval is not exceeded, don't run the import
						int plusTime = timerImport.Interval / 1000;
						profile[i].SecSinceLastImport = pr.SecSinceLastImport + plusTime;
					}
				}
				
				// Save all the update "SecSinceLastImport" variables to the import profile file
				SaveImportProfile(profile, importString);
				
			}
			
		}
		
		/// <summary>
		/// Runs one profile: builds the column mapping, collects the files from the local path or
		/// FTP, imports each file, then deletes, moves or rewrites it according to the Measure
		/// flags.
		/// </summary>
		public void DoImportFromProfile(ImportFromFile.Profile importProfile, string localImportType)
		{
			bool True = true;
			string[] fileList;
			
			ListView dataType = new ListView();
			
			ListViewItem listViewItem;
			
			// Go through the stored columns and write to
			// the importation list.
			int columnIndex = 0;
			if (0 < importProfile.DataTableColumn.Length)
			{
				do
				{
					listViewItem = new ListViewItem();
					listViewItem.Text = Convert.ToString(importProfile.DataTableColumn[columnIndex]);
					// DataTableType holds indexes into tables, and each saved column is shown with
					// that entry's Text, the same form ImportIntoTable receives from the manual
					// list.
					listViewItem.SubItems.Add(Convert.ToString(tables[importProfile.DataTableType[columnIndex]].Text));
					dataType.Items.Add(listViewItem);
					columnIndex += 1;
				} while (columnIndex < importProfile.DataTableColumn.Length);
			}
			
			// Get all the file names in this folder (or the single file name)
			
			fileList = null;
			
			// Get files from file system folders
			
			if (importProfile.FromFile == True)
			{
				// Import from local folder or local file
				if (importProfile.File == True)
				{
					fileList = new string[1];
					fileList[0] = importProfile.Path;
				}
				else
				{
					try
					{
						fileList = Directory.GetFiles(importProfile.Path);
					}
					catch (Exception e)
					{
						HandleFileException(importProfile.Name, e);
					}
				}
			}
			else if (importProfile.FromFtp == True)
			{
				// Import from FTP folder
				FtpWebRequest ftpSession = GetFtpRequest(importProfile.Name, importProfile.Path, importProfile.FtpUserName, importProfile.FtpPassword, importProfile.FtpUseBinary, importProfile.FtpUsePassive);
				
				if (importProfile.File == True)
				{
					fileList = new string[1];
					fileList[0] = importProfile.Path;
				}
				else
				{
					fileList = GetFilesInFtpFolder(importProfile.Name, ftpSession);
					// The listing gives the files' names; each file is reached at the folder's address.
					if (fileList != null) fileList = Array.ConvertAll(fileList, name => importProfile.Path.TrimEnd('/') + "/" + name);
				}
			}
			else
			{
				fileList = new string[0];
			}
			
			// A failed directory or FTP listing leaves fileList null; an empty list makes the loop
			// below a no-op.
			if (fileList == null)
			{
				fileList = new string[0];
			}
			
			Encoding encoding = Encoding.GetEncoding(encodingCodePage);
			string[] currentFile = null;
			
			for (int i = 0; i < fileList.Length; i++)
			{
				currentFile = null;
				
				if (! importProfile.FromFtp)
				{
					// Open file stream
					try
					{
						currentFile = File.ReadAllLines(fileList[i], encoding);
					}
					catch (Exception e)
					{
						HandleFileException(importProfile.Name, e);
					}
				}
				else
				{
					// Open On FTP stream
					FtpWebRequest ftpSession = GetFtpRequest(importProfile.Name, fileList[i], importProfile.FtpUserName, importProfile.FtpPassword, importProfile.FtpUseBinary, importProfile.FtpUsePassive);
					currentFile = ReadFileFromFtpServer(importProfile.Name, ftpSession);
				}
				
				// An unreadable file is treated as empty, so it still goes through the import and
				// the after-import step.
				if (currentFile == null)
				{
					currentFile = new string[0];
				}
				
				char splitChar = FindSplitChar(currentFile);
				
				int columns = GetMaxColumns(splitChar, currentFile);
				
				// readChar holds one separator per column. It is appended to every line so Split
				// always returns at least columns items, and short lines read as empty trailing
				// fields. With columns 3 and ';', "a" becomes "a;;;", which splits into "a", "",
				// "", "".
				string readChar = "";
				if (0 < columns)
				{
					int loopIndex = columns;
					do
					{
						char ab = splitChar;
						readChar = readChar + Convert.ToString(ab);
						loopIndex -= 1;
					} while (! (Convert.ToUInt32(loopIndex) == 0));
				}
				
				ListView theFileList = new ListView();
				ColumnHeader[] columnHeader = new ColumnHeader[columns];
				int j = 0;
				if (0 < columns)
				{
					do
					{
						columnHeader[j] = new ColumnHeader();
						theFileList.Columns.Add(columnHeader[j]);
						j += 1;
					} while (j < columns);
				}
				
				int k = 0;
				if (0 < currentFile.Length)
				{
					do
					{
						listViewItem = new ListViewItem();
						
						char[] @char = new char[1];
						@char[0] = splitChar;
						string[] splitLine = (currentFile[k] + readChar).Split(@char);
						listViewItem.Text = Convert.ToString(splitLine[0]);
						int m = 1;
						if (1 < columns)
						{
							do
							{
								listViewItem.SubItems.Add(splitLine[m]);
								m += 1;
							} while (m < columns);
						}
						
						theFileList.Items.Add(listViewItem);
						k += 1;
					} while (k < currentFile.Length);
				}
				
				string logFolder = "";
				if (importProfile.SaveLog == True && Directory.Exists(importProfile.LogFolder))
				{
					logFolder = importProfile.LogFolder;
				}
				
				// Orders with a template and company chosen import customers first from the same
				// file, so the orders can refer to customers that are new in the file.
				if (localImportType.Contains("Order") && backGroundWorkerTemplate != "" && backGroundWorkerCompany != "")
				{
					// Orders are added and new customers need to be created before orders can be imported
					ImportIntoTable(True, "Customer", theFileList, dataType, backGroundWorkerTemplate, backGroundWorkerCompany, logFolder);
					ImportIntoTable(True, localImportType, theFileList, dataType, backGroundWorkerTemplate, backGroundWorkerCompany, logFolder);
				}
				else
				{
					ImportIntoTable(True, localImportType, theFileList, dataType, backGroundWorkerTemplate, backGroundWorkerCompany, logFolder);
				}
				
				// Take this measure with the current file, "MeasureType"
				if (importProfile.FromFile == True)
				{
					if (importProfile.MeasureDelete == True)
					{
						try
						{
							File.Delete(fileList[i]);
						}
						catch (Exception e)
						{
							HandleFileException(importProfile.Name, e);
						}
					}
					else if (importProfile.MeasureMove == True)
					{
						// The move target is MeasureMovePath plus the file name. On a name clash,
						// a 10-character random prefix is added instead of overwriting.
						string targetFile = importProfile.MeasureMovePath + '\\' + Path.GetFileName(fileList[i]);
						// See if the target file alreay exists
						if (File.Exists(targetFile))
						{
							// It exists (this should not happen with proper use),
							// give the file a random name and move the file
							targetFile = importProfile.MeasureMovePath + '\\' + Common.CreateRandom(10, true) + '_' + Path.GetFileName(fileList[i]);
						}
						try
						{
							File.Move(fileList[i], targetFile);
						}
						catch (Exception e)
						{
							HandleFileException(importProfile.Name, e);
						}
					}
					// Change column value action
					else if (importProfile.MeasureChange == True)
					{
						// MeasureChangeColumn is 1-based in the profile and ReplaceColumnInArray
						// is 0-based, so column 1 maps to index 0.
						string[] line2 = ReplaceColumnInArray(currentFile, splitChar, importProfile.MeasureChangeColumn - 1, importProfile.MeasureChangeValue);
						try
						{
							File.WriteAllLines(fileList[i], line2, encoding);
						}
						catch (Exception e)
						{
							HandleFileException(importProfile.Name, e);
						}
					}
				}
				else if (importProfile.FromFtp == True)
				{
					FtpWebRequest ftpSession = GetFtpRequest(importProfile.Name, fileList[i], importProfile.FtpUserName, importProfile.FtpPassword, importProfile.FtpUseBinary, importProfile.FtpUsePassive);
					if (importProfile.MeasureDelete == True)
					{
						DeleteFileOnFtpServer(importProfile.Name, ftpSession);
					}
					else if (importProfile.MeasureMove == True)
					{
						RenameFileOnFtpServer(importProfile.Name, ftpSession, importProfile.MeasureMovePath);
					}
					else if (importProfile.MeasureChange == True)
					{
						string[] newLines = ReplaceColumnInArray(currentFile, splitChar, importProfile.MeasureChangeColumn - 1, importProfile.MeasureChangeValue);
							
						// Save the change to a temp file, upload it to the server and delete it
						string tempFilename = tempDirectory + Common.CreateRandom(20, true);
						// FTP has no in-place edit, so the changed lines go to a random temp file,
						// which is uploaded and then removed.
						File.WriteAllLines(tempFilename, newLines, encoding);
						UploadFileToFtpServer(importProfile.Name, ftpSession, tempFilename);
						File.Delete(tempFilename);
					}
				}
				
			}
			
		}
		
		// Global
		
		private void HandleFileException(string referenceOnError, Exception e)
		{
			// An exception error occurred
			string errorMessage = null;
			// The error is only logged with the profile name as reference; no dialog is shown, so
			// scheduled imports keep running without user input.
			if (selectedLanguage == "en")
			{
				errorMessage = "An error occurred. See the error message in the error log for more information:";
			}
			else if (selectedLanguage == "no")
			{
				errorMessage = "Det oppsto en feil. Se feilmeldingen i feilloggen for mer informasjon:";
			}
			else if (selectedLanguage == "de")
			{
				errorMessage = "Der opstod en fejl. Se fejlmeddelelsen i fejlloggen for at få flere oplysninger:";
			}
			else if (selectedLanguage == "fi")
			{
				errorMessage = "Tapahtui virhe. Lisätietoja virhelokista on virheilmoituksessa:";
			}
			else
			{
				errorMessage = "Ett fel inträffade. Se felmeddelande i fel-loggen för mer information:";
			}
			DateTime d = DateTime.Now;
			SaveErrorLogEntry(d, referenceOnError + ": " + errorMessage, e.Message);
		}
		
		// Global
		
		private void backgroundWorker_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
		}
		
		// Global
		
		/// <summary>
		/// Replaces the column value in an array of lines. If the column value is the same as
		/// the existing value, no change is done in the array.
		/// </summary>
		/// <param name="columnIndex">The index to replace, the first item is 0</param>
		private string[] ReplaceColumnInArray(string[] lines, [MarshalAs(UnmanagedType.U2)] char splitChar, int columnIndex, string newValue)
		{
			// A negative index, for example from a change column of 0 in the profile, returns the
			// input array itself, unchanged.
			if (columnIndex < 0)
			{
				return lines;
			}
			
			int lineMax = lines.Length;
			
			string[] newLines = new string[lineMax];
			
			for (int loopIndex = 0; loopIndex < lineMax; loopIndex++)
			{
				char[] lineSplit_ = new char[1];
				lineSplit_[0] = (splitChar);
				var columns = lines[loopIndex].Split(lineSplit_);
				// Lines with too few columns are kept as they were, only re-joined.
				if (columns.Length > columnIndex)
				{
					columns[columnIndex] = newValue;
				}
				
				newLines[loopIndex] = "";
				for (int loopIndex2 = 0; loopIndex2 < columns.Length; loopIndex2++)
				{
					if (loopIndex2 > 0)
					{
						char ab = (splitChar);
						newLines[loopIndex] = newLines[loopIndex] + ab;
					}
					newLines[loopIndex] = newLines[loopIndex] + columns[loopIndex2];
				}
				
			}
			
			return newLines;
			
		}
		
		// Global
		
		/// <summary>
		/// Receives the lines of a file and tries to figure out, from the first non-empty rows, whether
		/// Semicolon, Tab, Colon or Pipe is used between the columns.
		/// </summary>
		/// <param name="lines">The lines, as a string arrray, containing a txt file</param>
		/// <returns>The splitChar - SEMICOLON, TAB, COLON or PIPE, otherwise SPACE</returns>
		[return: MarshalAs(UnmanagedType.U2)]
		private char FindSplitChar(string[] lines)
		{
			// Space is the fallback when none of the four candidates fits.
			char splitChar = (' ');
			
			// Initiate the parameters to check for split character
			// when the while routine is done
			int tabCountMax = 0;
			int tabCountMin = (9999);
			int colonCountMax = 0;
			int colonCountMin = (9999);
			int pipeCountMax = 0;
			int pipeCountMin = (9999);
			int semicolonCountMax = 0;
			int semicolonCountMin = (9999);
			
			// Loop to check the split characters on the rows
			int loopIndex = 0;
			// Only the first 21 non-empty lines are examined; empty lines are skipped and not
			// counted.
			int doCount = 0;
			
			while (loopIndex < lines.Length)
			{
				// Read a row
				string currentLine = lines[loopIndex];
				
				if (currentLine.Trim() != "")
				{
					// Find the number of TABs on this line
					var tabCount = currentLine.Split('\t').Length;
					
					// Update the minimum TAB count, this is used to make sure there are the same
					// number of split characters on all lines
					if (tabCount < tabCountMin)
					{
						tabCountMin = tabCount;
					}
					
					// Update the maximum TAB count
					if (tabCount > tabCountMax)
					{
						tabCountMax = tabCount;
					}
					
					// Repeat for colons
					var colonCount = currentLine.Split(':').Length;
					if (colonCount < colonCountMin)
					{
						colonCountMin = colonCount;
					}
					if (colonCount > colonCountMax)
					{
						colonCountMax = colonCount;
					}
					
					// Repeat for semicolons
					var semicolonCount = currentLine.Split(';').Length;
					if (semicolonCount < semicolonCountMin)
					{
						semicolonCountMin = semicolonCount;
					}
					if (semicolonCount > semicolonCountMax)
					{
						semicolonCountMax = semicolonCount;
					}
						
					// Repeat for pipes
					var pipeCount = currentLine.Split('|').Length;
					if (pipeCount < pipeCountMin)
					{
						pipeCountMin = pipeCount;
					}
					if (pipeCount > pipeCountMax)
					{
						pipeCountMax = pipeCount;
					}
					
					doCount++;
					if (doCount > 20)
					{
						break;
					}
					
				}
				
				loopIndex++;
			}
			
			// Now check how to split the columns in this file
			// The split character should occur the same number of times (or one more)
			// on all lines, and at least once
			if ((semicolonCountMin == semicolonCountMax) || ((semicolonCountMin + 1) == semicolonCountMax))
			{
				if (semicolonCountMax > 1)
				{
					return ';';
				}
			}
			if ((tabCountMin == tabCountMax) || ((tabCountMin + 1) == tabCountMax))
			{
				if (tabCountMax > 1)
				{
					return '\t';
				}
			}
			if ((colonCountMin == colonCountMax) || ((colonCountMin + 1) == colonCountMax))
			{
				if (colonCountMax > 1)
				{
					return ':';
				}
			}
			if ((pipeCountMin == pipeCountMax) || ((pipeCountMin + 1) == pipeCountMax))
			{
				if (pipeCountMax > 1)
				{
					return '|';
				}
			}
			
			return splitChar;
			
		}
		
		// Global
		
		private int GetMaxColumns([MarshalAs(UnmanagedType.U2)] char splitChar, string[] lines)
		{
			// Returns the largest field count among the first 21 lines (indexes 0 to 20), empty
			// lines included, and never less than 1.
			int max = 1;
			
			for (int i = 0; i < lines.Length; i++)
			{
				char[] s = new char[1];
				s[0] = (splitChar);
				int x = lines[i].Split(s).Length;
				if (x > max)
				{
					max = x;
				}
				if (i >= 20)
				{
					break;
				}
			}
			
			return max;
			
		}
		
		// Global
		
		private void timerImport_Tick(System.Object sender, System.EventArgs e)
		{
			
			// Scheduled imports run only while an admin user is logged in.
			if (Module1.g_loggedIn)
			{
				if (loggedInUser.Admin)
				{
					
					// The combo box texts are copied on the UI thread, because the background
					// worker reads these fields instead of the controls.
					backGroundWorkerTemplate = comboBoxTemplate.Text;
					backGroundWorkerCompany = comboBoxCompany.Text;
					
					try
					{
						// RunWorkerAsync throws while the worker is still busy, so an overlapping
						// tick is logged and skipped, not queued.
						backgroundWorker.RunWorkerAsync();
					}
					catch (Exception ex)
					{
						DateTime ts = DateTime.Now;
						SaveErrorLogEntry(ts, "Error on RunWorkerAsync() for Import() #09711", ex.Message);
					}
					
				}
			}
			
		}
		
		// Global
		
		private string GetAnyCustomerTemplate()
		{
			
			// Returns the name of the first active customer template the reader returns, which is what
			// ImportIntoTable looks the template up by, or "" when
			// none exists or the query fails.
			SqlCommand sqlComm;
			SqlDataReader sqlReader;
			SqlConnection SQLconnection;
			string customerTemplateID = "";
			
			SQLconnection = ConnectToDatabase(databaseConnection2);
			try
			{
				
				sqlComm = new SqlCommand();
				sqlComm.Connection = SQLconnection;
				sqlComm.CommandType = System.Data.CommandType.Text;
				
				string SQLCmd = "";
				SQLCmd += "SELECT CustomerTemplateID, Name ";
				SQLCmd += " FROM CustomerTemplate ";
				SQLCmd += " WHERE Active = '" + Convert.ToString(true) + "'";
				sqlComm.CommandText = string.Format(SQLCmd, Name);
				// The connection is opened only after the command is built, and the finally block
				// closes it on every path.
				SQLconnection.Open();
				sqlReader = sqlComm.ExecuteReader();
				
				if (sqlReader.HasRows)
				{
					sqlReader.Read();
					customerTemplateID = Convert.ToString(sqlReader["Name"]);
				}
				
				return customerTemplateID;
				
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				
				return customerTemplateID;
			}
			finally
			{
				SQLconnection.Close();
			}
			
		}
		
		// Global
		
		private void ImportProfilesForm_buttonDoImport_Click(System.Object sender, System.EventArgs e)
		{
			
			// This function is called when a user has ran "import now" on one profile
			
			// Get the current profile
			ImportProfilesForm.StoreCurrentProfile();
			// StoreCurrentProfile runs first so any edits not yet stored are copied. The copy is
			// taken field by field, including the column mappings.
			int currentProfile = ImportProfilesForm.currentProfile;
			
			ImportFromFile.Profile importProfile = new ImportFromFile.Profile();
			importProfile.Name = ImportProfilesForm.profile[currentProfile].Name;
			importProfile.Interval = (ImportProfilesForm.profile[currentProfile].Interval);
			importProfile.SaveLog = ImportProfilesForm.profile[currentProfile].SaveLog;
			importProfile.LogFolder = ImportProfilesForm.profile[currentProfile].LogFolder;
			importProfile.FromFile = ImportProfilesForm.profile[currentProfile].FromFile;
			importProfile.FromFtp = ImportProfilesForm.profile[currentProfile].FromFtp;
			importProfile.FtpUserName = ImportProfilesForm.profile[currentProfile].FtpUserName;
			importProfile.FtpPassword = ImportProfilesForm.profile[currentProfile].FtpPassword;
			importProfile.FtpUseBinary = ImportProfilesForm.profile[currentProfile].FtpUseBinary;
			importProfile.FtpUsePassive = ImportProfilesForm.profile[currentProfile].FtpUsePassive;
			importProfile.File = ImportProfilesForm.profile[currentProfile].File;
			importProfile.Path = ImportProfilesForm.profile[currentProfile].Path;
			importProfile.MeasureNone = (ImportProfilesForm.profile[currentProfile].MeasureNone);
			importProfile.MeasureDelete = (ImportProfilesForm.profile[currentProfile].MeasureDelete);
			importProfile.MeasureMove = (ImportProfilesForm.profile[currentProfile].MeasureMove);
			importProfile.MeasureChange = (ImportProfilesForm.profile[currentProfile].MeasureChange);
			importProfile.MeasureMovePath = ImportProfilesForm.profile[currentProfile].MeasureMovePath;
			importProfile.MeasureChangeColumn = (ImportProfilesForm.profile[currentProfile].MeasureChangeColumn);
			importProfile.MeasureChangeValue = ImportProfilesForm.profile[currentProfile].MeasureChangeValue;
			importProfile.CreateDataTables(ImportProfilesForm.profile[currentProfile].DataTableColumn.Length);
			
			for (int i = 0; i < ImportProfilesForm.profile[currentProfile].DataTableColumn.Length; i++)
			{
				importProfile.DataTableColumn[i] = ImportProfilesForm.profile[currentProfile].DataTableColumn[i];
				importProfile.DataTableType[i] = ImportProfilesForm.profile[currentProfile].DataTableType[i];
			}
			
			// Get the template and the company for the import
			backGroundWorkerTemplate = comboBoxTemplate.Text;
			backGroundWorkerCompany = comboBoxCompany.Text;
			
			// Run import
			DoImportFromProfile(importProfile, importType);
			
		}
		
		// Set the flag that tells whether the form is open
		public void SetOpenFormFlag([MarshalAs(UnmanagedType.U1)] bool flag)
		{
			formOpen = flag;
		}
		
		// Start the timer for the scheduled import
		[return: MarshalAs(UnmanagedType.U1)]
		public bool StartAutomaticImport()
		{
			
			bool True = true;
			if (boolLoadFinished == True)
			{
				timerImport.Start();
				return true;
			}
			
			return false;
			
		}
		
		// Stop the timer for the scheduled import
		public void StopAutomaticImport()
		{
			timerImport.Stop();
			
		}

		private void listViewData_ColumnClick(System.Object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			
			// Sorting the list view by clicking on a column
			// Find if the "ascending or descending" should be set
			
			bool True_ = true;
			
			// Clicking the same column again flips the order; a new column always starts
			// ascending.
			if (e.Column == currentColumnData)
			{
				if (currentSortAscendingData == True_)
				{
					currentSortAscendingData = false;
				}
				else if (currentSortAscendingData == false)
				{
					currentSortAscendingData = true;
				}
			}
			else
			{
				currentSortAscendingData = true;
			}
			
			currentColumnData = (short) e.Column;
			SortListView(listViewData, (short) e.Column, currentSortAscendingData);
			
		}
		
		// This method (Call) is called when a new language is choosen
		public void SetSelectedLanguage(string selectedLanguage)
		{
			
			if (selectedLanguage == "en")
			{
				buttonOpen.Text = "Open File";
				buttonImport.Text = "Import";
				buttonClose.Text = "Close";
				columnHeader1.Text = "Column";
				columnHeader2.Text = "Data field";
				groupBoxTemplate.Text = "Template";
				groupBoxData.Text = "Data";
				buttonAdd.Text = "Add";
				labelData.Text = "Data field";
				labelColumn.Text = "Column";
				groupBoxCompany.Text = "Company";
				groupBoxCustomer.Text = "Customer import";
				labelDragAndDrop.Text = "Drop Files Here";
				buttonProfiles.Text = "Schedule";
				this.Text = "Import from fil";
			}
			else if (selectedLanguage == "no")
			{
				buttonOpen.Text = "Åpne Fil";
				buttonImport.Text = "Importere";
				buttonClose.Text = "Lukk";
				columnHeader1.Text = "Kolonne";
				columnHeader2.Text = "Datafelt";
				groupBoxTemplate.Text = "Mal";
				groupBoxData.Text = "Data";
				buttonAdd.Text = "Legg til";
				labelData.Text = "Datafelt";
				labelColumn.Text = "Kolonne";
				groupBoxCompany.Text = "Bedrift";
				groupBoxCustomer.Text = "Kundeimport";
				labelDragAndDrop.Text = "Dra Filer Her";
				buttonProfiles.Text = "Plan";
				this.Text = "Import fra fil";
			}
			else if (selectedLanguage == "de")
			{
				buttonOpen.Text = "Åbne Fil";
				buttonImport.Text = "Importere";
				buttonClose.Text = "Lukk";
				columnHeader1.Text = "Kolonne";
				columnHeader2.Text = "Datafelt";
				groupBoxTemplate.Text = "Skabelon";
				groupBoxData.Text = "Data";
				buttonAdd.Text = "Tilføj";
				labelData.Text = "Datafelt";
				labelColumn.Text = "Kolonne";
				groupBoxCompany.Text = "Selskab";
				groupBoxCustomer.Text = "Kundeimport";
				labelDragAndDrop.Text = "Træk Filer Her";
				buttonProfiles.Text = "Plan";
				this.Text = "Import fra fil";
			}
			else if (selectedLanguage == "fi")
			{
				buttonOpen.Text = "Öppna Tiedosto";
				buttonImport.Text = "Tuonti";
				buttonClose.Text = "Kiinni";
				columnHeader1.Text = "Sarake";
				columnHeader2.Text = "Tietokenttä";
				groupBoxTemplate.Text = "Mall";
				groupBoxData.Text = "Data";
				buttonAdd.Text = "Lisätä";
				labelData.Text = "Tietokenttä";
				labelColumn.Text = "Sarake";
				groupBoxCompany.Text = "Företag";
				groupBoxCustomer.Text = "Asiakkaan tuonti";
				labelDragAndDrop.Text = "Vedä tiedostoja tässä";
				buttonProfiles.Text = "Ajoittaa";
				this.Text = "Import från fil";
			}
			else
			{
				buttonOpen.Text = "Öppna Fil";
				buttonImport.Text = "Importera";
				buttonClose.Text = "Stäng";
				columnHeader1.Text = "Kolumn";
				columnHeader2.Text = "Datafält";
				groupBoxTemplate.Text = "Mall";
				groupBoxData.Text = "Data";
				buttonAdd.Text = "Lägg Till";
				labelData.Text = "Datafält";
				labelColumn.Text = "Kolumn";
				groupBoxCompany.Text = "Företag";
				groupBoxCustomer.Text = "Kundimport";
				labelDragAndDrop.Text = "Dra Filer Hit";
				buttonProfiles.Text = "Schema";
				this.Text = "Import från fil";
			}
			
		}
		
		#region Windows-generated code
		
		/// <summary>
		/// Cleanup runs through nested finally blocks, so base.Dispose and timerWait.Dispose still
		/// run if DisposeComponents throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						timerWait.Dispose();
					}
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		
		#endregion
		#endregion
	}
}
