/*
 * Builds the catalogue of fields that columns of an import file can be mapped to, for the import
 * form and its profiles form. Each of the 85 slots gets a target table, a column name, a label
 * picked by the current language code, a data type and a lower and upper bound. The method first
 * hands the directory to the profiles form, clears that form's load flag, resets this form's sort,
 * template and import state, and hooks the profiles form's import button. It then creates the
 * array, has the profiles form size its own array, fills every slot and copies the shared
 * properties across index by index. The profiles form, selectedLanguage and the tables array are
 * state shared with other members of the class, and the final load, resize and check read what
 * this method left behind.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Management;

namespace Ekonomi
{
    public partial class ImportFromFile : Form
    {
        /// <summary>
        /// Prepares the form for its first use. It resets the import state, builds the 85 field
        /// descriptors the user can map file columns to, and copies them into the import profiles
        /// form. Only then does it load, resize and check this form. The order matters: the
        /// profiles form must be sized before the copy loop, and the descriptors must be filled
        /// before LoadImportForm runs.
        /// </summary>
        public void LoadAtFirstRun()
        {
            // The profiles form receives the directory and has its load flag cleared before any
            // descriptor exists. Its flag stays false during this build, while this form's own
            // flag is set right after.
            ImportProfilesForm.mainDirectory = mainDirectory;
            // Cleared here and not set again anywhere in this method.
            ImportProfilesForm.boolLoadFinished = false;
            // Set before DeclareCommonParameters and the table build, not after LoadImportForm, so
            // the flag is already true while the rest of this method runs.
            boolLoadFinished = true;
            // Every field assigned below, from formOpen through importPerformed, is written after
            // this call. Any value DeclareCommonParameters leaves in one of them is therefore
            // replaced by the fixed starting value set here.
            DeclareCommonParameters();

            // The form-open flag and both sort states start fresh: column 0, ascending, for the
            // import grid and the data grid alike.
            formOpen = false;
            // The import grid and the data grid each keep their own column index and direction, so
            // these four fields form two independent pairs. Resetting one pair leaves the other
            // untouched, and one grid's sort does not carry over into the other.
            currentColumnImport = 0;
            currentColumnData = 0;
            // Both the direction and the column are set. A second call therefore starts from
            // column 0 with ascending order even if the earlier session ended on another column
            // with a descending sort.
            currentSortAscendingImport = true;
            currentSortAscendingData = true;
            // An empty import type at start; nothing in this method selects one.
            ImportProfilesForm.importType = "";
            // Each call adds one more subscription to the button's Click event. If this method
            // runs more than once on the same profiles form, the handler runs once per
            // subscription.
            ImportProfilesForm.buttonDoImport.Click += new EventHandler(ImportProfilesForm_buttonDoImport_Click);

            // Every customer template and company value starts as an empty string, not null. Code
            // comparing against "" sees the same state on every first run.
            backGroundWorkerTemplate = "";
            // The two backGroundWorker strings are cleared together with the template fields.
            // After a second call on the same instance, no template or company name from the
            // previous run is left in them.
            backGroundWorkerCompany = "";
            CustomerTemplateName = "";
            CustomerTemplateCountry = "";
            CustomerTemplateNoVat = "";
            CustomerTemplatePrice = "";
            CustomerTemplateInterest = "";
            CustomerTemplateCampaign = "";
            CustomerTemplateBillScheme = "";
            CustomerTemplateBillIntervall = "";
            CustomerTemplateFee = "";
            // The fee settings come in value and ID pairs: Fee with FeeID, BillFee with BillFeeID,
            // and LateFee with LateFeeID. Both halves of each pair are cleared, so no ID is left
            // beside an empty value.
            CustomerTemplateFeeID = "";
            CustomerTemplateBillFee = "";
            CustomerTemplateBillFeeID = "";
            CustomerTemplateLateFee = "";
            CustomerTemplateLateFeeID = "";
            // The four Ignore settings, Ignore, IgnoreBillRemind, IgnorePrint and IgnorePrintFile,
            // are reset like the rest of the template fields and keep nothing across calls.
            CustomerTemplateIgnore = "";
            CustomerTemplateIgnoreBillRemind = "";
            CustomerTemplateIgnorePrint = "";
            CustomerTemplateIgnorePrintFile = "";
            // TermID and TermDeliveryID are the last of the 20 CustomerTemplate fields reset in
            // this block. All 20 end as empty strings.
            CustomerTemplateTermID = "";
            CustomerTemplateTermDeliveryID = "";
            // CustomerCompanyID is the 23rd and last string cleared here, after the two
            // backGroundWorker values and the 20 template fields. It is cleared separately from
            // backGroundWorkerCompany, so both company values start empty.
            CustomerCompanyID = "";

            // No import has happened yet in this session.
            importPerformed = false;

            // The array length is the single source for the field count: InitiateTables and both
            // loops read tables.Length. Each index identifies one field, so a new field is added
            // by raising 85 and filling the new slot. Existing entries should not be renumbered,
            // because their positions are what the profiles form receives.
            tables = new Tables[85];
            // The bound is the array length, so with 85 the loop runs for i from 0 to 84. A fresh
            // array is created on every call, so descriptors from an earlier call are replaced,
            // not edited in place.
            for (int i = 0; i < tables.Length; i++)
            {
                // Every slot gets its own instance, so assigning properties by index below never
                // hits a null element.
                tables[i] = new Tables();
            }
            // Must run after the array is sized and before the copy loop further down, which
            // writes into ImportProfilesForm.tables by the same indexes 0 to 84.
            ImportProfilesForm.InitiateTables(tables.Length);

            // Entries 0 to 22 and 84 target the Customer table. Entries 0, 1 and 2 are the only
            // ones among them with a minimum of 1.
            tables[0].Table = "Customer";
            // Table and Column are plain strings, so a misspelt name is not caught at compile
            // time. The pair Customer and CustomerName reaches the profiles form exactly as
            // written.
            tables[0].Column = "CustomerName";
            // The language code is compared with exact, case-sensitive string equality. Any value
            // other than "en", "no", "de" or "fi", including null or an empty string, takes the
            // else branch. The same five-way pattern repeats for every localised label below.
            if (selectedLanguage == "en")
            {
                // When selectedLanguage is "en", only this branch runs and the other four
                // assignments to tables[0].Text are skipped. Each slot therefore ends with exactly
                // one label.
                tables[0].Text = "*Customer name";
            }
            else if (selectedLanguage == "no")
            {
                tables[0].Text = "*Kundenavn";
            }
            else if (selectedLanguage == "de")
            {
                tables[0].Text = "*Kundenavn";
            }
            else if (selectedLanguage == "fi")
            {
                tables[0].Text = "*Asiakkaan nimi";
            }
            else
            {
                // This branch is also taken when selectedLanguage is null. In C#, comparing a null
                // string with a literal using == gives false instead of throwing, so every earlier
                // test fails and control falls through to here.
                tables[0].Text = "*Kundnamn";
            }
            // Of the 85 entries, 50 are String, 17 Boolean, 6 Double, 5 ID, 4 Int32 and 3 Date.
            // This is the first of the String entries.
            tables[0].DataType = ImportFromFile.DataTypes.String;
            // The minimum of 1 pairs with the asterisk in the label. Entries 0, 1 and 2 are the
            // only String fields here with a lower bound above zero.
            tables[0].MinValue = 1;
            // The upper bound of 100 is the common value for String fields. The next two entries,
            // organisation number and customer number, use 30 instead.
            tables[0].MaxValue = 100;

            tables[1].Table = "Customer";
            // OrganisationNumber and CustomerNumber are the only Customer columns bounded 1 to 30.
            // Apart from the Interest and Notes entries, every other optional Customer string uses
            // 0 to 100.
            tables[1].Column = "OrganisationNumber";
            // The label comes from strStandard_OrgNr with no language branch. The asterisk is
            // prefixed here, while other entries carry it inside the literal.
            tables[1].Text = "*" + strStandard_OrgNr;
            tables[1].DataType = ImportFromFile.DataTypes.String;
            tables[1].MinValue = 1;
            tables[1].MaxValue = 30;

            tables[2].Table = "Customer";
            // Entry 75 looks up a customer by number under Reserved, but its labels are literals
            // in each branch instead of strStandard_CustomerNumber, and they carry no asterisk.
            tables[2].Column = "CustomerNumber";
            // Same construction as entry 1: a shared standard string with an asterisk prefixed.
            tables[2].Text = "*" + strStandard_CustomerNumber;
            tables[2].DataType = ImportFromFile.DataTypes.String;
            tables[2].MinValue = 1;
            tables[2].MaxValue = 30;

            // Entries 3 to 11 are the contact columns of Customer. All are String with bounds 0 to
            // 100 and differ only in column name and label.
            tables[3].Table = "Customer";
            tables[3].Column = "Address1";
            if (selectedLanguage == "en")
            {
                tables[3].Text = "Address 1";
            }
            else if (selectedLanguage == "no")
            {
                tables[3].Text = "Adresse 1";
            }
            else if (selectedLanguage == "de")
            {
                tables[3].Text = "Adresse 1";
            }
            else if (selectedLanguage == "fi")
            {
                tables[3].Text = "Osoiterivi 1";
            }
            else
            {
                tables[3].Text = "Adress 1";
            }
            tables[3].DataType = ImportFromFile.DataTypes.String;
            // Optional String fields use 0 as the lower bound and, for most of them, 100 as the
            // upper bound.
            tables[3].MinValue = 0;
            tables[3].MaxValue = 100;

            tables[4].Table = "Customer";
            // Address2 has the same label as Address1 in every branch apart from the trailing
            // digit, which keeps the two lines apart in the list shown to the user.
            tables[4].Column = "Address2";
            if (selectedLanguage == "en")
            {
                tables[4].Text = "Address 2";
            }
            else if (selectedLanguage == "no")
            {
                tables[4].Text = "Adresse 2";
            }
            else if (selectedLanguage == "de")
            {
                tables[4].Text = "Adresse 2";
            }
            else if (selectedLanguage == "fi")
            {
                tables[4].Text = "Osoiterivi 2";
            }
            else
            {
                tables[4].Text = "Adress 2";
            }
            tables[4].DataType = ImportFromFile.DataTypes.String;
            tables[4].MinValue = 0;
            tables[4].MaxValue = 100;

            tables[5].Table = "Customer";
            // ZipCode is typed String with the same 0 to 100 bounds as the address lines, not a
            // numeric type like Interest.
            tables[5].Column = "ZipCode";
            if (selectedLanguage == "en")
            {
                tables[5].Text = "ZIP code";
            }
            else if (selectedLanguage == "no")
            {
                tables[5].Text = "Postnummer";
            }
            else if (selectedLanguage == "de")
            {
                tables[5].Text = "Postnummer";
            }
            else if (selectedLanguage == "fi")
            {
                tables[5].Text = "Postinumero";
            }
            else
            {
                tables[5].Text = "Postnummer";
            }
            tables[5].DataType = ImportFromFile.DataTypes.String;
            tables[5].MinValue = 0;
            tables[5].MaxValue = 100;

            tables[6].Table = "Customer";
            // The no and de branches give the same text here. They are still separate branches
            // because each language code is tested on its own, and merging them would change
            // nothing in the result.
            tables[6].Column = "City";
            if (selectedLanguage == "en")
            {
                tables[6].Text = "City";
            }
            else if (selectedLanguage == "no")
            {
                tables[6].Text = "By";
            }
            else if (selectedLanguage == "de")
            {
                tables[6].Text = "By";
            }
            else if (selectedLanguage == "fi")
            {
                tables[6].Text = "Kaupunki";
            }
            else
            {
                tables[6].Text = "Ort";
            }
            tables[6].DataType = ImportFromFile.DataTypes.String;
            tables[6].MinValue = 0;
            tables[6].MaxValue = 100;

            tables[7].Table = "Customer";
            // Country and BillCountry, entry 22, have matching labels. The invoice copy only adds
            // a suffix in every branch.
            tables[7].Column = "Country";
            if (selectedLanguage == "en")
            {
                tables[7].Text = "Country";
            }
            else if (selectedLanguage == "no")
            {
                tables[7].Text = "Land";
            }
            else if (selectedLanguage == "de")
            {
                tables[7].Text = "Land";
            }
            else if (selectedLanguage == "fi")
            {
                tables[7].Text = "Maa";
            }
            else
            {
                tables[7].Text = "Land";
            }
            tables[7].DataType = ImportFromFile.DataTypes.String;
            tables[7].MinValue = 0;
            tables[7].MaxValue = 100;

            tables[8].Table = "Customer";
            // Phone uses the same text in the no, de and else branches. Only the en and fi
            // branches differ.
            tables[8].Column = "Phone";
            if (selectedLanguage == "en")
            {
                tables[8].Text = "Phone";
            }
            else if (selectedLanguage == "no")
            {
                tables[8].Text = "Telefon";
            }
            else if (selectedLanguage == "de")
            {
                tables[8].Text = "Telefon";
            }
            else if (selectedLanguage == "fi")
            {
                tables[8].Text = "Puhelin";
            }
            else
            {
                tables[8].Text = "Telefon";
            }
            tables[8].DataType = ImportFromFile.DataTypes.String;
            tables[8].MinValue = 0;
            tables[8].MaxValue = 100;

            tables[9].Table = "Customer";
            // For Fax, the en, de and else branches give identical text, so only two of the five
            // branches produce a distinct label.
            tables[9].Column = "Fax";
            if (selectedLanguage == "en")
            {
                tables[9].Text = "Fax";
            }
            else if (selectedLanguage == "no")
            {
                tables[9].Text = "Faks";
            }
            else if (selectedLanguage == "de")
            {
                tables[9].Text = "Fax";
            }
            else if (selectedLanguage == "fi")
            {
                tables[9].Text = "Faksi";
            }
            else
            {
                tables[9].Text = "Fax";
            }
            tables[9].DataType = ImportFromFile.DataTypes.String;
            tables[9].MinValue = 0;
            tables[9].MaxValue = 100;

            tables[10].Table = "Customer";
            // Web and Email close the contact group. Like the entries before them, they are
            // optional Strings with the usual 0 to 100 bounds.
            tables[10].Column = "Web";
            if (selectedLanguage == "en")
            {
                tables[10].Text = "Website";
            }
            else if (selectedLanguage == "no")
            {
                tables[10].Text = "Nettsted";
            }
            else if (selectedLanguage == "de")
            {
                tables[10].Text = "Websted";
            }
            else if (selectedLanguage == "fi")
            {
                tables[10].Text = "Verkkosivusto";
            }
            else
            {
                tables[10].Text = "Hemsida";
            }
            tables[10].DataType = ImportFromFile.DataTypes.String;
            tables[10].MinValue = 0;
            tables[10].MaxValue = 100;

            tables[11].Table = "Customer";
            tables[11].Column = "Email";
            if (selectedLanguage == "en")
            {
                tables[11].Text = "E-mail";
            }
            else if (selectedLanguage == "no")
            {
                tables[11].Text = "E-post";
            }
            else if (selectedLanguage == "de")
            {
                tables[11].Text = "E-mail";
            }
            else if (selectedLanguage == "fi")
            {
                tables[11].Text = "Sähköposti";
            }
            else
            {
                tables[11].Text = "E-post";
            }
            tables[11].DataType = ImportFromFile.DataTypes.String;
            tables[11].MinValue = 0;
            tables[11].MaxValue = 100;

            tables[12].Table = "Customer";
            // The column name Campaign appears twice: here on Customer, and at entry 48 on
            // Reserved, where the label is a fixed literal equal to this block's else text.
            tables[12].Column = "Campaign";
            if (selectedLanguage == "en")
            {
                tables[12].Text = "Campaign";
            }
            else if (selectedLanguage == "no")
            {
                tables[12].Text = "Kampanje";
            }
            else if (selectedLanguage == "de")
            {
                tables[12].Text = "Kampagne";
            }
            else if (selectedLanguage == "fi")
            {
                tables[12].Text = "Kampanja";
            }
            else
            {
                tables[12].Text = "Kampanj";
            }
            tables[12].DataType = ImportFromFile.DataTypes.String;
            tables[12].MinValue = 0;
            tables[12].MaxValue = 100;

            tables[13].Table = "Customer";
            // Entry 51 reuses the column name Other under Reserved. Its fixed label equals the
            // else text of this block, so in that language the two entries show the same label.
            tables[13].Column = "Other";
            if (selectedLanguage == "en")
            {
                tables[13].Text = "Notes";
            }
            else if (selectedLanguage == "no")
            {
                tables[13].Text = "Noteringer";
            }
            else if (selectedLanguage == "de")
            {
                tables[13].Text = "Notes";
            }
            else if (selectedLanguage == "fi")
            {
                tables[13].Text = "Huomautuksia";
            }
            else
            {
                tables[13].Text = "Övrigt";
            }
            tables[13].DataType = ImportFromFile.DataTypes.String;
            tables[13].MinValue = 0;
            // Notes allow up to 3995, far above the usual 100. Entry 51 uses 1995 and entry 47
            // uses 995, so the bounds differ per column rather than following one rule.
            tables[13].MaxValue = 3995;

            tables[14].Table = "Customer";
            // Interest on Customer is Double, while entry 78, Interest on OrderFee, is a Boolean
            // flag. The same column name carries different types depending on the table.
            tables[14].Column = "Interest";
            if (selectedLanguage == "en")
            {
                tables[14].Text = "Interest";
            }
            else if (selectedLanguage == "no")
            {
                tables[14].Text = "Rente";
            }
            else if (selectedLanguage == "de")
            {
                tables[14].Text = "Rente";
            }
            else if (selectedLanguage == "fi")
            {
                tables[14].Text = "Korko";
            }
            else
            {
                tables[14].Text = "Ränta";
            }
            // Interest is typed Double with bounds 0 to 999, unlike the String price fields of the
            // article tables.
            tables[14].DataType = ImportFromFile.DataTypes.Double;
            tables[14].MinValue = 0;
            // Within these bounds, a value such as 12.5 lies between 0 and 999, and 1000 lies
            // above MaxValue.
            tables[14].MaxValue = 999;

            tables[15].Table = "Customer";
            // YourReference and OurReference, entries 15 and 16, have twins at 41 and 42 under
            // Reserved with identical labels in every branch. Only Table tells each pair apart.
            tables[15].Column = "YourReference";
            if (selectedLanguage == "en")
            {
                tables[15].Text = "Your reference";
            }
            else if (selectedLanguage == "no")
            {
                tables[15].Text = "Deres referanse";
            }
            else if (selectedLanguage == "de")
            {
                tables[15].Text = "Deres reference";
            }
            else if (selectedLanguage == "fi")
            {
                tables[15].Text = "Viittauksesi";
            }
            else
            {
                tables[15].Text = "Er referens";
            }
            tables[15].DataType = ImportFromFile.DataTypes.String;
            tables[15].MinValue = 0;
            tables[15].MaxValue = 100;

            tables[16].Table = "Customer";
            tables[16].Column = "OurReference";
            if (selectedLanguage == "en")
            {
                tables[16].Text = "Our reference";
            }
            else if (selectedLanguage == "no")
            {
                tables[16].Text = "Vår referanse";
            }
            else if (selectedLanguage == "de")
            {
                tables[16].Text = "Vores reference";
            }
            else if (selectedLanguage == "fi")
            {
                tables[16].Text = "Viitamme";
            }
            else
            {
                tables[16].Text = "Vår referens";
            }
            tables[16].DataType = ImportFromFile.DataTypes.String;
            tables[16].MinValue = 0;
            tables[16].MaxValue = 100;

            tables[17].Table = "Customer";
            // Entries 17 to 22 are invoice copies of entries 0 and 3 to 7. Each column gains the
            // Bill prefix and each label gains an invoice suffix: for example, BillCity at 21
            // mirrors City at 6.
            tables[17].Column = "BillName";
            if (selectedLanguage == "en")
            {
                tables[17].Text = "Customer name (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                tables[17].Text = "Kundenavn (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                tables[17].Text = "Kundenavn (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                tables[17].Text = "Asiakkaan nimi (Lasku)";
            }
            else
            {
                tables[17].Text = "Kundnamn (Faktura)";
            }
            tables[17].DataType = ImportFromFile.DataTypes.String;
            // Unlike entry 0, BillName has no asterisk in its label and a lower bound of 0, even
            // though the main customer name requires at least 1.
            tables[17].MinValue = 0;
            tables[17].MaxValue = 100;

            tables[18].Table = "Customer";
            tables[18].Column = "BillAddress1";
            if (selectedLanguage == "en")
            {
                tables[18].Text = "Address 1 (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                tables[18].Text = "Adresse 1 (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                tables[18].Text = "Adresse 1 (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                tables[18].Text = "Osoiterivi 1 (Lasku)";
            }
            else
            {
                tables[18].Text = "Adress 1 (Faktura)";
            }
            tables[18].DataType = ImportFromFile.DataTypes.String;
            tables[18].MinValue = 0;
            tables[18].MaxValue = 100;

            tables[19].Table = "Customer";
            tables[19].Column = "BillAddress2";
            if (selectedLanguage == "en")
            {
                tables[19].Text = "Address 2 (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                tables[19].Text = "Adresse 2 (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                tables[19].Text = "Adresse 2 (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                tables[19].Text = "Osoiterivi 2 (Lasku)";
            }
            else
            {
                tables[19].Text = "Adress 2 (Faktura)";
            }
            tables[19].DataType = ImportFromFile.DataTypes.String;
            tables[19].MinValue = 0;
            tables[19].MaxValue = 100;

            tables[20].Table = "Customer";
            // BillZipCode keeps the String type of ZipCode, so both postal code columns have the
            // same type and bounds.
            tables[20].Column = "BillZipCode";
            if (selectedLanguage == "en")
            {
                tables[20].Text = "ZIP code (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                tables[20].Text = "Postnummer (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                tables[20].Text = "Postnummer (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                tables[20].Text = "Postinumero (Lasku)";
            }
            else
            {
                tables[20].Text = "Postnummer (Faktura)";
            }
            tables[20].DataType = ImportFromFile.DataTypes.String;
            tables[20].MinValue = 0;
            tables[20].MaxValue = 100;

            tables[21].Table = "Customer";
            tables[21].Column = "BillCity";
            if (selectedLanguage == "en")
            {
                tables[21].Text = "City (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                tables[21].Text = "By (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                tables[21].Text = "By (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                tables[21].Text = "Kaupunki (Lasku)";
            }
            else
            {
                tables[21].Text = "Ort (Faktura)";
            }
            tables[21].DataType = ImportFromFile.DataTypes.String;
            tables[21].MinValue = 0;
            tables[21].MaxValue = 100;

            tables[22].Table = "Customer";
            tables[22].Column = "BillCountry";
            if (selectedLanguage == "en")
            {
                tables[22].Text = "Country (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                tables[22].Text = "Land (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                tables[22].Text = "Land (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                tables[22].Text = "Maa (Lasku)";
            }
            else
            {
                tables[22].Text = "Land (Faktura)";
            }
            tables[22].DataType = ImportFromFile.DataTypes.String;
            tables[22].MinValue = 0;
            tables[22].MaxValue = 100;

            // Entries 23 to 37 describe articles across Template, TemplateFee, TemplateService and
            // TemplateServiceAgreement. Entries 72 to 74, 80 and 81 also belong to this group.
            tables[23].Table = "Template";
            // Template.Number and Order's #TEMPLATEID_FROM_NUMBER at entry 38 show the same label.
            // Only the Table, Column and DataType values distinguish the article definition from
            // the order row lookup.
            tables[23].Column = "Number";
            if (selectedLanguage == "en")
            {
                tables[23].Text = "*Article number";
            }
            else if (selectedLanguage == "no")
            {
                tables[23].Text = "*Artikkelnummer";
            }
            else if (selectedLanguage == "de")
            {
                tables[23].Text = "*Artikelnummer";
            }
            else if (selectedLanguage == "fi")
            {
                tables[23].Text = "*Artikkelinumero";
            }
            else
            {
                tables[23].Text = "*Artikelnummer";
            }
            tables[23].DataType = ImportFromFile.DataTypes.String;
            tables[23].MinValue = 0;
            // Although the label carries an asterisk, the minimum stays 0 here, unlike customer
            // entries 0 to 2.
            tables[23].MaxValue = 100;

            tables[24].Table = "Template";
            // The article name is the second label marked with an asterisk in the Template group.
            // Like entry 23, it keeps a lower bound of 0.
            tables[24].Column = "Name";
            if (selectedLanguage == "en")
            {
                tables[24].Text = "*Article name";
            }
            else if (selectedLanguage == "no")
            {
                tables[24].Text = "*Artikkelnavn";
            }
            else if (selectedLanguage == "de")
            {
                tables[24].Text = "*Artikelnavn";
            }
            else if (selectedLanguage == "fi")
            {
                tables[24].Text = "*Artikkelin nimi";
            }
            else
            {
                tables[24].Text = "*Artikelnamn";
            }
            tables[24].DataType = ImportFromFile.DataTypes.String;
            tables[24].MinValue = 0;
            tables[24].MaxValue = 100;

            tables[25].Table = "Template";
            // The column is VatID, yet the type is String, not ID. Only the #-prefixed lookup
            // columns in this array use DataTypes.ID.
            tables[25].Column = "VatID";
            if (selectedLanguage == "en")
            {
                tables[25].Text = "VAT";
            }
            else if (selectedLanguage == "no")
            {
                tables[25].Text = "MVA";
            }
            else if (selectedLanguage == "de")
            {
                tables[25].Text = "Moms";
            }
            else if (selectedLanguage == "fi")
            {
                tables[25].Text = "Arvonlisävero";
            }
            else
            {
                tables[25].Text = "Moms";
            }
            tables[25].DataType = ImportFromFile.DataTypes.String;
            tables[25].MinValue = 0;
            tables[25].MaxValue = 100;

            tables[26].Table = "Template";
            // Currency is a String on Template with the standard 0 to 100 bounds. No other entry
            // names a currency column.
            tables[26].Column = "Currency";
            if (selectedLanguage == "en")
            {
                tables[26].Text = "Currency";
            }
            else if (selectedLanguage == "no")
            {
                tables[26].Text = "Valuta";
            }
            else if (selectedLanguage == "de")
            {
                tables[26].Text = "Valuta";
            }
            else if (selectedLanguage == "fi")
            {
                tables[26].Text = "Valuutta";
            }
            else
            {
                tables[26].Text = "Valuta";
            }
            tables[26].DataType = ImportFromFile.DataTypes.String;
            tables[26].MinValue = 0;
            tables[26].MaxValue = 100;

            tables[27].Table = "Template";
            // Description on Template is bounded 0 to 100, while the Description column on Order
            // at entry 47 goes up to 995.
            tables[27].Column = "Description";
            if (selectedLanguage == "en")
            {
                tables[27].Text = "Description";
            }
            else if (selectedLanguage == "no")
            {
                tables[27].Text = "Beskrivelse";
            }
            else if (selectedLanguage == "de")
            {
                tables[27].Text = "Beskrivelse";
            }
            else if (selectedLanguage == "fi")
            {
                tables[27].Text = "Kuvaus";
            }
            else
            {
                tables[27].Text = "Beskrivning";
            }
            tables[27].DataType = ImportFromFile.DataTypes.String;
            tables[27].MinValue = 0;
            tables[27].MaxValue = 100;

            tables[28].Table = "TemplateFee";
            // This is the only entry whose Table is TemplateFee. Its labels match the order price
            // at entry 40 in every branch.
            tables[28].Column = "Price";
            if (selectedLanguage == "en")
            {
                tables[28].Text = "Price";
            }
            else if (selectedLanguage == "no")
            {
                tables[28].Text = "Pris";
            }
            else if (selectedLanguage == "de")
            {
                tables[28].Text = "Pris";
            }
            else if (selectedLanguage == "fi")
            {
                tables[28].Text = "Hinta";
            }
            else
            {
                tables[28].Text = "Pris / Belopp";
            }
            // The article price fields 28 to 33 are typed String with bounds 0 to 100, whereas the
            // order price at entry 40 is typed Double.
            tables[28].DataType = ImportFromFile.DataTypes.String;
            tables[28].MinValue = 0;
            tables[28].MaxValue = 100;

            tables[29].Table = "TemplateService";
            // Price1 to Price5, entries 29 to 33, differ only in the digit in the column and the
            // label. Price3, for example, sits at 29 + 3 − 1 = 31.
            tables[29].Column = "Price1";
            if (selectedLanguage == "en")
            {
                tables[29].Text = "Price 1";
            }
            else if (selectedLanguage == "no")
            {
                tables[29].Text = "Pris 1";
            }
            else if (selectedLanguage == "de")
            {
                tables[29].Text = "Pris 1";
            }
            else if (selectedLanguage == "fi")
            {
                tables[29].Text = "Hinta 1";
            }
            else
            {
                tables[29].Text = "Pris 1";
            }
            tables[29].DataType = ImportFromFile.DataTypes.String;
            tables[29].MinValue = 0;
            tables[29].MaxValue = 100;

            tables[30].Table = "TemplateService";
            tables[30].Column = "Price2";
            if (selectedLanguage == "en")
            {
                tables[30].Text = "Price 2";
            }
            else if (selectedLanguage == "no")
            {
                tables[30].Text = "Pris 2";
            }
            else if (selectedLanguage == "de")
            {
                tables[30].Text = "Pris 2";
            }
            else if (selectedLanguage == "fi")
            {
                tables[30].Text = "Hinta 2";
            }
            else
            {
                tables[30].Text = "Pris 2";
            }
            tables[30].DataType = ImportFromFile.DataTypes.String;
            tables[30].MinValue = 0;
            tables[30].MaxValue = 100;

            tables[31].Table = "TemplateService";
            tables[31].Column = "Price3";
            if (selectedLanguage == "en")
            {
                tables[31].Text = "Price 3";
            }
            else if (selectedLanguage == "no")
            {
                tables[31].Text = "Pris 3";
            }
            else if (selectedLanguage == "de")
            {
                tables[31].Text = "Pris 3";
            }
            else if (selectedLanguage == "fi")
            {
                tables[31].Text = "Hinta 3";
            }
            else
            {
                tables[31].Text = "Pris 3";
            }
            tables[31].DataType = ImportFromFile.DataTypes.String;
            tables[31].MinValue = 0;
            tables[31].MaxValue = 100;

            tables[32].Table = "TemplateService";
            tables[32].Column = "Price4";
            if (selectedLanguage == "en")
            {
                tables[32].Text = "Price 4";
            }
            else if (selectedLanguage == "no")
            {
                tables[32].Text = "Pris 4";
            }
            else if (selectedLanguage == "de")
            {
                tables[32].Text = "Pris 4";
            }
            else if (selectedLanguage == "fi")
            {
                tables[32].Text = "Hinta 4";
            }
            else
            {
                tables[32].Text = "Pris 4";
            }
            tables[32].DataType = ImportFromFile.DataTypes.String;
            tables[32].MinValue = 0;
            tables[32].MaxValue = 100;

            tables[33].Table = "TemplateService";
            tables[33].Column = "Price5";
            if (selectedLanguage == "en")
            {
                tables[33].Text = "Price 5";
            }
            else if (selectedLanguage == "no")
            {
                tables[33].Text = "Pris 5";
            }
            else if (selectedLanguage == "de")
            {
                tables[33].Text = "Pris 5";
            }
            else if (selectedLanguage == "fi")
            {
                tables[33].Text = "Hinta 5";
            }
            else
            {
                tables[33].Text = "Pris 5";
            }
            tables[33].DataType = ImportFromFile.DataTypes.String;
            tables[33].MinValue = 0;
            tables[33].MaxValue = 100;

            tables[34].Table = "TemplateService";
            // Unit is the last TemplateService entry in the 23 to 37 range. Entries 72 to 74, 80
            // and 81 add more columns to the same table later in the array.
            tables[34].Column = "Unit";
            if (selectedLanguage == "en")
            {
                tables[34].Text = "Unit";
            }
            else if (selectedLanguage == "no")
            {
                tables[34].Text = "Enhet";
            }
            else if (selectedLanguage == "de")
            {
                tables[34].Text = "Enhet";
            }
            else if (selectedLanguage == "fi")
            {
                tables[34].Text = "Yksikkö";
            }
            else
            {
                tables[34].Text = "Enhet";
            }
            tables[34].DataType = ImportFromFile.DataTypes.String;
            tables[34].MinValue = 0;
            tables[34].MaxValue = 100;

            tables[35].Table = "TemplateServiceAgreement";
            // Entries 35 to 37 are the only ones whose Table is TemplateServiceAgreement. The same
            // name appears elsewhere only as the NotTable value of entries 73, 74, 80 and 81.
            tables[35].Column = "BillIntervall";
            if (selectedLanguage == "en")
            {
                tables[35].Text = "Billing interval";
            }
            else if (selectedLanguage == "no")
            {
                tables[35].Text = "Fakturaintervall";
            }
            else if (selectedLanguage == "de")
            {
                tables[35].Text = "Fakturaintervall";
            }
            else if (selectedLanguage == "fi")
            {
                tables[35].Text = "Laskutusväli";
            }
            else
            {
                tables[35].Text = "Fakturaintervall";
            }
            tables[35].DataType = ImportFromFile.DataTypes.String;
            tables[35].MinValue = 0;
            tables[35].MaxValue = 100;

            tables[36].Table = "TemplateServiceAgreement";
            // CancelTime here has the same labels as entry 54 on OrderServiceAgreement, but is
            // typed String where that one is Int32.
            tables[36].Column = "CancelTime";
            if (selectedLanguage == "en")
            {
                tables[36].Text = "Notice period";
            }
            else if (selectedLanguage == "no")
            {
                tables[36].Text = "Oppsigelsestid";
            }
            else if (selectedLanguage == "de")
            {
                tables[36].Text = "Opsigelsesvarsel";
            }
            else if (selectedLanguage == "fi")
            {
                tables[36].Text = "Irtisanomisaika";
            }
            else
            {
                tables[36].Text = "Uppsägningstid";
            }
            tables[36].DataType = ImportFromFile.DataTypes.String;
            tables[36].MinValue = 0;
            tables[36].MaxValue = 100;

            tables[37].Table = "TemplateServiceAgreement";
            // Length mirrors entry 52 in column name and labels. The two differ only in table,
            // type and upper bound.
            tables[37].Column = "Length";
            if (selectedLanguage == "en")
            {
                tables[37].Text = "Contract length";
            }
            else if (selectedLanguage == "no")
            {
                tables[37].Text = "Aftalslengde";
            }
            else if (selectedLanguage == "de")
            {
                tables[37].Text = "Aftalslængde";
            }
            else if (selectedLanguage == "fi")
            {
                tables[37].Text = "Sopimuksen pituus";
            }
            else
            {
                tables[37].Text = "Avtalslängd";
            }
            tables[37].DataType = ImportFromFile.DataTypes.String;
            tables[37].MinValue = 0;
            tables[37].MaxValue = 100;

            // Entries 38 to 71 describe order rows, spread over Order, OrderService,
            // OrderServiceAgreement and Reserved.
            tables[38].Table = "Order";
            // A column beginning with '#' is not a plain column name. Entries 38, 39 and 75 to 77
            // pair such names with DataType ID, while 82 to 84 use '#' with String.
            tables[38].Column = "#TEMPLATEID_FROM_NUMBER";
            // Entry 38 repeats entry 23's labels in all five branches, asterisk included, so the
            // same text appears twice in the field list.
            if (selectedLanguage == "en")
            {
                tables[38].Text = "*Article number";
            }
            else if (selectedLanguage == "no")
            {
                tables[38].Text = "*Artikkelnummer";
            }
            else if (selectedLanguage == "de")
            {
                tables[38].Text = "*Artikelnummer";
            }
            else if (selectedLanguage == "fi")
            {
                tables[38].Text = "*Artikkelinumero";
            }
            else
            {
                tables[38].Text = "*Artikelnummer";
            }
            // ID entries keep both bounds at 0. Date entries 45, 46 and 57 do the same.
            tables[38].DataType = ImportFromFile.DataTypes.ID;
            tables[38].MinValue = 0;
            // With both bounds at 0 there is no numeric range for this field; the bound pair here
            // is only a placeholder value of 0.
            tables[38].MaxValue = 0;

            tables[39].Table = "Order";
            // #TEMPLATEID_FROM_NAME is the name-based partner of #TEMPLATEID_FROM_NUMBER. Both are
            // ID-typed on Order with zero bounds, and their labels match entries 24 and 23.
            tables[39].Column = "#TEMPLATEID_FROM_NAME";
            if (selectedLanguage == "en")
            {
                tables[39].Text = "*Article name";
            }
            else if (selectedLanguage == "no")
            {
                tables[39].Text = "*Artikkelnavn";
            }
            else if (selectedLanguage == "de")
            {
                tables[39].Text = "*Artikelnavn";
            }
            else if (selectedLanguage == "fi")
            {
                tables[39].Text = "*Artikkelin nimi";
            }
            else
            {
                tables[39].Text = "*Artikelnamn";
            }
            tables[39].DataType = ImportFromFile.DataTypes.ID;
            tables[39].MinValue = 0;
            tables[39].MaxValue = 0;

            tables[40].Table = "Order";
            // The order price shows the same labels as the TemplateFee price at entry 28,
            // including the longer else text.
            tables[40].Column = "Price";
            if (selectedLanguage == "en")
            {
                tables[40].Text = "Price";
            }
            else if (selectedLanguage == "no")
            {
                tables[40].Text = "Pris";
            }
            else if (selectedLanguage == "de")
            {
                tables[40].Text = "Pris";
            }
            else if (selectedLanguage == "fi")
            {
                tables[40].Text = "Hinta";
            }
            else
            {
                tables[40].Text = "Pris / Belopp";
            }
            // Price is the only entry of the Order table with a negative lower bound, so credit
            // amounts are within range.
            tables[40].DataType = ImportFromFile.DataTypes.Double;
            // The bounds of plus or minus 9999999999 are outside the Int32 range of plus or minus
            // 2147483647. MinValue and MaxValue must therefore be of a wider type; changing them
            // to int would not compile with these literals.
            tables[40].MinValue = -9999999999;
            tables[40].MaxValue = 9999999999;

            // Entries 41, 42, 48, 51 and 75 to 77 use the table name Reserved rather than a
            // concrete table.
            tables[41].Table = "Reserved";
            // Entries 41 and 42 carry the Reserved table with the reference columns also found on
            // Customer at 15 and 16. The copy loop passes Reserved to the profiles form as-is.
            tables[41].Column = "YourReference";
            if (selectedLanguage == "en")
            {
                tables[41].Text = "Your reference";
            }
            else if (selectedLanguage == "no")
            {
                tables[41].Text = "Deres referanse";
            }
            else if (selectedLanguage == "de")
            {
                tables[41].Text = "Deres reference";
            }
            else if (selectedLanguage == "fi")
            {
                tables[41].Text = "Viittauksesi";
            }
            else
            {
                tables[41].Text = "Er referens";
            }
            tables[41].DataType = ImportFromFile.DataTypes.String;
            tables[41].MinValue = 0;
            tables[41].MaxValue = 100;

            tables[42].Table = "Reserved";
            tables[42].Column = "OurReference";
            if (selectedLanguage == "en")
            {
                tables[42].Text = "Our reference";
            }
            else if (selectedLanguage == "no")
            {
                tables[42].Text = "Vår referanse";
            }
            else if (selectedLanguage == "de")
            {
                tables[42].Text = "Vores reference";
            }
            else if (selectedLanguage == "fi")
            {
                tables[42].Text = "Viitamme";
            }
            else
            {
                tables[42].Text = "Vår referens";
            }
            tables[42].DataType = ImportFromFile.DataTypes.String;
            tables[42].MinValue = 0;
            tables[42].MaxValue = 100;

            tables[43].Table = "OrderService";
            // The column is Amount while every label names a quantity. Column, not Text, is what
            // identifies the target.
            tables[43].Column = "Amount";
            if (selectedLanguage == "en")
            {
                tables[43].Text = "Quantity";
            }
            else if (selectedLanguage == "no")
            {
                tables[43].Text = "Kvantitet";
            }
            else if (selectedLanguage == "de")
            {
                tables[43].Text = "Kvantitet";
            }
            else if (selectedLanguage == "fi")
            {
                tables[43].Text = "Määrä";
            }
            else
            {
                tables[43].Text = "Kvantitet";
            }
            // Double rather than Int32, so a fractional quantity such as 2.5 is a value of the
            // declared type. It lies inside 0 to 9999999999.
            tables[43].DataType = ImportFromFile.DataTypes.Double;
            tables[43].MinValue = 0;
            // Quantity may be 0 but not negative, with the same upper bound as Price.
            tables[43].MaxValue = 9999999999;

            tables[44].Table = "OrderService";
            // With bounds 0 and 100, a discount of 15 lies inside the range and 120 lies above it.
            tables[44].Column = "Discount";
            if (selectedLanguage == "en")
            {
                tables[44].Text = "Discount";
            }
            else if (selectedLanguage == "no")
            {
                tables[44].Text = "Rabatt";
            }
            else if (selectedLanguage == "de")
            {
                tables[44].Text = "Rabat";
            }
            else if (selectedLanguage == "fi")
            {
                tables[44].Text = "Alennus";
            }
            else
            {
                tables[44].Text = "Rabatt";
            }
            tables[44].DataType = ImportFromFile.DataTypes.Double;
            tables[44].MinValue = 0;
            // Discount is bounded 0 to 100.
            tables[44].MaxValue = 100;

            tables[45].Table = "Order";
            // OrderDate sits on Order, while BillDate at entry 46 sits on OrderService. Both are
            // Date entries with zero bounds.
            tables[45].Column = "OrderDate";
            if (selectedLanguage == "en")
            {
                tables[45].Text = "Order date";
            }
            else if (selectedLanguage == "no")
            {
                tables[45].Text = "Orderdato";
            }
            else if (selectedLanguage == "de")
            {
                tables[45].Text = "Ordredato";
            }
            else if (selectedLanguage == "fi")
            {
                tables[45].Text = "Tilauspäivämäärä";
            }
            else
            {
                tables[45].Text = "Orderdatum";
            }
            tables[45].DataType = ImportFromFile.DataTypes.Date;
            tables[45].MinValue = 0;
            tables[45].MaxValue = 0;

            tables[46].Table = "OrderService";
            tables[46].Column = "BillDate";
            if (selectedLanguage == "en")
            {
                tables[46].Text = "Invoice date";
            }
            else if (selectedLanguage == "no")
            {
                tables[46].Text = "Fakturadato";
            }
            else if (selectedLanguage == "de")
            {
                tables[46].Text = "Fakturadato";
            }
            else if (selectedLanguage == "fi")
            {
                tables[46].Text = "Laskutus päivämäärä";
            }
            else
            {
                tables[46].Text = "Fakturadatum";
            }
            tables[46].DataType = ImportFromFile.DataTypes.Date;
            tables[46].MinValue = 0;
            tables[46].MaxValue = 0;

            tables[47].Table = "Order";
            // The 995 bound is about ten times the usual 100 and well under the 3995 of Customer
            // notes.
            tables[47].Column = "Description";
            if (selectedLanguage == "en")
            {
                tables[47].Text = "Description";
            }
            else if (selectedLanguage == "no")
            {
                tables[47].Text = "Beskrivelse";
            }
            else if (selectedLanguage == "de")
            {
                tables[47].Text = "Beskrivelse";
            }
            else if (selectedLanguage == "fi")
            {
                tables[47].Text = "Kuvaus";
            }
            else
            {
                tables[47].Text = "Beskrivning";
            }
            tables[47].DataType = ImportFromFile.DataTypes.String;
            tables[47].MinValue = 0;
            tables[47].MaxValue = 995;

            tables[48].Table = "Reserved";
            tables[48].Column = "Campaign";
            // The label is a fixed literal with no language branch; entry 51 is the same.
            tables[48].Text = "Kampanj";
            tables[48].DataType = ImportFromFile.DataTypes.String;
            tables[48].MinValue = 0;
            tables[48].MaxValue = 100;

            tables[49].Table = "OrderService";
            // Supplier on OrderService has the same labels in every branch as Supplier on
            // TemplateService at entry 72.
            tables[49].Column = "Supplier";
            if (selectedLanguage == "en")
            {
                tables[49].Text = "Supplier";
            }
            else if (selectedLanguage == "no")
            {
                tables[49].Text = "Leverandør";
            }
            else if (selectedLanguage == "de")
            {
                tables[49].Text = "Leverandør";
            }
            else if (selectedLanguage == "fi")
            {
                tables[49].Text = "Toimittaja";
            }
            else
            {
                tables[49].Text = "Leverantör";
            }
            tables[49].DataType = ImportFromFile.DataTypes.String;
            tables[49].MinValue = 0;
            tables[49].MaxValue = 100;

            tables[50].Table = "OrderService";
            // The no and de branches share one text here, while en, fi and the else branch each
            // have their own.
            tables[50].Column = "AgreementReference";
            if (selectedLanguage == "en")
            {
                tables[50].Text = "Contract reference";
            }
            else if (selectedLanguage == "no")
            {
                tables[50].Text = "Avtalsreferanse";
            }
            else if (selectedLanguage == "de")
            {
                tables[50].Text = "Avtalsreferanse";
            }
            else if (selectedLanguage == "fi")
            {
                tables[50].Text = "Sopimusviite";
            }
            else
            {
                tables[50].Text = "Avtalsreferens";
            }
            tables[50].DataType = ImportFromFile.DataTypes.String;
            tables[50].MinValue = 0;
            // Contract reference is capped at 49, tighter than the 100 used by the neighbouring
            // String fields.
            tables[50].MaxValue = 49;

            // The fixed label is the same whatever selectedLanguage holds, including "en" and
            // "fi", because no branch is evaluated for this entry.
            tables[51].Table = "Reserved";
            tables[51].Column = "Other";
            tables[51].Text = "Övrigt";
            tables[51].DataType = ImportFromFile.DataTypes.String;
            tables[51].MinValue = 0;
            tables[51].MaxValue = 1995;

            tables[52].Table = "OrderServiceAgreement";
            tables[52].Column = "Length";
            if (selectedLanguage == "en")
            {
                tables[52].Text = "Contract length";
            }
            else if (selectedLanguage == "no")
            {
                tables[52].Text = "Aftalslengde";
            }
            else if (selectedLanguage == "de")
            {
                tables[52].Text = "Aftalslængde";
            }
            else if (selectedLanguage == "fi")
            {
                tables[52].Text = "Sopimuksen pituus";
            }
            else
            {
                tables[52].Text = "Avtalslängd";
            }
            // The template side of these agreement fields, entries 35 to 37, is typed String with
            // bounds 0 to 100. Here they are Int32 with bounds 0 to 999.
            tables[52].DataType = ImportFromFile.DataTypes.Int32;
            tables[52].MinValue = 0;
            tables[52].MaxValue = 999;

            tables[53].Table = "OrderServiceAgreement";
            // BillIntervall here and at entry 35 share the column name and all five labels but not
            // the type. The order-side value is Int32 bounded 0 to 999.
            tables[53].Column = "BillIntervall";
            if (selectedLanguage == "en")
            {
                tables[53].Text = "Billing interval";
            }
            else if (selectedLanguage == "no")
            {
                tables[53].Text = "Fakturaintervall";
            }
            else if (selectedLanguage == "de")
            {
                tables[53].Text = "Fakturaintervall";
            }
            else if (selectedLanguage == "fi")
            {
                tables[53].Text = "Laskutusväli";
            }
            else
            {
                tables[53].Text = "Fakturaintervall";
            }
            tables[53].DataType = ImportFromFile.DataTypes.Int32;
            tables[53].MinValue = 0;
            tables[53].MaxValue = 999;

            tables[54].Table = "OrderServiceAgreement";
            // Notice period on the order side is Int32 from 0 to 999, so for example 3 lies in
            // range and -1 lies below it.
            tables[54].Column = "CancelTime";
            if (selectedLanguage == "en")
            {
                tables[54].Text = "Notice period";
            }
            else if (selectedLanguage == "no")
            {
                tables[54].Text = "Oppsigelsestid";
            }
            else if (selectedLanguage == "de")
            {
                tables[54].Text = "Opsigelsesvarsel";
            }
            else if (selectedLanguage == "fi")
            {
                tables[54].Text = "Irtisanomisaika";
            }
            else
            {
                tables[54].Text = "Uppsägningstid";
            }
            tables[54].DataType = ImportFromFile.DataTypes.Int32;
            tables[54].MinValue = 0;
            tables[54].MaxValue = 999;

            tables[55].Table = "OrderServiceAgreement";
            tables[55].Column = "Renew";
            if (selectedLanguage == "en")
            {
                tables[55].Text = "Renew the contract";
            }
            else if (selectedLanguage == "no")
            {
                tables[55].Text = "Fornye avtalen";
            }
            else if (selectedLanguage == "de")
            {
                tables[55].Text = "Forny aftalen";
            }
            else if (selectedLanguage == "fi")
            {
                tables[55].Text = "Uudista sopimus uudelleen";
            }
            else
            {
                tables[55].Text = "Förläng vid avtalsslut";
            }
            // Boolean fields use the range 0 to 1. This applies to entries 55, 56, 58 to 70, 78
            // and 79.
            tables[55].DataType = ImportFromFile.DataTypes.Boolean;
            tables[55].MinValue = 0;
            tables[55].MaxValue = 1;

            tables[56].Table = "OrderServiceAgreement";
            // UpdatePrice is the second Boolean of the agreement group. Like Renew, it uses the
            // bounds 0 to 1.
            tables[56].Column = "UpdatePrice";
            if (selectedLanguage == "en")
            {
                tables[56].Text = "Update price at new contract period";
            }
            else if (selectedLanguage == "no")
            {
                tables[56].Text = "Oppdatere pris i ny avtalsperiode";
            }
            else if (selectedLanguage == "de")
            {
                tables[56].Text = "Opdatere pris i ny aftalsperiode";
            }
            else if (selectedLanguage == "fi")
            {
                tables[56].Text = "Päivitä hinta uudella sopimuskaudella";
            }
            else
            {
                tables[56].Text = "Uppdatera pris vid ny avtalsperiod";
            }
            tables[56].DataType = ImportFromFile.DataTypes.Boolean;
            tables[56].MinValue = 0;
            tables[56].MaxValue = 1;

            tables[57].Table = "OrderServiceAgreement";
            // StartDate is the third and last Date entry. None of the Date entries sets non-zero
            // bounds.
            tables[57].Column = "StartDate";
            if (selectedLanguage == "en")
            {
                tables[57].Text = "Start date for contract";
            }
            else if (selectedLanguage == "no")
            {
                tables[57].Text = "Startdato avtal";
            }
            else if (selectedLanguage == "de")
            {
                tables[57].Text = "Startdato avtal";
            }
            else if (selectedLanguage == "fi")
            {
                tables[57].Text = "Aloituspäivä sopimukselle";
            }
            else
            {
                tables[57].Text = "Startdatum avtal";
            }
            tables[57].DataType = ImportFromFile.DataTypes.Date;
            tables[57].MinValue = 0;
            tables[57].MaxValue = 0;

            tables[58].Table = "OrderServiceAgreement";
            // The twelve month flags, entries 58 to 69, run January to December in index order.
            tables[58].Column = "BillJan";
            if (selectedLanguage == "en")
            {
                tables[58].Text = "Bill January";
            }
            else if (selectedLanguage == "no")
            {
                tables[58].Text = "Fakturere januar";
            }
            else if (selectedLanguage == "de")
            {
                tables[58].Text = "Fakturere januar";
            }
            else if (selectedLanguage == "fi")
            {
                tables[58].Text = "Laskuttaa tammikuu";
            }
            else
            {
                tables[58].Text = "Fakturera januari";
            }
            tables[58].DataType = ImportFromFile.DataTypes.Boolean;
            tables[58].MinValue = 0;
            tables[58].MaxValue = 1;

            tables[59].Table = "OrderServiceAgreement";
            // Month m lives at index 58 + m − 1. For February, m = 2, which gives 59.
            tables[59].Column = "BillFeb";
            if (selectedLanguage == "en")
            {
                tables[59].Text = "Bill February";
            }
            else if (selectedLanguage == "no")
            {
                tables[59].Text = "Fakturere februar";
            }
            else if (selectedLanguage == "de")
            {
                tables[59].Text = "Fakturere februar";
            }
            else if (selectedLanguage == "fi")
            {
                tables[59].Text = "Laskuttaa helmikuu";
            }
            else
            {
                tables[59].Text = "Fakturera februari";
            }
            tables[59].DataType = ImportFromFile.DataTypes.Boolean;
            tables[59].MinValue = 0;
            tables[59].MaxValue = 1;

            tables[60].Table = "OrderServiceAgreement";
            // For March, 58 + 3 − 1 gives 60. The column suffix is the first three letters of the
            // month in English.
            tables[60].Column = "BillMar";
            if (selectedLanguage == "en")
            {
                tables[60].Text = "Bill March";
            }
            else if (selectedLanguage == "no")
            {
                tables[60].Text = "Fakturere mars";
            }
            else if (selectedLanguage == "de")
            {
                tables[60].Text = "Fakturere marts";
            }
            else if (selectedLanguage == "fi")
            {
                tables[60].Text = "Laskuttaa maaliskuu";
            }
            else
            {
                tables[60].Text = "Fakturera Mars";
            }
            tables[60].DataType = ImportFromFile.DataTypes.Boolean;
            tables[60].MinValue = 0;
            tables[60].MaxValue = 1;

            tables[61].Table = "OrderServiceAgreement";
            // April sits at 58 + 4 − 1 = 61 and has the same Boolean 0 to 1 setup as the other
            // months.
            tables[61].Column = "BillApr";
            if (selectedLanguage == "en")
            {
                tables[61].Text = "Bill April";
            }
            else if (selectedLanguage == "no")
            {
                tables[61].Text = "Fakturere april";
            }
            else if (selectedLanguage == "de")
            {
                tables[61].Text = "Fakturere april";
            }
            else if (selectedLanguage == "fi")
            {
                tables[61].Text = "Laskuttaa huhtikuu";
            }
            else
            {
                tables[61].Text = "Fakturera april";
            }
            tables[61].DataType = ImportFromFile.DataTypes.Boolean;
            tables[61].MinValue = 0;
            tables[61].MaxValue = 1;

            tables[62].Table = "OrderServiceAgreement";
            // For May, 58 + 5 − 1 gives 62.
            tables[62].Column = "BillMay";
            if (selectedLanguage == "en")
            {
                tables[62].Text = "Bill May";
            }
            else if (selectedLanguage == "no")
            {
                tables[62].Text = "Fakturere mai";
            }
            else if (selectedLanguage == "de")
            {
                tables[62].Text = "Fakturere maj";
            }
            else if (selectedLanguage == "fi")
            {
                tables[62].Text = "Laskuttaa toukokuu";
            }
            else
            {
                tables[62].Text = "Fakturera maj";
            }
            tables[62].DataType = ImportFromFile.DataTypes.Boolean;
            tables[62].MinValue = 0;
            tables[62].MaxValue = 1;

            tables[63].Table = "OrderServiceAgreement";
            // June is index 63. The column suffix Jun keeps the three-letter pattern.
            tables[63].Column = "BillJun";
            if (selectedLanguage == "en")
            {
                tables[63].Text = "Bill June";
            }
            else if (selectedLanguage == "no")
            {
                tables[63].Text = "Fakturere juni";
            }
            else if (selectedLanguage == "de")
            {
                tables[63].Text = "Fakturere juni";
            }
            else if (selectedLanguage == "fi")
            {
                tables[63].Text = "Laskuttaa kesäkuu";
            }
            else
            {
                tables[63].Text = "Fakturera juni";
            }
            tables[63].DataType = ImportFromFile.DataTypes.Boolean;
            tables[63].MinValue = 0;
            tables[63].MaxValue = 1;

            tables[64].Table = "OrderServiceAgreement";
            // July is index 64, with the same type and bounds as every month flag.
            tables[64].Column = "BillJul";
            if (selectedLanguage == "en")
            {
                tables[64].Text = "Bill July";
            }
            else if (selectedLanguage == "no")
            {
                tables[64].Text = "Fakturere juli";
            }
            else if (selectedLanguage == "de")
            {
                tables[64].Text = "Fakturere juli";
            }
            else if (selectedLanguage == "fi")
            {
                tables[64].Text = "Laskuttaa heinäkuu";
            }
            else
            {
                tables[64].Text = "Fakturera juli";
            }
            tables[64].DataType = ImportFromFile.DataTypes.Boolean;
            tables[64].MinValue = 0;
            tables[64].MaxValue = 1;

            tables[65].Table = "OrderServiceAgreement";
            // August is index 65.
            tables[65].Column = "BillAug";
            if (selectedLanguage == "en")
            {
                tables[65].Text = "Bill August";
            }
            else if (selectedLanguage == "no")
            {
                tables[65].Text = "Fakturere august";
            }
            else if (selectedLanguage == "de")
            {
                tables[65].Text = "Fakturere august";
            }
            else if (selectedLanguage == "fi")
            {
                tables[65].Text = "Laskuttaa elokuu";
            }
            else
            {
                tables[65].Text = "Fakturera augusti";
            }
            tables[65].DataType = ImportFromFile.DataTypes.Boolean;
            tables[65].MinValue = 0;
            tables[65].MaxValue = 1;

            tables[66].Table = "OrderServiceAgreement";
            // September is index 66. Its column suffix is Sep, not the first four letters.
            tables[66].Column = "BillSep";
            if (selectedLanguage == "en")
            {
                tables[66].Text = "Bill September";
            }
            else if (selectedLanguage == "no")
            {
                tables[66].Text = "Fakturere september";
            }
            else if (selectedLanguage == "de")
            {
                tables[66].Text = "Fakturere september";
            }
            else if (selectedLanguage == "fi")
            {
                tables[66].Text = "Laskuttaa syyskuu";
            }
            else
            {
                tables[66].Text = "Fakturera september";
            }
            tables[66].DataType = ImportFromFile.DataTypes.Boolean;
            tables[66].MinValue = 0;
            tables[66].MaxValue = 1;

            tables[67].Table = "OrderServiceAgreement";
            // October is index 67.
            tables[67].Column = "BillOct";
            if (selectedLanguage == "en")
            {
                tables[67].Text = "Bill October";
            }
            else if (selectedLanguage == "no")
            {
                tables[67].Text = "Fakturere oktober";
            }
            else if (selectedLanguage == "de")
            {
                tables[67].Text = "Fakturere oktober";
            }
            else if (selectedLanguage == "fi")
            {
                tables[67].Text = "Laskuttaa lokakuu";
            }
            else
            {
                tables[67].Text = "Fakturera oktober";
            }
            tables[67].DataType = ImportFromFile.DataTypes.Boolean;
            tables[67].MinValue = 0;
            tables[67].MaxValue = 1;

            tables[68].Table = "OrderServiceAgreement";
            // November is index 68.
            tables[68].Column = "BillNov";
            if (selectedLanguage == "en")
            {
                tables[68].Text = "Bill November";
            }
            else if (selectedLanguage == "no")
            {
                tables[68].Text = "Fakturere november";
            }
            else if (selectedLanguage == "de")
            {
                tables[68].Text = "Fakturere november";
            }
            else if (selectedLanguage == "fi")
            {
                tables[68].Text = "Laskuttaa marraskuu";
            }
            else
            {
                tables[68].Text = "Fakturera november";
            }
            tables[68].DataType = ImportFromFile.DataTypes.Boolean;
            tables[68].MinValue = 0;
            tables[68].MaxValue = 1;

            tables[69].Table = "OrderServiceAgreement";
            // December at 58 + 12 − 1 = 69 closes the twelve flags. The next slot, 70, is a
            // different Boolean.
            tables[69].Column = "BillDec";
            if (selectedLanguage == "en")
            {
                tables[69].Text = "Bill December";
            }
            else if (selectedLanguage == "no")
            {
                tables[69].Text = "Fakturere desember";
            }
            else if (selectedLanguage == "de")
            {
                tables[69].Text = "Fakturere december";
            }
            else if (selectedLanguage == "fi")
            {
                tables[69].Text = "Laskuttaa joulukuu";
            }
            else
            {
                tables[69].Text = "Fakturera december";
            }
            tables[69].DataType = ImportFromFile.DataTypes.Boolean;
            tables[69].MinValue = 0;
            tables[69].MaxValue = 1;

            tables[70].Table = "OrderServiceAgreement";
            // KeepBilling is the last Boolean of the agreement group. Together with Renew,
            // UpdatePrice and the twelve months, it makes 15 Booleans on OrderServiceAgreement.
            tables[70].Column = "KeepBilling";
            if (selectedLanguage == "en")
            {
                tables[70].Text = "Continue billing after termination";
            }
            else if (selectedLanguage == "no")
            {
                tables[70].Text = "Fortsett fakturering etter oppsigelse";
            }
            else if (selectedLanguage == "de")
            {
                tables[70].Text = "Fortsæt fakturering efter opsigelsen";
            }
            else if (selectedLanguage == "fi")
            {
                tables[70].Text = "Jatka laskutuksen päättymisen jälkeen";
            }
            else
            {
                tables[70].Text = "Fortsätt fakturera efter uppsägning";
            }
            tables[70].DataType = ImportFromFile.DataTypes.Boolean;
            tables[70].MinValue = 0;
            tables[70].MaxValue = 1;

            tables[71].Table = "OrderServiceAgreement";
            tables[71].Column = "DaysBeforeBill";
            if (selectedLanguage == "en")
            {
                tables[71].Text = "Min. days before billing period";
            }
            else if (selectedLanguage == "no")
            {
                tables[71].Text = "Minst dager før fakturaperiode";
            }
            else if (selectedLanguage == "de")
            {
                tables[71].Text = "Minst dage før fakturaperiode";
            }
            else if (selectedLanguage == "fi")
            {
                tables[71].Text = "Laskutusaikaa edeltävien päivien vähimmäismäärä";
            }
            else
            {
                tables[71].Text = "Minst dagar innan fakturaperiod";
            }
            tables[71].DataType = ImportFromFile.DataTypes.Int32;
            // This is the only Int32 field with a negative lower bound: -999 to 999.
            tables[71].MinValue = -999;
            // With these bounds, -30 and 30 both lie in range, and -1000 lies below MinValue.
            tables[71].MaxValue = 999;

            tables[72].Table = "TemplateService";
            // Supplier returns to TemplateService after the order block, so the article columns of
            // that table are split across two index ranges.
            tables[72].Column = "Supplier";
            if (selectedLanguage == "en")
            {
                tables[72].Text = "Supplier";
            }
            else if (selectedLanguage == "no")
            {
                tables[72].Text = "Leverandør";
            }
            else if (selectedLanguage == "de")
            {
                tables[72].Text = "Leverandør";
            }
            else if (selectedLanguage == "fi")
            {
                tables[72].Text = "Toimittaja";
            }
            else
            {
                tables[72].Text = "Leverantör";
            }
            tables[72].DataType = ImportFromFile.DataTypes.String;
            tables[72].MinValue = 0;
            tables[72].MaxValue = 100;

            tables[73].Table = "TemplateService";
            // NotTable is set only on entries 73, 74, 80 and 81 to TemplateServiceAgreement, and
            // to "" on entries 82 to 84. All other entries keep whatever value new Tables() gave
            // them.
            tables[73].NotTable = "TemplateServiceAgreement";
            // OrderPoint and Value are the two Double entries on TemplateService. All other
            // columns of that table are Strings.
            tables[73].Column = "OrderPoint";
            if (selectedLanguage == "en")
            {
                tables[73].Text = "Order point";
            }
            else if (selectedLanguage == "no")
            {
                tables[73].Text = "Bestillingspunkte";
            }
            else if (selectedLanguage == "de")
            {
                tables[73].Text = "Bestillingspunkte";
            }
            else if (selectedLanguage == "fi")
            {
                tables[73].Text = "Tilauspaikka";
            }
            else
            {
                tables[73].Text = "Beställningspunkt";
            }
            // Order point is Double with bounds 0 to 9999999999. Value at entry 74 shares the
            // upper bound but also allows the negative counterpart.
            tables[73].DataType = ImportFromFile.DataTypes.Double;
            tables[73].MinValue = 0;
            tables[73].MaxValue = 9999999999;

            tables[74].Table = "TemplateService";
            tables[74].NotTable = "TemplateServiceAgreement";
            tables[74].Column = "Value";
            if (selectedLanguage == "en")
            {
                tables[74].Text = "Value";
            }
            else if (selectedLanguage == "no")
            {
                tables[74].Text = "Verdi";
            }
            else if (selectedLanguage == "de")
            {
                tables[74].Text = "Værdi";
            }
            else if (selectedLanguage == "fi")
            {
                tables[74].Text = "Arvo";
            }
            else
            {
                tables[74].Text = "Värde";
            }
            tables[74].DataType = ImportFromFile.DataTypes.Double;
            // A value of -250 lies within these bounds, while the same number would fall below
            // OrderPoint's minimum of 0.
            tables[74].MinValue = -9999999999;
            tables[74].MaxValue = 9999999999;

            // Three alternative customer lookups follow, by number, by name and by organisation
            // number. All three are ID-typed and bounded 0 to 0.
            tables[75].Table = "Reserved";
            tables[75].Column = "#CUSTOMERID_FROM_NUMBER";
            if (selectedLanguage == "en")
            {
                tables[75].Text = "Customer number";
            }
            else if (selectedLanguage == "no")
            {
                tables[75].Text = "Kundenummer";
            }
            else if (selectedLanguage == "de")
            {
                tables[75].Text = "Kundenummer";
            }
            else if (selectedLanguage == "fi")
            {
                tables[75].Text = "Asiakasnumero";
            }
            else
            {
                tables[75].Text = "Kundnummer";
            }
            tables[75].DataType = ImportFromFile.DataTypes.ID;
            tables[75].MinValue = 0;
            tables[75].MaxValue = 0;

            tables[76].Table = "Reserved";
            // Its labels match entry 0's in every branch without the asterisk, so the lookup and
            // the Customer column differ only in the mark and the Table value.
            tables[76].Column = "#CUSTOMERID_FROM_NAME";
            if (selectedLanguage == "en")
            {
                tables[76].Text = "Customer name";
            }
            else if (selectedLanguage == "no")
            {
                tables[76].Text = "Kundenavn";
            }
            else if (selectedLanguage == "de")
            {
                tables[76].Text = "Kundenavn";
            }
            else if (selectedLanguage == "fi")
            {
                tables[76].Text = "Asiakkaan nimi";
            }
            else
            {
                tables[76].Text = "Kundnamn";
            }
            tables[76].DataType = ImportFromFile.DataTypes.ID;
            tables[76].MinValue = 0;
            tables[76].MaxValue = 0;

            tables[77].Table = "Reserved";
            tables[77].Column = "#CUSTOMERID_FROM_ORGANISATIONNUMBER";
            // Like entry 1, the label comes from strStandard_OrgNr, but without the asterisk.
            tables[77].Text = strStandard_OrgNr;
            tables[77].DataType = ImportFromFile.DataTypes.ID;
            tables[77].MinValue = 0;
            tables[77].MaxValue = 0;

            // The two OrderFee entries are Boolean flags, not amounts.
            tables[78].Table = "OrderFee";
            // Its labels mention interest on the fee, which separates it from Customer.Interest at
            // entry 14, whose labels name only interest.
            tables[78].Column = "Interest";
            if (selectedLanguage == "en")
            {
                tables[78].Text = "Calculate interest on the fee";
            }
            else if (selectedLanguage == "no")
            {
                tables[78].Text = "Beregn rente på avgift";
            }
            else if (selectedLanguage == "de")
            {
                tables[78].Text = "Beregn rente på gebyr";
            }
            else if (selectedLanguage == "fi")
            {
                tables[78].Text = "Laske korkoa maksuun";
            }
            else
            {
                tables[78].Text = "Beräkna ränta på avgift";
            }
            tables[78].DataType = ImportFromFile.DataTypes.Boolean;
            tables[78].MinValue = 0;
            tables[78].MaxValue = 1;

            tables[79].Table = "OrderFee";
            // The column name matches the CustomerTemplateBillFee field cleared above, but this
            // method creates no link between that string and this descriptor.
            tables[79].Column = "BillFee";
            if (selectedLanguage == "en")
            {
                tables[79].Text = "Invoice- / admin. fee";
            }
            else if (selectedLanguage == "no")
            {
                tables[79].Text = "Fakture- / admin. avgift";
            }
            else if (selectedLanguage == "de")
            {
                tables[79].Text = "Fakture- / admin. gebyr";
            }
            else if (selectedLanguage == "fi")
            {
                tables[79].Text = "Laskun maksu / lisämaksu";
            }
            else
            {
                tables[79].Text = "Faktura- / aviavgift";
            }
            tables[79].DataType = ImportFromFile.DataTypes.Boolean;
            tables[79].MinValue = 0;
            tables[79].MaxValue = 1;

            tables[80].Table = "TemplateService";
            // Warehouse is the third TemplateService entry with NotTable set to
            // TemplateServiceAgreement, after OrderPoint and Value.
            tables[80].NotTable = "TemplateServiceAgreement";
            tables[80].Column = "Warehouse";
            if (selectedLanguage == "en")
            {
                tables[80].Text = "Warehouse";
            }
            else if (selectedLanguage == "no")
            {
                tables[80].Text = "Lager";
            }
            else if (selectedLanguage == "de")
            {
                tables[80].Text = "Lager";
            }
            else if (selectedLanguage == "fi")
            {
                tables[80].Text = "Varasto";
            }
            else
            {
                tables[80].Text = "Lagerställe";
            }
            tables[80].DataType = ImportFromFile.DataTypes.String;
            tables[80].MinValue = 0;
            // Warehouse and stock location are capped at 99, as are entries 82 to 84.
            tables[80].MaxValue = 99;

            tables[81].Table = "TemplateService";
            // StockLocation is the last entry with that NotTable value. Its bound of 99 matches
            // Warehouse.
            tables[81].NotTable = "TemplateServiceAgreement";
            tables[81].Column = "StockLocation";
            if (selectedLanguage == "en")
            {
                tables[81].Text = "Stock location";
            }
            else if (selectedLanguage == "no")
            {
                tables[81].Text = "Lagerplass";
            }
            else if (selectedLanguage == "de")
            {
                tables[81].Text = "Lagerplads";
            }
            else if (selectedLanguage == "fi")
            {
                tables[81].Text = "Varastopaikka";
            }
            else
            {
                tables[81].Text = "Lagerplats";
            }
            tables[81].DataType = ImportFromFile.DataTypes.String;
            tables[81].MinValue = 0;
            tables[81].MaxValue = 99;

            // Table "All" is used only by the two marker entries #Import and #DontImport, and both
            // set NotTable to "".
            tables[82].Table = "All";
            tables[82].NotTable = "";
            // #Import and #DontImport are a pair of markers. Their labels in each branch are the
            // plain and negated forms of the same word.
            tables[82].Column = "#Import";
            if (selectedLanguage == "en")
            {
                tables[82].Text = "Import";
            }
            else if (selectedLanguage == "no")
            {
                tables[82].Text = "Importer";
            }
            else if (selectedLanguage == "de")
            {
                tables[82].Text = "Importere";
            }
            else if (selectedLanguage == "fi")
            {
                tables[82].Text = "Tuonti";
            }
            else
            {
                tables[82].Text = "Importera";
            }
            tables[82].DataType = ImportFromFile.DataTypes.String;
            tables[82].MinValue = 0;
            tables[82].MaxValue = 99;

            tables[83].Table = "All";
            tables[83].NotTable = "";
            // Like #Import, this marker is a String bounded 0 to 99 under table All.
            tables[83].Column = "#DontImport";
            if (selectedLanguage == "en")
            {
                tables[83].Text = "Don't Import";
            }
            else if (selectedLanguage == "no")
            {
                tables[83].Text = "Importer ikke";
            }
            else if (selectedLanguage == "de")
            {
                tables[83].Text = "Ikke importer";
            }
            else if (selectedLanguage == "fi")
            {
                tables[83].Text = "Älä tuota";
            }
            else
            {
                tables[83].Text = "Importera inte";
            }
            tables[83].DataType = ImportFromFile.DataTypes.String;
            tables[83].MinValue = 0;
            tables[83].MaxValue = 99;

            // The last entry targets Customer again, with the marker column #Company. It sits at
            // index 84, so it must stay the final slot unless the array length grows.
            tables[84].Table = "Customer";
            tables[84].NotTable = "";
            tables[84].Column = "#Company";
            if (selectedLanguage == "en")
            {
                tables[84].Text = "Company";
            }
            else if (selectedLanguage == "no")
            {
                tables[84].Text = "Bedrift";
            }
            else if (selectedLanguage == "de")
            {
                tables[84].Text = "Selskab";
            }
            else if (selectedLanguage == "fi")
            {
                tables[84].Text = "Yhtiö";
            }
            else
            {
                tables[84].Text = "Företag";
            }
            tables[84].DataType = ImportFromFile.DataTypes.String;
            tables[84].MinValue = 0;
            tables[84].MaxValue = 99;

            // Mirrors the descriptors into the profiles form one index at a time. Only Table,
            // NotTable, Column, Text, MinValue and MaxValue are copied. The loop relies on
            // InitiateTables having created at least tables.Length entries there.
            for (int i = 0; i < tables.Length; i++)
            {
                // Reading tables[i] and writing ImportProfilesForm.tables[i] with the same i keeps
                // positions identical in both arrays. #Company at 84 here is also entry 84 there.
                ImportProfilesForm.tables[i].Table = tables[i].Table;
                ImportProfilesForm.tables[i].NotTable = tables[i].NotTable;
                ImportProfilesForm.tables[i].Column = tables[i].Column;
                ImportProfilesForm.tables[i].Text = tables[i].Text;
                ImportProfilesForm.tables[i].MinValue = tables[i].MinValue;
                ImportProfilesForm.tables[i].MaxValue = tables[i].MaxValue;
            }

            // Runs only after every descriptor is filled and copied, so the form loads with the
            // final labels and bounds. Resizing and the value check come after the load.
            LoadImportForm();
            // ImportResizeForm runs after LoadImportForm, so any sizing works on what the load
            // placed on the form.
            ImportResizeForm();
            // CheckFormValues receives this form itself and runs last, after the descriptors, the
            // load and the resize are all in place.
            CheckFormValues(this);
        }
    }
}
