namespace Ekonomi
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Net;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;

	public partial class CustomerGroupAdd : Form
	{
		private void CheckFormValues(Form form, double ratioX, double ratioY)
		{
			bool flag = true;
			int i;
			string text;
			int num = 700;
			i = 0;
			Screen[] allScreens = Screen.AllScreens;
			for (int j = 0; j < allScreens.Length; j++)
			{
				Screen screen = allScreens[j];
				if (screen.Primary == flag)
				{
					num = screen.WorkingArea.Height;
				}
				i += screen.WorkingArea.Width;
			}
			if (i < form.Location.X + 3 || num < form.Location.Y + 3)
			{
				if (selectedLanguage == "en")
				{
					text = "The program is located outside the desktop's workspace. Do you want to restore the position of the programmed?";
				}
				else if (selectedLanguage == "no")
				{
					text = "Programmet ligger utenfor skrivebordets arbeidsområde. Vil du gjenopprette posisjonen til den programmerte?";
				}
				else if (selectedLanguage == "de")
				{
					text = "Programmet er placeret uden for skrivebordets arbejdsområde. Vil du gendanne den programmerede position?";
				}
				else if (selectedLanguage == "fi")
				{
					text = "Ohjelma sijaitsee työpöydän työtilan ulkopuolella. Haluatko palauttaa ohjelmoidun asennon?";
				}
				else
				{
					text = "Programmet ligger utanför skrivbordets arbetsyta. Vill du återställa positionen för programmed?";
				}
				if (MessageBox.Show(this, text, GetMessageTitle(text), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
				form.Location = new Point(3, 3);
			}
			if (form.Width + form.Location.X > i)
			{
				int num2 = i - form.Width;
				int num3;
				if (num2 >= 3)
				{
					num3 = num2;
				}
				else
				{
					num3 = 3;
				}
				num2 = num3;
				form.Location = new Point(num2, form.Location.Y);
			}
			if (form.Height + form.Location.Y > num)
			{
				int num2 = num - form.Height;
				int num3;
				if (num2 >= 3)
				{
					num3 = num2;
				}
				else
				{
					num3 = 3;
				}
				num2 = num3;
				form.Location = new Point(form.Location.X, num2);
			}
			if (form.Location.X < SystemInformation.VirtualScreen.Left)
			{
				form.Location = new Point(3, form.Location.Y);
			}
			if (form.Location.Y < SystemInformation.VirtualScreen.Top)
			{
				form.Location = new Point(form.Location.X, 3);
			}
			if (form.Width > i)
			{
				int num2 = i - 6;
				if (num2 < form.MinimumSize.Width)
				{
					num2 = form.MinimumSize.Width;
				}
				form.Size = new Size(new Point(num2, form.Height));
			}
			if (form.Height > num)
			{
				int num2 = num - 6;
				if (num2 < form.MinimumSize.Height)
				{
					num2 = form.MinimumSize.Height;
				}
				form.Size = new Size(new Point(form.Width, num2));
			}
			if (this.autoScaleRatioX > 1.0 || this.autoScaleRatioY > 1.0)
			{
				if (form.MinimumSize.Width != form.MaximumSize.Width || form.MinimumSize.Height != form.MaximumSize.Height)
				{
					double num4 = (this.autoScaleRatioX - 1.0) * ratioX + 1.0;
					double num5 = (this.autoScaleRatioY - 1.0) * ratioY + 1.0;
					int num6 = form.MinimumSize.Width;
					int num7 = form.MinimumSize.Height;
					if (form.MinimumSize.Width != form.MaximumSize.Width)
					{
						num6 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Width) * num4);
						if (num6 > form.MaximumSize.Width && form.MaximumSize.Width > 0)
						{
							num6 = form.MaximumSize.Width;
						}
					}
					if (form.MinimumSize.Height != form.MaximumSize.Height)
					{
						num7 = Convert.ToInt32(Convert.ToDouble(form.MinimumSize.Height) * num5);
						if (num7 > form.MaximumSize.Height && form.MaximumSize.Height > 0)
						{
							num7 = form.MaximumSize.Height;
						}
					}
					form.MinimumSize = new Size(num6, num7);
				}
			}
		}

		private void CheckFormValues(Form form)
		{
			this.CheckFormValues(form, 0.25, 0.5);
		}

		private string GetMod11(string number, string multipliers, string charX)
		{
			multipliers = this.OnlyKeepNumbersInString(multipliers);
			number = this.OnlyKeepNumbersInString(number);
			if (string.IsNullOrEmpty(number))
			{
				return "";
			}
			if (multipliers.Length > 0)
			{
				for (int i = 0; multipliers.Length < number.Length; i++)
				{
					multipliers = multipliers + multipliers;
				}
			}
			int[] array = new int[number.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = 0;
			}
			for (short num = 0; num < number.Length; num += 1)
			{
				array[num] = Convert.ToInt32(number.Substring((int)(number.Length - num - 1), 1));
			}
			short num2 = 2;
			int num3 = 0;
			if (multipliers == "")
			{
				short num4 = 0;
				int num5 = array.Length;
				for (int i = (int)num4; i < num5; i++)
				{
					num3 = array[i] * (int)num2 + num3;
					num2 += 1;
					if (num2 > 7)
					{
						num2 = 2;
					}
				}
			}
			else
			{
				short num4 = 0;
				for (int i = 0; i < array.Length; i++)
				{
					num3 = Convert.ToInt32(multipliers.Substring((int)num4, 1)) * array[(int)num4] + num3;
					num4 += 1;
				}
			}
			double num6 = Convert.ToDouble(num3) / 11.0;
			double num7 = num6 - Convert.ToDouble(num3 / 11);
			if (num7 < 0.001 && num7 > -0.001)
			{
				return "0";
			}
			num7 = 11.0 - num7 * 11.0;
			if (Convert.ToInt16(num7) == 10)
			{
				return charX;
			}
			return Convert.ToInt16(num7).ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			return this.GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			return this.GetMod11(number, "", "X");
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return this.GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return this.GetIntFromString(@string, false, 0L);
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool flag = true;
			bool flag2;
			if (min < 0L || allowNegative)
			{
				flag2 = true;
			}
			else
			{
				flag2 = false;
			}
			@string = @string.Trim();
			string text = "";
			for (short num = 0; num < @string.Length; num += 1)
			{
				string str = @string.Substring((int)num, 1);
				if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" || str == "7" || str == "8" || str == "9" || (str == "-" && flag2 == flag && num == 0))
				{
					text += str;
				}
			}
			if (max > 0L || min < 0L)
			{
				long num2 = 0L;
				try
				{
					num2 = Convert.ToInt64(text);
				}
				catch (Exception)
				{
				}
				if (num2 > max)
				{
					num2 = max;
				}
				else if (num2 < min)
				{
					num2 = min;
				}
				string text2 = num2.ToString();
				text = text2;
			}
			return text;
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool flag = true;
			if (allowNegative == flag)
			{
				return this.GetIntFromString(@string, true, max, -max);
			}
			return this.GetIntFromString(@string, allowNegative, max, 0L);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			return this.GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return this.GetDoubleFromString(@string, false);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool flag = true;
			@string = @string.Trim();
			string text = "";
			bool flag2 = false;
			for (short num = 0; num < @string.Length; num += 1)
			{
				string str = @string.Substring((int)num, 1);
				if (str == "0" || str == "1" || str == "2" || str == "3" || str == "4" || str == "5" || str == "6" || str == "7" || str == "8" || str == "9" || (str == "-" && allowNegative == flag && num == 0))
				{
					text += str;
				}
				else if ((str == "," || str == ".") && !flag2)
				{
					text += str;
					flag2 = true;
				}
			}
			if (max != 0.0)
			{
				string text2 = 12.34.ToString();
				if (text2.Contains(","))
				{
					text = text.Replace(".", ",");
				}
				else if (text2.Contains("."))
				{
					text = text.Replace(",", ".");
				}
				double num2 = 0.0;
				try
				{
					num2 = Convert.ToDouble(text);
				}
				catch (Exception)
				{
				}
				if (num2 > max)
				{
					num2 = max;
				}
				if (allowNegative == flag)
				{
					double num3 = -max;
					if (num2 < num3)
					{
						num2 = num3;
					}
				}
				else if (!allowNegative && num2 < 0.0)
				{
					num2 = 0.0;
				}
				double num4 = num2;
				text = num4.ToString();
			}
			return text;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0L)
					{
						return true;
					}
					return false;
				}
				catch (Exception)
				{
				}
				return false;
			}
			short num = (short)(@string.Length / 10 + 1);
			@string += "000000000000000000000";
			for (short num2 = 0; num2 < num; num2 += 1)
			{
				string value = @string.Substring((int)(num2 * 10), 10);
				try
				{
					Convert.ToInt64(value);
					continue;
				}
				catch (Exception)
				{
				}
				return false;
			}
			return true;
		}

		private void RemoveSelectedItems(ListView listView)
		{
			bool flag = true;
			int num = listView.Items.Count - 1;
			for (int i = listView.Items.Count - 1; i > -1; i--)
			{
				if (listView.Items[i].Selected == flag)
				{
					int num2;
					if (i >= num)
					{
						num2 = num;
					}
					else
					{
						num2 = i;
					}
					num = num2;
					listView.Items.RemoveAt(i);
				}
			}
			if (listView.Items.Count >= 1)
			{
				if (listView.Items.Count - 1 < num)
				{
					listView.Items[listView.Items.Count - 1].Selected = true;
				}
				else
				{
					listView.Items[num].Selected = true;
				}
				listView.Select();
			}
		}

		private string GetInformationOsVersion()
		{
			OperatingSystem oSVersion = Environment.OSVersion;
			string text;
			PlatformID platform = oSVersion.Platform;
			if (platform == PlatformID.Win32NT)
			{
				text = "Win32NT";
			}
			else if (platform == PlatformID.Win32S)
			{
				text = "Win32S";
			}
			else if (platform == PlatformID.Win32Windows)
			{
				text = "Win32Windows";
			}
			else
			{
				text = "WinCE";
			}
			Version version = oSVersion.Version;
			if (version != null)
			{
				int build = version.Build;
				int major = version.Major;
				int minor = version.Minor;
				int revision = version.Revision;
				text = string.Concat(new string[]
				{
					text,
					" ",
					major.ToString(),
					".",
					minor.ToString(),
					".",
					revision.ToString(),
					".",
					build.ToString()
				});
				if (major == 4)
				{
					if (minor == 1)
					{
						text += " (WinNT)";
					}
					else if (minor == 10)
					{
						text += " (Windows 98)";
					}
					else if (minor == 90)
					{
						text += " (Windows Me)";
					}
				}
				else if (major == 5)
				{
					if (minor == 0)
					{
						text += " (Windows 2000)";
					}
					else if (minor == 1)
					{
						if (build == 2600)
						{
							text += " (Windows XP)";
						}
					}
					else if (minor == 2)
					{
						if (build == 3790)
						{
							text += " (Windows XP 64-bit)";
						}
					}
				}
				else if (major == 6)
				{
					if (minor == 0)
					{
						if (build == 6000)
						{
							text += " (Vista / Win2008Server)";
						}
					}
					else if (minor == 1)
					{
						if (build >= 7600)
						{
							text += " (Windows 7 / Win2008Server R2)";
						}
					}
					else if (minor == 2)
					{
						text += " (Windows 8 / Win2012Server)";
					}
					else if (minor == 3)
					{
						text += " (Windows 8.1 / Win2012Server R2)";
					}
				}
				else if (major == 10)
				{
					text += " (Windows 10)";
				}
			}
			return text;
		}

		private string GetInformationIpAddress()
		{
			string text = "";
			try
			{
				text = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				DateTime now = DateTime.Now;
				SaveErrorLogEntry(now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			System.Net.IPHostEntry hostEntry = Dns.GetHostEntry(text);
			for (short num = 0; num < hostEntry.AddressList.Length; num += 1)
			{
				string text2 = hostEntry.AddressList[(int)num].ToString();
				if (text2 == "127.0.0.1")
				{
					return "";
				}
				string text3 = text2.Replace(".", " ");
				if (this.CountWords(text3) == 4)
				{
					string[] array = this.GetWords(text3);
					if (array[0].Length < 4 && array[1].Length < 4 && array[2].Length < 4 && array[3].Length < 4)
					{
						try
						{
							if (Convert.ToInt16(array[0]) < 1000 && Convert.ToInt16(array[1]) < 1000 && Convert.ToInt16(array[2]) < 1000)
							{
								if (Convert.ToInt16(array[3]) < 1000)
								{
									return text2;
								}
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return "";
		}

		private string ProperSqlString(string text, int maxLength)
		{
			if (text == null)
			{
				return "";
			}
			text = text.Replace("'", "´");
			text = text.Replace("'", "´");
			text = text.Replace("{", "(");
			text = text.Replace("}", ")");
			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			return text;
		}

		private string ProperSqlString(string text)
		{
			return this.ProperSqlString(text, 999999999);
		}

		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double num;
			if (billIntervallDays < 1.0)
			{
				num = amount * billIntervall * price * discount / 12.0;
			}
			else
			{
				num = amount * billIntervallDays * price * discount / 366.0;
			}
			return Convert.ToDouble(Convert.ToInt64(num * 100.0)) / 100.0;
		}

		private double CalculatePriceInclVat(double price, double vat)
		{
			return (vat + 100.0) * price / 100.0;
		}

		private double CalculatePriceExclVat(double priceIncl, double vat)
		{
			return 100.0 / (vat + 100.0) * priceIncl;
		}

		private double CalculateVat(double price, double vat)
		{
			return Convert.ToDouble(Convert.ToInt64(price * vat / 100.0 * 100.0)) / 100.0;
		}

		private double CalculateServicePrice(double price, double amount, double discount)
		{
			return Convert.ToDouble(Convert.ToInt64(price * amount * ((100.0 - discount) / 100.0) * 100.0)) / 100.0;
		}

		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			int num = oldArray.Length;
			string[] array = new string[num + increase];
			for (int i = 0; i < num; i++)
			{
				array[i] = oldArray[i];
			}
			num = oldArray.Length;
			while (num < array.Length)
			{
				array[num] = "";
				num++;
			}
			return array;
		}

		private int[] IncreaseInt32Array(int[] oldArray, int increase)
		{
			int num = oldArray.Length;
			int[] array = new int[num + increase];
			for (int i = 0; i < num; i++)
			{
				array[i] = oldArray[i];
			}
			num = oldArray.Length;
			while (num < array.Length)
			{
				array[num] = 0;
				num++;
			}
			return array;
		}

		private short[] IncreaseInt16Array(short[] oldArray, int increase)
		{
			int num = oldArray.Length;
			short[] array = new short[num + increase];
			for (int i = 0; i < num; i++)
			{
				array[i] = oldArray[i];
			}
			num = oldArray.Length;
			while (num < array.Length)
			{
				array[num] = 0;
				num++;
			}
			return array;
		}

		private long[] IncreaseInt64Array(long[] oldArray, int increase)
		{
			int num = oldArray.Length;
			long[] array = new long[num + increase];
			for (int i = 0; i < num; i++)
			{
				array[i] = oldArray[i];
			}
			num = oldArray.Length;
			while (num < array.Length)
			{
				array[num] = 0L;
				num++;
			}
			return array;
		}

		private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
		{
			int num = oldArray.Length;
			bool[] array = new bool[num + increase];
			for (int i = 0; i < num; i++)
			{
				array[i] = oldArray[i];
			}
			num = oldArray.Length;
			while (num < array.Length)
			{
				array[num] = false;
				num++;
			}
			return array;
		}

		private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
		{
			int num = oldArray.Length;
			DateTime[] array = new DateTime[num + increase];
			for (int i = 0; i < num; i++)
			{
				array[i] = oldArray[i];
			}
			num = oldArray.Length;
			while (num < array.Length)
			{
				DateTime now = DateTime.Now;
				array[num] = now;
				num++;
			}
			return array;
		}

		private double[] IncreaseDoubleArray(double[] oldArray, int increase)
		{
			int num = oldArray.Length;
			double[] array = new double[num + increase];
			for (int i = 0; i < num; i++)
			{
				array[i] = oldArray[i];
			}
			num = oldArray.Length;
			while (num < array.Length)
			{
				array[num] = 0.0;
				num++;
			}
			return array;
		}

		private DateTime GetLastOrderAgreementEndDate(DateTime agreementStart, int length, [MarshalAs(UnmanagedType.U1)] bool canceled, DateTime cancelDate, int cancelTime)
		{
			if (!canceled)
			{
				return agreementStart.AddMonths(length * 100);
			}
			DateTime dateTime = agreementStart.AddMonths(length);
			DateTime t = cancelDate.AddMonths(cancelTime);
			short num = 0;
			do
			{
				if (t > dateTime)
				{
					dateTime = agreementStart.AddMonths(length * (num + 2));
				}
				num += 1;
			}
			while (num < 999);
			return dateTime;
		}

		private void NoUserAccessMessage()
		{
			string text;
			if (this.selectedLanguage == "en")
			{
				text = "The user has no permission.";
			}
			else if (this.selectedLanguage == "no")
			{
				text = "Brukeren mangler tillatelse.";
			}
			else if (this.selectedLanguage == "de")
			{
				text = "Brugeren mangler tilladelse.";
			}
			else if (this.selectedLanguage == "fi")
			{
				text = "Käyttäjälle puuttuu lupa.";
			}
			else
			{
				text = "Användaren saknar behörighet.";
			}
			MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private string GetStringFromInternetAddress(string address)
		{
			string text = address;
			if (!address.Contains("."))
			{
				return address;
			}
			address = address.Replace(".", " ");
			for (short num = 0; num < address.Length; num += 1)
			{
				if (address.Substring((int)num, 1) == "@")
				{
					address = address.Substring(0, (int)num);
					break;
				}
			}
			if (string.IsNullOrEmpty(address.Trim()))
			{
				return text;
			}
			string[] words = this.GetWords(address, " ");
			string text2 = "";
			for (short num = 0; num < words.Length; num += 1)
			{
				if (words[(int)num].Length > 4 && !words[(int)num].Contains(":") && !words[(int)num].Contains("/") && !words[(int)num].Contains(","))
				{
					if (text2 != "")
					{
						text2 += " ";
					}
					text2 += words[(int)num];
				}
			}
			if (text2 == "")
			{
				return text;
			}
			return text2;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			FileStream fileStream = null;
			int num = 0;
			while (num < (int)this.maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(this.binDirectory + "ErrorLog.bin", FileMode.Append);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write(dateTime.ToString());
					binaryWriter.Write(internalError);
					binaryWriter.Write(exceptionError);
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				num++;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		public void ProcessStart()
		{
			this.Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			this.Cursor = Cursors.Default;
		}

		private double GetRoundOffValue(string currency, double dblPriceIncl, double dblPriceExcl, double dblVat)
		{
			bool flag = true;
			string text = "";
			string text2 = 1.2.ToString();
			if (text2.Contains(",") == flag)
			{
				text = ",";
			}
			if (text2.Contains(".") == flag)
			{
				text = ".";
			}
			dblVat = Convert.ToDouble(this.ConvertToPrice(currency, dblVat.ToString(), false, false).Replace(",", text).Replace(".", text));
			dblPriceExcl = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceExcl.ToString(), false, false).Replace(",", text).Replace(".", text));
			double num = Convert.ToDouble(this.ConvertToPrice(currency, dblPriceIncl.ToString(), true, false).Replace(",", text).Replace(".", text)) - dblVat - dblPriceExcl;
			if (num > 0.0)
			{
				num += 1E-05;
			}
			else if (num < 0.0)
			{
				num -= 1E-05;
			}
			return num;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string, [MarshalAs(UnmanagedType.U1)] bool email)
		{
			bool flag = true;
			byte[] bytes = System.Text.Encoding.ASCII.GetBytes(@string);
			for (int i = 0; i < bytes.Length; i++)
			{
				byte b = bytes[i];
				bool valid = b == 46
					|| (b > 64 && b < 91)
					|| (b > 96 && b < 123)
					|| (b > 47 && b < 58)
					|| b == 33
					|| (b > 34 && b < 40)
					|| b == 42 || b == 43 || b == 45 || b == 47 || b == 61 || b == 63
					|| (b == 64 && email == flag)
					|| (b > 93 && b < 97)
					|| (b > 122 && b < 127)
					|| b == 140 || b == 142 || b == 156 || b == 158 || b == 159
					|| b >= 192;
				if (!valid)
				{
					return false;
				}
			}
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckValidInternetCharacters(string @string)
		{
			return this.CheckValidInternetCharacters(@string, true);
		}

		private void NumericUpDownSetIncrement(NumericUpDown numericUpDown)
		{
			int num = 20;
			int num2 = 1;
			int num3 = 200;
			int num4 = 10;
			int num5 = 2000;
			int num6 = 100;
			int num7 = 20000;
			int num8 = 1000;
			int num9 = 200000;
			int num10 = 10000;
			if (numericUpDown.Value < num)
			{
				decimal increment = num2;
				numericUpDown.Increment = increment;
				return;
			}
			if (numericUpDown.Value < num3)
			{
				decimal increment = num4;
				numericUpDown.Increment = increment;
				return;
			}
			if (numericUpDown.Value < num5)
			{
				decimal increment = num6;
				numericUpDown.Increment = increment;
				return;
			}
			if (numericUpDown.Value < num7)
			{
				decimal increment = num8;
				numericUpDown.Increment = increment;
				return;
			}
			if (numericUpDown.Value < num9)
			{
				decimal increment = num10;
				numericUpDown.Increment = increment;
			}
		}

		private void ValidateLabelChange(Label label)
		{
			label.ForeColor = this.colorChangedText;
		}

		private void ValidateDateTimePickerChange(DateTimePicker dateTimePicker)
		{
			dateTimePicker.CalendarTitleForeColor = this.colorChangedText;
			dateTimePicker.CalendarForeColor = this.colorChangedText;
		}

		private string RemoveInitialZeros(string @string)
		{
			@string = @string.Trim();
			int num = @string.Length;
			for (int i = 0; i < num; i++)
			{
				if (@string.Length <= 0 || @string.Substring(0, 1) != "0")
				{
					break;
				}
				@string = @string.Substring(1, @string.Length - 1);
			}
			return @string;
		}
	}
}
