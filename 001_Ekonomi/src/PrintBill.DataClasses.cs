/*
 * Looks up the bills that a credit bill points back to, handles the form's disposal, and defines
 * the small nested records that the print form keeps its settings, user rights, currencies, tax
 * sums and printable objects in. GetBillInfoFromCreditBill runs three parallel queries on the
 * connection it gets from ConnectToDatabase(databaseConnection2). It opens and closes that
 * connection around each query and gathers every row as one pipe-separated string. Most nested
 * classes follow the same pattern: the constructor sets defaults, and Copy overwrites each field
 * with the value from another instance. PrintObject carries the full layout and formatting state
 * of one printable element, and its constructor sets a default for every one of those fields.
 */
namespace Ekonomi
{
	public partial class PrintBill : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns one string per matching row, in the form
		/// "BillID|OCR|BillNumber|BillDate|DueDate|Term|", always with a trailing pipe. Splitting
		/// on '|' therefore gives seven parts, and the last one is empty. Three queries look for
		/// bills linked through agreement posts, service posts and fee posts, in that order, and
		/// their rows are appended in that same order. A bill row is taken only where the bill, the
		/// post and the credit post all have Active = 'True'. Nothing is deduplicated, so a bill
		/// reached through two posts appears twice.
		/// </summary>
		private string[] GetBillInfoFromCreditBill(string creditBillID)
		{
			// Collects the rows of all three queries. It is also what the method returns early if
			// a query fails.
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			// The same connection object is reused for every query. It is opened just before each
			// command and closed in the finally block after it, so it has to be closed again
			// before the loop moves to the next query.
			System.Data.SqlClient.SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
			string[] queries = new string[]
			{
				"SELECT Bill.BillID,Bill.OCR,Bill.BillNumber,Bill.BillDate,Bill.DueDate,Term.Text AS DocumentPaymentTerm From Bill, AgreementPost, CreditAgreementPost, Term WHERE CreditAgreementPost.Active = 'True' AND AgreementPost.Active = 'True' AND Bill.Active = 'True' AND Bill.TermID = Term.TermID AND AgreementPost.BillID = Bill.BillID AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID",
				"SELECT Bill.BillID,Bill.OCR,Bill.BillNumber,Bill.BillDate,Bill.DueDate,Term.Text AS DocumentPaymentTerm From Bill, ServicePost, CreditServicePost, Term WHERE CreditServicePost.Active = 'True' AND ServicePost.Active = 'True' AND Bill.Active = 'True' AND Bill.TermID = Term.TermID AND ServicePost.BillID = Bill.BillID AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID",
				"SELECT Bill.BillID,Bill.OCR,Bill.BillNumber,Bill.BillDate,Bill.DueDate,Term.Text AS DocumentPaymentTerm From Bill, FeePost, CreditFeePost, Term WHERE CreditFeePost.Active = 'True' AND FeePost.Active = 'True' AND Bill.Active = 'True' AND Bill.TermID = Term.TermID AND FeePost.BillID = Bill.BillID AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID"
			};
			// The three queries differ only in which post table and credit post table they join,
			// so they share the command setup and the row formatting below.
			foreach (string query in queries)
			{
				// The outer try/finally closes the connection after each query. That includes the
				// early return from the catch block, which otherwise would leave it open.
				try
				{
					try
					{
						System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
						command.Connection = connection;
						command.CommandType = System.Data.CommandType.Text;
						command.CommandText = query;
						// A null creditBillID is sent as DBNull.Value, so the parameter is always
						// supplied to the command.
						command.Parameters.AddWithValue("@CreditBillID", (object)creditBillID ?? System.DBNull.Value);
						// Open must come after the previous iteration's Close. Opening a
						// connection that is already open throws InvalidOperationException.
						connection.Open();
						System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
						while (reader.Read())
						{
							// Each column goes through ToString. A database NULL therefore becomes
							// an empty string, and the dates are formatted by the current culture
							// rather than a fixed format.
							list.Add(string.Concat(new string[]
							{
								reader["BillID"].ToString(), "|",
								reader["OCR"].ToString(), "|",
								reader["BillNumber"].ToString(), "|",
								reader["BillDate"].ToString(), "|",
								reader["DueDate"].ToString(), "|",
								reader["DocumentPaymentTerm"].ToString(), "|"
							}));
						}
					}
					catch (System.Data.SqlClient.SqlException ex)
					{
						// A SQL error is handed to SqlExceptionError, and the rows already
						// collected are returned at once. The remaining queries are skipped. For
						// example, if the service-post query fails, the result holds only the
						// agreement-post rows.
						this.SqlExceptionError(ex);
						return list.ToArray();
					}
				}
				finally
				{
					connection.Close();
				}
			}
			// With no matching rows in any of the three queries, this is an empty array, not null.
			return list.ToArray();
		}
		/// <summary>
		/// When disposing is true, ReleaseResources runs first, then the base form disposes, then
		/// timerWait. The nested finally blocks make sure each later step still runs if an earlier
		/// one throws. When disposing is false, only base.Dispose(false) runs, and the managed
		/// members are left alone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.ReleaseResources();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						((System.IDisposable)this.timerWait).Dispose();
					}
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		/// <summary>
		/// Holds one tax rate with running totals of net amount and VAT. Used marks whether the
		/// instance currently holds data.
		/// </summary>
		private class TaxSubtotal
		{
			public bool Used;
			public double TaxRate;
			public double TotalExclVat;
			public double TotalVat;
			public TaxSubtotal()
			{
				this.Used = false;
				double num = 0;
				this.TaxRate = num;
				num = 0;
				this.TotalExclVat = num;
				double totalVat = 0;
				this.TotalVat = totalVat;
			}
			/// <summary>
			/// Resets the same fields to the same values as the constructor, so a reused instance
			/// matches a new one.
			/// </summary>
			public void Clear()
			{
				this.Used = false;
				double num = 0;
				this.TaxRate = num;
				num = 0;
				this.TotalExclVat = num;
				double totalVat = 0;
				this.TotalVat = totalVat;
			}
			/// <summary>
			/// Adds to the running net total and never replaces it. Two calls with 100 and 50 leave
			/// 150, and a negative argument lowers the total. No rounding happens here.
			/// </summary>
			public void AddTotalExclVat(double dl)
			{
				this.TotalExclVat = this.TotalExclVat + dl;
			}
			/// <summary>
			/// Works like AddTotalExclVat but on the VAT total. The two totals are kept apart, so a
			/// gross amount is their sum.
			/// </summary>
			public void AddTotalVat(double dl)
			{
				this.TotalVat = this.TotalVat + dl;
			}
		}
		/// <summary>
		/// Pairs a name with a display name, and both start empty. Unlike most classes here, it has
		/// no Copy method.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;
			public MainDatabaseTables()
			{
				string empty = string.Empty;
				this.Name = empty;
				this.ShowName = empty;
			}
		}
		/// <summary>
		/// A named size with X and Y values, starting at 0, 0 and an empty name.
		/// </summary>
		private class DocumentSize
		{
			public double X;
			public double Y;
			public string Name;
			public DocumentSize()
			{
				double num = 0;
				this.X = num;
				num = 0;
				this.Y = num;
				this.Name = "";
			}
			/// <summary>
			/// Copies field by field from another instance, so afterwards the two share no mutable
			/// state. Passing null throws a NullReferenceException at the first field read, and
			/// every Copy method in this file behaves the same way.
			/// </summary>
			public void Copy(Ekonomi.PrintBill.DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// User rights stored as short levels for the main areas and bool flags for printing,
		/// settings and backup. Everything starts at zero or false, so a new instance has no
		/// rights.
		/// </summary>
		private class Users
		{
			public string Name;
			public string Password;
			public short Administrator;
			public short Customer;
			public short Product;
			public short Order;
			public short Bill;
			public bool Print;
			public bool Settings;
			public bool Backup;
			public Users()
			{
				string empty = string.Empty;
				this.Name = empty;
				this.Password = empty;
				this.Administrator = 0;
				this.Customer = 0;
				this.Product = 0;
				this.Order = 0;
				this.Bill = 0;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
			}
			/// <summary>
			/// Copies all ten fields. The order is different from the declarations, but none of the
			/// assignments depend on each other.
			/// </summary>
			public void Copy(Ekonomi.PrintBill.Users copy)
			{
				this.Name = copy.Name;
				this.Password = copy.Password;
				this.Customer = copy.Customer;
				this.Administrator = copy.Administrator;
				this.Product = copy.Product;
				this.Order = copy.Order;
				this.Bill = copy.Bill;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
			}
		}
		/// <summary>
		/// A finer-grained set of user rights. Each area has separate UserAccess values for read,
		/// save new, save changes and delete. Customer, order, bill, payment, document and offer
		/// also have a limit on search results. Bool flags cover other features and what actions
		/// get logged.
		/// </summary>
		private class Users2
		{
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
			public short PasswordCriteria;
			public Ekonomi.PrintBill.UserAccess CustomerRead;
			public Ekonomi.PrintBill.UserAccess CustomerSaveNew;
			public Ekonomi.PrintBill.UserAccess CustomerSaveChanges;
			public Ekonomi.PrintBill.UserAccess CustomerDelete;
			public int CustomerMaxSearchResults;
			public Ekonomi.PrintBill.UserAccess TemplateRead;
			public Ekonomi.PrintBill.UserAccess TemplateSaveNew;
			public Ekonomi.PrintBill.UserAccess TemplateSaveChanges;
			public Ekonomi.PrintBill.UserAccess TemplateDelete;
			public Ekonomi.PrintBill.UserAccess OrderRead;
			public Ekonomi.PrintBill.UserAccess OrderSaveNew;
			public Ekonomi.PrintBill.UserAccess OrderSaveChanges;
			public Ekonomi.PrintBill.UserAccess OrderDelete;
			public int OrderMaxSearchResults;
			public Ekonomi.PrintBill.UserAccess BillRead;
			public Ekonomi.PrintBill.UserAccess BillSaveNew;
			public Ekonomi.PrintBill.UserAccess BillSaveChanges;
			public Ekonomi.PrintBill.UserAccess BillDelete;
			public int BillMaxSearchResults;
			public Ekonomi.PrintBill.UserAccess PaymentRead;
			public Ekonomi.PrintBill.UserAccess PaymentSaveNew;
			public Ekonomi.PrintBill.UserAccess PaymentSaveChanges;
			public Ekonomi.PrintBill.UserAccess PaymentDelete;
			public int PaymentMaxSearchResults;
			public Ekonomi.PrintBill.UserAccess VerificationRead;
			public Ekonomi.PrintBill.UserAccess VerificationSaveNew;
			public Ekonomi.PrintBill.UserAccess VerificationSaveChanges;
			public Ekonomi.PrintBill.UserAccess VerificationDelete;
			public Ekonomi.PrintBill.UserAccess CompanyRead;
			public Ekonomi.PrintBill.UserAccess CompanySaveNew;
			public Ekonomi.PrintBill.UserAccess CompanySaveChanges;
			public Ekonomi.PrintBill.UserAccess CompanyDelete;
			public Ekonomi.PrintBill.UserAccess TicketRead;
			public Ekonomi.PrintBill.UserAccess TicketSaveNew;
			public Ekonomi.PrintBill.UserAccess TicketSaveChanges;
			public Ekonomi.PrintBill.UserAccess TicketDelete;
			public Ekonomi.PrintBill.UserAccess DocumentRead;
			public Ekonomi.PrintBill.UserAccess DocumentSaveNew;
			public Ekonomi.PrintBill.UserAccess DocumentSaveChanges;
			public Ekonomi.PrintBill.UserAccess DocumentDelete;
			public int DocumentMaxSearchResults;
			public Ekonomi.PrintBill.UserAccess OfferRead;
			public Ekonomi.PrintBill.UserAccess OfferSaveNew;
			public Ekonomi.PrintBill.UserAccess OfferSaveChanges;
			public Ekonomi.PrintBill.UserAccess OfferDelete;
			public int OfferMaxSearchResults;
			public bool Print;
			public bool Settings;
			public bool Backup;
			public bool BackupRemote;
			public bool PrintTemplate;
			public bool MassUpdate;
			public bool Export;
			public bool Email;
			public bool ChangePassword;
			public bool LogSelect;
			public bool LogMultiSelect;
			public bool LogUpdate;
			public bool LogMultiUpdate;
			public bool LogInsert;
			public bool LogMultiInsert;
			public bool LogDelete;
			public bool LogMultiDelete;
			public bool LogExport;
			public bool LogPrint;
			public bool LogEmail;
			public Users2()
			{
				string empty = string.Empty;
				this.UserName = empty;
				this.FullName = empty;
				this.Password = empty;
				this.Admin = false;
				this.PasswordCriteria = 0;
				// Every UserAccess field starts at None, so a new Users2 has no rights until Copy
				// or other code fills it in.
				this.CustomerRead = Ekonomi.PrintBill.UserAccess.None;
				this.CustomerSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.CustomerSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.CustomerDelete = Ekonomi.PrintBill.UserAccess.None;
				// Each search-result limit starts at 1, not 0. This happens only for the six areas
				// that have such a field.
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = Ekonomi.PrintBill.UserAccess.None;
				this.TemplateSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.TemplateSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.TemplateDelete = Ekonomi.PrintBill.UserAccess.None;
				this.OrderRead = Ekonomi.PrintBill.UserAccess.None;
				this.OrderSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.OrderSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.OrderDelete = Ekonomi.PrintBill.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = Ekonomi.PrintBill.UserAccess.None;
				this.BillSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.BillSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.BillDelete = Ekonomi.PrintBill.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = Ekonomi.PrintBill.UserAccess.None;
				this.PaymentSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.PaymentSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.PaymentDelete = Ekonomi.PrintBill.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = Ekonomi.PrintBill.UserAccess.None;
				this.VerificationSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.VerificationSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.VerificationDelete = Ekonomi.PrintBill.UserAccess.None;
				this.CompanyRead = Ekonomi.PrintBill.UserAccess.None;
				this.CompanySaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.CompanySaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.CompanyDelete = Ekonomi.PrintBill.UserAccess.None;
				this.TicketRead = Ekonomi.PrintBill.UserAccess.None;
				this.TicketSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.TicketSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.TicketDelete = Ekonomi.PrintBill.UserAccess.None;
				this.DocumentRead = Ekonomi.PrintBill.UserAccess.None;
				this.DocumentSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.DocumentSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.DocumentDelete = Ekonomi.PrintBill.UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = Ekonomi.PrintBill.UserAccess.None;
				this.OfferSaveNew = Ekonomi.PrintBill.UserAccess.None;
				this.OfferSaveChanges = Ekonomi.PrintBill.UserAccess.None;
				this.OfferDelete = Ekonomi.PrintBill.UserAccess.None;
				this.OfferMaxSearchResults = 1;
				// The feature flags and every Log flag start false, so a new instance neither
				// allows those features nor logs any action.
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
				this.BackupRemote = false;
				this.PrintTemplate = false;
				this.MassUpdate = false;
				this.Export = false;
				this.Email = false;
				this.ChangePassword = false;
				this.LogSelect = false;
				this.LogMultiSelect = false;
				this.LogUpdate = false;
				this.LogMultiUpdate = false;
				this.LogInsert = false;
				this.LogMultiInsert = false;
				this.LogDelete = false;
				this.LogMultiDelete = false;
				this.LogExport = false;
				this.LogPrint = false;
				this.LogEmail = false;
			}
			/// <summary>
			/// Copies every field the constructor sets. A field added to the class has to be added
			/// both here and in the constructor, or a copied user silently keeps the old value.
			/// </summary>
			public void Copy(Ekonomi.PrintBill.Users2 copy)
			{
				this.UserName = copy.UserName;
				this.FullName = copy.FullName;
				this.Password = copy.Password;
				this.Admin = copy.Admin;
				this.PasswordCriteria = copy.PasswordCriteria;
				this.CustomerRead = copy.CustomerRead;
				this.CustomerSaveNew = copy.CustomerSaveNew;
				this.CustomerSaveChanges = copy.CustomerSaveChanges;
				this.CustomerDelete = copy.CustomerDelete;
				this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
				this.TemplateRead = copy.TemplateRead;
				this.TemplateSaveNew = copy.TemplateSaveNew;
				this.TemplateSaveChanges = copy.TemplateSaveChanges;
				this.TemplateDelete = copy.TemplateDelete;
				this.OrderRead = copy.OrderRead;
				this.OrderSaveNew = copy.OrderSaveNew;
				this.OrderSaveChanges = copy.OrderSaveChanges;
				this.OrderDelete = copy.OrderDelete;
				this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
				this.BillRead = copy.BillRead;
				this.BillSaveNew = copy.BillSaveNew;
				this.BillSaveChanges = copy.BillSaveChanges;
				this.BillDelete = copy.BillDelete;
				this.BillMaxSearchResults = copy.BillMaxSearchResults;
				this.PaymentRead = copy.PaymentRead;
				this.PaymentSaveNew = copy.PaymentSaveNew;
				this.PaymentSaveChanges = copy.PaymentSaveChanges;
				this.PaymentDelete = copy.PaymentDelete;
				this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
				this.VerificationRead = copy.VerificationRead;
				this.VerificationSaveNew = copy.VerificationSaveNew;
				this.VerificationSaveChanges = copy.VerificationSaveChanges;
				this.VerificationDelete = copy.VerificationDelete;
				this.CompanyRead = copy.CompanyRead;
				this.CompanySaveNew = copy.CompanySaveNew;
				this.CompanySaveChanges = copy.CompanySaveChanges;
				this.CompanyDelete = copy.CompanyDelete;
				this.TicketRead = copy.TicketRead;
				this.TicketSaveNew = copy.TicketSaveNew;
				this.TicketSaveChanges = copy.TicketSaveChanges;
				this.TicketDelete = copy.TicketDelete;
				this.DocumentRead = copy.DocumentRead;
				this.DocumentSaveNew = copy.DocumentSaveNew;
				this.DocumentSaveChanges = copy.DocumentSaveChanges;
				this.DocumentDelete = copy.DocumentDelete;
				this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
				this.OfferRead = copy.OfferRead;
				this.OfferSaveNew = copy.OfferSaveNew;
				this.OfferSaveChanges = copy.OfferSaveChanges;
				this.OfferDelete = copy.OfferDelete;
				this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
				this.BackupRemote = copy.BackupRemote;
				this.PrintTemplate = copy.PrintTemplate;
				this.MassUpdate = copy.MassUpdate;
				this.Export = copy.Export;
				this.Email = copy.Email;
				this.ChangePassword = copy.ChangePassword;
				this.LogSelect = copy.LogSelect;
				this.LogMultiSelect = copy.LogMultiSelect;
				this.LogUpdate = copy.LogUpdate;
				this.LogMultiUpdate = copy.LogMultiUpdate;
				this.LogInsert = copy.LogInsert;
				this.LogMultiInsert = copy.LogMultiInsert;
				this.LogDelete = copy.LogDelete;
				this.LogMultiDelete = copy.LogMultiDelete;
				this.LogExport = copy.LogExport;
				this.LogPrint = copy.LogPrint;
				this.LogEmail = copy.LogEmail;
			}
		}
		/// <summary>
		/// A named term with a day count. Days starts at 0 through a cast from a double.
		/// </summary>
		private class Terms
		{
			public short Days;
			public string Name;
			public Terms()
			{
				double num = 0;
				this.Days = (short)num;
				this.Name = "";
			}
			public void Copy(Ekonomi.PrintBill.Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// A unit's name and its abbreviation, both starting empty.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;
			public Units()
			{
				string empty = string.Empty;
				this.Name = empty;
				this.Abbreviation = empty;
			}
			public void Copy(Ekonomi.PrintBill.Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}
		}
		/// <summary>
		/// Formatting and rounding settings for one currency. Unlike the other nested records, this
		/// class is public.
		/// </summary>
		public class Currencies
		{
			public string International;
			public string Name;
			public string Abbreviation;
			public bool Suffix;
			public short Decimals;
			public double Round;
			public bool RoundUp;
			public bool RoundDown;
			public bool Default;
			public bool Divider;
			public string StringDivider;
			public bool UseInternational;
			public bool UseAbbreviation;
			public double Ignore;
			public double Redebit;
			/// <summary>
			/// Defaults: abbreviation used and shown as a suffix, two decimals, Round 1, neither
			/// RoundUp nor RoundDown, no divider, with the divider string set to a single space,
			/// and Ignore and Redebit at 0.
			/// </summary>
			public Currencies()
			{
				string empty = string.Empty;
				this.International = empty;
				this.Name = empty;
				this.Abbreviation = empty;
				this.Suffix = true;
				this.Decimals = 2;
				this.Default = false;
				double num = 1;
				this.Round = num;
				this.RoundUp = false;
				this.RoundDown = false;
				this.Divider = false;
				this.StringDivider = " ";
				this.UseInternational = false;
				this.UseAbbreviation = true;
				num = 0;
				this.Ignore = num;
				num = 0;
				this.Redebit = num;
			}
			/// <summary>
			/// Copies all fifteen fields, including Default, so a copy of the default currency is
			/// also marked as default.
			/// </summary>
			public void Copy(Ekonomi.PrintBill.Currencies copy)
			{
				this.International = copy.International;
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
				this.Suffix = copy.Suffix;
				this.Decimals = copy.Decimals;
				this.Default = copy.Default;
				this.Round = copy.Round;
				this.RoundUp = copy.RoundUp;
				this.RoundDown = copy.RoundDown;
				this.Divider = copy.Divider;
				this.StringDivider = copy.StringDivider;
				this.UseInternational = copy.UseInternational;
				this.UseAbbreviation = copy.UseAbbreviation;
				this.Ignore = copy.Ignore;
				this.Redebit = copy.Redebit;
			}
		}
		/// <summary>
		/// A VAT name and a single-precision percentage that starts at 0.
		/// </summary>
		private class Vats
		{
			public string Name;
			public float Percentage;
			public Vats()
			{
				this.Name = "";
				double num = 0;
				this.Percentage = (System.Single)num;
			}
			public void Copy(Ekonomi.PrintBill.Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}
		}
		/// <summary>
		/// Only a name, which starts empty. Copy takes just that field.
		/// </summary>
		private class PriceGroup
		{
			public string Name;
			public PriceGroup()
			{
				this.Name = "";
			}
			public void Copy(Ekonomi.PrintBill.PriceGroup copy)
			{
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Settings for one database connection. Windows authentication, integrated security and
		/// the user instance all start true. The timeout starts at 30, and the user name and
		/// password start empty.
		/// </summary>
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
			public DatabaseConnections()
			{
				string empty = string.Empty;
				this.Name = empty;
				this.FileName = empty;
				this.DataSource = empty;
				this.WindowsAuthentication = true;
				this.Username = empty;
				this.Password = empty;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}
			/// <summary>
			/// Copies all ten fields, the password included, as plain strings.
			/// </summary>
			public void Copy(Ekonomi.PrintBill.DatabaseConnections copy)
			{
				this.Name = copy.Name;
				this.FileName = copy.FileName;
				this.DataSource = copy.DataSource;
				this.WindowsAuthentication = copy.WindowsAuthentication;
				this.Username = copy.Username;
				this.Password = copy.Password;
				this.IntegratedSecurity = copy.IntegratedSecurity;
				this.UserInstance = copy.UserInstance;
				this.ConnectTimeOut = copy.ConnectTimeOut;
				this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
			}
		}
		/// <summary>
		/// A country name and a currency string, both starting empty.
		/// </summary>
		private class Countries
		{
			public string Name;
			public string Currency;
			public Countries()
			{
				string empty = string.Empty;
				this.Name = empty;
				this.Currency = empty;
			}
			public void Copy(Ekonomi.PrintBill.Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}
		}
		/// <summary>
		/// Settings for one backup: target folder, frequency, whether to overwrite, a message
		/// level, what to include, and a database number. All of them start empty, zero or false.
		/// </summary>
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
				string empty = string.Empty;
				this.Name = empty;
				this.Folder = empty;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}
			public void Copy(Ekonomi.PrintBill.Backups copy)
			{
				this.Name = copy.Name;
				this.Folder = copy.Folder;
				this.Frequency = copy.Frequency;
				this.Overwrite = copy.Overwrite;
				this.Message = copy.Message;
				this.Database = copy.Database;
				this.Settings = copy.Settings;
				this.Users = copy.Users;
				this.DatabaseNumber = copy.DatabaseNumber;
			}
		}
		/// <summary>
		/// Only a name, which starts empty.
		/// </summary>
		private class Titles
		{
			public string Name;
			public Titles()
			{
				this.Name = "";
			}
			public void Copy(Ekonomi.PrintBill.Titles copy)
			{
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// One discount percentage as a float that starts at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public float Percent;
			public StandardDiscounts()
			{
				double num = 0;
				this.Percent = (System.Single)num;
			}
			public void Copy(Ekonomi.PrintBill.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}
		}
		/// <summary>
		/// Names one element as a type plus its ArrayNumber index, and says what is being done to
		/// it. Action starts at None through the field initializer. Type and ArrayNumber are set in
		/// the constructor.
		/// </summary>
		private class ObjectType
		{
			public Ekonomi.PrintBill.ObjectTypes Type;
			public short ArrayNumber;
			public Ekonomi.PrintBill.ObjectType.ActionTypes Action = Ekonomi.PrintBill.ObjectType.ActionTypes.None;
			/// <summary>
			/// Stored as short: None is 0, Select is 1 and Resize is 2.
			/// </summary>
			public enum ActionTypes : short
			{
				None,
				Select,
				Resize
			}
			public ObjectType()
			{
				this.Type = Ekonomi.PrintBill.ObjectTypes.None;
				this.ArrayNumber = 0;
			}
		}
		private partial class PrintObject
		{
			/// <summary>
			/// Position and size are shorts, so each coordinate is limited to the range -32768 to
			/// 32767. They start at 0, 0 with a size of 70 by 20.
			/// </summary>
			public short X;
			public short Y;
			public short Width;
			public short Height;
			public System.Drawing.Color TextColor;
			public System.Drawing.Color GraphicsColor;
			public System.Drawing.Image Image;
			public bool HasImage;
			public System.Drawing.Font Font;
			public Ekonomi.PrintBill.TextTypes Type;
			public string TextRtf;
			public string Text;
			public short TextIndex;
			public System.Drawing.StringFormat TextStringFormat;
			public bool TextVertical;
			public bool Rectangle;
			public bool Circle;
			public short RectangleSmoothing;
			public System.Drawing.Bitmap TextBitmap;
			public float LineWidth;
			public bool Visible;
			public short Priority;
			public bool BillEqualsAgreement;
			public bool BillNotEqualsAgreement;
			public bool NumberContains;
			public string NumberContainsText;
			public bool FormatOCR;
			public bool Move;
			public bool Expand;
			public bool OnePage;
			public bool Exact;
			/// <summary>
			/// The paging fields below hold the Y offsets and per-page item limits for objects that
			/// move or expand across the first and later pages.
			/// </summary>
			public short MoveY;
			public bool CopyText;
			public bool ExpandCopy;
			public short ExpandCopyMargin;
			public short TextFormatFrom1;
			public short TextFormatFrom2;
			public short TextFormatTo1;
			public short TextFormatTo2;
			public short TextFormatChange1;
			public short TextFormatChange2;
			public short FirstPageAdd;
			public short FirstPageMax;
			public short FirstPageY;
			public short NextPageAdd;
			public short NextPageMax;
			public short NextPageStartY;
			public short NextPageY;
			public bool SecondPage;
			public short Rotate;
			public bool SumIsNotZero;
			public bool SumIsNotZeroReplace;
			public string SumIsNotZeroReplaceText;
			public bool DoesContain;
			public string DoesContainText;
			public bool DoesntContain;
			public string DoesntContainText;
			public bool FormatTextCapitals;
			public bool FormatTextCase;
			public int FormatTextMax;
			/// <summary>
			/// ID, IDVisible and IDNotVisible start at -1 rather than 0.
			/// </summary>
			public int ID;
			public int IDVisible;
			public int IDNotVisible;
			public bool Barcode;
			public bool BarcodeErrorEmpty;
			public bool BarcodeErrorGeneric;
			public bool BarcodeErrorMessage;
			public Ekonomi.PrintBill.BarcodeTypes BarcodeType;
			public bool BarcodeIncludeLabel;
			public System.Drawing.Font BarcodeFont;
			public System.Drawing.Color BarcodeForeColor;
			public System.Drawing.Color BarcodeBackColor;
			public int BarcodeRotate;
			public BarcodeLib.AlignmentPositions BarcodeAlignmentPositions;
			public BarcodeLib.LabelPositions BarcodeLabelPositions;
			public string BarcodeText;
			/// <summary>
			/// The only private field. It starts false and is not read anywhere else in this class.
			/// </summary>
			private bool Active;
			/// <summary>
			/// Every instance allocates its own StringFormat, two Font objects and a 20 by 20
			/// Bitmap. Creating many PrintObjects creates that many GDI+ resources.
			/// </summary>
			public PrintObject()
			{
				short num = 0;
				this.X = num;
				num = 0;
				this.Y = num;
				num = 70;
				this.Width = num;
				num = 20;
				this.Height = num;
				bool flag = false;
				this.Active = flag;
				flag = false;
				this.HasImage = flag;
				string empty = string.Empty;
				this.TextRtf = empty;
				this.Text = empty;
				num = 0;
				this.TextIndex = num;
				// The StringFormat is assigned to the field before its alignments are set. Both
				// lines change the same object, so text starts aligned to the top left.
				System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
				this.TextStringFormat = stringFormat;
				stringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
				this.TextStringFormat.Alignment = System.Drawing.StringAlignment.Near;
				flag = false;
				this.TextVertical = flag;
				this.Type = Ekonomi.PrintBill.TextTypes.None;
				// The text font defaults to Times New Roman at 12 points, regular style.
				this.Font = new System.Drawing.Font("Times New Roman", 12f, System.Drawing.FontStyle.Regular);
				flag = false;
				this.Rectangle = flag;
				flag = false;
				this.Circle = flag;
				num = 0;
				this.RectangleSmoothing = num;
				System.Drawing.Color black = System.Drawing.Color.Black;
				this.TextColor = black;
				System.Drawing.Color black2 = System.Drawing.Color.Black;
				this.GraphicsColor = black2;
				this.TextBitmap = new System.Drawing.Bitmap(20, 20);
				double num2 = 2;
				this.LineWidth = (System.Single)num2;
				// New objects are visible, with priority 1 and a line width of 2.
				flag = true;
				this.Visible = flag;
				num = 1;
				this.Priority = num;
				flag = false;
				this.BillEqualsAgreement = flag;
				flag = false;
				this.BillNotEqualsAgreement = flag;
				flag = false;
				this.NumberContains = flag;
				// The same empty string is assigned to several text fields. Strings are immutable,
				// so changing one field later does not affect the others.
				string empty2 = string.Empty;
				this.NumberContainsText = empty2;
				flag = false;
				this.FormatOCR = flag;
				flag = false;
				this.Move = flag;
				flag = false;
				this.Expand = flag;
				flag = false;
				this.OnePage = flag;
				flag = false;
				this.Exact = flag;
				num = 0;
				this.MoveY = num;
				flag = false;
				this.CopyText = flag;
				flag = false;
				this.ExpandCopy = flag;
				// ExpandCopy starts false, and its margin starts at 20.
				num = 20;
				this.ExpandCopyMargin = num;
				num = 0;
				this.TextFormatFrom1 = num;
				num = 0;
				this.TextFormatFrom2 = num;
				num = 0;
				this.TextFormatTo1 = num;
				num = 0;
				this.TextFormatTo2 = num;
				num = 0;
				this.TextFormatChange1 = num;
				num = 0;
				this.TextFormatChange2 = num;
				// Paging defaults: add 1 item per step with at most 1 on the first page and on
				// later pages. The Y values for the first page, the start of later pages and later
				// pages are all 50.
				num = 1;
				this.FirstPageAdd = num;
				num = 1;
				this.FirstPageMax = num;
				num = 50;
				this.FirstPageY = num;
				num = 1;
				this.NextPageAdd = num;
				num = 1;
				this.NextPageMax = num;
				num = 50;
				this.NextPageStartY = num;
				num = 50;
				this.NextPageY = num;
				flag = false;
				this.SecondPage = flag;
				num = 0;
				this.Rotate = num;
				flag = false;
				this.SumIsNotZero = flag;
				flag = false;
				this.SumIsNotZeroReplace = flag;
				string text = empty2;
				this.SumIsNotZeroReplaceText = text;
				flag = false;
				this.DoesContain = flag;
				string text2 = empty2;
				this.DoesContainText = text2;
				flag = false;
				this.DoesntContain = flag;
				string text3 = empty2;
				this.DoesntContainText = text3;
				flag = false;
				this.FormatTextCapitals = flag;
				flag = false;
				this.FormatTextCase = flag;
				// FormatTextMax starts at 0.
				int num3 = 0;
				this.FormatTextMax = num3;
				num3 = -1;
				this.ID = num3;
				num3 = -1;
				this.IDVisible = num3;
				num3 = -1;
				this.IDNotVisible = num3;
				flag = false;
				this.Barcode = flag;
				// Barcode output starts off. If it is turned on, the defaults are a QR code,
				// empty-input errors enabled, a 9-point Times New Roman label centered below, and
				// black on white with no rotation.
				flag = true;
				this.BarcodeErrorEmpty = flag;
				flag = false;
				this.BarcodeErrorGeneric = flag;
				flag = false;
				this.BarcodeErrorMessage = flag;
				this.BarcodeType = Ekonomi.PrintBill.BarcodeTypes.QR_CODE;
				this.BarcodeFont = new System.Drawing.Font("Times New Roman", 9f, System.Drawing.FontStyle.Regular);
				flag = true;
				this.BarcodeIncludeLabel = flag;
				System.Drawing.Color black3 = System.Drawing.Color.Black;
				this.BarcodeForeColor = black3;
				black3 = System.Drawing.Color.White;
				this.BarcodeBackColor = black3;
				num3 = 0;
				this.BarcodeRotate = num3;
				this.BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.CENTER;
				this.BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMCENTER;
				this.BarcodeText = "";
			}
		}
	}
}
