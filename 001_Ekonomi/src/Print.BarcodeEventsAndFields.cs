/*
 * Lets the user edit the barcode settings of one printable object through the PrintBarcodeForm
 * dialog, and declares the small data classes the Print form keeps its settings and page objects
 * in. Each barcode handler reads one control of the dialog and writes the value into the
 * printObject entry chosen by SelectedObject.ArrayNumber. Most handlers then redraw the preview at
 * once by calling CreateGraphics on graphicsPanel with showSecondPage. The handlers therefore
 * share the printObject array, the SelectedObject index and the dialog instance, and they rely on
 * that index being valid whenever the dialog's controls fire. Most nested config classes pair a
 * constructor that sets defaults with a Copy method that overwrites their fields from another
 * instance. ObjectType describes the current selection, and PrintObject describes one printable
 * element.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using System.Media;
using System.Diagnostics.Eventing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Threading;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Print : Form
    {
        /// <summary>
        /// The PrintBarcodeForm_ handlers below read this dialog's controls directly, so it must be
        /// assigned before any of its events can fire.
        /// </summary>
        public PrintBarcode PrintBarcodeForm;
        #region Variables

        /// <summary>
        /// Every CreateGraphics call in this file draws on this same surface.
        /// </summary>
        private Graphics graphicsPanel;

        /// <summary>
        /// Every CreateGraphics call here passes this as its last argument. It starts false.
        /// </summary>
        private bool showSecondPage = false;

        #endregion //Variables
        #region Declare System.Windows.Forms

        private ColorDialog colorDialog;

        #endregion //Declare System.Windows.Forms
        #region Declare variables

        /// <summary>
        /// The font error handler compares this language code against "en", "no", "de" and "fi".
        /// The empty default, and any other code, falls through to the final else text in each
        /// branch.
        /// </summary>
        public string selectedLanguage = "";

        /// <summary>
        /// The timer is created together with the form and is readonly, so the same instance is
        /// kept for the whole lifetime of the form.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

        /// <summary>
        /// The font error message box uses this as its caption. It starts as an empty string, so
        /// the caption stays empty if nothing replaces it.
        /// </summary>
        private string strStandard_ErrorMessage = "";

        /// <summary>
        /// ArrayNumber is the index that every barcode handler uses into printObject, so it must
        /// stay within the array's bounds. A new ObjectType starts at index 0 with no type and no
        /// action.
        /// </summary>
        ObjectType SelectedObject = new ObjectType();


        #endregion //Declare variables 
        #region Barcodes

        /// <summary>
        /// Turns on the barcode of the selected object and opens the barcode dialog. Backup is
        /// called with the index before the Barcode flag changes, so it sees the object as it was
        /// before this edit. UpdateProperties(true) runs before the dialog is made visible.
        /// </summary>
        private void ToolStripMenuItemBarcodeEdit_Click(object sender, EventArgs e)
        {
            Backup((short)SelectedObject.ArrayNumber);
            printObject[(int)SelectedObject.ArrayNumber].Barcode = true;

            UpdateProperties(true);

            MakeFormVisible(PrintBarcodeForm);
        }

        /// <summary>
        /// Clears only the Barcode flag. The other Barcode* fields stay on the object as they are.
        /// Unlike the edit handler, this handler makes no Backup call before changing the object.
        /// </summary>
        private void ToolStripMenuItemBarcodeDelete_Click(object sender, EventArgs e)
        {
            printObject[(int)SelectedObject.ArrayNumber].Barcode = false;
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// GetBarcodeType maps the combo box's display text to a BarcodeTypes value. The handler
        /// stores that value and redraws straight away.
        /// </summary>
        private void PrintBarcodeForm_comboBoxType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            printObject[(int)SelectedObject.ArrayNumber].BarcodeType = GetBarcodeType(PrintBarcodeForm.comboBoxType.Text);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Stores the chosen rotation. When the barcode turns between lying and standing, it swaps
        /// the object's Width and Height so the box follows the barcode. The old angle decides the
        /// orientation before the change: 90 and 270 count as portrait, and any other value counts
        /// as landscape.
        /// </summary>
        private void PrintBarcodeForm_comboBoxRotation_SelectionChangeCommitted(object sender, EventArgs e)
        {
            bool beforeLandscape = true;
            bool beforePortrait = false;

            // The old angle must be read before it is overwritten below. The two flags are all
            // that is kept of it.
            int rotate = printObject[(int)SelectedObject.ArrayNumber].BarcodeRotate;
            switch (rotate)
            {
                case 90:
                case 270:
                    beforeLandscape = false;
                    beforePortrait = true;
                    break;
            }

            // Convert.ToInt32 throws on text that is not a number, such as an empty box. The catch
            // then sets the angle to 0, which the switch below treats as landscape.
            try
            {
                printObject[(int)SelectedObject.ArrayNumber].BarcodeRotate = Convert.ToInt32(PrintBarcodeForm.comboBoxRotation.Text);
            }
            catch (Exception)
            {
                printObject[(int)SelectedObject.ArrayNumber].BarcodeRotate = 0;
            }

            // PrintObject is a class, so tempObject refers to the same object as
            // printObject[index]. Writing Width through tempObject and Height through the array
            // therefore changes one object, and that is what makes the swap work.
            PrintObject tempObject = printObject[(int)SelectedObject.ArrayNumber];
            rotate = tempObject.BarcodeRotate;
            // Example: a barcode 200 wide and 50 high at 0 degrees, turned to 90, has
            // beforeLandscape true, so Width becomes 50 and Height becomes 200. Going on from 90
            // to 270 swaps nothing, because both angles are portrait. Going back to 0 or 180 swaps
            // again, because beforePortrait is true. An angle outside 0, 90, 180 and 270 matches
            // no case and leaves the size unchanged.
            switch (rotate)
            {
                case 90:
                case 270:
                    // The swap happens only when the object was landscape before, so turning from
                    // 90 to 270 leaves the size alone.
                    switch (beforeLandscape)
                    {
                        case true:
                            short cloneHeight = tempObject.Width;
                            tempObject.Width = tempObject.Height;
                            printObject[(int)SelectedObject.ArrayNumber].Height = cloneHeight;
                            break;
                    }
                    break;
                case 0:
                case 180:
                    // The mirror case: the swap happens only when the object was standing before,
                    // so turning between 0 and 180 keeps the size.
                    switch (beforePortrait)
                    {
                        case true:
                            short cloneHeight = tempObject.Width;
                            tempObject.Width = tempObject.Height;
                            printObject[(int)SelectedObject.ArrayNumber].Height = cloneHeight;
                            break;
                    }
                    break;
            }
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Walks barcodePositions and copies BarcodeAlignmentPositions from the first entry whose
        /// Text equals the selected text. If no entry matches, the object keeps its old alignment,
        /// but the preview is still redrawn.
        /// </summary>
        private void PrintBarcodeForm_comboBoxPosition_SelectionChangeCommitted(object sender, EventArgs e)
        {
            for (int i = 0; i < barcodePositions.Length; i++)
            {
                if (PrintBarcodeForm.comboBoxPosition.Text == barcodePositions[i].Text)
                {
                    printObject[(int)SelectedObject.ArrayNumber].BarcodeAlignmentPositions = barcodePositions[i].BarcodeAlignmentPositions;
                    break;
                }
            }
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Works like the position handler and searches the same barcodePositions array, but copies
        /// the entry's BarcodeLabelPositions field instead. One table thus serves both combo boxes.
        /// </summary>
        private void PrintBarcodeForm_comboBoxLabelPosition_SelectionChangeCommitted(object sender, EventArgs e)
        {
            for (int i = 0; i < barcodePositions.Length; i++)
            {
                if (PrintBarcodeForm.comboBoxLabelPosition.Text == barcodePositions[i].Text)
                {
                    printObject[(int)SelectedObject.ArrayNumber].BarcodeLabelPositions = barcodePositions[i].BarcodeLabelPositions;
                    break;
                }
            }
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Opens the colour dialog preset to the barcode's current fore colour and stores the new
        /// colour only when the user presses OK. On Cancel the colour stays the same, but the
        /// preview is redrawn in both cases.
        /// </summary>
        private void PrintBarcodeForm_buttonColor_Click(object sender, EventArgs e)
        {
            // Any exception while presetting the dialog is ignored, so the dialog still opens,
            // only without the current colour selected.
            try
            {
                PrintBarcodeForm.colorDialog.Color = printObject[(int)SelectedObject.ArrayNumber].BarcodeForeColor;
            }
            catch (Exception)
            {
            }

            if (PrintBarcodeForm.colorDialog.ShowDialog() == DialogResult.OK)
            {
                Color reference = PrintBarcodeForm.colorDialog.Color;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeForeColor = reference;
            }

            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Follows the same steps as the fore colour handler, but for BarcodeBackColor. Both
        /// handlers share the dialog's one colorDialog, so its colour is reset from the object each
        /// time before it is shown.
        /// </summary>
        private void PrintBarcodeForm_buttonBackColor_Click(object sender, EventArgs e)
        {
            try
            {
                PrintBarcodeForm.colorDialog.Color = printObject[(int)SelectedObject.ArrayNumber].BarcodeBackColor;
            }
            catch (Exception)
            {
            }

            if (PrintBarcodeForm.colorDialog.ShowDialog() == DialogResult.OK)
            {
                Color reference = PrintBarcodeForm.colorDialog.Color;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeBackColor = reference;
            }

            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Lets the user pick the barcode font. The preset step ignores exceptions just as the
        /// colour handlers do. Showing the dialog and storing the font sit in their own try, so a
        /// failure there is reported in a message box and does not leave the handler. The preview
        /// is redrawn afterwards either way.
        /// </summary>
        private void PrintBarcodeForm_buttonFont_Click(object sender, EventArgs e)
        {
            try
            {
                PrintBarcodeForm.fontDialog.Font = printObject[(int)SelectedObject.ArrayNumber].BarcodeFont;
            }
            catch (Exception)
            {
            }

            try
            {
                if (PrintBarcodeForm.fontDialog.ShowDialog() == DialogResult.OK)
                {
                    printObject[(int)SelectedObject.ArrayNumber].BarcodeFont = PrintBarcodeForm.fontDialog.Font;
                }
            }
            catch (Exception error)
            {
                string errormessage = "";
                // The exception message is lower-cased before the test, so "TrueFont" or "True
                // Font" in any casing selects the longer text that asks the user to check the font
                // type. Any other exception gets the shorter text. Both texts append the
                // exception's own message after a blank line.
                if (error.Message.ToLower().Contains("truefont") == true || error.Message.ToLower().Contains("true font") == true)
                {
                    // Picks the text by selectedLanguage. A code that is not listed, including the
                    // empty default, gets the final else text.
                    if (selectedLanguage == "en")
                    {
                        errormessage = "An error occurred while selecting fonts. Verify that the selected font is a TrueFont. More information:\r\n\r\n" + error.Message;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errormessage = "Det oppsto en feil under valg av skrifter. Kontroller at den valgte fonten er en TrueFont. Mer informasjon:\r\n\r\n" + error.Message;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errormessage = "Der opstod en fejl under valg af skrifttyper. Kontroller, at den valgte skrifttype er en TrueFont. Flere oplysninger:\r\n\r\n" + error.Message;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errormessage = "Fonttien valitsemisessa tapahtui virhe. Varmista, että valittu fontti on TrueFont. Lisää tietoa:\r\n\r\n" + error.Message;
                    }
                    else
                    {
                        errormessage = "Ett fel inträffade vid val av typsnitt. Kontrollera att vald typsnittet är en TrueFont. Mer Information:\r\n\r\n" + error.Message;
                    }
                }
                else
                {
                    // Same language choice as above, for errors that do not mention the font type.
                    if (selectedLanguage == "en")
                    {
                        errormessage = "An error occurred while selecting fonts. More information:\r\n\r\n" + error.Message;
                    }
                    else if (selectedLanguage == "no")
                    {
                        errormessage = "Det oppsto en feil under valg av skrifter. Mer informasjon:\r\n\r\n" + error.Message;
                    }
                    else if (selectedLanguage == "de")
                    {
                        errormessage = "Der opstod en fejl under valg af skrifttyper. Flere oplysninger:\r\n\r\n" + error.Message;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errormessage = "Fonttien valitsemisessa tapahtui virhe. Lisää tietoa:\r\n\r\n" + error.Message;
                    }
                    else
                    {
                        errormessage = "Ett fel inträffade vid val av font. Mer Information:\r\n\r\n" + error.Message;
                    }
                }
                // If ShowDialog threw, the assignment in the try was skipped, so the object keeps
                // the font it had before.
                MessageBox.Show(errormessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Copies the checkbox state on every change, whether it was checked or cleared, then
        /// redraws.
        /// </summary>
        private void PrintBarcodeForm_checkBoxLabel_CheckedChanged(object sender, EventArgs e)
        {
            printObject[(int)SelectedObject.ArrayNumber].BarcodeIncludeLabel = PrintBarcodeForm.checkBoxLabel.Checked;
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        private void PrintBarcodeForm_textBox_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The text is stored when focus leaves the box, so the preview is redrawn once after
        /// editing and not on every keystroke.
        /// </summary>
        private void PrintBarcodeForm_textBox_Leave(object sender, EventArgs e)
        {
            printObject[(int)SelectedObject.ArrayNumber].BarcodeText = PrintBarcodeForm.textBox.Text;
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Redraws only when the dialog becomes hidden, so the preview shows all edits once the
        /// dialog closes. Becoming visible triggers nothing here.
        /// </summary>
        private void PrintBarcodeForm_VisibleChanged(object sender, EventArgs e)
        {
            switch (PrintBarcodeForm.Visible)
            {
                case false:
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                    break;
            }
        }

        /// <summary>
        /// Keeps the three error flags mutually exclusive, so exactly one of BarcodeErrorEmpty,
        /// BarcodeErrorGeneric and BarcodeErrorMessage is true after each call. Generic is tested
        /// before Message. The flags depend only on the current Checked states, so calling the
        /// handler again gives the same result. No redraw happens here.
        /// </summary>
        private void PrintBarcodeForm_radioButtonError_CheckedChanged(object sender, EventArgs e)
        {
            if (PrintBarcodeForm.radioButtonErrorGeneric.Checked == true)
            {
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorEmpty = false;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorGeneric = true;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorMessage = false;
            }
            else if (PrintBarcodeForm.radioButtonErrorMessage.Checked == true)
            {
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorEmpty = false;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorGeneric = false;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorMessage = true;
            }
            else
            {
                // Reached when neither the generic nor the message button is checked, so Empty
                // becomes the chosen behaviour.
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorEmpty = true;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorGeneric = false;
                printObject[(int)SelectedObject.ArrayNumber].BarcodeErrorMessage = false;
            }
        }

        #endregion //Barcodes
        #region Main database

        /// <summary>
        /// Pairs a Name with a ShowName, both starting as empty strings. Unlike the config classes
        /// below, it has no Copy method.
        /// </summary>
        private class MainDatabaseTables
        {

            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string strStandard_Space;

                strStandard_Space = "";
                Name = strStandard_Space;
                ShowName = strStandard_Space;
            }
        }
        #endregion //Main database
        #region Config

        /// <summary>
        /// A named size with double X and Y, both 0 by default.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// Overwrites all three fields from the given instance. Passing null throws
            /// NullReferenceException on the first read.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        //Users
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

            /// <summary>
            /// A new user starts with empty name and password, all five short values at 0, and all
            /// three flags false.
            /// </summary>
            public Users()
            {
                string strStandard_Space;

                strStandard_Space = "";
                this.Name = strStandard_Space;
                this.Password = strStandard_Space;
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
            /// Overwrites all ten fields from copy. Afterwards both objects share the same string
            /// references, and because .NET strings are immutable, a later assignment on one object
            /// leaves the other as it is.
            /// </summary>
            public void Copy(Users copy)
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
        /// Access rights by area. Each area (customer, template, order, bill, payment,
        /// verification, company, ticket, document, offer) has Read, SaveNew, SaveChanges and
        /// Delete values of type UserAccess. Some areas also have a MaxSearchResults count. The
        /// bool fields after the areas hold further permissions and the Log* switches.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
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
            public int DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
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

            /// <summary>
            /// A new user starts with every UserAccess at None, every bool false and
            /// PasswordCriteria at 0. Each MaxSearchResults starts at 1, not 0.
            /// </summary>
            public Users2()
            {
                string strStandard_Space;

                strStandard_Space = "";
                this.UserName = strStandard_Space;
                this.FullName = strStandard_Space;
                this.Password = strStandard_Space;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
                this.OfferMaxSearchResults = 1;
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
            /// Copies every field of copy onto this instance in declaration order. A field added to
            /// the class must also be added here and in the constructor, or Copy will leave it out.
            /// </summary>
            public void Copy(Users2 copy)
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

        //Terms
        private class Terms
        {
            /// <summary>
            /// A Days count and a Name, which start at 0 and empty. Copy overwrites both.
            /// </summary>
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        //Units
        private class Units
        {
            /// <summary>
            /// A Name and an Abbreviation, both starting empty. Copy overwrites both.
            /// </summary>
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string strStandard_Space;

                strStandard_Space = "";
                Name = strStandard_Space;
                Abbreviation = strStandard_Space;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike the other config classes here, Currencies is public. Its constructor sets several
        /// non-zero defaults: Suffix true, 2 decimals, Round 1, a single space as StringDivider and
        /// UseAbbreviation true. Default, Divider, UseInternational and the two rounding flags
        /// start false, and Ignore and Redebit start at 0.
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

            public Currencies()
            {
                string strStandard_Space;

                strStandard_Space = "";
                this.International = strStandard_Space;
                this.Name = strStandard_Space;
                this.Abbreviation = strStandard_Space;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields. Some assignments follow a different order from the
            /// declarations, which has no effect because each is a plain field assignment.
            /// </summary>
            public void Copy(Currencies copy)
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

        //Vats
        private class Vats
        {

            /// <summary>
            /// Percentage is a float that starts at 0. Copy overwrites both fields.
            /// </summary>
            public string Name;
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        //PriceGroup
        private class PriceGroup
        {
            /// <summary>
            /// Holds only a name, which starts empty. Copy overwrites it.
            /// </summary>
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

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

            /// <summary>
            /// A new connection starts with empty name, file, data source and credentials.
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth start
            /// true, and ConnectTimeOut starts at 30.
            /// </summary>
            public DatabaseConnections()
            {
                string strStandard_Space;

                strStandard_Space = "";
                this.Name = strStandard_Space;
                this.FileName = strStandard_Space;
                this.DataSource = strStandard_Space;
                this.WindowsAuthentication = true;
                this.Username = strStandard_Space;
                this.Password = strStandard_Space;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Overwrites all ten fields from copy, including the password string.
            /// </summary>
            public void Copy(DatabaseConnections copy)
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

        //Countries
        private class Countries
        {

            /// <summary>
            /// A Name and a Currency string, both starting empty.
            /// </summary>
            public string Name;
            public string Currency;

            public Countries()
            {
                string strStandard_Space;

                strStandard_Space = "";
                Name = strStandard_Space;
                Currency = strStandard_Space;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        //Backups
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

            /// <summary>
            /// Starts with empty strings, the three short fields at 0 and all four bools false.
            /// Copy below overwrites all nine fields.
            /// </summary>
            public Backups()
            {
                string strStandard_Space;

                strStandard_Space = "";
                this.Name = strStandard_Space;
                this.Folder = strStandard_Space;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            public void Copy(Backups copy)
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

        //Titles
        private class Titles
        {
            /// <summary>
            /// Holds only a name, which starts empty.
            /// </summary>
            public string Name;

            public Titles()
            {
                Name = "";
            }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }

        //StandardDiscounts
        private class StandardDiscounts
        {
            /// <summary>
            /// A single float percentage, 0 by default.
            /// </summary>
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        #endregion //Config
        #region PrintObjects

        /// <summary>
        /// Describes the current selection: the kind of object, its index into printObject and the
        /// action in progress. ArrayNumber is a short, so the handlers cast it to int when
        /// indexing, and indexes above 32767 cannot be stored.
        /// </summary>
        private class ObjectType
        {
            /// <summary>
            /// Stored as a short. By declaration order None is 0, Select is 1 and Resize is 2. None
            /// is also the constructor default.
            /// </summary>
            public enum ActionTypes : short
            {
                None,
                Select,
                Resize
            }

            public ObjectTypes Type;
            public short ArrayNumber;
            public ActionTypes Action;

            public ObjectType()
            {
                Action = ActionTypes.None;
                Type = ObjectTypes.None;
                ArrayNumber = 0;
            }
        }

        private partial class PrintObject
        {
            /// <summary>
            /// Position and size are shorts, limited to -32768 through 32767. The rotation handler
            /// swaps Width and Height when the barcode turns between 0/180 and 90/270.
            /// </summary>
            public short X;
            public short Y;
            public short Width;
            public short Height;
            public Color TextColor;
            public Color GraphicsColor;
            public Image Image;
            public bool HasImage;
            public Font Font;
            public Print.TextTypes Type;
            public string TextRtf;
            public string Text;
            public short TextIndex;
            public StringFormat TextStringFormat;
            public bool TextVertical;
            public bool Rectangle;
            public bool Circle;
            public short RectangleSmoothing;
            public Bitmap TextBitmap;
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
            public int ID;
            public int IDVisible;
            public int IDNotVisible;
            /// <summary>
            /// The edit menu item sets this flag and the delete item clears it. The fields from
            /// here to BarcodeText hold the settings that the PrintBarcodeForm handlers write.
            /// </summary>
            public bool Barcode;
            /// <summary>
            /// Three flags kept mutually exclusive by
            /// PrintBarcodeForm_radioButtonError_CheckedChanged. After that handler runs, exactly
            /// one of them is true.
            /// </summary>
            public bool BarcodeErrorEmpty;
            public bool BarcodeErrorGeneric;
            public bool BarcodeErrorMessage;
            public BarcodeTypes BarcodeType;
            public bool BarcodeIncludeLabel;
            public Font BarcodeFont;
            public Color BarcodeForeColor;
            public Color BarcodeBackColor;
            /// <summary>
            /// An int angle read from the rotation combo box. It is 0 when the text does not parse.
            /// It is separate from the short Rotate field above.
            /// </summary>
            public int BarcodeRotate;
            public AlignmentPositions BarcodeAlignmentPositions;
            public LabelPositions BarcodeLabelPositions;
            /// <summary>
            /// In this file it is set only when the barcode text box loses focus.
            /// </summary>
            public string BarcodeText;
            /// <summary>
            /// Declared without an access modifier, so it is private to PrintObject.
            /// </summary>
            bool Active;
        }
        #endregion //PrintObjects
    }
}
