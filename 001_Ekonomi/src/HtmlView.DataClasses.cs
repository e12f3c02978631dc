using System;
using System.Web;
using System.Windows.Forms;
using System.Data.SqlClient;
using BarcodeLib;
using System.Security.Cryptography;
using System.Security.Policy;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi {
	public partial class HtmlView:System.Windows.Forms.Form {
		/// <summary>
		/// Backed by short and ordered from no access (0) to full access (2).
		/// </summary>
		public enum UserAccess:short {
			None = 0, Limited = 1, Full = 2
		}
		/// <summary>
		/// Each single operation is followed by its Multi form, one number higher: Update=3 and
		/// MultiUpdate=4, Delete=7 and MultiDelete=8.
		/// </summary>
		enum SqlTransactionType:short {
			None = 0, Select = 1, MultiSelect = 2,
			Update = 3, MultiUpdate = 4,
			Insert = 5, MultiInsert = 6,
			Delete = 7, MultiDelete = 8,
			SelectAndExport = 9, SelectAndPrint = 10
		}
		private partial class Users2 {
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Users2 copy) {
				// Copies field by field into this instance, so every existing reference to it sees
				// the new rights. A field added to Users2 must also be added here, or it keeps the
				// target's earlier value. A null source throws on this first read.
				UserName=copy.UserName;
				FullName=copy.FullName;
				Password=copy.Password;
				Admin=copy.Admin;
				PasswordCriteria=copy.PasswordCriteria;
				CustomerRead=copy.CustomerRead;
				CustomerSaveNew=copy.CustomerSaveNew;
				CustomerSaveChanges=copy.CustomerSaveChanges;
				CustomerDelete=copy.CustomerDelete;
				CustomerMaxSearchResults=copy.CustomerMaxSearchResults;
				TemplateRead=copy.TemplateRead;
				TemplateSaveNew=copy.TemplateSaveNew;
				TemplateSaveChanges=copy.TemplateSaveChanges;
				TemplateDelete=copy.TemplateDelete;
				OrderRead=copy.OrderRead;
				OrderSaveNew=copy.OrderSaveNew;
				OrderSaveChanges=copy.OrderSaveChanges;
				OrderDelete=copy.OrderDelete;
				OrderMaxSearchResults=copy.OrderMaxSearchResults;
				BillRead=copy.BillRead;
				BillSaveNew=copy.BillSaveNew;
				BillSaveChanges=copy.BillSaveChanges;
				BillDelete=copy.BillDelete;
				BillMaxSearchResults=copy.BillMaxSearchResults;
				PaymentRead=copy.PaymentRead;
				PaymentSaveNew=copy.PaymentSaveNew;
				PaymentSaveChanges=copy.PaymentSaveChanges;
				PaymentDelete=copy.PaymentDelete;
				PaymentMaxSearchResults=copy.PaymentMaxSearchResults;
				VerificationRead=copy.VerificationRead;
				VerificationSaveNew=copy.VerificationSaveNew;
				VerificationSaveChanges=copy.VerificationSaveChanges;
				VerificationDelete=copy.VerificationDelete;
				CompanyRead=copy.CompanyRead;
				CompanySaveNew=copy.CompanySaveNew;
				CompanySaveChanges=copy.CompanySaveChanges;
				CompanyDelete=copy.CompanyDelete;
				TicketRead=copy.TicketRead;
				TicketSaveNew=copy.TicketSaveNew;
				TicketSaveChanges=copy.TicketSaveChanges;
				TicketDelete=copy.TicketDelete;
				DocumentRead=copy.DocumentRead;
				DocumentSaveNew=copy.DocumentSaveNew;
				DocumentSaveChanges=copy.DocumentSaveChanges;
				DocumentDelete=copy.DocumentDelete;
				DocumentMaxSearchResults=copy.DocumentMaxSearchResults;
				OfferRead=copy.OfferRead;
				OfferSaveNew=copy.OfferSaveNew;
				OfferSaveChanges=copy.OfferSaveChanges;
				OfferDelete=copy.OfferDelete;
				OfferMaxSearchResults=copy.OfferMaxSearchResults;
				Print=copy.Print;
				Settings=copy.Settings;
				Backup=copy.Backup;
				BackupRemote=copy.BackupRemote;
				PrintTemplate=copy.PrintTemplate;
				MassUpdate=copy.MassUpdate;
				Export=copy.Export;
				Email=copy.Email;
				ChangePassword=copy.ChangePassword; 
				// The Log flags follow the operation kinds of SqlTransactionType, from Select
				// through MultiDelete, then export and print, plus email.
				LogSelect=copy.LogSelect;
				LogMultiSelect=copy.LogMultiSelect;
				LogUpdate=copy.LogUpdate;
				LogMultiUpdate=copy.LogMultiUpdate;
				LogInsert=copy.LogInsert;
				LogMultiInsert=copy.LogMultiInsert;
				LogDelete=copy.LogDelete;
				LogMultiDelete=copy.LogMultiDelete;
				LogExport=copy.LogExport;
				LogPrint=copy.LogPrint;
				LogEmail=copy.LogEmail;
				return;
			}
		}
		private class Terms {
			/// <summary>
			/// Int16, so at most 32767 days.
			/// </summary>
			public Int16 Days; // terms in number of days
			public String Name; // reference text for terms (i.e. "30 netto")
			/// <summary>
			/// Constructor
			/// </summary>
			public Terms() {
				// String fields in these records start empty rather than null.
				Days=0;
				Name="";
				return; }
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Terms copy) {
				// Copy overwrites this instance in place rather than returning a new one, so
				// holders of this object pick up the copied values.
				Days=copy.Days;
				Name=copy.Name;
				return; }
		}
		private class Units {
			public String Name; // unit as "pcs", "g", "kg", "meter"...
			public String Abbreviation; // abbreviation for measure pcs=styck
			/// <summary>
			/// Constructor
			/// </summary>
			public Units() {
				String strEmpty="";
				Name=strEmpty;
				Abbreviation=strEmpty; 
				return; }
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Units copy) {
				Name=copy.Name;
				Abbreviation=copy.Abbreviation;
				return; }
		}
		/// <summary>
		/// Public, unlike the other records here, so it can be used outside HtmlView.
		/// </summary>
		public class Currencies {
			public String International; // three letters currency - ISO SEK
			public String Name; // currency name: Swedish kronor, US dollar (short name)
			public String Abbreviation; // SE
			public Boolean Suffix; // true=suffix currency sign, false=prefix currency sign
			/// <summary>
			/// Stored as Int16, and this class does not check the 0-6 range.
			/// </summary>
			public Int16 Decimals; // 0-6 decimals in currency
			public Double Round; // round up or down to closest number
			public Boolean RoundUp; // true=round up to max value
			public Boolean RoundDown; // true=round down to min value
			public Boolean Default; // true=default currency
			public Boolean Divider; // true=put space between millers
			public String StringDivider; // string that separates milers
			public Boolean UseInternational; // true=use international three letter currency as prefix or suffix
			public Boolean UseAbbreviation; // true=use two letter abbreviation as prefix or suffix
			public Double Ignore; // ignore small amount of incoming payment
			public Double Redebit; // if payment is equal or larger than total amount by
			/// <summary>
			/// Constructor
			/// </summary>
			public Currencies() {
                String strEmpty = "";
				International=strEmpty;
				Name=strEmpty;
				Abbreviation=strEmpty; 
				// A new currency puts its sign after the amount, with two decimals and no
				// thousands separator.
				Suffix=true; 
                Decimals=2;
                Default = false;
                // The rounding step starts at 1, with neither direction flag set.
                Round=1D;
				// RoundUp and RoundDown are independent flags, and this class rejects no
				// combination of them.
				RoundUp=false; RoundDown=false; // either, both or none can be true
                Divider = false;
                // StringDivider starts as a space even though Divider starts false.
                StringDivider=" ";
                UseInternational = false;
                // The two-letter Abbreviation is chosen as the sign by default, not the
                // three-letter International code.
                UseAbbreviation = true;
				Ignore=0D;
				Redebit=0D;
				return; }
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Currencies copy) {
				International=copy.International;
				Name=copy.Name;
				Abbreviation=copy.Abbreviation;
				Suffix=copy.Suffix;
				Decimals=copy.Decimals;
				Default=copy.Default;
				Round=copy.Round;
				RoundUp=copy.RoundUp;
				RoundDown=copy.RoundDown;
				Divider=copy.Divider;
				StringDivider=copy.StringDivider;
                UseInternational = copy.UseInternational;
                UseAbbreviation = copy.UseAbbreviation;
				Ignore=copy.Ignore;
				Redebit=copy.Redebit;
				return; }
		}
		private class Vats {
			/// <summary>
			/// This class does not check the length of Name.
			/// </summary>
			public String Name; // VAT identity name (maximum 15 characters, index)
			public float Percentage; // VAT percentage of total sum
			/// <summary>
			/// Constructor
			/// </summary>
			public Vats() {
				Name="";
				Percentage=0;
				return; }
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Vats copy) {
				Name=copy.Name;
				Percentage=copy.Percentage;
				return; }
		}
		private class PriceGroup {
			public String Name; // price group name
			/// <summary>
			/// Constructor
			/// </summary>
			public PriceGroup() {
				Name="";
				return; }
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(PriceGroup copy) {
				Name=copy.Name;
				return; }
		}
		private class DatabaseConnections {
			public String Name; // name of configuration
			public String FileName; // file path and name of MDF
			public String DataSource; // source identity, for instance "(local)\SQLEXPRESS"
			public Boolean WindowsAuthentication; // true=Windows Authentication is used
			public String Username; // SQL authentication username
			public String Password; // SQL authentication password
            public Boolean IntegratedSecurity;
            public Boolean UserInstance;
            public Int16 ConnectTimeOut;
            public Boolean UseUserForSQLAuth;
            /// <summary>
			/// Constructor
			/// </summary>
			public DatabaseConnections() {
                String strEmpty = "";
				Name=strEmpty;
				FileName=strEmpty;
				DataSource=strEmpty; 
				// New connections default to Windows authentication, integrated security and a
				// user instance, so Username and Password start empty.
				WindowsAuthentication=true;
				Username=strEmpty; 
				Password=strEmpty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = (short)30;
                UseUserForSQLAuth = true;
                return;
			}
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(DatabaseConnections copy) {
				Name=copy.Name;
				FileName=copy.FileName;
				DataSource=copy.DataSource;
				WindowsAuthentication=copy.WindowsAuthentication; 
				Username=copy.Username; 
				// The target receives the same password string as the source.
				Password=copy.Password;
                IntegratedSecurity = copy.IntegratedSecurity;
                UserInstance = copy.UserInstance;
                ConnectTimeOut = copy.ConnectTimeOut;
                UseUserForSQLAuth = copy.UseUserForSQLAuth;
                return;
			}
		}
		private class Countries {
			public String Name; // name of country
			public String Currency; // default currency for country
			/// <summary>
			/// Constructor
			/// </summary>
			public Countries() {
				String strEmpty="";
				Name=strEmpty;
				Currency=strEmpty;
				return;
			}
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Countries copy) {
				Name=copy.Name;
				Currency=copy.Currency;
				return;
			}
		}
		private class Backups {
			public String Name; // name of backup in list
			public String Folder; // folder for all backups
			/// <summary>
			/// Bit mask of weekdays, with bit 0 for Sunday up to bit 6 for Saturday. Monday and
			/// Friday give 2+32=34, every day gives 127, and 0 selects no day.
			/// </summary>
			public Int16 Frequency; // every weekday - bit0=sunday...bit6=saturday
			public Boolean Overwrite; // true=overwrites existing backup, false=save all newer backups (date in filename)
			public Int16 Message;
			public Boolean Database; // true=table with same name (and child tables), false=no backup of database table
			public Boolean Settings; // true=save backup of system settings
			public Boolean Users; // true=save backup of users and user access settings
			public Int16 DatabaseNumber;
			/// <summary>
			/// Constructor
			/// </summary>
			public Backups() {
				String strEmpty="";
				Name=strEmpty;
				Folder=strEmpty;
				// No weekday bit is set, so a new plan selects no day until Frequency is filled
				// in.
				Frequency=(short)0; 
				Overwrite=false;
				Message=(short)0;
				Database=false;
				Settings=false;
				Users=false;
				DatabaseNumber=(short)0;
				return; }
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Backups copy) {
				Name=copy.Name;
				Folder=copy.Folder;
				Frequency=copy.Frequency;
				Overwrite=copy.Overwrite;
				Message=copy.Message;
				Database=copy.Database;
				Settings=copy.Settings;
				Users=copy.Users;
				DatabaseNumber=copy.DatabaseNumber;
				return; }
		}
		private class Titles {
			public String Name; // title name for use
			/// <summary>
			/// Constructor
			/// </summary>
			public Titles() {
				Name="";
				return; }
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(Titles copy) {
				Name=copy.Name;
				return; }
		}
		private class StandardDiscounts { // standard document discounts
			public float Percent; // discount percentage of total sum
			/// <summary>
			/// Constructor
			/// </summary>
			public StandardDiscounts() {
				Percent=0;
				return;
			}
			/// <summary>
			/// Copies all values from another instance
			/// </summary>
			/// <param name="copy">Source for copy</param>
			public void Copy(StandardDiscounts copy) {
				Percent=copy.Percent;
				return;
			}
		}
	}
}
