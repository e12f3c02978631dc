/*
 * Stores and restores the server connection settings as encrypted strings in binary files. Each
 * file access is retried up to five times with half-second pauses, so a briefly locked file does
 * not fail the call. SaveCurrentServer and LoadCurrentServer share one fixed field order in the
 * server file, and both finish by recalculating the TCP time-out increment. OpenServer starts the
 * background server process when its named mutex is absent and then polls for that mutex. The
 * remaining members form a reversible digit scrambling scheme built from salt digits, padding,
 * check digits and two diffusion passes, plus registry lookups and e-mail address checks driven
 * from text boxes.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using Microsoft.Win32;
using System.Management;
using System.Web;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web.UI.DataVisualization.Charting;
using System.Drawing.Printing;
using BarcodeLib;
using System.Xml.XPath;
using System.Security.Cryptography;

namespace Ekonomi
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads the encrypted connection name from the temp file into currentConnectionName. A
		/// missing file returns false at once, with no log entry. Any other failure, such as a
		/// locked file, is retried after 500 ms; after five failed tries an error is logged and
		/// false is returned.
		/// </summary>
		private bool LoadCurrentConnection()
		{
			ProcessStart();
			FileStream fileStream = null;
			short i = 0;
			while (i < 5) {
				try {
					try {
						fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
						BinaryReader binaryReader = new BinaryReader(fileStream);
						currentConnectionName = DeCryptString(binaryReader.ReadString());
						fileStream.Close();
						return true;
					} catch (Exception ex) {
						try {
							// fileStream is null when the constructor itself threw, so the Close
							// is wrapped to keep the retry path going.
							fileStream.Close();
						} catch {
						}
						if (ex is FileNotFoundException) {
							return false;
						}
						Thread.Sleep(500);
					}
				} finally {
					// The finally also runs on the return paths above, so ProcessStop is reached
					// whichever way the pass ends.
					ProcessStop();
				}
				i++;
			}
			SaveErrorLogEntry(DateTime.Now, "The connection could not be loaded", "");
			return false;
		}

		/// <summary>
		/// Writes the server settings file as nine encrypted strings, replacing any existing
		/// content, in an order that must match the reads in LoadCurrentServer. The location flag
		/// and server name come from the parameters and the rest from the current fields. Numbers
		/// are written as their decimal text so LoadCurrentServer can parse them back with Convert.
		/// </summary>
		private bool SaveCurrentServer(bool localServer, string serverName)
		{
			FileStream fileStream = null;
			int i = 0;
			while (i < 5) {
				try {
					fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(EnCryptBool(localServer));
					binaryWriter.Write(EnCryptString(serverName));
					binaryWriter.Write(EnCryptString(serverTimeOut.ToString()));
					binaryWriter.Write(EnCryptString(userDefinedServerKey));
					binaryWriter.Write(EnCryptBool(boolTcpClient));
					binaryWriter.Write(EnCryptString(currentTcpIPAdress));
					binaryWriter.Write(EnCryptString(currentTcpPort.ToString()));
					binaryWriter.Write(EnCryptString(serverTimeOutTcp.ToString()));
					binaryWriter.Write(EnCryptString(serverAttemptsTcp.ToString()));
					fileStream.Close();
					// The increment depends on the TCP values just saved, so it is recalculated
					// only after a successful write.
					CalculateServerTimeOutTcpIncrement();
					return true;
				} catch {
					try {
						fileStream.Close();
					} catch {
					}
					Thread.Sleep(500);
				}
				i++;
			}
			try {
				fileStream.Close();
			} catch {
			}
			SaveErrorLogEntry(DateTime.Now, "The server information could not be saved", "");
			return false;
		}

		/// <summary>
		/// When licenseType is 11, the file is not read; fixed local-server defaults are set
		/// instead and true is returned. Otherwise the nine values are read in the order
		/// SaveCurrentServer wrote them.
		/// </summary>
		private bool LoadCurrentServer()
		{
			if (licenseType == 11) {
				boolLocalServer = true;
				serverTimeOut = 20;
				userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
				boolTcpClient = false;
				return true;
			}
			ProcessStart();
			BinaryReader binaryReader;
			FileStream fileStream = null;
			byte i = 0;
			while (i < 5) {
				try {
					try {
						fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
						binaryReader = new BinaryReader(fileStream);
						boolLocalServer = DeCryptBool(binaryReader.ReadString());
						if (licenseType == 11) {
							boolLocalServer = true;
						}
						currentServer = DeCryptString(binaryReader.ReadString());
						// Convert throws on text that is not a number or does not fit a short.
						// That is caught below and handled like an I/O failure, so it is retried.
						serverTimeOut = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
						userDefinedServerKey = DeCryptString(binaryReader.ReadString());
						boolTcpClient = DeCryptBool(binaryReader.ReadString());
						currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
						currentTcpPort = Convert.ToInt32(DeCryptString(binaryReader.ReadString()));
						serverTimeOutTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
						serverAttemptsTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
						fileStream.Close();
						CalculateServerTimeOutTcpIncrement();
						return true;
					} catch (Exception ex) {
						DateTime dateTime = DateTime.Now;
						SaveErrorLogEntry(dateTime, ex.Message, "");
						try {
							fileStream.Close();
						} catch {
						}
						if (ex is FileNotFoundException) {
							return false;
						}
						Thread.Sleep(500);
					}
				} finally {
					ProcessStop();
				}
				i++;
			}
			SaveErrorLogEntry(DateTime.Now, "The server information could not be loaded", "");
			return false;
		}

		/// <summary>
		/// Returns true at once when the named mutex already exists, which is treated as the server
		/// running. An UnauthorizedAccessException also counts as existing, since the mutex is
		/// there but cannot be opened; other exceptions are logged and treated as absent.
		/// </summary>
		private bool OpenServer()
		{
			ProcessStart();
			int i;
			string ex = "";
			const string mutexName = "EconExact_S1";
			bool flag = false;
			try {
				Mutex.OpenExisting(mutexName).Close();
			} catch (WaitHandleCannotBeOpenedException) {
				flag = true;
			} catch (UnauthorizedAccessException ex2) {
				SaveErrorLogEntry(DateTime.Now, "UnauthorizedAccessException", ex2.Message);
			} catch (Exception ex3) {
				SaveErrorLogEntry(DateTime.Now, "System::Threading::Mutex::OpenExisting Exception", ex3.Message);
				flag = true;
			}
			if (!flag) {
				ProcessStop();
				return true;
			}
			try {
				// The server is started with the "hide" argument. A failure to start is the only
				// case in which the method returns false.
				Process.Start(mainDirectory + "EEsrv.exe", "hide");
			} catch (Exception ex2) {
				SaveErrorLogEntry(DateTime.Now, "Could not open the server file", ex2.Message);
				ProcessStop();
				return false;
			}
			Thread.Sleep(500);
			// Polls up to six times with sleeps of 0, 100, 200, 300, 400 and 500 ms, so after the
			// initial 500 ms the server gets about two seconds to create its mutex. Once the mutex
			// appears, the server window is hidden.
			for (i = 0; i < 6; i++) {
				try {
					Mutex.OpenExisting(mutexName).Close();
					HideServer();
					ProcessStop();
					return true;
				} catch (WaitHandleCannotBeOpenedException ex4) {
					Thread.Sleep(i * 100);
					ex = ex4.Message;
				} catch (Exception ex5) {
					Thread.Sleep(i * 100);
					ex = ex5.Message;
				}
			}
			// Reaching here still returns true; the failure is only logged.
			SaveErrorLogEntry(DateTime.Now, "Could not find the correct Mutex", ex);
			ProcessStop();
			return true;
		}

		/// <summary>
		/// Picks the message for the selectedLanguage code; any code not listed falls back to the
		/// last text.
		/// </summary>
		private void NoConnectionToServerMessage()
		{
			string text;
			if (selectedLanguage == "en") {
				text = "Unable to connect to the server.";
			} else if (selectedLanguage == "no") {
				text = "Kan ikke koble til serveren.";
			} else if (selectedLanguage == "de") {
				text = "Kan ikke oprette forbindelse til serveren.";
			} else if (selectedLanguage == "fi") {
				text = "Yhteyden muodostaminen palvelimeen ei onnistu.";
			} else {
				text = "Det går inte att ansluta till servern.";
			}
MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Only admins are changed: every access field is raised to Full, every search result limit
		/// to 32766 (short.MaxValue - 1), and every feature flag to true. Other users keep their
		/// settings.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			if (loggedInUser.Admin == true) {
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				loggedInUser.CustomerMaxSearchResults = short.MaxValue - 1;
				loggedInUser.TemplateRead = UserAccess.Full;
				loggedInUser.TemplateSaveNew = UserAccess.Full;
				loggedInUser.TemplateSaveChanges = UserAccess.Full;
				loggedInUser.TemplateDelete = UserAccess.Full;
				loggedInUser.OrderRead = UserAccess.Full;
				loggedInUser.OrderSaveNew = UserAccess.Full;
				loggedInUser.OrderSaveChanges = UserAccess.Full;
				loggedInUser.OrderDelete = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults = short.MaxValue - 1;
				loggedInUser.BillRead = UserAccess.Full;
				loggedInUser.BillSaveNew = UserAccess.Full;
				loggedInUser.BillSaveChanges = UserAccess.Full;
				loggedInUser.BillDelete = UserAccess.Full;
				loggedInUser.BillMaxSearchResults = short.MaxValue - 1;
				loggedInUser.PaymentRead = UserAccess.Full;
				loggedInUser.PaymentSaveNew = UserAccess.Full;
				loggedInUser.PaymentSaveChanges = UserAccess.Full;
				loggedInUser.PaymentDelete = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults = short.MaxValue - 1;
				loggedInUser.VerificationRead = UserAccess.Full;
				loggedInUser.VerificationSaveNew = UserAccess.Full;
				loggedInUser.VerificationSaveChanges = UserAccess.Full;
				loggedInUser.VerificationDelete = UserAccess.Full;
				loggedInUser.CompanyRead = UserAccess.Full;
				loggedInUser.CompanySaveNew = UserAccess.Full;
				loggedInUser.CompanySaveChanges = UserAccess.Full;
				loggedInUser.CompanyDelete = UserAccess.Full;
				loggedInUser.TicketRead = UserAccess.Full;
				loggedInUser.TicketSaveNew = UserAccess.Full;
				loggedInUser.TicketSaveChanges = UserAccess.Full;
				loggedInUser.TicketDelete = UserAccess.Full;
				loggedInUser.DocumentRead = UserAccess.Full;
				loggedInUser.DocumentSaveNew = UserAccess.Full;
				loggedInUser.DocumentSaveChanges = UserAccess.Full;
				loggedInUser.DocumentDelete = UserAccess.Full;
				loggedInUser.DocumentMaxSearchResults = short.MaxValue - 1;
				loggedInUser.OfferRead = UserAccess.Full;
				loggedInUser.OfferSaveNew = UserAccess.Full;
				loggedInUser.OfferSaveChanges = UserAccess.Full;
				loggedInUser.OfferDelete = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults = short.MaxValue - 1;
				loggedInUser.Print = true;
				loggedInUser.Settings = true;
				loggedInUser.Backup = true;
				loggedInUser.PrintTemplate = true;
				loggedInUser.MassUpdate = true;
				loggedInUser.Export = true;
				loggedInUser.Email = true;
			}
		}

		/// <summary>
		/// Turns the install date from the hardware fingerprint into a key by passing it through
		/// GetIntFromString and then EnsureIntStringLength with a length of 14.
		/// </summary>
		private string GetWindowsIDKey()
		{
			string text = GetComputerHardFingerPrint().InstallDate;
			text = GetIntFromString(text, false, 0L);
			return EnsureIntStringLength(text, 14);
		}

		/// <summary>
		/// Scrambles a digit string in steps. First come cryptInt1 random salt digits; then each
		/// input digit is shifted by a salt digit plus cryptInt2 and followed by cryptInt3 random
		/// padding digits. Next, cryptInt4 check digits from GetLuhn are appended, and the whole
		/// string goes through the right diffusion pass and then the left one. DeCryptInt undoes
		/// this only with the same six values.
		/// </summary>
		private string EnCryptInt(string strInt, short cryptInt1, short cryptInt2, short cryptInt3, short cryptInt4, short cryptInt5, short cryptInt6)
		{
			strInt = GetIntFromString(strInt, false, 0L);
			// When GetIntFromString leaves nothing, the result is empty rather than a string of
			// salt and check digits alone.
			if (strInt == "") {
				string result = "";
				return result;
			}
			short num2;
			short[] array;
			short[] array2 = new short[cryptInt1];
			short num = 0;
			while (num < array2.Length) {
				// Next(1, 10) returns 1 to 9, so salt digits are never zero.
				short returnInt = (short)randNum.Next(1, 10);
				array2[num] = returnInt;
				if (array2[num] > 9) {
					array2[num] = 2;
				}
				num = (short)(num + 1);
			}
			array = new short[strInt.Length];
			// The salt index starts at 1, steps by 2 and wraps back to 1. Example with salt 4,7,2,
			// cryptInt2 1 and input 58: 5+7+1=13 gives 3, the index moves to 3 and wraps to 1,
			// then 8-1-7=0.
			short num3 = 1;
			bool flag = false;
			num = 0;
			while (num < array.Length) {
				array[num] = Convert.ToInt16(strInt.Substring(num, 1));
				// Even positions add and odd positions subtract; DeCryptInt must mirror this
				// alternation exactly.
				if (flag == false) {
					array[num] = (short)(array2[num3] + array[num] + cryptInt2);
				} else {
					array[num] = (short)(array[num] - cryptInt2 - array2[num3]);
				}
				array[num] = GetOneDigitUInt(array[num]);
				num3 = (short)(num3 + 2);
				if (num3 >= array2.Length) {
					num3 = (short)1;
				}
				flag = !flag;
				num = (short)(num + 1);
			}
			string text = "";
			num2 = 0;
			while (num2 < array2.Length) {
				int digit = array2[num2];
				text += digit.ToString();
				num2 = (short)(num2 + 1);
			}
			num = 0;
			while (num < array.Length) {
				text += array[num].ToString();
				short num4 = 0;
				if (num4 < cryptInt3) {
					do {
						// Padding digits are random from 0 to 8 and are skipped by position when
						// decoding, so their values do not matter.
						int num5 = randNum.Next(0, 9);
						text += num5.ToString();
						num4 = (short)(num4 + 1);
					}
					while (num4 < cryptInt3);
				}
				num = (short)(num + 1);
			}
			num = 0;
			while (num < cryptInt4) {
				// Each check digit is computed over everything appended so far, including earlier
				// check digits. This lets DeCryptInt strip and verify them from the end one by
				// one.
				text += GetLuhn(text);
				num = (short)(num + 1);
			}
			text = EnCryptIntRight(text, cryptInt5);
			return EnCryptIntLeft(text, cryptInt6);
		}

		/// <summary>
		/// Reverses EnCryptInt. It undoes the left pass and then the right pass, the opposite order
		/// of encoding, and removes and checks cryptInt4 check digits. It then reads the salt and
		/// takes every (cryptInt3 + 1)-th digit after it. Input that is too short, or a failed
		/// check digit, yields an empty string.
		/// </summary>
		private string DeCryptInt(string strInt, short cryptInt1, short cryptInt2, short cryptInt3, short cryptInt4, short cryptInt5, short cryptInt6)
		{
			strInt = GetIntFromString(strInt, false, 0L);
			if (strInt.Length <= cryptInt4) {
				return "";
			}
			strInt = DeCryptIntLeft(strInt, cryptInt6);
			strInt = DeCryptIntRight(strInt, cryptInt5);
			short num = 0;
			while (true) {
				if (num < cryptInt4) {
					string strLuhn = strInt.Substring(strInt.Length - 1, 1);
					strInt = strInt.Substring(0, strInt.Length - 1);
					// A mismatch means the string was altered or built with other parameters, so
					// decoding stops with an empty result.
					if (strLuhn == GetLuhn(strInt)) {
						num = (short)(num + 1);
						continue;
					}
					return "";
				}
				break;
			}
			strInt = GetIntFromString(strInt, false, 0L);
			if (strInt.Length <= cryptInt1) {
				return "";
			}
			short[] array = new short[cryptInt1];
			short num2 = 0;
			while (num2 < array.Length) {
				array[num2] = Convert.ToInt16(strInt.Substring(num2, 1));
				num2 = (short)(num2 + 1);
			}
			int num3 = cryptInt3 + 1;
			// The length after the salt, divided by the digit-plus-padding width, gives the digit
			// count. Continuing the example with one padding digit: 4723506 holds (7 - 3) / 2 = 2
			// digits at positions 3 and 5. These decode as 3-1-7=-5, which wraps to 5, and
			// 7+0+1=8.
			short num4 = (short)((strInt.Length - cryptInt1) / num3);
			short[] array2 = new short[num4];
			short num5 = 1;
			bool flag = false;
			num = 0;
			while (num < num4) {
				array2[num] = Convert.ToInt16(strInt.Substring(num * num3 + cryptInt1, 1));
				if (flag == false) {
					array2[num] = (short)(array2[num] - cryptInt2 - array[num5]);
				} else {
					array2[num] = (short)(array[num5] + array2[num] + cryptInt2);
				}
				array2[num] = GetOneDigitUInt(array2[num]);
				num5 = (short)(num5 + 2);
				if (num5 >= array.Length) {
					num5 = (short)1;
				}
				flag = !flag;
				num = (short)(num + 1);
			}
			string text = "";
			num2 = 0;
			while (num2 < array2.Length) {
				int num6 = array2[num2];
				text += num6.ToString();
				num2 = (short)(num2 + 1);
			}
			return text;
		}

		/// <summary>
		/// Diffusion pass from left to right. Each digit except the last gets (next digit + its
		/// index) * multiplier added, kept to one digit. The next digit has not changed yet, so its
		/// original value is used. Example for 123 with multiplier 2: (2+0)*2+1=5, then
		/// (3+1)*2+2=10 gives 0, result 503.
		/// </summary>
		private string EnCryptIntRight(string strInt, short multiplier)
		{
			short num = 0;
			short[] array = new short[strInt.Length];
			while (true) {
				if (num < array.Length) {
					try {
						array[num] = Convert.ToInt16(strInt.Substring(num, 1));
					} catch (Exception) {
						// A non-digit character makes the whole pass return an empty string.
						return "";
					}
					num = (short)(num + 1);
					continue;
				}
				break;
			}
			num = 0;
			while (num < array.Length - 1) {
				short num2 = (short)(num + 1);
				array[num] = (short)((array[num2] + num) * multiplier + array[num]);
				array[num] = GetOneDigitUInt(array[num]);
				num = num2;
			}
			string text = "";
			num = 0;
			while (num < array.Length) {
				text += array[num];
				num = (short)(num + 1);
			}
			return text;
		}

		/// <summary>
		/// Inverse of EnCryptIntRight, running from right to left so the next digit is already
		/// restored when it is subtracted. Example 503 with multiplier 2: 0-(3+1)*2=-8 wraps to 2,
		/// then 5-(2+0)*2=1, giving 123 back.
		/// </summary>
		private string DeCryptIntRight(string strInt, short multiplier)
		{
			short num = 0;
			short[] array = new short[strInt.Length];
			while (true) {
				if (num < array.Length) {
					try {
						array[num] = Convert.ToInt16(strInt.Substring(num, 1));
					} catch (Exception) {
						return "";
					}
					num = (short)(num + 1);
					continue;
				}
				break;
			}
			num = (short)(array.Length - 2);
			while (num >= 0) {
				array[num] = (short)(array[num] - (array[num + 1] + num) * multiplier);
				array[num] = GetOneDigitUInt(array[num]);
				num = (short)(num - 1);
			}
			string text = "";
			num = 0;
			while (num < array.Length) {
				text += array[num];
				num = (short)(num + 1);
			}
			return text;
		}

		/// <summary>
		/// Mirror of EnCryptIntRight, running from right to left. Each digit except the first gets
		/// (previous digit + its index) * multiplier added, using the previous digit before it
		/// changes. Example 123 with multiplier 2: (2+2)*2+3=11 gives 1, then (1+1)*2+2=6, result
		/// 161.
		/// </summary>
		private string EnCryptIntLeft(string strInt, short multiplier)
		{
			short num = 0;
			short[] array = new short[strInt.Length];
			while (true) {
				if (num < array.Length) {
					try {
						array[num] = Convert.ToInt16(strInt.Substring(num, 1));
					} catch (Exception) {
						return "";
					}
					num = (short)(num + 1);
					continue;
				}
				break;
			}
			num = (short)(array.Length - 1);
			while (num > 0) {
				short num2 = (short)(num - 1);
				array[num] = (short)((array[num2] + num) * multiplier + array[num]);
				array[num] = GetOneDigitUInt(array[num]);
				num = num2;
			}
			string text = "";
			num = 0;
			while (num < array.Length) {
				text += array[num];
				num = (short)(num + 1);
			}
			return text;
		}

		/// <summary>
		/// Inverse of EnCryptIntLeft, running from left to right so the previous digit is already
		/// restored. Example 161 with multiplier 2: 6-(1+1)*2=2, then 1-(2+2)*2=-7 wraps to 3,
		/// giving 123.
		/// </summary>
		private string DeCryptIntLeft(string strInt, short multiplier)
		{
			short num = 0;
			short[] array = new short[strInt.Length];
			while (true) {
				if (num < array.Length) {
					try {
						array[num] = Convert.ToInt16(strInt.Substring(num, 1));
					} catch (Exception) {
						return "";
					}
					num = (short)(num + 1);
					continue;
				}
				break;
			}
			num = 1;
			while (num < array.Length) {
				array[num] = (short)(array[num] - (array[num - 1] + num) * multiplier);
				array[num] = GetOneDigitUInt(array[num]);
				num = (short)(num + 1);
			}
			string text = "";
			num = 0;
			while (num < array.Length) {
				text += array[num];
				num = (short)(num + 1);
			}
			return text;
		}

		/// <summary>
		/// Reduces a value to its last decimal digit, 0 to 9, also for negatives, by stepping down
		/// or up by 1000 and 10 until it fits. Example: 1234 becomes 224 on the first pass, then
		/// drops by 10 per pass to 4; -7 becomes 3. This wrap is what lets each add in the
		/// scrambling passes be undone by a subtract.
		/// </summary>
		private short GetOneDigitUInt(short returnInt)
		{
			while (returnInt < 0 || returnInt > 9) {
				if (returnInt > 99999) {
					returnInt = (short)(returnInt - 100000);
				}
				if (returnInt < -100000) {
					returnInt = (short)(returnInt + 100000);
				}
				if (returnInt > 999) {
					returnInt = (short)(returnInt - 1000);
				}
				if (returnInt < -1000) {
					returnInt = (short)(returnInt + 1000);
				}
				if (returnInt > 9) {
					returnInt = (short)(returnInt - 10);
				}
				if (returnInt < 0) {
					returnInt = (short)(returnInt + 10);
				}
			}
			return returnInt;
		}

		/// <summary>
		/// Inserts a dash after every length characters, but never within the last two characters.
		/// Example ABCDEFGH with length 2: dashes at 2 and 5 give AB-CD-EFGH. The next position, 8,
		/// is not below 10 - 2, so it stops.
		/// </summary>
		private string AddDividerToKey(string key, short length)
		{
			short num = length;
			short num2 = (short)(key.Length - 2);
			if (length < num2) {
				do {
					string text = key;
					short num3 = num;
					key = text.Insert(num3, "-");
					// Each step moves past the group and the dash just inserted, hence the +1.
					num = (short)(length + num + 1);
				}
				while (num < key.Length - 2);
			}
			return key;
		}

		/// <summary>
		/// Reads a named value under a fixed subkey of the classes root. A missing key or value
		/// ends in the catch, leaving an empty string.
		/// </summary>
		private string GetRegistryValue(string name)
		{
			string text = null;
			RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey("EconExact.Main\\");
			text = "";
			try {
				text = registryKey.GetValue(name).ToString();
			} catch (Exception) {
			}
			if (text != null) {
				return text;
			}
			return "";
		}

		/// <summary>
		/// Reads the Version and svcVersion values, keeps the part before the first dot of each and
		/// returns the larger. So Version 9.x with svcVersion 11.x gives 11, and a missing or
		/// non-numeric value counts as 0.
		/// </summary>
		private int GetIEVersion()
		{
			string text;
			string text2 = null;
			text = null;
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer");
			int num = 0;
			int num2 = 0;
			try {
				text2 = registryKey.GetValue("Version").ToString();
				text2 = text2.Split('.')[0];
				num = Convert.ToInt32(text2);
			} catch (Exception) {
			}
			try {
				text = registryKey.GetValue("svcVersion").ToString();
				text = text.Split('.')[0];
				num2 = Convert.ToInt32(text);
			} catch (Exception) {
			}
			return (num > num2) ? num : num2;
		}

		/// <summary>
		/// Returns the browser emulation value registered for EE.exe, or an empty string when the
		/// key or value is absent.
		/// </summary>
		private string GetIEEmulationVersion()
		{
			string text = null;
			RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION");
			text = "";
			try {
				text = registryKey.GetValue("EE.exe").ToString();
			} catch (Exception) {
			}
			return text;
		}

		/// <summary>
		/// Tries the version 4 full-install key first and falls back to the Version value of the
		/// parent key. Returns an empty string when neither is present.
		/// </summary>
		private string GetNetVersion()
		{
			string text = null;
			RegistryKey registryKey;
			RegistryKey localMachine = Registry.LocalMachine;
			registryKey = localMachine.OpenSubKey("Software\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full");
			text = "";
			try {
				text = registryKey.GetValue("Version").ToString();
			} catch (Exception) {
			}
			if (text == "") {
				registryKey = localMachine.OpenSubKey("Software\\Microsoft\\NET Framework Setup\\NDP");
				try {
					text = registryKey.GetValue("Version").ToString();
				} catch (Exception) {
				}
			}
			return text;
		}

		private bool CheckValidEmailAddress(string email)
		{
			string str = "";
			// str is the empty string and is reused below as the marker for an empty part.
			email = email.Replace(" ", str).Replace("\t", str).Replace(",", ".");
			if (email.Length < 6) {
				return false;
			}
			if (!email.Contains(".")) {
				return false;
			}
			if (email.Contains("<")) {
				return false;
			}
			if (email.Contains(">")) {
				return false;
			}
			if (email.Contains("|")) {
				return false;
			}
			if (email.Contains("#")) {
				return false;
			}
			if (email.Contains("&")) {
				return false;
			}
			if (email.Contains("(")) {
				return false;
			}
			if (email.Contains(")")) {
				return false;
			}
			if (email.Contains("{")) {
				return false;
			}
			if (email.Contains("}")) {
				return false;
			}
			if (email.Contains("[")) {
				return false;
			}
			if (email.Contains("]")) {
				return false;
			}
			if (email.Contains("!")) {
				return false;
			}
			if (email.Contains("%")) {
				return false;
			}
			if (email.Contains("*")) {
				return false;
			}
			if (email.Contains("§")) {
				return false;
			}
			if (email.Contains("½")) {
				return false;
			}
			if (email.Contains(";")) {
				return false;
			}
			if (email.Contains("/")) {
				return false;
			}
			if (email.Contains(":")) {
				return false;
			}
			if (email.Contains("¤")) {
				return false;
			}
			if (email.Contains("+")) {
				return false;
			}
			if (email.Contains("?")) {
				return false;
			}
			if (email.Contains("^")) {
				return false;
			}
			if (email.Contains("'")) {
				return false;
			}
			if (email.Contains("\"")) {
				return false;
			}
			// Splitting on @ into two pieces means exactly one @ is present.
			if (email.Split('@').Length == 2) {
				string[] array = email.Split('@')[0].Split('.');
				string[] array2 = email.Split('@')[1].Split('.');
				if (array2.Length < 2) {
					return false;
				}
				short num = 0;
				while (num < array2.Length) {
					if (array2[num] == str) {
						return false;
					}
					num = (short)(num + 1);
				}
				short num2 = 0;
				while (num2 < array.Length) {
					if (array[num2] == str) {
						return false;
					}
					num2 = (short)(num2 + 1);
				}
				return true;
			}
			return false;
		}

		private string GetProperEmailAddressList(string emailAddresses)
		{
			if (string.IsNullOrEmpty(emailAddresses.Trim())) {
				return "";
			}
			emailAddresses = emailAddresses.Replace(",", " ");
			emailAddresses = emailAddresses.Replace(";", " ");
			emailAddresses = emailAddresses.Replace("\t", " ");
			string text = "";
			string[] words = GetWords(emailAddresses, " ");
			short num = 0;
			while (num < words.Length) {
				if (words[num].Trim() != "") {
					bool duplicate = false;
					short num2 = 0;
					while (num2 < num) {
						if (words[num] == words[num2] && num != num2) {
							duplicate = true;
							break;
						}
						num2 = (short)(num2 + 1);
					}
					if (!duplicate) {
						if (text != "") {
							text += " ; ";
						}
						text += words[num];
					}
				}
				num = (short)(num + 1);
			}
			return text;
		}

		private void SelectWordInTextBox(TextBox textBox)
		{
			if (!string.IsNullOrEmpty(textBox.Text)) {
				int num = textBox.SelectionStart;
				int num2 = 0;
				int num3 = 0;
				int num4 = num;
				if (num >= 0) {
					do {
						if (num < textBox.Text.Length - 1 && (textBox.Text.Substring(num4, 1) == " " || textBox.Text.Substring(num4, 1) == "," || textBox.Text.Substring(num4, 1) == ";" || textBox.Text.Substring(num4, 1) == "\t")) {
							num2 = num4 + 1;
							break;
						}
						num4 = num4 - 1;
					}
					while (num4 >= 0);
				}
				num4 = num;
				// With the caret on the last character or at the end, this scan is skipped and the
				// end stays 0. Nothing is then selected and the box only gets focus.
				if (num < textBox.Text.Length - 1) {
					do {
						if (textBox.Text.Substring(num4, 1) == " " || textBox.Text.Substring(num4, 1) == "," || textBox.Text.Substring(num4, 1) == ";" || textBox.Text.Substring(num4, 1) == "\t") {
							num3 = num4;
							break;
						} else {
							num3 = textBox.Text.Length;
						}
						num4 = num4 + 1;
					}
					while (num4 < textBox.Text.Length - 1);
				}
				if (num2 >= 0) {
					int num5 = num3 - num2;
					if (num5 > 0) {
						textBox.SelectionStart = num2;
						textBox.SelectionLength = num5;
					}
				}
				textBox.Focus();
			}
		}

		/// <summary>
		/// Gives the box the invalid colour when any non-blank part between semicolons fails
		/// CheckValidEmailAddress. It does the same when max is nonzero and there are more than max
		/// addresses. An empty box or a valid list gets the saved-text colour.
		/// </summary>
		private void ValidateEmailInTextBox(TextBox textBox, short max)
		{
			string text = textBox.Text;
			if (string.IsNullOrEmpty(text.Trim())) {
				textBox.ForeColor = colorSavedText;
				return;
			}
			text = text.Replace(" ", "");
			string[] words = GetWords(text, ";");
			short num = (short)0;
			for (int i = 0; i < words.Length; i++)
			{
				if (words[i].Trim() != "")
				{
					num = (short)((int)num + 1);
					if (!CheckValidEmailAddress(words[i]))
					{
						textBox.ForeColor = colorInvalidText;
						return;
					}
				}
			}
			if (max != (short)0 && num > max)
			{
				textBox.ForeColor = colorInvalidText;
				return;
			}
			textBox.ForeColor = colorSavedText;
		}

		/// <summary>
		/// A max of 0 means the number of addresses is not limited.
		/// </summary>
		private void ValidateEmailInTextBox(TextBox textBox)
		{
			ValidateEmailInTextBox(textBox, 0);
		}
	}
}
