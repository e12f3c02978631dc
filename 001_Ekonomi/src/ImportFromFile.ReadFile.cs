/*
 * Loads a delimited text file into the form's list views. It first checks the extension and line
 * count with the user, in the selected language. It then samples up to 21 non-blank lines to
 * choose tab, colon, semicolon or pipe as the separator, and fills listView with one numbered
 * column per field. Column widths come from the average length of each column's longer fields. For
 * a customer import on a fresh load, each column's cells are scored against ten field kinds, and a
 * clear winner is paired with matching entries in tables through AddDataTypeToList. ProcessStart,
 * the WaitForm calls and ValidateForm bracket the work, and the close button only calls CloseForm.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class ImportFromFile : Form
	{
		#region Main
		private void ReadFileIntoListView(string fileName, bool clearListView)
		{
			// When clearListView is false, nothing is removed, so new rows and another set of
			// numbered columns are appended to what is already shown.
			if (clearListView == true)
			{
				listViewData.Items.Clear();
				listView.Items.Clear();
				// Items.Clear keeps the column headers, while ListView.Clear also removes the
				// columns, so the numbered columns built below start again from 1.
				listView.Clear();
			}

			// GetExtension returns an empty string when there is no extension. The length test
			// lets that case, and a one-letter extension such as ".c", through without a prompt.
			// Anything longer that is not one of the four listed extensions, for example ".xlsx",
			// asks the user first.
			string fileExtension = System.IO.Path.GetExtension(fileName).ToLower();
			if (fileExtension.Length > 2 && fileExtension != ".txt" && fileExtension != ".csv" && fileExtension != ".skv" && fileExtension != ".tsv" && string.IsNullOrEmpty(fileExtension) == false)
			{
				string text = "";
				if (this.selectedLanguage == "en")
				{
					text = "The file '" + System.IO.Path.GetFileName(fileName) + "' has a filename extension that is usually not supported by this import feature. Do you still want to continue the import?";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Filen '" + System.IO.Path.GetFileName(fileName) + "' har et filnavnutvidelse som vanligvis ikke støttes av denne importfunksjonen. Vil du fortsette å importere?";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Filen '" + System.IO.Path.GetFileName(fileName) + "' indeholder et filnavn, der normalt ikke understøttes af denne importfunktion. Vil du fortsætte med at importere?";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tiedostossa '" + System.IO.Path.GetFileName(fileName) + "' on tiedostonimialueen laajennus, jota tuontitoiminto ei yleensä tue. Haluatko edelleen jatkaa tuontia?";
				}
				else
				{
					text = "Filen '" + System.IO.Path.GetFileName(fileName) + "' har ett filnamnstillägg som normalt inte stöds av denna importfunktion. Vill du ändå fortsätta med importen?";
				}

				// Answering No returns before ProcessStart has been called, so there is no started
				// state to undo.
				if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
			}

			ProcessStart();

			Encoding encoding = System.Text.Encoding.GetEncoding(this.encodingCodePage);

			// The numbered counters pair up by separator: 1 is tab, 2 colon, 3 semicolon and 4
			// pipe. Each minimum starts at 9999 and each maximum at 0, so the first sampled line
			// sets both.
			long lengthNumber = 0;
			int lineLen = 1;
			string padding = "";
			// A space here means that no separator has been chosen yet. The fallback block below
			// tests for exactly that.
			char delimiterChar = ' ';
			int countMin1 = 9999;
			int countMax1 = 0;
			int countMin2 = 9999;
			int countMax2 = 0;
			int countMin3 = 9999;
			int countMax3 = 0;
			int countMin4 = 9999;
			int countMax4 = 0;
			int count = 0;
			// The whole file is read into memory at once, using the code page held in
			// encodingCodePage. Line breaks are stripped from each entry.
			string[] lines = System.IO.File.ReadAllLines(fileName, encoding);
			int numLines = lines.Length;
			// ProcessStop is called before the message because ProcessStart has already run on
			// this path.
			if (numLines == 0)
			{
				ProcessStop();
				string text = "";
				if (this.selectedLanguage == "en")
				{
					text = "The file contains no lines.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Filen inneholder ingen linjer.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Filen indeholder ingen linjer.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tiedostossa ei ole viivoja.";
				}
				else
				{
					text = "Filen innehåller inga rader.";
				}
				MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// Files with more than 5000 lines need a Yes from the user before any parsing starts.
			if (numLines > 5000)
			{
				ProcessStop();
				string text = "";
				if (this.selectedLanguage == "en")
				{
					text = "The file contains " + lines.Length + " lines. Do you want to continue?";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Filen inneholder " + lines.Length + " linjer. Vil du fortsette?";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Filen indeholder  " + lines.Length + " linjer. Vil du fortsætte?";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tiedostossa on " + lines.Length + " riviä. Haluatko jatkaa?";
				}
				else
				{
					text = "Filen innehåller " + lines.Length + " rader. Vill du fortsätta?";
				}
				if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
			}
			// The progress step shrinks as the file grows, so the roughly n + 20 updates made
			// below add up to about 980000. For example, 100 lines give 980000 / 120 = 8166 per
			// update.
			int pd = 980000 / (lines.Length + 20);
			if (pd < 0) pd = 1;
			string text2 = "";
			if (this.selectedLanguage == "en")
			{
				text2 = "Processing data...";
			}
			else if (this.selectedLanguage == "no")
			{
				text2 = "Behandler data...";
			}
			else if (this.selectedLanguage == "de")
			{
				text2 = "Behandling af data...";
			}
			else if (this.selectedLanguage == "fi")
			{
				text2 = "Tietojen käsittely...";
			}
			else
			{
				text2 = "Bearbetar data...";
			}
			// The wait form starts at 10 with the localized "processing" text. Later calls pass an
			// empty text and only add the step.
			WaitFormShow();
			WaitFormUpdate(10, text2, true);
			// This first pass only samples lines to choose the separator. Nothing is added to the
			// list view here.
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				// Blank or whitespace-only lines are neither measured nor counted toward the
				// sample.
				if (line.Trim() != "")
				{
					WaitFormUpdate(pd, "", true);

					// Each split yields one more element than there are occurrences of that
					// character. For example, "a;b;c" gives 3 for semicolon and 1 for each of the
					// other three. The min and max of each count across the sample drive the
					// choice of separator.
					string[] tabArray = line.Split(new char[] { '\t' });
					string[] colonArray = line.Split(new char[] { ':' });
					string[] semicolonArray = line.Split(new char[] { ';' });
					string[] pipeArray = line.Split(new char[] { '|' });

					int tabArrayLength = tabArray.Length;
					if (tabArrayLength < countMin1) countMin1 = tabArrayLength;
					int colonArrayLength = colonArray.Length;
					if (colonArrayLength < countMin2) countMin2 = colonArrayLength;
					int semicolonArrayLength = semicolonArray.Length;
					if (semicolonArrayLength < countMin3) countMin3 = semicolonArrayLength;
					int pipeArrayLength = pipeArray.Length;
					if (pipeArrayLength < countMin4) countMin4 = pipeArrayLength;

					if (tabArrayLength > countMax1) countMax1 = tabArrayLength;
					if (colonArrayLength > countMax2) countMax2 = colonArrayLength;
					if (semicolonArrayLength > countMax3) countMax3 = semicolonArrayLength;
					if (pipeArrayLength > countMax4) countMax4 = pipeArrayLength;

					// count reaches 20 after twenty lines. The 21st non-blank line is still
					// measured before the break, so at most 21 lines are sampled.
					if (count < 20)
					{
						count = count + 1;
					}
					else
					{
						break;
					}

				}
			}
			// A separator counts as consistent when its field count varies by at most one across
			// the sample. Counts of 4, 4 and 5 qualify, while 3 and 5 do not. Semicolon also needs
			// a maximum above 1, meaning it occurred at least once.
			if ((countMin3 == countMax3) || (countMin3 + 1 == countMax3))
			{
				if (countMax3 > 1)
				{
					delimiterChar = ';';
				}
			}
			// Later checks override earlier ones. Tab replaces semicolon only if it gives more
			// fields; colon and pipe are compared against the separator chosen so far. The order
			// of these blocks therefore decides ties.
			if ((countMin1 == countMax1) || (countMin1 + 1 == countMax1))
			{
				// Tab is weighed against the semicolon maximum even when semicolon was not chosen.
				if (countMax1 > countMax3)
				{
					delimiterChar = '\t';
				}
			}
			if ((countMin2 == countMax2) || (countMin2 + 1 == countMax2))
			{
				// When semicolon was not chosen, colon is weighed against the tab maximum,
				// including when nothing has been chosen yet. Values such as times with colons
				// inflate this count, which the consistency test partly filters out.
				if (countMax2 > (delimiterChar == ';' ? countMax3 : countMax1))
				{
					delimiterChar = ':';
				}
			}
			if ((countMin4 == countMax4) || (countMin4 + 1 == countMax4))
			{
				// If the separator is still a space, the nested ternary falls through and compares
				// pipe with the colon maximum.
				if (countMax4 > (delimiterChar == ';' ? countMax3 : delimiterChar == '\t' ? countMax1 : countMax2))
				{
					delimiterChar = '|';
				}
			}
			char currentDelimiter = delimiterChar;
			// No consistent candidate won, so the separator with the strictly largest maximum is
			// taken, and any tie goes to semicolon. For example, a file of single-field lines has
			// every maximum at 1 and ends with ';'.
			if (currentDelimiter.ToString().Trim() == "")
			{
				if ((countMax1 > countMax2 && countMax1 > countMax3) && countMax1 > countMax4)
				{
					delimiterChar = '\t';
				}
				else if ((countMax2 > countMax1 && countMax2 > countMax3) && countMax2 > countMax4)
				{
					delimiterChar = ':';
				}
				else if ((countMax4 > countMax1 && countMax4 > countMax3) && countMax4 > countMax2)
				{
					delimiterChar = '|';
				}
				else
				{
					delimiterChar = ';';
				}
			}
			// The separator is now one of the four, so lineLen takes that separator's largest
			// sampled field count. It stays 0 only if no non-blank line was sampled; then no
			// columns are built and no rows pass the filter below.
			char chrChar = delimiterChar;
			if (chrChar == '\t')
			{
				lineLen = countMax1;
			}
			else if (chrChar == ':')
			{
				lineLen = countMax2;
			}
			else if (chrChar == ';')
			{
				lineLen = countMax3;
			}
			else if (chrChar == '|')
			{
				lineLen = countMax4;
			}

			// padding holds lineLen copies of the separator. Appending it to every row guarantees
			// at least lineLen + 1 fields after the split, so the indexing below never runs past
			// the array. For example, lineLen 3 and row "a" give "a;;;", which splits to a, "",
			// "", "".
			padding = "";
			if (0 < lineLen)
			{
				for (int remaining = lineLen; remaining > 0; remaining += -1)
				{
					char paddingChar = delimiterChar;
					padding = padding + paddingChar.ToString();
				}
			}
			comboBoxColumn.Items.Clear();
			// Columns are titled 1..lineLen, and the same numbers go into comboBoxColumn, so a
			// column is identified by its 1-based position.
			ColumnHeader[] headerArray = new ColumnHeader[lineLen];
			int headerIndex = 0;
			if (0 < headerArray.Length)
			{
				do
				{
					headerArray[headerIndex] = new ColumnHeader();
					int headerNumber = headerIndex + 1;
					headerArray[headerIndex].Text = headerNumber.ToString();
					listView.Columns.Add(headerArray[headerIndex]);
					int columnItemNumber = headerIndex + 1;
					comboBoxColumn.Items.Add(columnItemNumber.ToString());
					headerIndex = headerIndex + 1;
				}
				while (headerIndex < headerArray.Length);
			}
			// Each count starts at 1, which keeps the later division from dividing by zero but
			// also adds one to every denominator.
			long[] totalLengths = new long[lineLen];
			int[] lengthCounts = new int[lineLen];
			int arrayIndex = 0;
			if (0 < totalLengths.Length)
			{
				do
				{
					totalLengths[arrayIndex] = 0;
					lengthCounts[arrayIndex] = 1;
					arrayIndex = arrayIndex + 1;
				}
				while (arrayIndex < totalLengths.Length);
			}

			// The second pass covers every line, not only the sample. Each call to WaitFormUpdate
			// advances the progress once per line, blank or not.
			int index = 0;
			if (0 < lines.Length)
			{
				do
				{
					string rowText = lines[index];
					WaitFormUpdate(pd, "", true);
					char delimiter = delimiterChar;
					string emptyText = "";
					// Rows made only of separators and whitespace, such as ";;; ", are skipped.
					// Any other row becomes one list item.
					if (rowText.Replace(delimiter.ToString(), emptyText).Trim() != emptyText)
					{
						// Only the first lineLen fields are used. A row beyond the sample with
						// more fields than the sampled maximum has its extra fields dropped.
						string[] strArray = (rowText + padding).Split(new char[] { delimiterChar });

						ListViewItem item = new ListViewItem();
						item.Text = strArray[0];
						// Only fields longer than two characters feed the width average, so empty
						// or very short values do not narrow a column.
						if (strArray[0].Length > 2)
						{
							lengthNumber = strArray[0].Length;
							totalLengths[0] = totalLengths[0] + lengthNumber;
							lengthCounts[0] = lengthCounts[0] + 1;
						}
						int subIndex = 1;
						if (1 < headerArray.Length)
						{
							do
							{
								// SubItems added here line up with column positions: position 0 is
								// the item Text, and later ones follow the header order.
								item.SubItems.Add(strArray[subIndex]);
								if (strArray[subIndex].Length > 2)
								{
									lengthNumber = strArray[subIndex].Length;
									totalLengths[subIndex] = totalLengths[subIndex] + lengthNumber;
									lengthCounts[subIndex] = lengthCounts[subIndex] + 1;
								}
								subIndex = subIndex + 1;
							}
							while (subIndex < headerArray.Length);
						}
						listView.Items.Add(item);
					}
					index = index + 1;
				}
				while (index < lines.Length);
			}

			index = 0;
			if (0 < totalLengths.Length)
			{
				do
				{
					// The width is the integer average length times 9, plus 20, clamped to
					// 30..200. For example, field lengths 5 and 7 with the starting count of 1
					// give 12 / 3 = 4, then 36 + 20 = 56. A column with no long fields gets 0 +
					// 20, which is raised to 30.
					lengthNumber = (totalLengths[index] / Convert.ToInt64(lengthCounts[index])) * 9;
					totalLengths[index] = lengthNumber;
					int width = Convert.ToInt32(totalLengths[index]) + 20;
					if (width > 200)
					{
						width = 200;
					}
					else if (width < 30)
					{
						width = 30;
					}
					headerArray[index].Width = width;
					index = index + 1;
				}
				while (index < totalLengths.Length);
			}
			// Automatic column mapping runs only for customer imports, and only when the view was
			// cleared, so appended files are never re-mapped.
			if ((importType == "Customer")
			&& (clearListView == true))
			{
				index = 0;
				if (0 < headerArray.Length)
				{
					do
					{
						// Each column gets fresh scores starting at -1. Every scored row adds or
						// subtracts points, and only a clear positive winner maps the column.
						int customerNumberScore = -1;
						int orgNumberScore = -1;
						int customerNameScore = -1;
						int addressScore = -1;
						int zipCodeScore = -1;
						int cityScore = -1;
						int countryScore = -1;
						int phoneScore = -1;
						int webScore = -1;
						int emailScore = -1;

						int maxSearchCount = 0;

						// The first test already catches every count above 70, so in effect
						// scoring starts at row 10 when there are more than 70 rows and at row 0
						// otherwise.
						if (listView.Items.Count > 70)
						{
							maxSearchCount = 10;
						}
						else if (listView.Items.Count > 70)
						{
							maxSearchCount = 10;
						}
						else if (listView.Items.Count > 200)
						{
							maxSearchCount = 40;
						}
						else if (listView.Items.Count > 600)
						{
							maxSearchCount = 140;
						}
						else if (listView.Items.Count > 2000)
						{
							maxSearchCount = 800;
						}
						else if (listView.Items.Count > 10000)
						{
							maxSearchCount = 4800;
						}
						else if (listView.Items.Count > 100000)
						{
							maxSearchCount = 48000;
						}

						count = 0;
						int searchStart = maxSearchCount;
						// If the start row is not below the row count, no row is scored. count
						// stays 0, every score stays at -1, and the column is left unmapped.
						if (maxSearchCount < listView.Items.Count)
						{
							do
							{
								// SubItems[index] at index 0 is the item's own Text, so the column
								// index reads the matching cell directly. The text is trimmed and
								// lowercased, so the tests below match lowercase literals.
								string cellText = listView.Items[searchStart].SubItems[index].Text.Trim().ToLower();
								string digits = OnlyKeepNumbersInString(cellText);
								string letters = "";
								// letters is still empty when used as the replacement, so #, -, +,
								// / and spaces are removed first. Digits are then stripped, which
								// leaves the other characters. For "+46 8-123" this gives an empty
								// string.
								letters = RemoveNumbersFromString(cellText.Replace("#", letters).Replace("-", letters).Replace("+", letters).Replace("/", letters).Replace(" ", letters));
								// The first test looks for web and email shapes in cells longer
								// than five characters that do not contain "@@".
								if (cellText.Contains("@@") == false && cellText.Length > 5)
								{
									// The listed endings are matched as substrings anywhere in the
									// text, not only at the end.
									if ((cellText.Contains(".se") == false && cellText.Contains(".com") == false && cellText.Contains(".no") == false
									&& cellText.Contains(".dk") == false && cellText.Contains(".nu") == false && cellText.Contains(".fi") == false
									&& cellText.Contains(".is") == false && cellText.Contains(".net") == false && cellText.Contains(".info") == false
									&& cellText.Contains(".biz") == false))
									{
										if (cellText.Contains("@") == false
										&& (cellText.Contains("www.") == true || cellText.Contains("http://") == true || cellText.Contains("https://") == true))
										{
											emailScore = emailScore - 10;
											webScore = webScore + 10;
											orgNumberScore = orgNumberScore - 10;
											phoneScore = phoneScore - 10;
											customerNumberScore = customerNumberScore - 2;
											customerNameScore = customerNameScore - 2;
											addressScore = addressScore - 5;
											zipCodeScore = zipCodeScore - 10;
											cityScore = cityScore - 10;
											countryScore = countryScore - 10;
										}
									}
									else if (cellText.Contains("@") == true)
									{
										emailScore = emailScore + 10;
										webScore = webScore - 10;
										orgNumberScore = orgNumberScore - 10;
										phoneScore = phoneScore - 10;
										customerNumberScore = customerNumberScore - 2;
										customerNameScore = customerNameScore - 2;
										addressScore = addressScore - 10;
										zipCodeScore = zipCodeScore - 10;
										cityScore = cityScore - 10;
										countryScore = countryScore - 10;
									}
									else if (cellText.Contains("@") == false)
									{
										// A listed ending without '@', as in "firma.se", scores as
										// web.
										emailScore = emailScore - 10;
										webScore = webScore + 10;
										orgNumberScore = orgNumberScore - 10;
										phoneScore = phoneScore - 10;
										customerNumberScore = customerNumberScore - 2;
										customerNameScore = customerNameScore - 1;
										addressScore = addressScore - 5;
										zipCodeScore = zipCodeScore - 10;
										cityScore = cityScore - 10;
										countryScore = countryScore - 10;
									}
								}

								// The second test is independent of the first, so one cell can
								// collect points from both.
								if (cellText.Length > 3)
								{
									// letters of length 0 or 1 means the cell is essentially
									// digits and separators.
									if (letters.Length <= 1)
									{
										// A leading '+' with 8 to 14 digits scores as a phone
										// number.
										if (digits.Length > 7 && digits.Length < 15 && cellText.StartsWith("+") == true)
										{
											emailScore = emailScore - 10;
											webScore = webScore - 10;
											orgNumberScore = orgNumberScore - 5;
											phoneScore = phoneScore + 10;
											customerNumberScore = customerNumberScore + 1;
											customerNameScore = customerNameScore - 2;
											addressScore = addressScore - 10;
											zipCodeScore = zipCodeScore - 1;
											cityScore = cityScore - 10;
											countryScore = countryScore - 10;
										}
										else if (digits.Length == 10)
										{
											// Exactly 10 digits beginning with either of the two
											// tested prefixes scores strongly for organisation
											// number.
											if (digits.StartsWith("556") || digits.StartsWith("969"))
											{
												emailScore = emailScore - 10;
												webScore = webScore - 10;
												orgNumberScore = orgNumberScore + 20;
												phoneScore = phoneScore - 5;
												customerNumberScore = customerNumberScore - 5;
												customerNameScore = customerNameScore - 5;
												addressScore = addressScore - 10;
												zipCodeScore = zipCodeScore - 5;
												cityScore = cityScore - 10;
												countryScore = countryScore - 10;
											}

										}
										// This chain runs after the one above, so a cell can score
										// twice. For example, "+46 8 123 456 78" has 11 digits:
										// the '+' branch gives phone +10, then the 10–11 digit
										// branch gives org +8 and phone +4.
										if (digits.Length > 7 && digits.Length < 11
										&& (cellText.StartsWith("08-") || cellText.StartsWith("031-") || cellText.StartsWith("040-")))
										{
											emailScore = emailScore - 10;
											webScore = webScore - 10;
											orgNumberScore = orgNumberScore - 5;
											phoneScore = phoneScore + 12;
											customerNumberScore = customerNumberScore - 1;
											customerNameScore = customerNameScore - 5;
											addressScore = addressScore - 10;
											zipCodeScore = zipCodeScore - 8;
											cityScore = cityScore - 10;
											countryScore = countryScore - 10;
										}
										else if (digits.Length > 9 && digits.Length < 12)
										{
											emailScore = emailScore - 10;
											webScore = webScore - 10;
											orgNumberScore = orgNumberScore + 8;
											phoneScore = phoneScore + 4;
											customerNumberScore = customerNumberScore + 1;
											customerNameScore = customerNameScore - 2;
											addressScore = addressScore - 10;
											zipCodeScore = zipCodeScore + 1;
											cityScore = cityScore - 10;
											countryScore = countryScore - 10;
										}
										else if (digits.Length > 7 && digits.Length < 15)
										{
											emailScore = emailScore - 10;
											webScore = webScore - 10;
											orgNumberScore = orgNumberScore + 4;
											phoneScore = phoneScore + 8;
											customerNumberScore = customerNumberScore + 1;
											customerNameScore = customerNameScore - 2;
											addressScore = addressScore - 10;
											zipCodeScore = zipCodeScore + 1;
											cityScore = cityScore - 10;
											countryScore = countryScore - 10;
										}
										else if (digits.Length == cellText.Replace(" ", "").Length && digits.Length < 7 && digits.Length > 3)
										{
											emailScore = emailScore - 10;
											webScore = webScore - 10;
											orgNumberScore = orgNumberScore + 2;
											phoneScore = phoneScore + 2;
											customerNumberScore = customerNumberScore + 1;
											customerNameScore = customerNameScore - 2;
											addressScore = addressScore - 10;
											zipCodeScore = zipCodeScore + 10;
											cityScore = cityScore - 10;
											countryScore = countryScore - 10;
										}
									}
									else if (cellText.Contains("ab ") == false && cellText.Contains(" ab") == false
									&& cellText.Contains("as ") == false && cellText.Contains(" as") == false
									&& cellText.Contains("a/s ") == false && cellText.Contains(" a/s") == false
									&& cellText.Contains("hb ") == false && cellText.Contains(" hb") == false
									&& cellText.Contains("ab ") == false)
									{
										// This branch is reached by cells with more than one
										// non-digit character and none of the short company-form
										// markers. Each nested level narrows further: company
										// words point to a name, street words and stems to an
										// address, and the final level tries the city and country
										// lists.
										if (cellText.Contains("aktiebolag") == false && cellText.Contains("aksjeselskap") == false && cellText.Contains("aktieselskab") == false
										&& cellText.Contains("handelsbolag") == false && cellText.Contains(" filial") == false && cellText.Contains("ltd.") == false
										&& cellText.Contains("inc.") == false && cellText.Contains("förening") == false && cellText.Contains("osakeyhtiö") == false)
										{
											if (cellText.Contains("vägen") == false && cellText.Contains("veien") == false && cellText.Contains("gatan") == false
											&& cellText.Contains("gate") == false && cellText.Contains("box") == false && cellText.Contains("street") == false
											&& cellText.Contains("boulevard") == false && cellText.Contains("straße") == false && cellText.Contains("katu") == false
											&& cellText.Contains("strada") == false && cellText.Contains("boks") == false)
											{
												// The shorter stems catch street words that the
												// longer forms above did not match.
												if (cellText.Contains("väg") == false && cellText.Contains("vei") == false && cellText.Contains("gata") == false)
												{
													// Cells under 14 characters containing a listed city
													// name score as city. A cell that matches neither
													// list gets no points from this test.
													if (cellText.Length < 14
													&& (cellText.Contains("köping") == true || cellText.Contains("stockholm") == true || cellText.Contains("göteborg") == true
													|| cellText.Contains("malmö") == true || cellText.Contains("eskilstuna") == true || cellText.Contains("oslo") == true
													|| cellText.Contains("köpenhamn") == true || cellText.Contains("helsinki") == true || cellText.Contains("helsingfors") == true
													|| cellText.Contains("åbo") == true || cellText.Contains("luleå") == true || cellText.Contains("halmstad") == true
													|| cellText.Contains("växjö") == true || cellText.Contains("borås") == true || cellText.Contains("arboga") == true
													|| cellText.Contains("boliden") == true || cellText.Contains("solna") == true || cellText.Contains("bromma") == true
													|| cellText.Contains("sundbyberg") == true || cellText.Contains("järfälla") == true || cellText.Contains("södertälje") == true
													|| cellText.Contains("norrtälje") == true || cellText.Contains("uppsala") == true || cellText.Contains("falun") == true
													|| cellText.Contains("umeå") == true || cellText.Contains("piteå") == true || cellText.Contains("kalmar") == true
													|| cellText.Contains("ystad") == true || cellText.Contains("katrineholm") == true || cellText.Contains("västerås") == true
													|| cellText.Contains("örebro") == true || cellText.Contains("östersund") == true || cellText.Contains("sundsvall") == true
													|| cellText.Contains("drammen") == true || cellText.Contains("lillehammer") == true || cellText.Contains("kristiansand") == true
													|| cellText.Contains("bergen") == true || cellText.Contains("trondheim") == true || cellText.Contains("aalborg") == true
													|| cellText.Contains("københanv") == true || cellText.Contains("aarhus") == true || cellText.Contains("roskilde") == true
													|| cellText.Contains("london") == true || cellText.Contains("tokyo") == true || cellText.Contains("new york") == true
													|| cellText.Contains("cape town") == true || cellText.Contains("hamburg") == true || cellText.Contains("nice") == true
													|| cellText.Contains("milano") == true || cellText.Contains("berlin") == true || cellText.Contains("paris") == true))
													{
														emailScore = emailScore - 8;
														webScore = webScore - 8;
														orgNumberScore = orgNumberScore - 10;
														phoneScore = phoneScore - 10;
														customerNumberScore = customerNumberScore - 10;
														customerNameScore = customerNameScore - 1;
														addressScore = addressScore + 1;
														zipCodeScore = zipCodeScore - 10;
														cityScore = cityScore + 10;
														countryScore = countryScore - 10;
													}
													else if (cellText.Length < 13
													&& (cellText.Contains("sverige") == true || cellText.Contains("norge") == true || cellText.Contains("danmark") == true
													|| cellText.Contains("suomi") == true || cellText.Contains("finland") == true || cellText.Contains("island") == true
													|| cellText.Contains("frankrike") == true || cellText.Contains("tyskland") == true || cellText.Contains("italien") == true
													|| cellText.Contains("italy") == true || cellText.Contains("sweden") == true || cellText.Contains("norway") == true
													|| cellText.Contains("denmark") == true || cellText.Contains("iceland") == true || cellText.Contains("germany") == true
													|| cellText.Contains("spanien") == true || cellText.Contains("japan") == true || cellText.Contains("china") == true
													|| cellText.Contains("kina") == true || cellText.Contains("portugal") == true || cellText == "usa"
													|| cellText.Contains("spain") == true))
													{
														// Cells under 13 characters with a listed country
														// name score as country. "usa" counts only as the
														// whole cell, not as a substring.
														emailScore = emailScore - 5;
														webScore = webScore - 5;
														orgNumberScore = orgNumberScore - 10;
														phoneScore = phoneScore - 10;
														customerNumberScore = customerNumberScore - 10;
														customerNameScore = customerNameScore - 1;
														addressScore = addressScore - 5;
														zipCodeScore = zipCodeScore - 10;
														cityScore = cityScore - 8;
														countryScore = countryScore + 10;
													}
												}
												else
												{
													// A street stem was found, so the cell scores as an
													// address.
													emailScore = emailScore - 10;
													webScore = webScore - 10;
													orgNumberScore = orgNumberScore - 10;
													phoneScore = phoneScore - 3;
													customerNumberScore = customerNumberScore - 3;
													customerNameScore = customerNameScore - 1;
													addressScore = addressScore + 10;
													zipCodeScore = zipCodeScore - 10;
													cityScore = cityScore - 10;
													countryScore = countryScore - 10;
												}
											}
											else
											{
												// A full street word or "box"/"boks" was found, so
												// the cell scores as an address.
												emailScore = emailScore - 10;
												webScore = webScore - 10;
												orgNumberScore = orgNumberScore - 10;
												phoneScore = phoneScore - 10;
												customerNumberScore = customerNumberScore - 10;
												customerNameScore = customerNameScore - 1;
												addressScore = addressScore + 10;
												zipCodeScore = zipCodeScore - 10;
												cityScore = cityScore - 10;
												countryScore = countryScore - 10;
											}
										}
										else
										{
											// A company-form word such as "aktiebolag" or "ltd."
											// scores strongly for customer name.
											emailScore = emailScore - 10;
											webScore = webScore - 10;
											orgNumberScore = orgNumberScore - 10;
											phoneScore = phoneScore - 10;
											customerNumberScore = customerNumberScore - 10;
											customerNameScore = customerNameScore + 10;
											addressScore = addressScore - 5;
											zipCodeScore = zipCodeScore - 10;
											cityScore = cityScore - 10;
											countryScore = countryScore - 10;
										}
									}
									else
									{
										// A short company marker, as in "acme ab" matching " ab",
										// scores +8 for customer name.
										emailScore = emailScore - 10;
										webScore = webScore - 10;
										orgNumberScore = orgNumberScore - 10;
										phoneScore = phoneScore - 10;
										customerNumberScore = customerNumberScore - 1;
										customerNameScore = customerNameScore + 8;
										addressScore = addressScore - 1;
										zipCodeScore = zipCodeScore - 10;
										cityScore = cityScore - 2;
										countryScore = countryScore - 10;
									}
								}
								// count is checked after it is incremented, so at most 101 rows
								// are scored per column.
								count = count + 1;
								if (count > 100) break;
								searchStart = searchStart + 1;
							}
							while (searchStart < listView.Items.Count);
						}

						if (count == 0) count = 1;
						// Each score becomes an integer average, truncated toward zero. For
						// example, 101 email cells give -1 + 1010 = 1009, and 1009 / 101 = 9. The
						// same cells leave web at -1011 / 101 = -10.
						emailScore = emailScore / count;
						webScore = webScore / count;
						orgNumberScore = orgNumberScore / count;
						phoneScore = phoneScore / count;
						customerNumberScore = customerNumberScore / count;
						customerNameScore = customerNameScore / count;
						addressScore = addressScore / count;
						zipCodeScore = zipCodeScore / count;
						cityScore = cityScore / count;
						countryScore = countryScore / count;

						//Email
						if (emailScore > webScore && emailScore > orgNumberScore && emailScore > phoneScore && emailScore > customerNumberScore
						&& emailScore > customerNameScore && emailScore > addressScore && emailScore > zipCodeScore && emailScore > cityScore
						&& emailScore > countryScore && emailScore > 0)
						{
							// A field kind wins only if its score is strictly above all nine
							// others and above 0. Ties map nothing. The winner's entry in tables
							// is found by a linear search on Column; if none matches, tableIndex
							// ends equal to Length and nothing is added.
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "Email")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									// The 1-based column number, as text, matches the header title
									// and the comboBoxColumn entry, and is paired with the found
									// entry's Text.
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}
						//Web
						else if (webScore > emailScore && webScore > orgNumberScore && webScore > phoneScore && webScore > customerNumberScore
						&& webScore > customerNameScore && webScore > addressScore && webScore > zipCodeScore && webScore > cityScore
						&& webScore > countryScore && webScore > 0)
						{
							// Web wins under the same strict-maximum rule and maps to the "Web"
							// entry.
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "Web")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}
						//OrganisationNumber
						else if (orgNumberScore > emailScore && orgNumberScore > webScore && orgNumberScore > phoneScore && orgNumberScore > customerNumberScore
						&& orgNumberScore > customerNameScore && orgNumberScore > addressScore && orgNumberScore > zipCodeScore && orgNumberScore > cityScore
						&& orgNumberScore > countryScore && orgNumberScore > 0)
						{
							// Organisation number maps to the "OrganisationNumber" entry when it
							// wins.
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "OrganisationNumber")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}

						}
						//Phone
						else if (phoneScore > emailScore && phoneScore > webScore && phoneScore > orgNumberScore && phoneScore > customerNumberScore
						&& phoneScore > customerNameScore && phoneScore > addressScore && phoneScore > zipCodeScore && phoneScore > cityScore
						&& phoneScore > countryScore && phoneScore > 0)
						{
							// Phone maps to the "Phone" entry when it wins.
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "Phone")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}

						}
						//CustomerNumber
						else if (customerNumberScore > emailScore && customerNumberScore > webScore && customerNumberScore > orgNumberScore && customerNumberScore > phoneScore
						&& customerNumberScore > customerNameScore && customerNumberScore > addressScore && customerNumberScore > zipCodeScore && customerNumberScore > cityScore
						&& customerNumberScore > countryScore && customerNumberScore > 0)
						{
							// Customer number maps to the "CustomerNumber" entry. No rule above
							// gives it more than +1 per row, so its average rarely exceeds 0.
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "CustomerNumber")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}
						//CustomerName
						else if (customerNameScore > emailScore && customerNameScore > webScore && customerNameScore > orgNumberScore && customerNameScore > phoneScore
						&& customerNameScore > customerNumberScore && customerNameScore > addressScore && customerNameScore > zipCodeScore && customerNameScore > cityScore
						&& customerNameScore > countryScore && customerNameScore > 0)
						{
							// Customer name maps both to "CustomerName" and, through a second
							// search, to "BillName". Either search may find nothing on its own.
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "CustomerName")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}

							// The second search restarts at 0 so that the bill counterpart is
							// looked up independently.
							tableIndex = 0;
							tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "BillName")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}
						//Address1
						else if (addressScore > emailScore && addressScore > webScore && addressScore > orgNumberScore && addressScore > phoneScore
						&& addressScore > customerNumberScore && addressScore > customerNameScore && addressScore > zipCodeScore && addressScore > cityScore
						&& addressScore > countryScore && addressScore > 0)
						{
							// Address maps to "Address1" and also to "BillAddress1".
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "Address1")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}

							tableIndex = 0;
							tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "BillAddress1")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}
						//ZipCode
						else if (zipCodeScore > emailScore && zipCodeScore > webScore && zipCodeScore > orgNumberScore && zipCodeScore > phoneScore
						&& zipCodeScore > customerNumberScore && zipCodeScore > customerNameScore && zipCodeScore > addressScore && zipCodeScore > cityScore
						&& zipCodeScore > countryScore && zipCodeScore > 0)
						{
							// Zip code maps to "ZipCode" and also to "BillZipCode".
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "ZipCode")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}

							tableIndex = 0;
							tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "BillZipCode")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}
						//City
						else if (cityScore > emailScore && cityScore > webScore && cityScore > orgNumberScore && cityScore > phoneScore
						&& cityScore > customerNumberScore && cityScore > customerNameScore && cityScore > addressScore && cityScore > zipCodeScore
						&& cityScore > countryScore && cityScore > 0)
						{
							// City maps to "City" and also to "BillCity".
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "City")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}

							tableIndex = 0;
							tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "BillCity")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}
						//Country
						else if (countryScore > emailScore && countryScore > webScore && countryScore > orgNumberScore && countryScore > phoneScore
						&& countryScore > customerNumberScore && countryScore > customerNameScore && countryScore > addressScore && countryScore > zipCodeScore
						&& countryScore > cityScore && countryScore > 0)
						{
							// Country maps to "Country" and also to "BillCountry".
							int tableIndex = 0;
							Tables[] tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "Country")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}

							tableIndex = 0;
							tableList = tables;
							if (0 < tableList.Length)
							{
								do
								{
									if (tableList[tableIndex].Column == "BillCountry")
									{
										break;
									}
									tableIndex = tableIndex + 1;
									tableList = tables;
								}
								while (tableIndex < tableList.Length);

								if (tableIndex < tableList.Length)
								{
									int columnNumber = index + 1;
									AddDataTypeToList(columnNumber.ToString(), tables[tableIndex].Text, false);
								}
							}
						}

						// Move on to the next column; each column is scored from scratch.
						index = index + 1;
					}
					while (index < headerArray.Length);
				}
			}
			// LoadListView runs only while listViewData is still empty. If it reports failure,
			// anything it partly added is cleared.
			if (listViewData.Items.Count == 0)
			{
				if (!LoadListView())
				{
					listViewData.Items.Clear();
				}
			}
			// The wait form is hidden before ValidateForm runs, including when no rows were added.
			WaitFormHide();
			ValidateForm();
		}
		#endregion
		#region Eventmethods
		/// <summary>
		/// Closes through CloseForm.
		/// </summary>
		private void buttonClose_Click(object sender, EventArgs e)
		{
			CloseForm();
		}
		#endregion
	}
}
