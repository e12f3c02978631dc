/*
 * Sets the startup state that the rest of this partial form class reads. It sets the program name,
 * version and build date, the pipe settings, the folder paths built from mainDirectory, the retry
 * limits and the text colors. It also gives empty defaults to the server, client, print, PDF,
 * email and standard-text fields, and finds the decimal separator of the current culture. It then
 * picks one set of display strings from the language code returned by GetSelectedLanguage, and
 * builds the 49-entry mainDatabaseTable array, giving each entry a fixed Name by index and a
 * ShowName in that language. The steps depend on order: mainDirectory must already be set, and the
 * strStandard texts are filled before entries copy them into ShowName.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CancelConfirmAgreement : Form
    {
        #region DeclareCommonParameters

        /// <summary>
        /// Takes no arguments and returns nothing; every result lands in a field of the class.
        /// Calling it again sets each field it touches back to these values and replaces
        /// toolTipListView and mainDatabaseTable with new objects. Both language switches below
        /// compare the same selectedLanguage value, so display strings and table names always come
        /// from the same language branch.
        /// </summary>
        private void DeclareCommonParameters()
        {
            // Holds the number 1.9 as text in the current culture. The decimal-separator test
            // further down searches this text.
            string tempString;
            // Never changes from true. Each "Contains(...) == boolStringCheck" test below
            // therefore acts as a plain Contains test.
            bool boolStringCheck = true;

            // *********************************************************************
            // Set program version
            // *********************************************************************
            thisProgramName                                 = "EconExact";
            // Kept as a plain string; nothing in this method parses or compares it.
            thisProgramVersion                              = "1.2.5.6";
            // The fixed build date is built inside a try. If the DateTime constructor rejects its
            // year, month or day, the catch below still leaves thisProgramVersionDate with a value
            // instead of letting the exception escape.
            try
            {
                // Convert.ToInt32 on an int returns the same int, so this is the same as passing
                // the three literals directly. The DateTime constructor throws
                // ArgumentOutOfRangeException for an impossible day or month, which the catch
                // handles.
                DateTime dateVerson = new DateTime(Convert.ToInt32(2021), Convert.ToInt32(3), Convert.ToInt32(12));
                // .Date drops the time of day. A value built from year, month and day is already
                // at midnight, so the result equals dateVerson.
                thisProgramVersionDate                      = dateVerson.Date;
            }
            catch (Exception)
            {
                // Fallback path, reached only if building the fixed date threw. It reads the local
                // clock at the moment of the call.
                DateTime currentDate                        = DateTime.Now;
                // Unlike the try branch, this value is not passed through .Date. It keeps the
                // current time of day, moved back ten years. AddYears adjusts 29 February to 28
                // February when the target year is not a leap year.
                thisProgramVersionDate                      = currentDate.AddYears(-10);
            }
            // Set unconditionally to true; no branch here ever leaves it false.
            releaseVersion                                  = true;

            // *********************************************************************
            // Server pipe and password must be the same for server and client application
            // *********************************************************************
            serverKey                                       = "SERVER_KEY_PLACEHOLDER";
            // As the section comment says, the server and client must use the same pipe name and
            // key. Changing this value in one program and not the other leaves them unable to find
            // each other.
            serverPipe                                      = "EconExact1";

            // *********************************************************************
            // Declare directories
            // *********************************************************************
            userDefinedServerKey                            = "";
            // Each folder is mainDirectory plus a fixed subfolder name and a trailing backslash,
            // so a file name can be appended straight after. The join adds no separator of its
            // own. If mainDirectory is "X\\", formDirectory is "X\\Form\\", but if it is "X" the
            // result is "XForm\\". If mainDirectory is null, C# concatenation treats it as empty
            // and the path becomes the relative "Form\\".
            formDirectory                                   = mainDirectory + "Form\\";
            tempDirectory                                   = mainDirectory + "Temp\\";
            // Same pattern as the line above: the Server subfolder of mainDirectory, with a
            // trailing backslash.
            serverDirectory                                 = mainDirectory + "Server\\";
            binDirectory                                    = mainDirectory + "BIN\\";
            resourcesDirectory                              = mainDirectory + "Resources\\";
            exeDirectory                                    = mainDirectory + "EXE\\";
            // Database files get their own subfolder, separate from the backup folder set next.
            // Changing either path here moves where every user of these fields looks.
            databaseDirectory                               = mainDirectory + "Databases\\";
            backupDirectory                                 = mainDirectory + "Backups\\";
            templateDirectory                               = mainDirectory + "Templates\\";
            // The field name and the folder name differ here: webDirectory points to the subfolder
            // COM. Code using webDirectory ends up in that folder.
            webDirectory                                    = mainDirectory + "COM\\";

            // ******************************************************
            // Declare number of attempts to save 
            // ******************************************************
            maxLoadAttempts                                 = 3;
            // Loading and saving each allow three attempts; the load limit is set on the line just
            // above.
            maxSaveAttempts                                 = 3;
            // One shared wait value is used between load and save attempts alike. The unit depends
            // on the retry code that reads it, so changing it affects both operations.
            timeBetweenSaveLoad                             = 500;

            // ******************************************************
            // Set color standards
            // ******************************************************  
            colorChangedText                                = System.Drawing.Color.DarkGreen;
            // The three text colors tell apart the states a field can be in: edited but not yet
            // saved, saved, and invalid. A form that recolors its text must use these fields for
            // the states to match across forms.
            colorSavedText                                  = System.Drawing.Color.Black;
            colorInvalidText                                = System.Drawing.Color.DarkRed;

            // ******************************************************
            // Server declarations
            // ******************************************************
            boolLocalServer                                 = false;
            // The server name, connection name, user name and password all start empty, and
            // boolLocalServer, set just above, starts false. Nothing in this method fills them in.
            currentServer                                   = "";
            currentConnectionName                           = "";
            currentUserName                                 = "";
            currentUserPassword                             = "";

            // ******************************************************
            // Client declarations
            // ******************************************************
            boolTcpClient                                   = false;
            // The client starts with TCP off, no address and port 0. Port 0 is not a usable remote
            // port, so these values only mark the settings as unset.
            currentTcpIPAdress                              = "";
            currentTcpPort                                  = 0;

            // ******************************************************
            // Common declarations
            // ******************************************************
            toolTipListView                                 = new ToolTip();

            // ******************************************************
            // General declarations
            // ******************************************************
            strHistorySqlQuery                              = "";
            // Connection attempts are counted from 0, with a ceiling of 6 on the next line.
            // Resetting the counter here means each call to this method starts a fresh count.
            connectionAttempt                               = 0;
            maxConnectionAttempt                            = 6;
            useAdvancedFileSettings                         = false;
            fileNameFileSettings                            = "";
            fileNameFileUsers                               = "";
            localIpAddress                                  = "";
            // Machine and user names are read from Environment when this method runs. They show
            // the account and computer of the running process, not any server-side account.
            localMachineName                                = Environment.MachineName;
            localUserName                                   = Environment.UserName;
            // Invariant culture always writes a dot as the decimal mark, for example 1.9 becomes
            // "1.9" whatever the user's regional settings. This keeps numbers for SQL apart from
            // the user's culture, whose separator is found just below.
            cultureSql                                      = System.Globalization.CultureInfo.InvariantCulture;

            // ******************************************************
            // Decimal
            // ******************************************************
            strDecimal                                      = "";
            // Convert.ToString on a double uses the current culture. On a comma culture such as
            // sv-SE this gives "1,9", and on en-US it gives "1.9".
            tempString                                      = Convert.ToString(1.9);
            // Comma check first. For "1,9" this sets strDecimal to ",", and the dot check below
            // finds nothing and leaves it.
            if (tempString.Contains(",") == boolStringCheck)
            {
                strDecimal                                  = ",";
            }
            // Dot check second, so if both characters were present the dot would win. For "1.9"
            // the comma test fails and only this branch sets strDecimal.
            if (tempString.Contains(".") == boolStringCheck)
            {
                strDecimal                                  = ".";
            }

            // ******************************************************
            // Language declaration
            // ******************************************************
            selectedLanguage                                = GetSelectedLanguage();

            // ******************************************************
            // Print file declarations
            // ******************************************************
            saveFileNameBill                                = "";
            // All print file names and paths start empty. Each of bill, reminder, credit bill,
            // customer, agreement and cancel documents, and offers has a name and a path of its
            // own.
            saveFileNameBillRemind                          = "";
            saveFileNameCreditBill                          = "";
            saveFilePathBill                                = "";
            saveFilePathBillRemind                          = "";
            saveFilePathCreditBill                          = "";
            saveFileNameDocumentCustomer                    = "";
            saveFileNameDocumentAgreement                   = "";
            saveFileNameDocumentCancel                      = "";
            saveFilePathDocumentCustomer                    = "";
            saveFilePathDocumentAgreement                   = "";
            saveFilePathDocumentCancel                      = "";
            saveFileNameOffer                               = "";
            saveFilePathOffer                               = "";

            // ******************************************************
            // IText declarations
            // ******************************************************
            pdfUserPassword                                 = "";
            // The PDF password and metadata fields start empty, as does the user password set just
            // above. This method sets no default password or title.
            pdfOwnerPassword                                = "";
            pdfTitle                                        = "";
            pdfAuthor                                       = "";
            pdfSubject                                      = "";
            pdfKeywords                                     = "";

            // ******************************************************
            // Search parameters
            // ******************************************************
            sqlOrderResults                                 = "";

            // ******************************************************
            // Email declarations
            // ******************************************************
            emailSmptServer                                 = "";
            // The port is kept as a string, not a number like currentTcpPort. Any code that needs
            // it as a number has to convert it itself.
            emailPort										= "";
            emailPickupDirectoryLocation                    = "";
            emailFileName                                   = "";
            emailUsername                                   = "";
            emailPassword                                   = "";

            // ******************************************************
            // Culture
            // ******************************************************
            cultureName                                     = "";

            // ******************************************************
            // Specific
            // ******************************************************
            noteFileFolder                                  = "";
            // Note and customer file folders start empty, unlike the directories above, which are
            // built from mainDirectory.
            customerFileFolder                              = "";
            saveFileNameTextDocument                        = "";
            saveFilePathTextDocument                        = "";

            // *********************************************************************
            // Create standards    
            // *********************************************************************
            strStandard_CustomerName                        = "";
            // Every standard text is blanked first, then the language branch below sets the same
            // list of fields again. A field added here without a line in each of the five branches
            // would stay empty for that language.
            strStandard_CustomerNumber                      = "";
            strStandard_OrgNr                               = "";
            strStandard_Order                               = "";
            strStandard_OrderAgreement                      = "";
            strStandard_OrderService                        = "";
            strStandard_OrderFee                            = "";
            strStandard_Bill                                = "";
            strStandard_BillRemind                          = "";
            strStandard_CreditBill                          = "";
            strStandard_Payment                             = "";
            strStandard_Customer                            = "";
            strStandard_OCRfile                             = "";
            strStandard_All                                 = "";
            strStandard_Yes                                 = "";
            strStandard_No                                  = "";
            strStandard_UnknownFormat                       = "";
            strStandard_Message                             = "";
            strStandard_ErrorMessage                        = "";
            strStandard_QuestionMessage                     = "";
            strStandard_CouldNotFindAny                     = "";
            strStandard_ThatMatchesCriteria                 = "";
            strStandard_Bills                               = "";
            strStandard_BillReminds                         = "";
            strStandard_CreditBills                         = "";
            strStandard_Document                            = "";
            strStandard_Documents                           = "";
            strStandard_DocumentAgreement                   = "";
            strStandard_DocumentsAgreement                  = "";
            strStandard_DocumentCustomer                    = "";
            strStandard_DocumentsCustomer                   = "";
            strStandard_DocumentCancel                      = "";
            strStandard_DocumentsCancel                     = "";
            strStandard_Offer                               = "";
            strStandard_Offers                              = "";
            strStandard_Template                            = "";
            strStandard_TemplateService                     = "";
            strStandard_TemplateAgreement                   = "";
            strStandard_TemplateFee                         = "";
            strStandard_CancelConfirm                       = "";
            strStandard_Ticket                              = "";
            strStandard_Tickets                             = "";
            strStandard_Note                                = "";
            strStandard_TableNote                           = "";
            strStandard_Email                               = "";
            strStandard_EmailTemplate                       = "";
            strStandard_NewName                             = "";
            strStandard_Search                              = "";
            strStandard_PrimaryConnection                   = "";
            strStandard_Company                             = "";
            strStandard_OurReference                        = "";
            strStandard_YourReference                       = "";
            strStandard_Verification                        = "";
            strStandard_SearchString                        = "";
            strStandard_Terminated                          = "";
            strStandard_StockTransaction                    = "";
            strStandard_Custom                              = "";
            strStandard_Files                               = "";
            strStandard_TextDocument                        = "";
            strStandard_PrintedFile                         = "";
            strStandard_StoredFileDatabase                  = "";
            strStandard_StoredFileDirectory                 = "";
            strStandard_CreatedFiles                        = "";
            strStandard_None                                = "";

            // The "en" branch. If a string is changed in one branch, the matching line in the
            // other four usually needs the same change, because every branch has the same shape.
            if (selectedLanguage == "en")
            {
                // Several of these texts are copied into mainDatabaseTable ShowName values further
                // down. Changing them also changes how those tables are labelled.
                strStandard_CustomerName                    = "Customer name";
                strStandard_CustomerNumber                  = "Customer number";
                strStandard_OrgNr                           = "Org. number";
                strStandard_Order                           = "Order";
                strStandard_OrderAgreement                  = "Contract order";
                strStandard_OrderService                    = "Product order";
                strStandard_OrderFee                        = "Fee order";
                strStandard_Bill                            = "Invoice";
                strStandard_BillRemind                      = "Reminder";
                strStandard_CreditBill                      = "Credit invoice";
                strStandard_Payment                         = "Payment";
                strStandard_Customer                        = "Customer";
                strStandard_OCRfile                         = "OCR file";
                strStandard_All                             = "All";
                strStandard_Yes                             = "Yes";
                strStandard_No                              = "No";
                strStandard_UnknownFormat                   = "Invalid format";
                strStandard_Message                         = "Message";
                strStandard_ErrorMessage                    = "Error message";
                strStandard_QuestionMessage                 = "Request";
                // The trailing space means text appended directly after this one starts after a
                // gap. strStandard_ThatMatchesCriteria, on the next line, has no leading space.
                strStandard_CouldNotFindAny                 = "Could not find any ";
                strStandard_ThatMatchesCriteria             = "based on selected criteria";
                strStandard_Bills                           = "Invoices";
                strStandard_BillReminds                     = "Reminders";
                strStandard_CreditBills                     = "Credit invoices";
                strStandard_Document                        = "Document";
                strStandard_Documents                       = "Documents";
                strStandard_DocumentAgreement               = "Contract document";
                strStandard_DocumentsAgreement              = "Agreement documents";
                strStandard_DocumentCustomer                = "Customer document";
                strStandard_DocumentsCustomer               = "Customer documents";
                strStandard_DocumentCancel                  = "Termination confirmation";
                strStandard_DocumentsCancel                 = "Termination confirmations";
                strStandard_Offer                           = "Offer / Order";
                strStandard_Offers                          = "Offers / Orders";
                strStandard_Template                        = "Article";
                strStandard_TemplateService                 = "Product template";
                strStandard_TemplateAgreement               = "Contract template";
                strStandard_TemplateFee                     = "Fee template";
                // Holds the same text as strStandard_DocumentCancel above. The two fields are
                // still separate, so changing one does not change the other.
                strStandard_CancelConfirm                   = "Termination confirmation";
                strStandard_Ticket                          = "Ticket";
                strStandard_Tickets                         = "Tickets";
                strStandard_Note                            = "Note";
                strStandard_TableNote                       = "Note";
                strStandard_Email                           = "E-mail";
                strStandard_EmailTemplate                   = "E-mail template";
                // The surrounding dashes make this entry look unlike ordinary names. Code that
                // looks for this entry in a list must compare against this field, not a literal,
                // because the text differs per language.
                strStandard_NewName                         = "---New---";
                strStandard_Search                          = "Search";
                // The hash marks set this entry apart in the same way. The text differs per
                // language, so matching must go through the field.
                strStandard_PrimaryConnection               = "#Primary Connection#";
                strStandard_Company                         = "Company";
                strStandard_OurReference                    = "Our reference";
                strStandard_YourReference                   = "Your reference";
                strStandard_Verification                    = "Verification";
                strStandard_SearchString                    = "Search ...";
                strStandard_Terminated                      = "Canceled";
                strStandard_StockTransaction                = "Transaction";
                strStandard_Custom                          = "Custom";
                strStandard_Files                           = "Files";
                strStandard_TextDocument                    = "Text document";
                strStandard_PrintedFile                     = "Created";
                strStandard_StoredFileDatabase              = "Stored in database";
                strStandard_StoredFileDirectory             = "Stored file system";
                strStandard_CreatedFiles                    = "Created files";
                // The "none" marker differs in its dashes across branches, for example "--None---"
                // here and "---Ingen---" in the "no" branch. Only the field itself gives a
                // reliable comparison.
                strStandard_None                            = "--None---";

            }
            else if (selectedLanguage == "no")
            {
                // The "no" branch. It sets the same 64 fields as the other branches.
                strStandard_CustomerName                    = "Kundenavn";
                strStandard_CustomerNumber                  = "Kundenummer";
                strStandard_OrgNr                           = "Org. nummer";
                strStandard_Order                           = "Ordre";
                strStandard_OrderAgreement                  = "Avtalsordre";
                strStandard_OrderService                    = "Produktordre";
                strStandard_OrderFee                        = "Avgiftsordre";
                strStandard_Bill                            = "Faktura";
                strStandard_BillRemind                      = "Påminnelse";
                strStandard_CreditBill                      = "Kredittfaktura";
                strStandard_Payment                         = "Betaling";
                strStandard_Customer                        = "Kunde";
                strStandard_OCRfile                         = "OCR fil";
                strStandard_All                             = "Alle";
                strStandard_Yes                             = "Ja";
                strStandard_No                              = "Nei";
                strStandard_UnknownFormat                   = "Ugyldig format";
                strStandard_Message                         = "Melding";
                strStandard_ErrorMessage                    = "Feilmelding";
                strStandard_QuestionMessage                 = "Request";
                strStandard_CouldNotFindAny                 = "Fant ingen";
                strStandard_ThatMatchesCriteria             = "Basert på utvalgte kriterier";
                strStandard_Bills                           = "Fakturaer";
                strStandard_BillReminds                     = "Påminnelser";
                strStandard_CreditBills                     = "Kredittfakturaer";
                strStandard_Document                        = "Dokument";
                strStandard_Documents                       = "Dokumenter";
                strStandard_DocumentAgreement               = "Avtaledokument";
                strStandard_DocumentsAgreement              = "Avtaledokumenter";
                strStandard_DocumentCustomer                = "Kundedokument";
                strStandard_DocumentsCustomer               = "Kundedokumenter";
                strStandard_DocumentCancel                  = "Oppsigelsebekreftelse";
                strStandard_DocumentsCancel                 = "Oppsigelsebekreftelser";
                strStandard_Offer                           = "Ordre / Tilbud";
                strStandard_Offers                          = "Ordrer / Tilbud";
                strStandard_Template                        = "Artikkel";
                strStandard_TemplateService                 = "Produktartikkel";
                strStandard_TemplateAgreement               = "Avtaleartikkel";
                strStandard_TemplateFee                     = "Avgiftartikkel";
                strStandard_CancelConfirm                   = "Oppsigelsebekreftelse";
                strStandard_Ticket                          = "Sak";
                strStandard_Tickets                         = "Saker";
                strStandard_Note                            = "Notat";
                strStandard_TableNote                       = "Notat";
                strStandard_Email                           = "E-post";
                strStandard_EmailTemplate                   = "E-postmal";
                // Uses two dashes on each side, while the "en" and "de" branches use three.
                // Comparing against the field, not a fixed string, avoids depending on this.
                strStandard_NewName                         = "--Ny--";
                strStandard_Search                          = "Søk";
                strStandard_PrimaryConnection               = "#Primær tilkobling#";
                strStandard_Company                         = "Bedrift";
                strStandard_OurReference                    = "Vår referanse";
                strStandard_YourReference                   = "Deres referanse";
                strStandard_Verification                    = "Verifikasjon";
                strStandard_SearchString                    = "Søk ...";
                strStandard_Terminated                      = "Avlyst";
                strStandard_StockTransaction                = "Transaksjon";
                strStandard_Custom                          = "Egen";
                strStandard_Files                           = "Filer";
                strStandard_TextDocument                    = "Tekstdokument";
                strStandard_PrintedFile                     = "Opprettet";
                strStandard_StoredFileDatabase              = "Lagret i database";
                strStandard_StoredFileDirectory             = "Lagret i filsystem";
                strStandard_CreatedFiles                    = "Opprettede filer";
                strStandard_None                            = "---Ingen---";

            }
            else if (selectedLanguage == "de")
            {
                // The "de" branch. It is chosen only when GetSelectedLanguage returns exactly
                // "de", since == on strings is case-sensitive and ordinal.
                strStandard_CustomerName                    = "Kundenavn";
                strStandard_CustomerNumber                  = "Kundenummer";
                strStandard_OrgNr                           = "Org. nummer";
                strStandard_Order                           = "Ordre";
                strStandard_OrderAgreement                  = "Aftaleordre";
                strStandard_OrderService                    = "Produktordre";
                strStandard_OrderFee                        = "Gebyrordre";
                strStandard_Bill                            = "Faktura";
                strStandard_BillRemind                      = "Påmindelse";
                strStandard_CreditBill                      = "Kreditfaktura";
                strStandard_Payment                         = "Betaling";
                strStandard_Customer                        = "Kunde";
                strStandard_OCRfile                         = "OCR fil";
                strStandard_All                             = "Alle";
                strStandard_Yes                             = "Ja";
                strStandard_No                              = "Nei";
                strStandard_UnknownFormat                   = "Ugyldigt format";
                strStandard_Message                         = "Meddelelse";
                strStandard_ErrorMessage                    = "Fejlmeddelelse";
                strStandard_QuestionMessage                 = "Anmodning";
                strStandard_CouldNotFindAny                 = "Kunne ikke finde";
                strStandard_ThatMatchesCriteria             = "baseret på udvalgte kriterier";
                strStandard_Bills                           = "Fakturaer";
                strStandard_BillReminds                     = "Påmindelser";
                strStandard_CreditBills                     = "Kreditfakturaer";
                strStandard_Document                        = "Dokument";
                strStandard_Documents                       = "Dokumenter";
                strStandard_DocumentAgreement               = "Aftaledokument";
                strStandard_DocumentsAgreement              = "Aftaledokumenter";
                strStandard_DocumentCustomer                = "Kundedokument";
                strStandard_DocumentsCustomer               = "Kundedokumenter";
                strStandard_DocumentCancel                  = "Opsigelsesbekræftelse";
                strStandard_DocumentsCancel                 = "Opsigelsesbekræftelser";
                strStandard_Offer                           = "Ordre / Tilbud";
                strStandard_Offers                          = "Ordrer / Tilbud";
                strStandard_Template                        = "Artikel";
                strStandard_TemplateService                 = "Produktartikel";
                strStandard_TemplateAgreement               = "Aftaleartikel";
                strStandard_TemplateFee                     = "Gebyrartikel";
                strStandard_CancelConfirm                   = "Opsigelsesbekræftelse";
                strStandard_Ticket                          = "Sag";
                strStandard_Tickets                         = "Sager";
                strStandard_Note                            = "Note";
                strStandard_TableNote                       = "Note";
                strStandard_Email                           = "E-mail";
                strStandard_EmailTemplate                   = "E-mailskabelon";
                strStandard_NewName                         = "---Ny---";
                strStandard_Search                          = "Søg";
                strStandard_PrimaryConnection               = "#Primær forbindelse#";
                strStandard_Company                         = "Selskab";
                strStandard_OurReference                    = "Vores reference";
                strStandard_YourReference                   = "Deres reference";
                strStandard_Verification                    = "Verifikation";
                strStandard_SearchString                    = "Søg ...";
                strStandard_Terminated                      = "Annuleret";
                strStandard_StockTransaction                = "Transaktion";
                strStandard_Custom                          = "Egen";
                strStandard_Files                           = "Filer";
                strStandard_TextDocument                    = "Tekstdokument";
                strStandard_PrintedFile                     = "Oprettet";
                strStandard_StoredFileDatabase              = "Gemt i database";
                strStandard_StoredFileDirectory             = "Gemt i filsystem";
                strStandard_CreatedFiles                    = "Oprettede filer";
                strStandard_None                            = "---Ingen---";
            }
            else if (selectedLanguage == "fi")
            {
                // The "fi" branch, the last language-specific one before the fallback.
                strStandard_CustomerName                    = "Asiakkaan nimi";
                strStandard_CustomerNumber                  = "Asiakasnumero";
                strStandard_OrgNr                           = "Org. numero";
                strStandard_Order                           = "Tilaus";
                strStandard_OrderAgreement                  = "Sopimusjärjestys";
                strStandard_OrderService                    = "Tuotteen tilaus";
                strStandard_OrderFee                        = "Maksutilaus";
                strStandard_Bill                            = "Lasku";
                strStandard_BillRemind                      = "Muistutus";
                strStandard_CreditBill                      = "Luottolaskutus";
                strStandard_Payment                         = "Maksu";
                strStandard_Customer                        = "Asiakas";
                strStandard_OCRfile                         = "OCR-tiedosto";
                strStandard_All                             = "Kaikki";
                strStandard_Yes                             = "Kyllä";
                strStandard_No                              = "Ei";
                strStandard_UnknownFormat                   = "Virheellinen muoto";
                strStandard_Message                         = "Viesti";
                strStandard_ErrorMessage                    = "Virheilmoitus";
                strStandard_QuestionMessage                 = "Request";
                strStandard_CouldNotFindAny                 = "Ei löydy mitään";
                strStandard_ThatMatchesCriteria             = "valittujen kriteerien perusteella";
                strStandard_Bills                           = "Laskut";
                strStandard_BillReminds                     = "Muistutukset";
                strStandard_CreditBills                     = "Luottolaskut";
                strStandard_Document                        = "Asiakirja";
                strStandard_Documents                       = "Dokumentit";
                strStandard_DocumentAgreement               = "Sopimusasiakirja";
                strStandard_DocumentsAgreement              = "Sopimusasiakirjat";
                strStandard_DocumentCustomer                = "Asiakastieto";
                strStandard_DocumentsCustomer               = "Asiakastiedostot";
                strStandard_DocumentCancel                  = "Lopetuksen vahvistus";
                strStandard_DocumentsCancel                 = "Lopetuksen vahvistaminen";
                strStandard_Offer                           = "Tarjous / tilaus";
                strStandard_Offers                          = "Tarjoukset / tilaukset";
                strStandard_Template                        = "Artikkeli";
                strStandard_TemplateService                 = "Tuotemalli";
                strStandard_TemplateAgreement               = "Sopimusmalli";
                strStandard_TemplateFee                     = "Maksumallit";
                strStandard_CancelConfirm                   = "Lopetuksen vahvistus";
                strStandard_Ticket                          = "Lippu";
                strStandard_Tickets                         = "Liput";
                strStandard_Note                            = "Huomaa";
                strStandard_TableNote                       = "Huomaa";
                strStandard_Email                           = "Sähköposti";
                strStandard_EmailTemplate                   = "Sähköpostimalli";
                strStandard_NewName                         = "---Uusi---";
                strStandard_Search                          = "Haku";
                strStandard_PrimaryConnection               = "#Primäärinen yhteys#";
                strStandard_Company                         = "Yritys";
                strStandard_OurReference                    = "Referenssimme";
                strStandard_YourReference                   = "Viitisi";
                strStandard_Verification                    = "Vahvistus";
                strStandard_SearchString                    = "Etsi ...";
                strStandard_Terminated                      = "Peruutettu";
                strStandard_StockTransaction                = "Tapahtuma";
                strStandard_Custom                          = "Mukautettu";
                strStandard_Files                           = "Tiedostot";
                strStandard_TextDocument                    = "Tekstitiedosto";
                strStandard_PrintedFile                     = "Luotu";
                strStandard_StoredFileDatabase              = "Tallennettu tietokantaan";
                strStandard_StoredFileDirectory             = "Tallennettu tiedostojärjestelmä";
                strStandard_CreatedFiles                    = "Luotu tiedosto";
                strStandard_None                            = "---Ei mitään---";
            }
            else
            {
                // Fallback branch, taken for any language code not matched above, including null
                // or empty. These texts are therefore what the program shows whenever the language
                // code is unrecognised.
                strStandard_CustomerName                    = "Kundnamn";
                strStandard_CustomerNumber                  = "Kundnummer";
                strStandard_OrgNr                           = "Organisationsnummer";
                strStandard_Order                           = "Order";
                strStandard_OrderAgreement                  = "Avtalsorder";
                strStandard_OrderService                    = "Produktorder";
                strStandard_OrderFee                        = "Avgift";
                strStandard_Bill                            = "Faktura";
                strStandard_BillRemind                      = "Påminnelse";
                strStandard_CreditBill                      = "Kreditfaktura";
                strStandard_Payment                         = "Inbetalning";
                strStandard_Customer                        = "Kund";
                strStandard_OCRfile                         = "OCR-fil";
                strStandard_All                             = "Alla";
                strStandard_Yes                             = "Ja";
                strStandard_No                              = "Nej";
                strStandard_UnknownFormat                   = "Ogiltigt format";
                strStandard_Message                         = "Meddelande";
                strStandard_ErrorMessage                    = "Felmeddelande";
                strStandard_QuestionMessage                 = "Förfrågan";
                strStandard_CouldNotFindAny                 = "Fann inga";
                strStandard_ThatMatchesCriteria             = "utifrån valda kriteria";
                strStandard_Bills                           = "Fakturor";
                strStandard_BillReminds                     = "Påminnelser";
                strStandard_CreditBills                     = "Kreditfakturor";
                strStandard_Document                        = "Dokument";
                strStandard_Documents                       = "Dokument";
                strStandard_DocumentAgreement               = "Avtalsdokument";
                strStandard_DocumentsAgreement              = "Avtalsdokument";
                strStandard_DocumentCustomer                = "Kunddokument";
                strStandard_DocumentsCustomer               = "Kunddokument";
                strStandard_DocumentCancel                  = "Uppsägningsbekräftelse";
                strStandard_DocumentsCancel                 = "Uppsägningsbekräftelser";
                strStandard_Offer                           = "Offert / Order";
                strStandard_Offers                          = "Offerter / Order";
                strStandard_Template                        = "Artikel";
                strStandard_TemplateService                 = "Produktartikel";
                strStandard_TemplateAgreement               = "Avtalsartikel";
                strStandard_TemplateFee                     = "Avgiftsartikel";
                strStandard_CancelConfirm                   = "Uppsägningsbekräftelse";
                strStandard_Ticket                          = "Ärende";
                strStandard_Tickets                         = "Ärenden";
                // In this branch Note and TableNote get different texts, while every other branch
                // gives both the same text. Table entry 36 takes TableNote; entry 21 gets its own
                // text in the second switch.
                strStandard_Note                            = "Ärendenotering";
                strStandard_TableNote                       = "Notering";
                strStandard_Email                           = "E-post";
                strStandard_EmailTemplate                   = "E-postmall";
                strStandard_NewName                         = "--Ny--";
                strStandard_Search                          = "Sök";
                strStandard_PrimaryConnection               = "#Primär anslutning#";
                strStandard_Company                         = "Företag";
                strStandard_OurReference                    = "Vår referens";
                strStandard_YourReference                   = "Er referens";
                strStandard_Verification                    = "Verifikation";
                strStandard_SearchString                    = "Sök...";
                // Used as the label for cancelled items. The same concept is called "Canceled" in
                // the "en" branch, so matching must go through the field.
                strStandard_Terminated                      = "Makulerad";
                strStandard_StockTransaction                = "Manuell";
                strStandard_Custom                          = "Egen";
                strStandard_Files                           = "Filer";
                strStandard_TextDocument                    = "Textdokument";
                strStandard_PrintedFile                     = "Skapad";
                strStandard_StoredFileDatabase              = "Lagrad i databas";
                strStandard_StoredFileDirectory             = "Lagrad på filsystem";
                strStandard_CreatedFiles                    = "Skapade filer";
                strStandard_None                            = "--Ingen--";
            }

            // *********************************************************************
            // Create main database tables
            // *********************************************************************
            MainDatabaseTables[] mainDatabaseTableArrayMakeResize = new MainDatabaseTables[49];
            // Both names refer to the same array, so the loop below fills the field even though it
            // uses both the local and the field.
            mainDatabaseTable                               = mainDatabaseTableArrayMakeResize;

            // Counter for the fill loop. It starts at 0 so that index 0 also gets an instance.
            int i = 0;
            // The guard keeps the do-while from running on an empty array. A do-while always runs
            // its body at least once, which would throw on element 0 of a zero-length array.
            if (i < mainDatabaseTableArrayMakeResize.Length)
            {
                do
                {
                    // Every slot gets a fresh MainDatabaseTables before .Name and .ShowName are
                    // set below. Without this step a reference-type array would still hold nulls
                    // and the first assignment would throw.
                    mainDatabaseTable[i]                    = new MainDatabaseTables();
                    i++;
                }
                while (i < mainDatabaseTable.Length);
            }

            // Names are fixed by index: 0 to 47 are alphabetical and "Offer" is appended at 48.
            // Code that picks a table by position depends on these indexes, so inserting a name in
            // alphabetical order would shift every later entry.
            mainDatabaseTable[0].Name = "AgreementPost";
            mainDatabaseTable[1].Name = "Bill";
            mainDatabaseTable[2].Name = "BillRemind";
            mainDatabaseTable[3].Name = "Campaign";
            mainDatabaseTable[4].Name = "Company";
            mainDatabaseTable[5].Name = "CreditAgreementPost";
            mainDatabaseTable[6].Name = "CreditBill";
            mainDatabaseTable[7].Name = "CreditFeePost";
            mainDatabaseTable[8].Name = "CreditServicePost";
            mainDatabaseTable[9].Name = "Customer";
            mainDatabaseTable[10].Name = "CustomerGroup";
            mainDatabaseTable[11].Name = "CustomerGroupPost";
            mainDatabaseTable[12].Name = "CustomerTransaction";
            mainDatabaseTable[13].Name = "DocumentAgreement";
            mainDatabaseTable[14].Name = "DocumentAgreementPost";
            mainDatabaseTable[15].Name = "DocumentCancel";
            mainDatabaseTable[16].Name = "DocumentCancelPost";
            mainDatabaseTable[17].Name = "DocumentCustomer";
            mainDatabaseTable[18].Name = "FeePost";
            mainDatabaseTable[19].Name = "FileLink";
            mainDatabaseTable[20].Name = "Log";
            mainDatabaseTable[21].Name = "Note";
            mainDatabaseTable[22].Name = "OCRfile";
            mainDatabaseTable[23].Name = "OCRProfile";
            mainDatabaseTable[24].Name = "OCRProfileCompany";
            mainDatabaseTable[25].Name = "OCRProfileCurrency";
            mainDatabaseTable[26].Name = "OrderAgreement";
            mainDatabaseTable[27].Name = "OrderFee";
            mainDatabaseTable[28].Name = "OrderService";
            mainDatabaseTable[29].Name = "OurReference";
            mainDatabaseTable[30].Name = "Payment";
            mainDatabaseTable[31].Name = "SearchOrderAgreement";
            mainDatabaseTable[32].Name = "SearchOrderAgreementResult";
            mainDatabaseTable[33].Name = "ServicePost";
            mainDatabaseTable[34].Name = "SqlTransactionLog";
            mainDatabaseTable[35].Name = "Supplier";
            mainDatabaseTable[36].Name = "TableNote";
            mainDatabaseTable[37].Name = "TemplateAgreement";
            mainDatabaseTable[38].Name = "TemplateFee";
            mainDatabaseTable[39].Name = "TemplateService";
            mainDatabaseTable[40].Name = "Ticket";
            mainDatabaseTable[41].Name = "Vat";
            mainDatabaseTable[42].Name = "Verification";
            mainDatabaseTable[43].Name = "VerificationAccount";
            mainDatabaseTable[44].Name = "VerificationPost";
            mainDatabaseTable[45].Name = "VerificationTemplate";
            mainDatabaseTable[46].Name = "VerificationTemplatePost";
            mainDatabaseTable[47].Name = "YourReference";
            // The last index, 48, is the highest the 49-entry array allows.
            mainDatabaseTable[48].Name = "Offer";

            // These 22 entries copy the standard text picked above, so they follow the same
            // language. The other 27 indexes get their ShowName from the second switch below.
            // Together the two groups cover all 49 entries.
            mainDatabaseTable[1].ShowName = strStandard_Bill;
            mainDatabaseTable[2].ShowName = strStandard_BillRemind;
            mainDatabaseTable[4].ShowName = strStandard_Company;
            mainDatabaseTable[6].ShowName = strStandard_CreditBill;
            mainDatabaseTable[9].ShowName = strStandard_Customer;
            mainDatabaseTable[13].ShowName = strStandard_DocumentAgreement;
            mainDatabaseTable[15].ShowName = strStandard_DocumentCancel;
            mainDatabaseTable[17].ShowName = strStandard_DocumentCustomer;
            mainDatabaseTable[22].ShowName = strStandard_OCRfile;
            mainDatabaseTable[26].ShowName = strStandard_OrderAgreement;
            mainDatabaseTable[27].ShowName = strStandard_OrderFee;
            mainDatabaseTable[28].ShowName = strStandard_OrderService;
            mainDatabaseTable[29].ShowName = strStandard_OurReference;
            // The Payment table shares its label with the standard Payment text. Changing that
            // string relabels both.
            mainDatabaseTable[30].ShowName = strStandard_Payment;          
            mainDatabaseTable[36].ShowName = strStandard_TableNote;
            mainDatabaseTable[37].ShowName = strStandard_TemplateAgreement;
            mainDatabaseTable[38].ShowName = strStandard_TemplateFee;
            mainDatabaseTable[39].ShowName = strStandard_TemplateService;
            mainDatabaseTable[40].ShowName = strStandard_Ticket;
            mainDatabaseTable[42].ShowName = strStandard_Verification;
            mainDatabaseTable[47].ShowName = strStandard_YourReference;
            mainDatabaseTable[48].ShowName = strStandard_Offer;

            // Same test on the same selectedLanguage as the first switch, so the same branch runs.
            // Table labels therefore always match the standard texts in language.
            if (selectedLanguage == "en")
            {
                // The "en" labels for the 27 indexes not set from the standard texts. Every branch
                // of this switch covers the same indexes.
                mainDatabaseTable[0].ShowName = "Contract item";
                mainDatabaseTable[3].ShowName = "Campaign";
                // Indexes 5, 7 and 8 all get the same label, as do 18 and 33, and 24 and 25.
                // ShowName is therefore not unique, and only Name tells these tables apart.
                mainDatabaseTable[5].ShowName = "Credit invoice item";
                mainDatabaseTable[7].ShowName = "Credit invoice item";
                mainDatabaseTable[8].ShowName = "Credit invoice item";
                mainDatabaseTable[10].ShowName = "Customer group";
                mainDatabaseTable[11].ShowName = "Customer group item";
                mainDatabaseTable[12].ShowName = "Customer transaction";
                mainDatabaseTable[14].ShowName = "Contract document item";
                mainDatabaseTable[16].ShowName = "Termination document item";
                mainDatabaseTable[18].ShowName = "Invoice item";
                mainDatabaseTable[19].ShowName = "File path";
                mainDatabaseTable[20].ShowName = "Log";
                mainDatabaseTable[21].ShowName = "Ticket note";
                mainDatabaseTable[23].ShowName = "OCR profile";
                mainDatabaseTable[24].ShowName = "OCR profile item";
                mainDatabaseTable[25].ShowName = "OCR Profile item";
                mainDatabaseTable[31].ShowName = "Search profile";
                mainDatabaseTable[32].ShowName = "Search results";
                mainDatabaseTable[33].ShowName = "Invoice item";
                mainDatabaseTable[34].ShowName = "Database log";
                mainDatabaseTable[35].ShowName = "Supplier";
                mainDatabaseTable[41].ShowName = "VAT";
                mainDatabaseTable[43].ShowName = "Account";
                mainDatabaseTable[44].ShowName = "Verification item";
                mainDatabaseTable[45].ShowName = "Verification template";
                mainDatabaseTable[46].ShowName = "Verification template item";
            }
            else if (selectedLanguage == "no")
            {
                // The "no" labels for the same 27 indexes.
                mainDatabaseTable[0].ShowName = "Avtaleoppføring";
                mainDatabaseTable[3].ShowName = "Kampanje";
                mainDatabaseTable[5].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[7].ShowName = "Kredittfakturaoppføring";
                mainDatabaseTable[8].ShowName = "Kredittfakturaoppføring";
                // In this branch the customer group table (index 10) and its item table (index 11)
                // are labelled with different base words. Any matching must go through Name, not
                // ShowName.
                mainDatabaseTable[10].ShowName = "Klientgruppe";
                mainDatabaseTable[11].ShowName = "Kundegruppereferanse";
                mainDatabaseTable[12].ShowName = "Kundetransaksjon";
                mainDatabaseTable[14].ShowName = "Avtaledokumentreferanse";
                mainDatabaseTable[16].ShowName = "Oppsigelsebekreftelsereferanse";
                mainDatabaseTable[18].ShowName = "Fakturaoppføring";
                mainDatabaseTable[19].ShowName = "Filbane";
                mainDatabaseTable[20].ShowName = "Logg";
                mainDatabaseTable[21].ShowName = "Saksnotat";
                mainDatabaseTable[23].ShowName = "OCR-profil";
                mainDatabaseTable[24].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[25].ShowName = "OCR-profilreferanse";
                mainDatabaseTable[31].ShowName = "Søkprofil";
                mainDatabaseTable[32].ShowName = "Søkeresultater";
                mainDatabaseTable[33].ShowName = "Fakturaoppføring";
                mainDatabaseTable[34].ShowName = "Databaselogg";
                mainDatabaseTable[35].ShowName = "Leverandør";
                mainDatabaseTable[41].ShowName = "MVA";
                mainDatabaseTable[43].ShowName = "Bokføringskonto";
                mainDatabaseTable[44].ShowName = "Verifikasjonsreferanse";
                mainDatabaseTable[45].ShowName = "Verifikasjonsmal";
                mainDatabaseTable[46].ShowName = "Verifikasjonsmalreferanse";
	        }
            else if (selectedLanguage == "de")
            {
                // The "de" labels for the same 27 indexes.
                mainDatabaseTable[0].ShowName = "Kontraktselement";
                mainDatabaseTable[3].ShowName = "Kampagne";
                mainDatabaseTable[5].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[7].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[8].ShowName = "Kreditfakturaelement";
                mainDatabaseTable[10].ShowName = "Kundegruppe";
                mainDatabaseTable[11].ShowName = "Kundegruppereferance";
                mainDatabaseTable[12].ShowName = "Kundetransaktion";
                mainDatabaseTable[14].ShowName = "Avtaledokumentreference";
                mainDatabaseTable[16].ShowName = "Opsigelsebekræftelsereference";
                mainDatabaseTable[18].ShowName = "Fakturaelement";
                mainDatabaseTable[19].ShowName = "Filsti";
                mainDatabaseTable[20].ShowName = "Log";
                mainDatabaseTable[21].ShowName = "Sag note";
                mainDatabaseTable[23].ShowName = "OCR-profil";
                mainDatabaseTable[24].ShowName = "OCR-profilreference";
                mainDatabaseTable[25].ShowName = "OCR-profilreference";
                mainDatabaseTable[31].ShowName = "Søgeprofil";
                mainDatabaseTable[32].ShowName = "Søgeresultater";
                mainDatabaseTable[33].ShowName = "Fakturaelement";
                mainDatabaseTable[34].ShowName = "Databaselog";
                mainDatabaseTable[35].ShowName = "Leverandør";
                mainDatabaseTable[41].ShowName = "Moms";
                mainDatabaseTable[43].ShowName = "Konto";
                mainDatabaseTable[44].ShowName = "Verifikationsreference";
                mainDatabaseTable[45].ShowName = "Verifikationsskabelon";
                mainDatabaseTable[46].ShowName = "Verifikationsskabelonreference";
            }
            else if (selectedLanguage == "fi")
            {
                // The "fi" labels for the same 27 indexes.
                mainDatabaseTable[0].ShowName = "Sopimusosa";
                mainDatabaseTable[3].ShowName = "Kampanja";
                mainDatabaseTable[5].ShowName = "Luotto laskuerä";
                mainDatabaseTable[7].ShowName = "Luotto laskuerä";
                mainDatabaseTable[8].ShowName = "Luotto laskuerä";
                mainDatabaseTable[10].ShowName = "Asiakasryhmä";
                mainDatabaseTable[11].ShowName = "Asiakasryhmän kohde";
                mainDatabaseTable[12].ShowName = "Asiakkaan tapahtuma";
                mainDatabaseTable[14].ShowName = "Sopimusasiakirjan kohde";
                mainDatabaseTable[16].ShowName = "Lopetusasiakirjan kohde";
                mainDatabaseTable[18].ShowName = "Laskuosa";
                mainDatabaseTable[19].ShowName = "Tiedostopolku";
                mainDatabaseTable[20].ShowName = "Kirjaudu";
                mainDatabaseTable[21].ShowName = "Lipputiedot";
                mainDatabaseTable[23].ShowName = "OCR-profiili";
                mainDatabaseTable[24].ShowName = "OCR-profiilin kohde";
                mainDatabaseTable[25].ShowName = "OCR-profiilin kohde";
                mainDatabaseTable[31].ShowName = "Etsi profiili";
                mainDatabaseTable[32].ShowName = "Hakutulokset";
                mainDatabaseTable[33].ShowName = "Laskun kohde";
                mainDatabaseTable[34].ShowName = "Tietokantalogi";
                mainDatabaseTable[35].ShowName = "Toimittaja";
                mainDatabaseTable[41].ShowName = "ALV";
                mainDatabaseTable[43].ShowName = "Tili";
                mainDatabaseTable[44].ShowName = "Vahvistuskoodi";
                mainDatabaseTable[45].ShowName = "Vertailumalli";
                mainDatabaseTable[46].ShowName = "Vertailumallin kohde";
            }
            else
            {
                // Fallback labels, taken for any language code that none of the four tests above
                // matches, including null or empty.
                mainDatabaseTable[0].ShowName = "Avtalspost";
                mainDatabaseTable[3].ShowName = "Kampanj";
                mainDatabaseTable[5].ShowName = "Kreditfakturapost";
                mainDatabaseTable[7].ShowName = "Kreditfakturapost";
                mainDatabaseTable[8].ShowName = "Kreditfakturapost";
                mainDatabaseTable[10].ShowName = "Kundgrupp";
                mainDatabaseTable[11].ShowName = "Kundgruppspost";
                mainDatabaseTable[12].ShowName = "Kundtransaktion";
                mainDatabaseTable[14].ShowName = "Avtalsdokumentspost";
                mainDatabaseTable[16].ShowName = "Uppsägningsbekräftelsespost";
                mainDatabaseTable[18].ShowName = "Fakturapost";
                mainDatabaseTable[19].ShowName = "Fillänk";
                // Index 20 is the Log table, while index 34 (SqlTransactionLog) gets a separate
                // database log label two entries down the list. The two log tables stay apart by
                // label as well as by Name.
                mainDatabaseTable[20].ShowName = "Logg";
                mainDatabaseTable[21].ShowName = "Ärendenotering";
                mainDatabaseTable[23].ShowName = "OCR Profil";
                mainDatabaseTable[24].ShowName = "OCR Profilspost";
                mainDatabaseTable[25].ShowName = "OCR Profilspost";
                mainDatabaseTable[31].ShowName = "Sökprofil";
                mainDatabaseTable[32].ShowName = "Sökresultat";
                mainDatabaseTable[33].ShowName = "Fakturapost";
                mainDatabaseTable[34].ShowName = "Databaslogg";
                mainDatabaseTable[35].ShowName = "Leverantör";
                mainDatabaseTable[41].ShowName = "Moms";
                mainDatabaseTable[43].ShowName = "Bokföringskonto";
                mainDatabaseTable[44].ShowName = "Verifikationspost";
                mainDatabaseTable[45].ShowName = "Verifikationsmall";
                // Last assignment of the method. After it, every one of the 49 entries has both a
                // Name and a ShowName.
                mainDatabaseTable[46].ShowName = "Verifikationsmallspost";
            }
        }

        #endregion DeclareCommonParameters
    }
}
