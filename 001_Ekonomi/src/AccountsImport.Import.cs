/*
 * Loads account numbers, names and types from a file into the left list of an import form, lets
 * the user move rows between the two lists, and inserts the chosen rows into the
 * VerificationAccount table. ImportFromFile first tries the file as XML and, if loading fails,
 * reads it as text lines and picks out #KONTO and #KTYP lines. Both paths fill listViewNotImport
 * through AddItem with three columns: number, name and a one-letter type. SwitchItem moves rows
 * between the lists and keeps buttonStartImport enabled only while listViewImport has rows.
 * buttonStartImport_Click then inserts each listed account whose number is not already active.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Ekonomi
{
	public partial class AccountsImport : Form
	{
		/// <summary>
		/// Holds two doubles and a name, all zero or empty after construction.
		/// </summary>
		private class DocumentSize
		{            
			public Double X;
			public Double Y;
			public String Name;

			public DocumentSize()
			{
				X=0;
				Y=0;
				Name = "";
			}

			/// <summary>
			/// Overwrites all three fields with those of copy, so copy must not be null.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				this.X		= copy.X;
				this.Y		= copy.Y;
				this.Name	= copy.Name;				
			}
		}
		
		/// <summary>
		/// Holds a name, a password, five Int16 levels and three flags; the constructor starts them
		/// as empty strings, zero and false.
		/// </summary>
		private class Users
        {
            public string Name;
            public string Password;
            public Int16 Administrator;
            public Int16 Customer;
            public Int16 Product;
            public Int16 Order;
            public Int16 Bill;
			public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;

            public Users()
            {
                String tmp = "";

                Name = tmp;
                Password = tmp;
                Customer = 0;
                Administrator = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Copies every field from copy into this instance, overwriting all current values.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }

		private partial class Users2
	  	{
	  		public String UserName;
			public string FullName;
	  		public string Password;
	  		public Boolean Admin;
	  		
	  		public Int16 PasswordCriteria;
	  		
	  		/// <summary>
	  		/// Each area gets four UserAccess fields, for read, save new, save changes and delete;
	  		/// some areas also carry an Int32 maximum search result count.
	  		/// </summary>
	  		public UserAccess CustomerRead;
			public UserAccess CustomerSaveNew;
			public UserAccess CustomerSaveChanges;
			public UserAccess CustomerDelete;
			public Int32 CustomerMaxSearchResults;
			
			public UserAccess TemplateRead;
			public UserAccess TemplateSaveNew;
			public UserAccess TemplateSaveChanges;
			public UserAccess TemplateDelete;	
			
			public UserAccess OrderRead;
			public UserAccess OrderSaveNew;
			public UserAccess OrderSaveChanges;
			public UserAccess OrderDelete;
			public Int32 OrderMaxSearchResults;
			
			public UserAccess BillRead;
			public UserAccess BillSaveNew;
			public UserAccess BillSaveChanges;
			public UserAccess BillDelete;
			public Int32 BillMaxSearchResults;
			
			public UserAccess PaymentRead;
			public UserAccess PaymentSaveNew;
			public UserAccess PaymentSaveChanges;
			public UserAccess PaymentDelete;
			public Int32 PaymentMaxSearchResults;
			
			public UserAccess VerificationRead;
			public UserAccess VerificationSaveNew;
			public UserAccess VerificationSaveChanges;
			public UserAccess VerificationDelete;	
			
			public UserAccess CompanyRead;
			public UserAccess CompanySaveNew;
			public UserAccess CompanySaveChanges;
			public UserAccess CompanyDelete;	
					
			public UserAccess TicketRead;
			public UserAccess TicketSaveNew;
			public UserAccess TicketSaveChanges;
			public UserAccess TicketDelete;
				
			public UserAccess DocumentRead;
			public UserAccess DocumentSaveNew;
			public UserAccess DocumentSaveChanges;
			public UserAccess DocumentDelete;
			public Int32 DocumentMaxSearchResults;

			public UserAccess OfferRead;
			public UserAccess OfferSaveNew;
			public UserAccess OfferSaveChanges;
			public UserAccess OfferDelete;
			public Int32 OfferMaxSearchResults;
				
			public Boolean Print;
			public Boolean Settings;
			public Boolean Backup;
			public Boolean BackupRemote;
			public Boolean PrintTemplate;
			public Boolean MassUpdate;
			public Boolean Export;
			public Boolean Email;		
			public Boolean ChangePassword;
			
			/// <summary>
			/// Flags named after single and multi-row select, update, insert and delete, plus
			/// export, print and email.
			/// </summary>
			public Boolean LogSelect;
			public Boolean LogMultiSelect;
			public Boolean LogUpdate;
			public Boolean LogMultiUpdate;
			public Boolean LogInsert;
			public Boolean LogMultiInsert;
			public Boolean LogDelete;
			public Boolean LogMultiDelete;
			public Boolean LogExport;
			public Boolean LogPrint;
			public Boolean LogEmail;
		}
		
		/// <summary>
		/// Pairs a table name with a display name, both empty after construction.
		/// </summary>
		private class MainDatabaseTables
		{            
			public String Name;			
			public String ShowName;			
			
			public MainDatabaseTables()
			{
				String tmp = "";
				
				Name = tmp;
				ShowName = tmp;
			}
		}
		
		/// <summary>
		/// Replaces the contents of listViewNotImport with the accounts found in fileName. It calls
		/// ProcessStart itself and reaches ProcessStop on every path, including the early returns,
		/// before any message box is shown.
		/// </summary>
		private void ImportFromFile(String fileName)
		{
			//If XML file
			
			
			ProcessStart();
			
			XmlDocument doc		= new XmlDocument();
			
			// With no resolver, loading does not fetch external resources, such as a DTD, that the
			// file refers to.
			doc.XmlResolver = null;
			
			Boolean fileOk = false;
			
			try
			{
				// Any load failure, whether a missing file or text that is not XML, leaves fileOk
				// false, so the text path below handles it and reports a missing file there.
				doc.Load(fileName);
				
				fileOk = true;
			}
			catch
			{
				fileOk = false;
			}
			
			// Cleared on both paths, so opening a second file replaces the list instead of adding
			// to it.
			listViewNotImport.Items.Clear();
			
			if (fileOk == true)
			{
				// Only Account elements that are children of an Accounts element directly under
				// the root are read. For example <Accounts><Account id="1910" name="Cash"
				// type="asset"/></Accounts> gives the row 1910, Cash, T.
				foreach (XmlNode nodeRoot in doc.DocumentElement.ChildNodes)
				{
					if (nodeRoot.Name == "Accounts")
					{
						foreach (XmlNode node in nodeRoot.ChildNodes)
						{
							if (node.Name == "Account")
							{
								String Number = "";
								String Number2 = Number;
								String Name = Number;
								String type = Number;
								
								// A missing attribute makes the indexer return null and .Value
								// throw; the empty catch keeps the value as "", so each attribute
								// is optional on its own.
								try
								{
									Number2 = node.Attributes["id"].Value;
								}
								catch {}
								
								try
								{
									Name = node.Attributes["name"].Value;
								}
								catch {}
								
								try
								{
									type = node.Attributes["type"].Value;
								}
								catch {}
								
								// The four words map to the letters T, S, K and I, which
								// buttonStartImport_Click later turns into 1 to 4; any other or
								// missing type becomes "".
								if (type == "asset")
								{
									type = "T";
								}
								else if (type == "liability")
								{
									type = "S";
								}
								else if (type == "cost")
								{
									type = "K";
								}
								else if (type == "income")
								{
									type = "I";
								}
								else
								{
									type = "";
								}
								
								// A row is added only when GetIntFromString gives a non-empty
								// result for the id and the name is not empty; unlike the text
								// path, this path does not check for numbers already in the list.
								if (GetIntFromString(Number2) != "" && Name != "")
								{
									AddItem(Number2, Name, type);
								}
							}
						}
					}
				}
			}
			else
			{
				// Lines are buffered in an array that starts with 1000 empty entries and is passed
				// to IncreaseStringArray with 1000 whenever counter comes within ten of its
				// length.
				String[] line = new String[1000];
				
				for (Int32 i = 0; i < line.Length; i++)
				{
					line[i]	= "";
				}
				
				Int32 counter = 0;

				StreamReader r = null;
				
				try
				{
					// Text files are decoded with code page 437 rather than the default UTF-8.
					Encoding enc = Encoding.GetEncoding(437);
					
					r = new StreamReader(new FileStream(fileName, FileMode.Open, FileAccess.Read), enc);

					for (String lineString = null; (lineString = r.ReadLine()) != null; )
					{
						line[counter] = lineString;

						counter = counter + 1;

						// For example, with 1000 entries, reading the 991st line makes counter
						// 991, which is more than 990, so the array is handed to
						// IncreaseStringArray before the next line is stored.
						if (counter > line.Length - 10)
						{
							line = IncreaseStringArray(line, 1000);
						}

						// Counter is raised before this test, so at most 100001 lines are read and
						// the rest of the file is ignored.
						if (counter > 100000)
						{
							break;
						}
					}
				}
				catch (EndOfStreamException)
				{
				}
				catch (Exception exc)
				{
					// On any other read error the busy state ends, a message is shown, and the
					// method returns with the list left empty.
					ProcessStop();
					
					if (exc is FileNotFoundException)
					{
						MessageBox.Show("File not found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					else
					{
						// The language code picks the text; any value other than en, no, de or fi
						// gets the last one.
						String msgInfo = "";
						
						if (selectedLanguage == "en")
						{
		        			msgInfo = "Could not read the file. Make sure the file is not used by another application.";
						}
						else if (selectedLanguage == "no")
						{
							msgInfo = "Kunne ikke lese filen. Pass på at filen ikke brukes av et annet program.";
						}
						else if (selectedLanguage == "de")
						{
							msgInfo = "Kunne ikke læse filen. Sørg for, at filen ikke bruges af et andet program.";
						}
						else if (selectedLanguage == "fi")
						{
							msgInfo = "Tiedostoa ei voitu lukea. Varmista, että toinen sovellus ei käytä tiedostoa.";
						}
						else
						{
							msgInfo = "Kunde inte läsa filen. Kontrollera att filen inte används av ett annat program.";
						}
		        		
						MessageBox.Show(msgInfo, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					
					return;
				}
				finally
				{
					// The reader is closed in the finally block, so this runs even after the
					// return in the catch above.
					if (r != null)
					{
						r.Close();
					}
				}
				
				// A counter of zero means the file had no lines at all; the message is shown here
				// and the method returns before parsing.
				if (counter == 0)
				{
					ProcessStop();
					
					String msgInfo;
					
					if (selectedLanguage == "en")
					{
						msgInfo = "The file contains no accounts that can be imported.";
					}
					else if (selectedLanguage == "no")
					{
						msgInfo = "Filen inneholder ingen kontoer som kan importeres.";
					}
					else if (selectedLanguage == "de")
					{
						msgInfo = "Filen indeholder ingen konti der kan importeres.";
					}
					else if (selectedLanguage == "fi")
					{
						msgInfo = "Tiedostossa ei ole tilejä.";
					}
					else
					{
						msgInfo = "Filen innehåller inga konton att importera.";
					}
					
					MessageBox.Show(msgInfo, GetMessageTitle(msgInfo), MessageBoxButtons.OK, MessageBoxIcon.Information);
					
					return;
				}
				
				// Starts as 100 empty entries and is replaced by the GetWords result for each
				// matching line.
				String[] splitStrings = new String[100];
				
				for (Int32 j = 0; j < splitStrings.Length; j++)
				{
					splitStrings[j] = "";
				}

				// Entries from counter onward are still "", so the padding entry at index counter
				// fails the length test below and is skipped.
				for (Int32 y = 0; y <= counter && y < line.Length; y++)
				{
					// Lines shorter than six characters after trimming cannot hold the keyword and
					// are skipped.
					if (line[y].Trim().Length >= 6 && splitStrings.Length > 2)
					{
						Boolean unique = true;
						
						// The keyword check is case-insensitive because the first six characters
						// are upper-cased before comparing.
						if (line[y].Trim().Substring(0, 6).ToUpper() == "#KONTO")
						{
							//#KONTO 1001 "Utvecklingsutgifter"
							splitStrings = GetWords(line[y]);

							// If the number is already in the list, the later #KONTO line is
							// ignored, so the first name seen for a number is kept.
							for (Int32 i = 0; i < listViewNotImport.Items.Count; i++)
							{
								if (listViewNotImport.Items[i].Text == splitStrings[1])
								{
									unique = false;
								}
							}

							if (unique == true)
							{
								String newDescription;
								
								// A quoted name may span several words. If GetWords splits "Petty
								// cash" into "Petty and cash", the loop finds the closing quote at
								// index 3, joins indexes 2 and 3 with spaces, and removes the
								// quotes to give Petty cash. If no later word has a quote,
								// endIndex stays 2 and only that word is used.
								if (splitStrings[2].Contains("\""))
								{
									Int16 endIndex = 2;

									for (Int16 k = 3; k < splitStrings.Length; k++)
									{
										if (splitStrings[k].Contains("\""))
										{
											endIndex = k;

											break;
										}
									}

									newDescription = "";

									for (Int16 k = 2; k < endIndex + 1; k++)
									{
										newDescription = newDescription + " " + splitStrings[k];
									}

									newDescription = newDescription.Trim();

									newDescription = newDescription.Replace("\"", "");
								}
								else
								{
									newDescription = splitStrings[2];
								}
								
								// The type column starts empty; a #KTYP line for the same number
								// fills it in.
								AddItem(splitStrings[1].Trim(), newDescription, "");
								
								// The list is repainted after each added row, so progress stays
								// visible while a long file is parsed.
								listViewNotImport.Refresh();
							}
						}
						else if (line[y].Trim().Substring(0, 5).ToUpper() == "#KTYP")
						{
							//8910 S

							splitStrings = GetWords(line[y]);

							// Sets the type column of every listed row with this number to the
							// third word. It only affects accounts whose #KONTO line came earlier
							// in the file.
							for (Int32 i = 0; i < listViewNotImport.Items.Count; i++)
							{
								if (listViewNotImport.Items[i].Text == splitStrings[1])
								{
									listViewNotImport.Items[i].SubItems[2].Text = splitStrings[2];
								}
							}
						}
					}
				}
			}
			
			// Both paths end here; an empty list after parsing gets the same message as an empty
			// file.
			ProcessStop();
			
			if (listViewNotImport.Items.Count == 0)
			{
				String msgInfo;
				
				if (selectedLanguage == "en")
				{
					msgInfo = "The file contains no accounts that can be imported.";
				}
				else if (selectedLanguage == "no")
				{
					msgInfo = "Filen inneholder ingen kontoer som kan importeres.";
				}
				else if (selectedLanguage == "de")
				{
					msgInfo = "Filen indeholder ingen konti der kan importeres.";
				}
				else if (selectedLanguage == "fi")
				{
					msgInfo = "Tiedostossa ei ole tilejä.";
				}
				else
				{
					msgInfo = "Filen innehåller inga konton att importera.";
				}
				
				MessageBox.Show(msgInfo, GetMessageTitle(msgInfo), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		
		/// <summary>
		/// Builds a row with the number as the item text and the name and type as subitems 1 and 2,
		/// the order SwitchItem reads back.
		/// </summary>
		private void AddItem(ListView listView, String number, String name, String type)
		{
			ListViewItem tmp = new ListViewItem();

			tmp.Text = number;
			tmp.SubItems.Add(name);
			tmp.SubItems.Add(type);

			listView.Items.Add(tmp);
		}
		
		/// <summary>
		/// Same row layout as the overload above, always added to listViewNotImport.
		/// </summary>
		private void AddItem(String number, String name, String type)
		{
			ListViewItem tmp = new ListViewItem();

			tmp.Text = number;
			tmp.SubItems.Add(name);
			tmp.SubItems.Add(type);

			listViewNotImport.Items.Add(tmp);
		}
		
		private void listViewNotImport_ItemActivate(object sender, EventArgs e)
		{
			
			// The loop runs backwards because SwitchItem removes the row at i; going forwards
			// would shift later rows down and skip some selected ones.
			for (Int32 i = listViewNotImport.Items.Count - 1; i >= 0; i--)
			{
				if (listViewNotImport.Items[i].Selected == true)
				{
					SwitchItem(i, listViewNotImport, listViewImport);
				}
			}
		}
		
		private void listViewImport_ItemActivate(object sender, EventArgs e)
		{
			
			// Backwards for the same reason as in listViewNotImport_ItemActivate, here moving rows
			// back out of the import list.
			for (Int32 i = listViewImport.Items.Count - 1; i >= 0; i--)
			{
				if (listViewImport.Items[i].Selected == true)
				{
					SwitchItem(i, listViewImport, listViewNotImport);
				}
			}
		}
		
		/// <summary>
		/// Moves one row by copying its three columns, removing it from listViewFrom and appending
		/// it to listViewTo, so moved rows always land at the end of the target list.
		/// </summary>
		private void SwitchItem(Int32 itemNumber, ListView listViewFrom, ListView listViewTo)
		{
			String Type; 
			String Name;
			String Number = listViewFrom.Items[itemNumber].SubItems[0].Text;

			Name = listViewFrom.Items[itemNumber].SubItems[1].Text;
			Type = listViewFrom.Items[itemNumber].SubItems[2].Text;
			
			//Move the item to the other list
			listViewFrom.Items.RemoveAt(itemNumber);
			
			AddItem(listViewTo, Number, Name, Type);
			
			// The button state depends only on listViewImport, whichever way the row moved.
			if (listViewImport.Items.Count > 0)
			{
				buttonStartImport.Enabled = true;
			}
			else
			{
				buttonStartImport.Enabled = false;
			}
			
			//Select the next item in the list
			if (listViewFrom.Items.Count >= 1)
			{
				// After removal, the row that followed now sits at itemNumber. For example, moving
				// index 2 of 5 selects the former index 3; moving the last row selects nothing,
				// but the list still gets focus.
				if (listViewFrom.Items.Count > itemNumber)
				{
					listViewFrom.Items[itemNumber].Selected = true;
				}

				listViewFrom.Select();
			}
		}
		
		private void button1_Click(object sender, EventArgs e)
		{
			SwitchItem(1, listViewNotImport, listViewImport);
		}
		
		/// <summary>
		/// For each row in listViewImport, looks up an active account with the same number. If one
		/// exists, its number is added to names and the row is skipped; otherwise a new row is
		/// inserted. The connection is opened and closed around each statement. On a SqlException
		/// the error is shown and the method returns at once, so later rows are not processed and
		/// the form stays open.
		/// </summary>
		private void buttonStartImport_Click(object sender, EventArgs e)
		{
			
            String names = "";
            String command;
            SqlConnection databaseConnection = new SqlConnection();
            SqlCommand comm;
            SqlDataReader xRead;

			databaseConnection = ConnectToDatabase(databaseConnection2);
			
			ProcessStart();
	
	        for (Int32 i = 0; i < listViewImport.Items.Count; i++)
	        {
	        	Boolean newAccount = true;
	        	
	        	try
                { 
					comm = new SqlCommand();
					comm.Connection = databaseConnection;
					comm.CommandType = CommandType.Text;

					command = "";
					// The number is passed as the @Number parameter, so it is not placed inside
					// the SQL text.
					command = "SELECT Number FROM VerificationAccount WHERE Active = 'True' AND Number = @Number";
					
					comm.CommandText =  string.Format(command, this.Name);
					comm.Parameters.AddWithValue("@Number", listViewImport.Items[i].Text);
					
					databaseConnection.Open();
					xRead = comm.ExecuteReader();
					
					//If the account already exists, it is not inserted
					if (xRead.HasRows)
					{
                       // Each matching row appends its number; for example, if 1910 and then 2440
                       // already exist, names becomes "1910, 2440".
                       while (xRead.Read())
                       {
                            newAccount = false;
					   		
					   		if (!string.IsNullOrEmpty(names))
							{
								names = names + ", ";
							}
							
							names = names + xRead["Number"].ToString();
					   }
			        }
				} 
				catch (SqlException exc) 
				{
					SqlExceptionError(exc);
					
					return;
				}
			   	finally 
				{
				    // Closed after every query, so the Open for the insert and for the next row
				    // always starts from a closed connection.
				    databaseConnection.Close();
				}
				
				if (newAccount == true)
				{
				   DateTime now;

					try
					{
					   	String type = listViewImport.Items[i].SubItems[2].Text;
				
						// The letters from the lists map to 1 to 4; an empty or unknown type is
						// stored as 0.
						Int16 typeNumeric = 0;
		
						if (type == "T")
						{
							typeNumeric = 1;
						}
						else if (type == "S")
						{
							typeNumeric = 2;
						}
						else if (type == "K")
						{
							typeNumeric = 3;
						}
						else if (type == "I")
						{
							typeNumeric = 4;
						}
					   
						comm = new SqlCommand();
						comm.Connection = databaseConnection;
						comm.CommandType = CommandType.Text;

						command = "";
						// DateCreated and DateModified get the same DateTime.Now, captured once in
						// now. Both user columns take the @UserName parameter, and the row is
						// always marked Active.
						command = "INSERT INTO [VerificationAccount] ([Active],[Number],[Name],[Type],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
																			"True" + "', '" +
					                                						ProperSqlString(listViewImport.Items[i].Text) + "', '" +
					                                						ProperSqlString(listViewImport.Items[i].SubItems[1].Text, 50) + "', '" +
					                                						typeNumeric + "', '" +
					                                						ConvertToSqlDateTime(now = DateTime.Now) + "', '" +
					                                						ConvertToSqlDateTime(now) + "', " +
					                                						"@UserName, @UserName); select @@identity as IdentityNo";

						comm.CommandText =  string.Format(command, this.Name);
						// A null user name is stored as an empty string.
						comm.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

						//Open connection
						databaseConnection.Open();
	
						//Create the data set by executing the command.
						xRead = comm.ExecuteReader();
						
						// The identity value selected after the insert is read, but it is not
						// kept.
						if (xRead.HasRows)
						{
							xRead.Read();
						}
					}
					catch (SqlException exc)
					{
						SqlExceptionError(exc);
						
						return;
					}
					finally
					{
						databaseConnection.Close();
					}
				}
	        }
	        
	        // One log entry with the id "-1" covers the whole batch, and it is written even when
	        // every row was skipped.
	        InsertLogEntry(SqlTransactionType.MultiInsert, "VerificationAccount", "-1");
			
			ProcessStop();
			
			// Lists the numbers that already existed, so the user sees which selected rows were
			// not inserted.
			if (!string.IsNullOrEmpty(names))
			{
				String msgInfo;
				
				if (selectedLanguage == "en")
				{
	        		msgInfo = "The following accounts were not imported because an account with the same number already exists: \r\n\r\n" + names;
				}
				else if (selectedLanguage == "no")
				{
	        		msgInfo = "Følgende kontoer ble ikke importert fordi en konto med samme nummer allerede eksisterer: \r\n\r\n" + names;
				}
				else if (selectedLanguage == "de")
				{
	        		msgInfo = "Følgende konti blev ikke importeret, fordi der allerede findes en konto med samme nummer: \r\n\r\n" + names;
				}
				else if (selectedLanguage == "fi")
				{
	        		msgInfo = "Seuraavia tilejä ei tuotu, koska saman numeron omaava tili on jo olemassa: \r\n\r\n" + names;
				}
				else
				{
	        		msgInfo = "Följande konton blev inte importerade eftersom ett konto med samma nummer redan finns: \r\n\r\n" + names;
				}

				MessageBox.Show(msgInfo, GetMessageTitle(msgInfo), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// The form closes after every completed import, whether or not anything was inserted.
			Close();
		}
		
		/// <summary>
		/// widthList and heightList are the space beyond the fixed, scaled margins, and each list
		/// gets half of the extra width. For example, with a scale of 1 and a width of 800,
		/// widthList is 342 and widthLeft is 171. Each list is then 334 wide, the right list starts
		/// at x 355, and the buttons at x 695.
		/// </summary>
		private void AccountsImportResizeForm()
		{
			Int32 widthList = this.Size.Width - Convert.ToInt32(autoScaleRatioX * 458);
			Int32 heightList = this.Size.Height - Convert.ToInt32(autoScaleRatioY * 176);
			Int32 widthLeft = widthList / 2;
			
			buttonImport.Location = new Point(Convert.ToInt32(autoScaleRatioX * 353) + widthList, Convert.ToInt32( autoScaleRatioX * 25));
			
			buttonStartImport.Location = new Point(Convert.ToInt32( autoScaleRatioX * 353) + widthList, Convert.ToInt32(autoScaleRatioX * 54));
			
			buttonCancel.Location = new Point(Convert.ToInt32(autoScaleRatioX * 353) + widthList, Convert.ToInt32(autoScaleRatioX * 103) + heightList);

			listViewNotImport.Size = new Size(Convert.ToInt32(autoScaleRatioX * 163) + widthLeft, Convert.ToInt32(autoScaleRatioX * 101) + heightList);
			
			labelImport.Location = new Point(Convert.ToInt32(autoScaleRatioX * 181) + widthLeft, Convert.ToInt32(autoScaleRatioX * 9));
			
			listViewImport.Location = new Point(Convert.ToInt32(autoScaleRatioX * 184) + widthLeft, Convert.ToInt32(autoScaleRatioX * 25));
			
			listViewImport.Size = new Size(Convert.ToInt32(autoScaleRatioX * 163) + widthLeft, Convert.ToInt32(autoScaleRatioX * 101) + heightList);
		}
		
		private void AccountsImport_SizeChanged(object sender, EventArgs e)
		{
			// Recomputes the layout on every size change, so the lists stretch with the form.
			AccountsImportResizeForm();
		}
		
		private void listViewNotImport_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			
			// Clicking the sorted column again reverses the order; a new column always starts
			// ascending. Each list keeps its own column and direction fields.
			if (e.Column == currentColumnNotImport)
			{
				if (currentSortAscendingNotImport == true)
				{
					currentSortAscendingNotImport = false;
				}
				else if (currentSortAscendingNotImport == false)
				{
					currentSortAscendingNotImport = true;
				}
			}
			else
			{
				currentSortAscendingNotImport = true;
			}

			currentColumnNotImport = (Int16)e.Column;
			
			SortListView(listViewNotImport, (Int16)e.Column, currentSortAscendingNotImport);
		}
		
		private void listViewImport_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			
			// Same toggling as listViewNotImport_ColumnClick, using the separate fields for the
			// import list.
			if (e.Column == currentColumnImport)
			{
				if (currentSortAscendingImport == true)
				{
					currentSortAscendingImport = false;
				}
				else if (currentSortAscendingImport == false)
				{
					currentSortAscendingImport = true;
				}
			}
			else
			{
				currentSortAscendingImport = true;
			}

			currentColumnImport = (Int16)e.Column;
			
			SortListView(listViewImport, (Int16)e.Column, currentSortAscendingImport);
		}
		
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// The menu appears only when the list has rows, so Select all is never offered for an
		/// empty list.
		/// </summary>
		private void ShowContextMenu(ListView listView, System.Drawing.Point location)
		{
			if (listView.Items.Count > 0)
			{
				contextMenuStrip.Show(location);
			}
		}
		
		private void listViewNotImport_MouseDown(object sender, MouseEventArgs e) 
		{
	        if (e.Button == MouseButtons.Right)
	        {
	        	// The mouse position is relative to the list, while Show takes screen coordinates,
	        	// so it is converted first.
	        	Point tmp = listViewNotImport.PointToScreen(e.Location);
	        	
	            ShowContextMenu(listViewNotImport, tmp);
	        }
		}

		private void ToolStripMenuItemSelectAll_Click(object sender, EventArgs e)
		{
			// Moves every row, working from the last index down so each removal leaves the lower
			// indexes unchanged.
			for (Int32 i = listViewNotImport.Items.Count - 1; i >= 0; i--)
			{
				SwitchItem(i, listViewNotImport, listViewImport);
			}
		}
		
		/// <summary>
		/// Sets the column, label, button, menu and window texts for en, no or de; any other code
		/// gets the final set. Headers 1 to 3 belong to the source list and 4 to 6 to the import
		/// list. Only the parameter is read; the selectedLanguage field used by the messages in
		/// this file is not set here.
		/// </summary>
		public void SetSelectedLanguage(String selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				columnHeader1.Text = "Account number";
				columnHeader2.Text = "Account name";
				columnHeader3.Text = "Type";
				
				buttonImport.Text = "Open file...";

				columnHeader4.Text = "Account number";
				columnHeader5.Text = "Account name";
				columnHeader6.Text = "Type";
				
				labelNotImport.Text = "From file:";
				labelImport.Text = "Import:";
				
				buttonStartImport.Text = "Import";
				buttonCancel.Text = "Cancel";
				
				ToolStripMenuItemSelectAll.Text = "Select all";

				this.Text = "Import accounts";
			}
			else if (selectedLanguage == "no")
			{
				columnHeader1.Text = "Kontonummer";
				columnHeader2.Text = "Kontonavn";
				columnHeader3.Text = "Type";

				buttonImport.Text = "Åpne fil..";

				columnHeader4.Text = "Kontonummer";
				columnHeader5.Text = "Kontonavn";
				columnHeader6.Text = "Type";

				labelNotImport.Text = "Fra fil:";
				labelImport.Text = "Importere:";
				
				buttonStartImport.Text = "Importere";
				buttonCancel.Text = "Avbryt";

				ToolStripMenuItemSelectAll.Text = "Velg alle";
				
				this.Text = "Importere kontoer";
			}
			else if (selectedLanguage == "de")
			{
				columnHeader1.Text = "Kontonummer";
				columnHeader2.Text = "Kontonavn";
				columnHeader3.Text = "Type";
				
				buttonImport.Text = "Åbne fil...";

				columnHeader4.Text = "Kontonummer";
				columnHeader5.Text = "Kontonavn";
				columnHeader6.Text = "Type";

				labelNotImport.Text = "Fra fil:";
				labelImport.Text = "Importere:";
				
				buttonStartImport.Text = "Importere";
				buttonCancel.Text = "Annuller";

				ToolStripMenuItemSelectAll.Text = "Vælg alle";
								
				this.Text = "Importere konti";
			}
			else
			{
				columnHeader1.Text = "Kontonummer";
				columnHeader2.Text = "Kontonamn";
				columnHeader3.Text = "Typ";
				
				buttonImport.Text = "Öppna fil...";

				columnHeader4.Text = "Kontonummer";
				columnHeader5.Text = "Kontonamn";
				columnHeader6.Text = "Typ";

				labelNotImport.Text = "Från fil:";
				labelImport.Text = "Importera:";
				
				buttonStartImport.Text = "Importera";
				buttonCancel.Text = "Avbryt";

				ToolStripMenuItemSelectAll.Text = "Välj alla";
								
				this.Text = "Importera konton";
			}
		}
	}
}
