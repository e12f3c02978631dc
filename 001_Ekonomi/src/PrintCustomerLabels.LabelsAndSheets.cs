/*
 * Holds the label-printing form's small data records, the estimate of labels and sheets, the
 * layout check run before printing, the enabling of the print buttons, the captions for each
 * language, and disposal. RecalculateLabelsAndSheets reads the grid and start-position text boxes
 * and the result of CountLabels, then writes both estimates back into text boxes. ValidateDocument
 * later reads textBoxCountLabels, so its zero-customer prompt reflects the last recalculation
 * rather than a fresh count. The user-facing messages choose their language from the form's
 * selectedLanguage field, and any unrecognised code falls back to the Swedish text.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Net.Mail;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Data.SqlClient;


namespace Ekonomi
{
	public partial class PrintCustomerLabels : System.Windows.Forms.Form
	{
		#region DataClasses

		/// <summary>
		/// Pairs a table and column with an alias, three keyword strings and two type flags. The
		/// constructor defaults it to a string-typed, non-date entry.
		/// </summary>
		public class DatabaseKeyWords
		{
			public string	    Table;
			public string	    Column;
			public string	    Alias;
			public string	    KeyWord1;
			public string	    KeyWord2;
			public string	    KeyWord3;
			public bool	    TypeString;
			public bool	    TypeDate;
			/// <summary>
			/// Every string starts as empty rather than null, so callers can compare or concatenate
			/// the fields without null checks.
			/// </summary>
			public DatabaseKeyWords()
			{
				string n	= "";
				Table		= n;
				Column		= n;
				Alias		= n;
				KeyWord1	= n;
				KeyWord2	= n;
				KeyWord3	= n;
				// String is the default type and date is off, so a new instance describes a text
				// column until a caller changes it.
				TypeString	= true;
				TypeDate	= false;
			}
		}

		/// <summary>
		/// Pairs a table name with a separate display name, both empty until set.
		/// </summary>
		private class MainDatabaseTables
		{
			public string	    Name;
			public string	    ShowName;
			public MainDatabaseTables()
			{
				string n	= "";
				Name		= n;
				ShowName	= n;
			}
		}

		/// <summary>
		/// Holds a named document size as two doubles; both start at zero and the name starts
		/// empty.
		/// </summary>
		private class DocumentSize
		{
			public double	    X;
			public double	    Y;
			public string	    Name;
			public DocumentSize()
			{
				X		= 0;
				Y		= 0;
				Name	= "";
			}
            /// <summary>
            /// Copies the three fields one by one; because strings are immutable, the copy's Name
            /// is independent of the source afterwards.
            /// </summary>
            public void Copy(DocumentSize copy)
			{
				X		= copy.X;
				Y		= copy.Y;
				Name	= copy.Name;
			}
		}

		/// <summary>
		/// User record whose per-area fields are shorts, while Print, Settings and Backup are plain
		/// flags.
		/// </summary>
		private class Users
		{
			public string		Name;
			public string		Password;
			public short        Administrator;
			public short    	Customer;
			public short		Product;
			public short		Order;
			public short        Bill;
			public bool		    Print;
			public bool		    Settings;
			public bool		    Backup;
			/// <summary>
			/// A new instance has empty name and password, zero in every short field and false in
			/// every flag.
			/// </summary>
			public Users()
			{
				string n	= "";
				Name		= n;
				Password	= n;
				Administrator	= 0;
				Customer	= 0;
				Product		= 0;
				Order		= 0;
				Bill		= 0;
				Print		= false;
				Settings	= false;
				Backup		= false;
			}
			/// <summary>
			/// Copies all ten fields from the given instance, with Administrator assigned after
			/// Customer; that order makes no difference because each field is independent.
			/// </summary>
			public void Copy(Users copy)
			{
				Name		= copy.Name;
				Password	= copy.Password;
				Customer	= copy.Customer;
				Administrator = copy.Administrator;
				Product		= copy.Product;
				Order		= copy.Order;
				Bill		= copy.Bill;
				Print		= copy.Print;
				Settings	= copy.Settings;
				Backup		= copy.Backup;
			}
		}

		private partial class Users2
		{
			/// <summary>
			/// Each entity area (customer, template, order, bill, payment, verification, company,
			/// ticket, document, offer) has four UserAccess fields for read, save new, save changes
			/// and delete; some areas also carry a maximum search result count.
			/// </summary>
			public string		UserName;
			public string		FullName;
			public string		Password;
			public bool		    Admin;
			public short		PasswordCriteria;
			public UserAccess	CustomerRead;
			public UserAccess	CustomerSaveNew;
			public UserAccess	CustomerSaveChanges;
			public UserAccess	CustomerDelete;
			public int		CustomerMaxSearchResults;
			public UserAccess	TemplateRead;
			public UserAccess	TemplateSaveNew;
			public UserAccess	TemplateSaveChanges;
			public UserAccess	TemplateDelete;
			public UserAccess	OrderRead;
			public UserAccess	OrderSaveNew;
			public UserAccess	OrderSaveChanges;
			public UserAccess	OrderDelete;
			public int		OrderMaxSearchResults;
			public UserAccess	BillRead;
			public UserAccess	BillSaveNew;
			public UserAccess	BillSaveChanges;
			public UserAccess	BillDelete;
			public int		BillMaxSearchResults;
			public UserAccess	PaymentRead;
			public UserAccess	PaymentSaveNew;
			public UserAccess	PaymentSaveChanges;
			public UserAccess	PaymentDelete;
			public int		PaymentMaxSearchResults;
			public UserAccess	VerificationRead;
			public UserAccess	VerificationSaveNew;
			public UserAccess	VerificationSaveChanges;
			public UserAccess	VerificationDelete;
			public UserAccess	CompanyRead;
			public UserAccess	CompanySaveNew;
			public UserAccess	CompanySaveChanges;
			public UserAccess	CompanyDelete;
			public UserAccess	TicketRead;
			public UserAccess	TicketSaveNew;
			public UserAccess	TicketSaveChanges;
			public UserAccess	TicketDelete;
			public UserAccess	DocumentRead;
			public UserAccess	DocumentSaveNew;
			public UserAccess	DocumentSaveChanges;
			public UserAccess	DocumentDelete;
			public int		DocumentMaxSearchResults;
			public UserAccess	OfferRead;	
			public UserAccess	OfferSaveNew;
			public UserAccess	OfferSaveChanges;	
			public UserAccess	OfferDelete;	
			public int		OfferMaxSearchResults;

			/// <summary>
			/// From here on the record holds plain on/off permissions plus a set of Log flags named
			/// after the kinds of operation.
			/// </summary>
			public bool		Print;
			public bool		Settings;
			public bool		Backup;
			public bool		BackupRemote;
			public bool		PrintTemplate;
			public bool		MassUpdate;
			public bool		Export;
			public bool		Email;
			public bool		ChangePassword;
			public bool		LogSelect;
			public bool		LogMultiSelect;
			public bool		LogUpdate;
			public bool		LogMultiUpdate;
			public bool		LogInsert;
			public bool		LogMultiInsert;
			public bool		LogDelete;
			public bool		LogMultiDelete;
			public bool		LogExport;
			public bool		LogPrint;
			public bool		LogEmail;
			/// <summary>
			/// A new instance grants nothing: every UserAccess field starts at None and every flag
			/// starts at false.
			/// </summary>
			public Users2()
			{
				string n		= "";
				UserName		= n;
				FullName		= n;
				Password		= n;
				Admin			= false;
				PasswordCriteria	= 0;
				CustomerRead		= UserAccess.None;
				CustomerSaveNew	= UserAccess.None;
				CustomerSaveChanges	= UserAccess.None;
				CustomerDelete		= UserAccess.None;
				// The search limits start at 1, not 0, so a default record still allows one result
				// per search.
				CustomerMaxSearchResults = 1;
				TemplateRead		= UserAccess.None;
				TemplateSaveNew	= UserAccess.None;
				TemplateSaveChanges	= UserAccess.None;
				TemplateDelete		= UserAccess.None;
				OrderRead		= UserAccess.None;
				OrderSaveNew		= UserAccess.None;
				OrderSaveChanges	= UserAccess.None;
				OrderDelete		= UserAccess.None;
				OrderMaxSearchResults = 1;
				BillRead		= UserAccess.None;
				BillSaveNew		= UserAccess.None;
				BillSaveChanges	= UserAccess.None;
				BillDelete		= UserAccess.None;
				BillMaxSearchResults = 1;
				PaymentRead		= UserAccess.None;
				PaymentSaveNew	= UserAccess.None;
				PaymentSaveChanges	= UserAccess.None;
				PaymentDelete		= UserAccess.None;
				PaymentMaxSearchResults = 1;
				VerificationRead	= UserAccess.None;
				VerificationSaveNew	= UserAccess.None;
				VerificationSaveChanges= UserAccess.None;
				VerificationDelete	= UserAccess.None;
				CompanyRead		= UserAccess.None;
				CompanySaveNew	= UserAccess.None;
				CompanySaveChanges	= UserAccess.None;
				CompanyDelete		= UserAccess.None;
				TicketRead		= UserAccess.None;
				TicketSaveNew		= UserAccess.None;
				TicketSaveChanges	= UserAccess.None;
				TicketDelete		= UserAccess.None;
				DocumentRead		= UserAccess.None;
				DocumentSaveNew	= UserAccess.None;
				DocumentSaveChanges	= UserAccess.None;
				DocumentDelete		= UserAccess.None;
				DocumentMaxSearchResults = 1;
				OfferRead		= UserAccess.None;
				OfferSaveNew		= UserAccess.None;
				OfferSaveChanges	= UserAccess.None;
				OfferDelete		= UserAccess.None;
				OfferMaxSearchResults= 1;

				Print			= false;
				Settings		= false;
				Backup			= false;
				BackupRemote		= false;
				PrintTemplate		= false;
				MassUpdate		= false;
				Export			= false;
				Email			= false;
				ChangePassword		= false;
				LogSelect		= false;
				LogMultiSelect		= false;
				LogUpdate		= false;
				LogMultiUpdate		= false;
				LogInsert		= false;
				LogMultiInsert		= false;
				LogDelete		= false;
				LogMultiDelete		= false;
				LogExport		= false;
				LogPrint		= false;
				LogEmail		= false;
			}
		}

		#endregion DataClasses

		#region CalculateLabelsAndSheets

		/// <summary>
		/// Estimates how many sheets the print will use and writes the label count and sheet count
		/// into their text boxes. Any conversion or overflow failure puts "?" in the sheet box and
		/// returns early.
		/// </summary>
		private void RecalculateLabelsAndSheets()
		{
			// ProcessStart and ProcessStop bracket only the CountLabels call; ProcessStop runs
			// before the early returns below, so none of those returns can skip it.
			ProcessStart();

			int nCountLabels			= CountLabels();
			int nTotalLabels			= 0;
			int nLabelPosition			= 0;
			int nDocuments				= 1;
			double nCalculatedDocuments	= 1;
			// The label count is written before any parsing, so it stays visible even when the
			// sheet estimate ends up as "?".
			textBoxCountLabels.Text		= nCountLabels.ToString();
			ProcessStop();
			// Labels per sheet is rows times columns; for example 8 rows by 3 columns gives 24.
			try {nTotalLabels			= Convert.ToInt32(textBoxNumberOfLabelsY.Text) * Convert.ToInt32(textBoxNumberOfLabelsX.Text);}
			catch (Exception) {textBoxCountSheets.Text = "?";return;}
			try
			{
				// Turns the start row and column into the number of label positions used up before
				// the first printed label: columns times (startY - 1) + startX - 1. With 3
				// columns, starting at row 2, column 2 gives 3*1 - 1 = 2, then 2 + 2 = 4 skipped
				// positions.
				int nStartLine			= Convert.ToInt32(textBoxStartY.Text) - 1;
				int nLabelstoSkip		= Convert.ToInt32(textBoxNumberOfLabelsX.Text) * nStartLine - 1;
				nLabelPosition			= Convert.ToInt32(textBoxStartX.Text) + nLabelstoSkip;
			}
			catch (Exception) {textBoxCountSheets.Text = "?";return;}
			try
			{
				// A sheet size of zero makes this division produce Infinity or NaN, and the
				// Convert.ToInt32 call then throws OverflowException, which the catch below turns
				// into "?".
				nCalculatedDocuments	= Convert.ToDouble(nLabelPosition + nCountLabels) / Convert.ToDouble(nTotalLabels);
				// Convert.ToInt32 rounds to the nearest integer, with halves going to the even
				// number, so the next line is needed to round up. With 4 skipped plus 50 labels on
				// 24 per sheet, 54/24 = 2.25 rounds to 2.
				nDocuments				= Convert.ToInt32(nCalculatedDocuments);
			}
			catch (Exception) {textBoxCountSheets.Text = "?";return;}
			// Bumps the rounded value whenever it fell below the exact quotient, which gives the
			// ceiling: 2 < 2.25 becomes 3 sheets, while 2.6 already rounds to 3 and stays 3.
			if (Convert.ToDouble(nDocuments) < nCalculatedDocuments) nDocuments++;
			textBoxCountSheets.Text		= nDocuments.ToString();
		}

		private void radioButtonDistinct_CheckedChanged(object sender, System.EventArgs e)
		{
			// Recalculates only while this radio button has focus, so a Checked change made from
			// code while focus is elsewhere does not trigger an update through this handler.
			if(radioButtonDistinct.Focused == true)
			{
				RecalculateLabelsAndSheets();
			}		
		}

		#endregion 

		#region ValidateDocument

		/// <summary>
		/// Returns false when the user declines to print zero customers, or when the summed margins
		/// exceed the document size. Returns true otherwise.
		/// </summary>
		private bool ValidateDocument()
		{
			// Compares the displayed count text, not a fresh count, so the result depends on
			// RecalculateLabelsAndSheets having run since the settings last changed.
			if (textBoxCountLabels.Text.Trim() == "0")
			{
				string sMessage;
				if (selectedLanguage == "en")
					sMessage	= "The number of customers is 0. Do you want to continue anyway?";
				else if (selectedLanguage == "no")
					sMessage	= "Antall kunder er 0. Vil du fortsette uansett?";
				else if (selectedLanguage == "de")
					sMessage	= "Antallet af kunder er 0. Vil du fortsætte alligevel?";	
				else if (selectedLanguage == "fi")
					sMessage	= "Asiakkaita on 0. Haluatko jatkaa joka tapauksessa?";
				else
					sMessage	= "Antal kunder är 0. Vill du fortsätta ändå?";
				// Answering No cancels; answering Yes continues to the margin checks even though
				// nothing would be printed.
				if (MessageBox.Show(this, sMessage, GetMessageTitle(sMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					return false;
			}

			// These conversions have no try/catch, unlike the recalculation, so non-numeric text
			// in any of these boxes raises a FormatException to the caller.
			int nNumberOfLabelsX	= Convert.ToInt32(textBoxNumberOfLabelsX.Text);
			int nNumberOfLabelsY	= Convert.ToInt32(textBoxNumberOfLabelsY.Text);

			// Only margins are summed here: each label's left and right margins times the column
			// count, plus the document's own margins. For example (2+2)*3 + 5 + 5 = 22 mm is
			// checked against the width.
			int nStackWidth			= 0;
			int nStackHeight		= 0;
			nStackWidth				+= Convert.ToInt32(textBoxLabelMarginXLeft.Text);
			nStackWidth				+= Convert.ToInt32(textBoxLabelMarginXRight.Text);
			nStackWidth				*= nNumberOfLabelsX;
			nStackWidth				+= Convert.ToInt32(textBoxDocumentMarginXRight.Text);
			nStackWidth				+= Convert.ToInt32(textBoxDocumentMarginXLeft.Text);
			// Vertical counterpart: the upper and lower label margins times the row count, plus
			// the document's lower and upper margins.
			nStackHeight			+= Convert.ToInt32(textBoxLabelMarginYUpper.Text);
			nStackHeight			+= Convert.ToInt32(textBoxLabelMarginYLower.Text);
			nStackHeight			*= nNumberOfLabelsY;
			nStackHeight			+= Convert.ToInt32(textBoxDocumentMarginYLower.Text);
			nStackHeight			+= Convert.ToInt32(textBoxDocumentMarginYUpper.Text);
			// Uses a strict comparison, so margins exactly equal to the width pass. The width
			// check runs first, and the height check is reached only if the width check passes.
			if (nStackWidth > Convert.ToInt32(textBoxDocumentSizeWidth.Text))
			{
				string sMessage;
				if (selectedLanguage == "en")
					sMessage	= "The total horizontal margin ("	+ nStackWidth.ToString()  + " mm) s greater than the total width ("  + textBoxDocumentSizeWidth.Text.Trim()  + " mm) of the document.";
				else if (selectedLanguage == "no")
					sMessage	= "Den totale horisontale marginalen ("	+ nStackWidth.ToString()  + " mm) er større enn dokumentets totale bredde (" + textBoxDocumentSizeWidth.Text.Trim()   + " mm).";
				else if (selectedLanguage == "de")
					sMessage	= "Den samlede vandrette margen ("	+ nStackWidth.ToString()  + " mm) er større end dokumentets samlede bredde (" + textBoxDocumentSizeWidth.Text.Trim()   + " mm).";
				else if (selectedLanguage == "fi")
					sMessage	=  "Koko vaakasuora marginaali ("		+ nStackWidth.ToString()  + " mm) on suurempi kuin asiakirjan kokonaisleveys (" + textBoxDocumentSizeWidth.Text.Trim()   + " mm).";
				else
					sMessage	=  "Den totala horisontella marginalen ("	+ nStackWidth.ToString()  + " mm) är större än totala vidden ("  + textBoxDocumentSizeWidth.Text.Trim()  + " mm) på dokumentet.";

				// This warning and the one below are shown without the owner window that the
				// zero-customer question passes.
				MessageBox.Show(sMessage, GetMessageTitle(sMessage), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			// Same rule for height: the check fails only when the summed vertical margins exceed
			// the height entered.
			if (nStackHeight > Convert.ToInt32(textBoxDocumentSizeHeight.Text))
			{
				string sMessage;
				if (selectedLanguage == "en")
					sMessage	= "The total vertical margin ("	+ nStackHeight.ToString()  + " mm) s greater than the total height ("  + textBoxDocumentSizeHeight.Text.Trim()  + " mm) of the document.";
				else if (selectedLanguage == "no")
					sMessage	= "Den totale vertikale marginalen ("	+ nStackHeight.ToString()  + " mm) er større enn dokumentets totale høyden ("  + textBoxDocumentSizeHeight.Text.Trim()  + " mm).";
				else if (selectedLanguage == "de")
					sMessage	= "Den samlede lodrette margen ("	+ nStackHeight.ToString()  + " mm) er større end dokumentets samlede højde (" + textBoxDocumentSizeHeight.Text.Trim()  + " mm).";
				else if (selectedLanguage == "fi")
					sMessage	=  "Koko pystysuora marginaali ("		+ nStackHeight.ToString() + " mm) on suurempi kuin asiakirjan kokonaiskorkeus ("+ textBoxDocumentSizeHeight.Text.Trim()  + " mm).";
				else
					sMessage	=  "Den totala vertikala marginalen ("	+ nStackHeight.ToString() + " mm) är större än totala höjden ("+ textBoxDocumentSizeHeight.Text.Trim()  + " mm) på dokumentet.";

				MessageBox.Show(sMessage, GetMessageTitle(sMessage), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		#endregion ValidateDocument

		#region Events

		/// <summary>
		/// Print and Preview are enabled only while the label template combo box shows non-empty
		/// text.
		/// </summary>
		private void ValidateForm()
		{
			if(comboBoxPrintLabel.Text != "")
			{
				buttonPrint.Enabled = true;
				buttonPreview.Enabled = true;
			}
			else
			{
				buttonPrint.Enabled = false;
				buttonPreview.Enabled = false;
			}
		}

		/// <summary>
		/// Re-evaluates the button state each time a template is picked from the list.
		/// </summary>
		private void comboBoxPrintLabel_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ValidateForm();		
		}

		#endregion

		#region SetSelectedLanguage

		/// <summary>
		/// The parameter hides the form's selectedLanguage field, so these captions follow the
		/// argument while ValidateDocument's messages follow the field. Each branch sets the same
		/// set of controls, and any other code, including null, lands in the last branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				// English captions; the margin and size labels include "(mm)" to match the
				// millimetre values used by ValidateDocument.
				buttonPrint.Text = "Print";
				buttonPreview.Text = "Preview";
				radioButtonNotDistinct.Text = "Print one label per row";
				radioButtonDistinct.Text = "Print one label per customer";
				labelPrintLabel.Text = "Label template";
				this.groupBoxDocument.Text = "Document margins";
				this.labelDocumentMarginYLower.Text = "Lower (mm)";
				this.labelDocumentMarginYUpper.Text = "Upper (mm)";
				this.labelDocumentMarginXRight.Text = "Right (mm)";
				this.labelDocumentMarginXLeft.Text = "Left (mm)";
				this.groupBoxLabel.Text = "Label margins";
				this.labelLabelMarginYLower.Text = "Lower (mm)";
				this.labelLabelMarginYUpper.Text = "Upper (mm)";
				this.labelLabelMarginXRight.Text = "Right (mm)";
				this.labelLabelMarginXLeft.Text = "Left (mm)";
				this.labelDocumentSizeHeight.Text = "Height (mm)";
				this.labelDocumentSizeWidth.Text = "Width (mm)";
				this.groupBoxNumberOfLabels.Text = "Number of labels per sheet";
				this.labelNumberOfLabelsY.Text = "Vertically";
				this.labelNumberOfLabelsX.Text = "Horizontally";
				this.groupBoxDocumentSize.Text = "Document size";
				this.groupBoxStart.Text = "Start on label";
				this.labelStartY.Text = "Vertically";
				this.labelStartX.Text = "Horizontally";
				this.checkBoxMaxTextLength.Text = "Limit text length per line to";
				this.buttonClose.Text = "Close";
				this.groupBoxCount.Text = "Estimated number with current settings";
				this.labelCountLabels.Text = "Labels";
				this.labelCountDocuments.Text = "Sheets";
				this.checkBoxAutoDecreaseSize.Text = "Reduce font size if necessary";
				Text = "Print labels";
			}
			else if (selectedLanguage == "no")
			{
				// Captions for the "no" code.
				buttonPrint.Text = "Skriv ut";
				buttonPreview.Text = "Forhåndsvisning";
				radioButtonNotDistinct.Text = "Skriv ut en etikett per rad";
				radioButtonDistinct.Text = "Skriv ut en etikett per kunde";
				labelPrintLabel.Text = "Etikettmal";
				this.groupBoxDocument.Text = "Dokumentmarginer";
				this.labelDocumentMarginYLower.Text = "Nedre (mm)";
				this.labelDocumentMarginYUpper.Text = "Øvre (mm)";
				this.labelDocumentMarginXRight.Text = "Høyre (mm)";
				this.labelDocumentMarginXLeft.Text = "Venstre (mm)";
				this.groupBoxLabel.Text = "Etikettmarginer";
				this.labelLabelMarginYLower.Text = "Nedre (mm)";
				this.labelLabelMarginYUpper.Text = "Øvre (mm)";
				this.labelLabelMarginXRight.Text = "Høyre (mm)";
				this.labelLabelMarginXLeft.Text = "Venstre (mm)";
				this.labelDocumentSizeHeight.Text = "Høyde (mm)";
				this.labelDocumentSizeWidth.Text = "Bredde (mm)";
				this.groupBoxNumberOfLabels.Text = "Antall etiketter per ark";
				this.labelNumberOfLabelsY.Text = "Vertikalt";
				this.labelNumberOfLabelsX.Text = "Horisontalt";
				this.groupBoxDocumentSize.Text = "Dokumentstørrelse";
				this.groupBoxStart.Text = "Start på etikett";
				this.labelStartY.Text = "Vertikalt";
				this.labelStartX.Text = "Horisontalt";
				this.checkBoxMaxTextLength.Text = "Begrens tekstlengde per linje til";
				this.buttonClose.Text = "Lukk";
				this.groupBoxCount.Text = "Anslått nummer med gjeldende innstillinger";
				this.labelCountLabels.Text = "Etiketter";
				this.labelCountDocuments.Text = "Ark";
				this.checkBoxAutoDecreaseSize.Text = "Reduser skriftstørrelsen hvis nødvendig";
				Text = "Skriv ut etiketter";
			}
			else if (selectedLanguage == "de")
			{
				// Captions for the "de" code, written in the same Scandinavian wording style as
				// the surrounding branches.
				buttonPrint.Text = "Udskrivning";
				buttonPreview.Text = "Eksempel";
				radioButtonNotDistinct.Text = "Udskriv en etiket per række";
				radioButtonDistinct.Text = "Udskriv en etiket per kunde";
				labelPrintLabel.Text = "Etikettskabelon";
				this.groupBoxDocument.Text = "Dokumentmarginer";
				this.labelDocumentMarginYLower.Text = "Nedre (mm)";
				this.labelDocumentMarginYUpper.Text = "Øvre (mm)";
				this.labelDocumentMarginXRight.Text = "Høyre (mm)";
				this.labelDocumentMarginXLeft.Text = "Venstre (mm)";
				this.groupBoxLabel.Text = "Etiketmarginer";
				this.labelLabelMarginYLower.Text = "Nedre (mm)";
				this.labelLabelMarginYUpper.Text = "Øvre (mm)";
				this.labelLabelMarginXRight.Text = "Høyre (mm)";
				this.labelLabelMarginXLeft.Text = "Venstre (mm)";
				this.labelDocumentSizeHeight.Text = "Højde (mm)";
				this.labelDocumentSizeWidth.Text = "Bredde (mm)";
				this.groupBoxNumberOfLabels.Text = "Antal etiketter per ark";
				this.labelNumberOfLabelsY.Text = "Lodret";
				this.labelNumberOfLabelsX.Text = "Vandret";
				this.groupBoxDocumentSize.Text = "Dokumentstørrelse";
				this.groupBoxStart.Text = "Start på etiket";
				this.labelStartY.Text = "Lodret";
				this.labelStartX.Text = "Vandret";
				this.checkBoxMaxTextLength.Text = "Begræns tekstlængde per linje til";
				this.buttonClose.Text = "Lukk";
				this.groupBoxCount.Text = "Estimeret nummer med aktuelle indstillinger";
				this.labelCountLabels.Text = "Etiketter";
				this.labelCountDocuments.Text = "Ark";
				this.checkBoxAutoDecreaseSize.Text = "Reducer skriftstørrelse, hvis nødvendigt";
				Text = "Udskriv etiketter";
			}
			else if (selectedLanguage == "fi")
			{
				// Captions for the "fi" code; several labels in this branch reuse the Swedish
				// margin and size words.
				buttonPrint.Text = "Skriv ut";
				buttonPreview.Text = "Esikatselu";
				radioButtonNotDistinct.Text = "Tulosta tarra riviä kohden";
				radioButtonDistinct.Text = "Tulosta etiketti asiakkaalta";
				labelPrintLabel.Text = "XXXX";
				this.groupBoxDocument.Text = "Asiakirjan marginaalit";
				this.labelDocumentMarginYLower.Text = "Undre (mm)";
				this.labelDocumentMarginYUpper.Text = "Övre (mm)";
				this.labelDocumentMarginXRight.Text = "Höger (mm)";
				this.labelDocumentMarginXLeft.Text = "Vänster (mm)";
				this.groupBoxLabel.Text = "Merkin marginaalit";
				this.labelLabelMarginYLower.Text = "Undre (mm)";
				this.labelLabelMarginYUpper.Text = "Övre (mm)";
				this.labelLabelMarginXRight.Text = "Höger (mm)";
				this.labelLabelMarginXLeft.Text = "Vänster (mm)";
				this.labelDocumentSizeHeight.Text = "Höjd (mm)";
				this.labelDocumentSizeWidth.Text = "Bredd (mm)";
				this.groupBoxNumberOfLabels.Text = "Tarrojen määrä arkille";
				this.labelNumberOfLabelsY.Text = "Pystysuoraan";
				this.labelNumberOfLabelsX.Text = "XXXX";
				this.groupBoxDocumentSize.Text = "Asiakirjan koko";
				this.groupBoxStart.Text = "Aloita etiketissä";
				this.labelStartY.Text = "Pystysuoraan";
				this.labelStartX.Text = "XXXX";
				this.checkBoxMaxTextLength.Text = "Rajoita tekstin pituus riviä kohden";
				this.buttonClose.Text = "Kiinni";
				this.groupBoxCount.Text = "Arvioitu luku nykyisillä asetuksilla";
				this.labelCountLabels.Text = "Tarrat";
				this.labelCountDocuments.Text = "Arkki";
				this.checkBoxAutoDecreaseSize.Text = "Pienennä kirjasinkokoa tarvittaessa";
				Text = "Tulosta tarrat";
			}		
			else
			{
				// Fallback branch in Swedish for every code not matched above.
				buttonPrint.Text = "Skriv ut";
				buttonPreview.Text = "Förhandsvisning";
				radioButtonNotDistinct.Text = "Skriv ut en etikett per rad";
				radioButtonDistinct.Text = "Skriv ut en etikett per kund";
				labelPrintLabel.Text = "Etikettmall";
				this.groupBoxDocument.Text = "Dokumentmarginaler";
				this.labelDocumentMarginYLower.Text = "Undre (mm)";
				this.labelDocumentMarginYUpper.Text = "Övre (mm)";
				this.labelDocumentMarginXRight.Text = "Höger (mm)";
				this.labelDocumentMarginXLeft.Text = "Vänster (mm)";
				this.groupBoxLabel.Text = "Etikettmarginaler";
				this.labelLabelMarginYLower.Text = "Undre (mm)";
				this.labelLabelMarginYUpper.Text = "Övre (mm)";
				this.labelLabelMarginXRight.Text = "Höger (mm)";
				this.labelLabelMarginXLeft.Text = "Vänster (mm)";
				this.labelDocumentSizeHeight.Text = "Höjd (mm)";
				this.labelDocumentSizeWidth.Text = "Bredd (mm)";
				this.groupBoxNumberOfLabels.Text = "Antal etiketter per ark";
				this.labelNumberOfLabelsY.Text = "Vertikalt";
				this.labelNumberOfLabelsX.Text = "Horisontellt";
				this.groupBoxDocumentSize.Text = "Dokumentstorlek";
				this.groupBoxStart.Text = "Starta på etikett";
				this.labelStartY.Text = "Vertikalt";
				this.labelStartX.Text = "Horisontellt";
				this.checkBoxMaxTextLength.Text = "Begränsa textlängden per rad till";
				this.buttonClose.Text = "Stäng";
				this.groupBoxCount.Text = "Beräknat antal med nuvarande inställningar";
				this.labelCountLabels.Text = "Etiketter";
				this.labelCountDocuments.Text = "Ark";
				this.checkBoxAutoDecreaseSize.Text = "Förminska typsnittstorleken vid behov";
				Text = "Skriv ut etiketter";
			}
		}

		#endregion SetSelectedLanguage

		#region ConstructorDestructor

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// The nested finally blocks make base.Dispose run even if DisposeComponents throws,
			// and timerWait is disposed even if base.Dispose throws. On the finalizer path only
			// the base class runs, and managed members are left alone.
			if(disposing)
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
				base.Dispose(false);
		}

		#endregion ConstructorDestructor
	}
}
