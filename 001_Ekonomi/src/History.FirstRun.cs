/*
 * Prepares the History form the first time it loads: it marks loading as finished, runs the shared
 * setup, clears the open flag and both sort states, then loads, checks and resizes the form and
 * clears the table-updated flag. After that it builds a fixed table of 91 column descriptors. Each
 * descriptor pairs a language-independent Name and a DataType with a header Text, chosen by
 * comparing selectedLanguage with "en", "no", "de" and "fi", with a final fallback for any other
 * value. All of this works through fields of the partial History class, so other parts of the
 * class read the state and the array this method leaves behind.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class History : Form
    {


        /// <summary>
        /// Runs in a fixed order: flags and shared parameters first, then loading, checking and
        /// resizing the form, and the column table last. The calls near the top therefore run while
        /// column still holds whatever it held before this method, which on the very first call is
        /// the field's default. The method returns nothing; its whole effect is the set of fields
        /// it assigns.
        /// </summary>
        void LoadAtFirstRun()
        {

            // Set to true before any of the following calls run, so any code they reach that tests
            // this flag already sees it as true for the rest of the load.
            boolLoadFinished = true;

            // Called ahead of every other step, so whatever it prepares is in place before the
            // form is loaded and before the captions below are built, some of which read
            // strStandard_ fields.
            DeclareCommonParameters();
            // Starts the form in the not-open state each time this method runs, whatever value an
            // earlier run left behind.
            formOpen = false;
            // -1 lies below every valid index, so it marks that this tracker has no current sort
            // column; any real position would be 0 or higher.
            currentColumnTable = -1;
            // Reset together with the line above so both trackers start from the same no-selection
            // state; leaving either one alone would keep a position chosen during an earlier run.
            currentColumnColumn = -1;
            // Both directions start ascending, so each -1 marker is paired with a known direction
            // instead of one left over from before.
            currentSortAscendingTable = true;
            currentSortAscendingColumn = true;
            // Loading, checking and resizing all happen before column is rebuilt, so none of these
            // three calls sees the descriptors created further down during this run.
            LoadHistoryForm();
            // Passes this form instance itself, so the check works on this instance after
            // LoadHistoryForm has already run.
            CheckFormValues(this);
            // Runs last of the three, so it sizes the form only after loading and checking have
            // finished.
            HistoryResizeForm();



            // Cleared after the load steps, so any value they put in this flag is overwritten and
            // the form leaves this method with TableUpdated false.
            TableUpdated = false;

            // Allocates slots 0 to 90. The assignments below use every index from 0 to 90, so the
            // length must stay one more than the highest index used. Adding a descriptor as
            // column[91] without raising 91 would throw IndexOutOfRangeException at that line.
            column = new Columns[91];
            // Puts a new Columns into every slot before any member is set. If Columns is a class,
            // the slots start as null, and without this loop the first .Name write would throw
            // NullReferenceException. Bounding the loop by column.Length keeps it in step with the
            // array size.
            for (var i = 0; i < column.Length; i++)
                column[i] = new Columns();

            // Each descriptor gets three values: a Name that never depends on the language, a
            // header Text, and a DataType. The index is what tells entries apart, because some
            // Names appear twice further down.
            column[0].Name = "Name";
            // Every caption chain in this method compares selectedLanguage with ==. As a string
            // comparison this is ordinal and case-sensitive and accepts null. Only the exact codes
            // "en", "no", "de" and "fi" match; "EN", "sv" or null all fall through to the final
            // else. For this entry "fi" gives "Nimi", while "EN" gives "Namn".
            if (selectedLanguage == "en")
            {
                column[0].Text = "Name";
            }
            else if (selectedLanguage == "no")
            {
                column[0].Text = "Navn";
            }
            else if (selectedLanguage == "de")
            {
                column[0].Text = "Navn";
            }
            else if (selectedLanguage == "fi")
            {
                column[0].Text = "Nimi";
            }
            else
            {
                // Fallback for every value not matched above. Because each chain ends in an else,
                // Text is always assigned, whatever selectedLanguage holds.
                column[0].Text = "Namn";
            }
            // The DataType travels with the descriptor; this entry is text, and the Number entry
            // two descriptors down is the first one typed as an integer.
            column[0].DataType = DataTypes.Nvarchar;
            column[1].Name = "CustomerNumber";
            // Copies the string that strStandard_CustomerNumber holds at this moment, with no
            // language check. Strings are immutable, so a later assignment to that field does not
            // change this Text.
            column[1].Text = strStandard_CustomerNumber;
            column[1].DataType = DataTypes.Nvarchar;
            // For this entry "no", "de" and the fallback all give "Nummer", so only "en"
            // ("Number") and "fi" ("Numero") produce a different header.
            column[2].Name = "Number";
            if (selectedLanguage == "en")
            {
                column[2].Text = "Number";
            }
            else if (selectedLanguage == "no")
            {
                column[2].Text = "Nummer";
            }
            else if (selectedLanguage == "de")
            {
                column[2].Text = "Nummer";
            }
            else if (selectedLanguage == "fi")
            {
                column[2].Text = "Numero";
            }
            else
            {
                column[2].Text = "Nummer";
            }
            column[2].DataType = DataTypes.Int;
            // With selectedLanguage "fi" this header becomes "Laskun numero". The entry is typed
            // Int like Number above, whereas the customer number at index 1 and the organisation
            // number at index 4 are typed Nvarchar.
            column[3].Name = "BillNumber";
            if (selectedLanguage == "en")
            {
                column[3].Text = "Invoice number";
            }
            else if (selectedLanguage == "no")
            {
                column[3].Text = "Fakturanummer";
            }
            else if (selectedLanguage == "de")
            {
                column[3].Text = "Fakturanummer";
            }
            else if (selectedLanguage == "fi")
            {
                column[3].Text = "Laskun numero";
            }
            else
            {
                column[3].Text = "Fakturanummer";
            }
            column[3].DataType = DataTypes.Int;
            column[4].Name = "OrganisationNumber";
            // Like index 1, this takes its text from a strStandard_ field read once here, not from
            // a language chain, so it does not vary with selectedLanguage within this method.
            column[4].Text = strStandard_OrgNr;
            column[4].DataType = DataTypes.Nvarchar;
            // Indices 5 and 6 take their captions from strStandard_ fields. Indices 86 and 85
            // reuse the Names YourReference and OurReference with their own language chains, so
            // each of these Names occurs twice with captions from different sources.
            column[5].Name = "YourReference";
            column[5].Text = strStandard_YourReference;
            column[5].DataType = DataTypes.Nvarchar;
            column[6].Name = "OurReference";
            column[6].Text = strStandard_OurReference;
            column[6].DataType = DataTypes.Nvarchar;
            // The address entries 7 to 11 all use the five-way chain and are all typed Nvarchar,
            // including ZipCode at index 10, so the postal code is described as text rather than
            // as a number.
            column[7].Name = "Address1";
            if (selectedLanguage == "en")
            {
                column[7].Text = "Address 1";
            }
            else if (selectedLanguage == "no")
            {
                column[7].Text = "Adresse 1";
            }
            else if (selectedLanguage == "de")
            {
                column[7].Text = "Adresse 1";
            }
            else if (selectedLanguage == "fi")
            {
                column[7].Text = "Osoiterivi 1";
            }
            else
            {
                column[7].Text = "Adress 1";
            }
            column[7].DataType = DataTypes.Nvarchar;
            // Follows the same pattern as index 7 and differs only in the trailing digit; for
            // example, "fi" gives "Osoiterivi 2" here against "Osoiterivi 1" there.
            column[8].Name = "Address2";
            if (selectedLanguage == "en")
            {
                column[8].Text = "Address 2";
            }
            else if (selectedLanguage == "no")
            {
                column[8].Text = "Adresse 2";
            }
            else if (selectedLanguage == "de")
            {
                column[8].Text = "Adresse 2";
            }
            else if (selectedLanguage == "fi")
            {
                column[8].Text = "Osoiterivi 2";
            }
            else
            {
                column[8].Text = "Adress 2";
            }
            column[8].DataType = DataTypes.Nvarchar;
            // Example of one caption shared by several codes: "no" and "de" both give "By", the
            // fallback gives "Ort", "en" gives "City" and "fi" gives "Kaupunki".
            column[9].Name = "City";
            if (selectedLanguage == "en")
            {
                column[9].Text = "City";
            }
            else if (selectedLanguage == "no")
            {
                column[9].Text = "By";
            }
            else if (selectedLanguage == "de")
            {
                column[9].Text = "By";
            }
            else if (selectedLanguage == "fi")
            {
                column[9].Text = "Kaupunki";
            }
            else
            {
                column[9].Text = "Ort";
            }
            column[9].DataType = DataTypes.Nvarchar;
            column[10].Name = "ZipCode";
            if (selectedLanguage == "en")
            {
                column[10].Text = "ZIP code";
            }
            else if (selectedLanguage == "no")
            {
                column[10].Text = "Postnummer";
            }
            else if (selectedLanguage == "de")
            {
                column[10].Text = "Postnummer";
            }
            else if (selectedLanguage == "fi")
            {
                column[10].Text = "Postinumero";
            }
            else
            {
                column[10].Text = "Postnummer";
            }
            column[10].DataType = DataTypes.Nvarchar;
            // With "no", "de" and the fallback all giving "Land", only "en" and "fi" change this
            // header.
            column[11].Name = "Country";
            if (selectedLanguage == "en")
            {
                column[11].Text = "Country";
            }
            else if (selectedLanguage == "no")
            {
                column[11].Text = "Land";
            }
            else if (selectedLanguage == "de")
            {
                column[11].Text = "Land";
            }
            else if (selectedLanguage == "fi")
            {
                column[11].Text = "Maa";
            }
            else
            {
                column[11].Text = "Land";
            }
            column[11].DataType = DataTypes.Nvarchar;
            // Indices 12 to 16 repeat the address set for the invoice. Their Names carry the Bill
            // prefix and every caption adds a bracketed suffix; "en" gives "Address 1 (Invoice)"
            // here, where index 7 gives "Address 1".
            column[12].Name = "BillAddress1";
            if (selectedLanguage == "en")
            {
                column[12].Text = "Address 1 (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                column[12].Text = "Adresse 1 (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                column[12].Text = "Adresse 1 (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                column[12].Text = "Osoiterivi 1 (Lasku)";
            }
            else
            {
                column[12].Text = "Adress 1 (Faktura)";
            }
            column[12].DataType = DataTypes.Nvarchar;
            column[13].Name = "BillAddress2";
            if (selectedLanguage == "en")
            {
                column[13].Text = "Address 2 (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                column[13].Text = "Adresse 2 (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                column[13].Text = "Adresse 2 (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                column[13].Text = "Osoiterivi 2 (Lasku)";
            }
            else
            {
                column[13].Text = "Adress 2 (Faktura)";
            }
            column[13].DataType = DataTypes.Nvarchar;
            column[14].Name = "BillCity";
            if (selectedLanguage == "en")
            {
                column[14].Text = "City (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                column[14].Text = "By (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                column[14].Text = "By (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                column[14].Text = "Kaupunki (Lasku)";
            }
            else
            {
                column[14].Text = "Ort (Faktura)";
            }
            column[14].DataType = DataTypes.Nvarchar;
            column[15].Name = "BillZipCode";
            if (selectedLanguage == "en")
            {
                column[15].Text = "ZIP code (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                column[15].Text = "Postnummer (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                column[15].Text = "Postnummer (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                column[15].Text = "Postinumero (Lasku)";
            }
            else
            {
                column[15].Text = "Postnummer (Faktura)";
            }
            column[15].DataType = DataTypes.Nvarchar;
            // Last entry of the invoice address group; the invoice customer name belongs with it
            // in meaning but is placed much later, at index 87.
            column[16].Name = "BillCountry";
            if (selectedLanguage == "en")
            {
                column[16].Text = "Country (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                column[16].Text = "Land (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                column[16].Text = "Land (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                column[16].Text = "Maa (Lasku)";
            }
            else
            {
                column[16].Text = "Land (Faktura)";
            }
            column[16].DataType = DataTypes.Nvarchar;
            // The contact entries 17 to 20 are all Nvarchar, so a phone number is described as
            // text, which keeps characters such as spaces or a leading plus sign possible.
            column[17].Name = "Phone";
            if (selectedLanguage == "en")
            {
                column[17].Text = "Phone";
            }
            else if (selectedLanguage == "no")
            {
                column[17].Text = "Telefon";
            }
            else if (selectedLanguage == "de")
            {
                column[17].Text = "Telefon";
            }
            else if (selectedLanguage == "fi")
            {
                column[17].Text = "Puhelin";
            }
            else
            {
                column[17].Text = "Telefon";
            }
            column[17].DataType = DataTypes.Nvarchar;
            // For Email, "en" and "de" both give "E-mail", while "no" and the fallback both give
            // "E-post", so four of the five branches share one of two spellings.
            column[18].Name = "Email";
            if (selectedLanguage == "en")
            {
                column[18].Text = "E-mail";
            }
            else if (selectedLanguage == "no")
            {
                column[18].Text = "E-post";
            }
            else if (selectedLanguage == "de")
            {
                column[18].Text = "E-mail";
            }
            else if (selectedLanguage == "fi")
            {
                column[18].Text = "Sähköposti";
            }
            else
            {
                column[18].Text = "E-post";
            }
            column[18].DataType = DataTypes.Nvarchar;
            column[19].Name = "Fax";
            if (selectedLanguage == "en")
            {
                column[19].Text = "Fax";
            }
            else if (selectedLanguage == "no")
            {
                column[19].Text = "Faks";
            }
            else if (selectedLanguage == "de")
            {
                column[19].Text = "Fax";
            }
            else if (selectedLanguage == "fi")
            {
                column[19].Text = "Faksi";
            }
            else
            {
                column[19].Text = "Fax";
            }
            column[19].DataType = DataTypes.Nvarchar;
            column[20].Name = "Web";
            if (selectedLanguage == "en")
            {
                column[20].Text = "Website";
            }
            else if (selectedLanguage == "no")
            {
                column[20].Text = "Nettsted";
            }
            else if (selectedLanguage == "de")
            {
                column[20].Text = "Websted";
            }
            else if (selectedLanguage == "fi")
            {
                column[20].Text = "Verkkosivusto";
            }
            else
            {
                column[20].Text = "Hemsida";
            }
            column[20].DataType = DataTypes.Nvarchar;
            // The Name is "Other", but "en" and "de" both show "Notes", so Name and caption differ
            // even for the English code. Anything that matches descriptors by Name has to use
            // "Other".
            column[21].Name = "Other";
            if (selectedLanguage == "en")
            {
                column[21].Text = "Notes";
            }
            else if (selectedLanguage == "no")
            {
                column[21].Text = "Noteringer";
            }
            else if (selectedLanguage == "de")
            {
                column[21].Text = "Notes";
            }
            else if (selectedLanguage == "fi")
            {
                column[21].Text = "Huomautuksia";
            }
            else
            {
                column[21].Text = "Övrigt";
            }
            column[21].DataType = DataTypes.Nvarchar;
            column[22].Name = "Campaign";
            if (selectedLanguage == "en")
            {
                column[22].Text = "Campaign";
            }
            else if (selectedLanguage == "no")
            {
                column[22].Text = "Kampanje";
            }
            else if (selectedLanguage == "de")
            {
                column[22].Text = "Kampagne";
            }
            else if (selectedLanguage == "fi")
            {
                column[22].Text = "Kampanja";
            }
            else
            {
                column[22].Text = "Kampanj";
            }
            column[22].DataType = DataTypes.Nvarchar;
            column[23].Name = "Supplier";
            if (selectedLanguage == "en")
            {
                column[23].Text = "Supplier";
            }
            else if (selectedLanguage == "no")
            {
                column[23].Text = "Leverandør";
            }
            else if (selectedLanguage == "de")
            {
                column[23].Text = "Leverandør";
            }
            else if (selectedLanguage == "fi")
            {
                column[23].Text = "Toimittaja";
            }
            else
            {
                column[23].Text = "Leverantör";
            }
            column[23].DataType = DataTypes.Nvarchar;
            // Contract-related entries begin here. AgreementReference and Description are text,
            // while Length, BillIntervall and CancelTime at indices 26 to 28 are typed Int.
            column[24].Name = "AgreementReference";
            if (selectedLanguage == "en")
            {
                column[24].Text = "Contract reference";
            }
            else if (selectedLanguage == "no")
            {
                column[24].Text = "Avtalsreferanse";
            }
            else if (selectedLanguage == "de")
            {
                column[24].Text = "Avtalsreferanse";
            }
            else if (selectedLanguage == "fi")
            {
                column[24].Text = "Sopimusviite";
            }
            else
            {
                column[24].Text = "Avtalsreferens";
            }
            column[24].DataType = DataTypes.Nvarchar;
            column[25].Name = "Description";
            if (selectedLanguage == "en")
            {
                column[25].Text = "Description";
            }
            else if (selectedLanguage == "no")
            {
                column[25].Text = "Beskrivelse";
            }
            else if (selectedLanguage == "de")
            {
                column[25].Text = "Beskrivelse";
            }
            else if (selectedLanguage == "fi")
            {
                column[25].Text = "Kuvaus";
            }
            else
            {
                column[25].Text = "Beskrivning";
            }
            column[25].DataType = DataTypes.Nvarchar;
            // Typed Int, so the contract length is described as a whole number; neither Name nor
            // caption states which unit it counts.
            column[26].Name = "Length";
            if (selectedLanguage == "en")
            {
                column[26].Text = "Contract length";
            }
            else if (selectedLanguage == "no")
            {
                column[26].Text = "Aftalslengde";
            }
            else if (selectedLanguage == "de")
            {
                column[26].Text = "Aftalslængde";
            }
            else if (selectedLanguage == "fi")
            {
                column[26].Text = "Sopimuksen pituus";
            }
            else
            {
                column[26].Text = "Avtalslängd";
            }
            column[26].DataType = DataTypes.Int;
            column[27].Name = "BillIntervall";
            if (selectedLanguage == "en")
            {
                column[27].Text = "Billing interval";
            }
            else if (selectedLanguage == "no")
            {
                column[27].Text = "Fakturaintervall";
            }
            else if (selectedLanguage == "de")
            {
                column[27].Text = "Fakturaintervall";
            }
            else if (selectedLanguage == "fi")
            {
                column[27].Text = "Laskutusväli";
            }
            else
            {
                column[27].Text = "Fakturaintervall";
            }
            column[27].DataType = DataTypes.Int;
            // Closes the run of three Int entries; together with index 60 further down, these are
            // the only Int-typed values outside the numbering entries at 2, 3 and 39.
            column[28].Name = "CancelTime";
            if (selectedLanguage == "en")
            {
                column[28].Text = "Notice period";
            }
            else if (selectedLanguage == "no")
            {
                column[28].Text = "Oppsigelsestid";
            }
            else if (selectedLanguage == "de")
            {
                column[28].Text = "Opsigelsesvarsel";
            }
            else if (selectedLanguage == "fi")
            {
                column[28].Text = "Irtisanomisaika";
            }
            else
            {
                column[28].Text = "Uppsägningstid";
            }
            column[28].DataType = DataTypes.Int;
            // Date-typed entries begin here: Date, BillDate, DueDate and CancelDate at indices 29
            // to 32 all use DataTypes.Date.
            column[29].Name = "Date";
            if (selectedLanguage == "en")
            {
                column[29].Text = "Date";
            }
            else if (selectedLanguage == "no")
            {
                column[29].Text = "Dato";
            }
            else if (selectedLanguage == "de")
            {
                column[29].Text = "Dato";
            }
            else if (selectedLanguage == "fi")
            {
                column[29].Text = "Päivä";
            }
            else
            {
                column[29].Text = "Datum";
            }
            column[29].DataType = DataTypes.Date;
            column[30].Name = "BillDate";
            if (selectedLanguage == "en")
            {
                column[30].Text = "Invoice date";
            }
            else if (selectedLanguage == "no")
            {
                column[30].Text = "Fakturadato";
            }
            else if (selectedLanguage == "de")
            {
                column[30].Text = "Fakturadato";
            }
            else if (selectedLanguage == "fi")
            {
                column[30].Text = "Laskutus päivämäärä";
            }
            else
            {
                column[30].Text = "Fakturadatum";
            }
            column[30].DataType = DataTypes.Date;
            // With "fi" this header reads "Eräpäivä" and with the fallback "Förfallodatum"; the
            // type stays Date whatever the language.
            column[31].Name = "DueDate";
            if (selectedLanguage == "en")
            {
                column[31].Text = "Due date";
            }
            else if (selectedLanguage == "no")
            {
                column[31].Text = "Forfallsdato";
            }
            else if (selectedLanguage == "de")
            {
                column[31].Text = "Forfaldsdato";
            }
            else if (selectedLanguage == "fi")
            {
                column[31].Text = "Eräpäivä";
            }
            else
            {
                column[31].Text = "Förfallodatum";
            }
            column[31].DataType = DataTypes.Date;
            column[32].Name = "CancelDate";
            if (selectedLanguage == "en")
            {
                column[32].Text = "Termination date";
            }
            else if (selectedLanguage == "no")
            {
                column[32].Text = "Oppsigelsedato";
            }
            else if (selectedLanguage == "de")
            {
                column[32].Text = "Opsigelsedato";
            }
            else if (selectedLanguage == "fi")
            {
                column[32].Text = "Irtisanomispäivä";
            }
            else
            {
                column[32].Text = "Uppsägningsdatum";
            }
            column[32].DataType = DataTypes.Date;
            // Amount is typed Float, as are Price and Discount after it. Index 48 repeats this
            // entry with the same Name, the same captions and the same type, so the two are equal
            // in every value and differ only by position.
            column[33].Name = "Amount";
            if (selectedLanguage == "en")
            {
                column[33].Text = "Quantity / Amount";
            }
            else if (selectedLanguage == "no")
            {
                column[33].Text = "Antall / Beløp";
            }
            else if (selectedLanguage == "de")
            {
                column[33].Text = "Mængde / Beløb";
            }
            else if (selectedLanguage == "fi")
            {
                column[33].Text = "Määrä";
            }
            else
            {
                column[33].Text = "Kvantitet / Belopp";
            }
            column[33].DataType = DataTypes.Float;
            column[34].Name = "Price";
            if (selectedLanguage == "en")
            {
                column[34].Text = "Price";
            }
            else if (selectedLanguage == "no")
            {
                column[34].Text = "Pris";
            }
            else if (selectedLanguage == "de")
            {
                column[34].Text = "Pris";
            }
            else if (selectedLanguage == "fi")
            {
                column[34].Text = "Hinta";
            }
            else
            {
                column[34].Text = "Pris";
            }
            column[34].DataType = DataTypes.Float;
            column[35].Name = "Discount";
            if (selectedLanguage == "en")
            {
                column[35].Text = "Discount";
            }
            else if (selectedLanguage == "no")
            {
                column[35].Text = "Rabatt";
            }
            else if (selectedLanguage == "de")
            {
                column[35].Text = "Rabat";
            }
            else if (selectedLanguage == "fi")
            {
                column[35].Text = "Alennus";
            }
            else
            {
                column[35].Text = "Rabatt";
            }
            column[35].DataType = DataTypes.Float;
            // StartDate is typed Date, although it sits between the Float Discount entry and the
            // text Comment entry; array order does not follow the data types.
            column[36].Name = "StartDate";
            if (selectedLanguage == "en")
            {
                column[36].Text = "Start date";
            }
            else if (selectedLanguage == "no")
            {
                column[36].Text = "Startdato";
            }
            else if (selectedLanguage == "de")
            {
                column[36].Text = "Startdato";
            }
            else if (selectedLanguage == "fi")
            {
                column[36].Text = "Aloituspäivämäärä";
            }
            else
            {
                column[36].Text = "Startdatum";
            }
            column[36].DataType = DataTypes.Date;
            column[37].Name = "Comment";
            if (selectedLanguage == "en")
            {
                column[37].Text = "Comment";
            }
            else if (selectedLanguage == "no")
            {
                column[37].Text = "Kommentar";
            }
            else if (selectedLanguage == "de")
            {
                column[37].Text = "Kommentar";
            }
            else if (selectedLanguage == "fi")
            {
                column[37].Text = "Kommentti";
            }
            else
            {
                column[37].Text = "Kommentar";
            }
            column[37].DataType = DataTypes.Nvarchar;
            // PayDate here and PaymentDate at index 41 both show "Betalingsdato" under "no" and
            // "de", so under those two codes two headers read the same even though their Names
            // differ.
            column[38].Name = "PayDate";
            if (selectedLanguage == "en")
            {
                column[38].Text = "Paid date";
            }
            else if (selectedLanguage == "no")
            {
                column[38].Text = "Betalingsdato";
            }
            else if (selectedLanguage == "de")
            {
                column[38].Text = "Betalingsdato";
            }
            else if (selectedLanguage == "fi")
            {
                column[38].Text = "Maksettu päivämäärä";
            }
            else
            {
                column[38].Text = "Betalningsdatum";
            }
            column[38].DataType = DataTypes.Date;
            // OCR keeps one fixed caption for every language and is typed Int, unlike the
            // text-typed Reference entry that follows it.
            column[39].Name = "OCR";
            column[39].Text = "OCR";
            column[39].DataType = DataTypes.Int;
            column[40].Name = "Reference";
            if (selectedLanguage == "en")
            {
                column[40].Text = "Reference";
            }
            else if (selectedLanguage == "no")
            {
                column[40].Text = "Referanse";
            }
            else if (selectedLanguage == "de")
            {
                column[40].Text = "Reference";
            }
            else if (selectedLanguage == "fi")
            {
                column[40].Text = "Viite";
            }
            else
            {
                column[40].Text = "Referens";
            }
            column[40].DataType = DataTypes.Nvarchar;
            // PaymentDate appears again at index 50, with the same Date type but shorter captions.
            column[41].Name = "PaymentDate";
            if (selectedLanguage == "en")
            {
                column[41].Text = "Payment date";
            }
            else if (selectedLanguage == "no")
            {
                column[41].Text = "Betalingsdato";
            }
            else if (selectedLanguage == "de")
            {
                column[41].Text = "Betalingsdato";
            }
            else if (selectedLanguage == "fi")
            {
                column[41].Text = "Maksupäivä";
            }
            else
            {
                column[41].Text = "Inbetalningsdatum";
            }
            column[41].DataType = DataTypes.Date;
            // The two account entries at 42 and 43 are Nvarchar, so account identifiers are
            // described as text.
            column[42].Name = "FromAccount";
            if (selectedLanguage == "en")
            {
                column[42].Text = "From account";
            }
            else if (selectedLanguage == "no")
            {
                column[42].Text = "Fra konto";
            }
            else if (selectedLanguage == "de")
            {
                column[42].Text = "Fra konto";
            }
            else if (selectedLanguage == "fi")
            {
                column[42].Text = "Tililtä";
            }
            else
            {
                column[42].Text = "Från konto";
            }
            column[42].DataType = DataTypes.Nvarchar;
            column[43].Name = "ToAccount";
            if (selectedLanguage == "en")
            {
                column[43].Text = "To account";
            }
            else if (selectedLanguage == "no")
            {
                column[43].Text = "Til konto";
            }
            else if (selectedLanguage == "de")
            {
                column[43].Text = "Til konto";
            }
            else if (selectedLanguage == "fi")
            {
                column[43].Text = "Tilille";
            }
            else
            {
                column[43].Text = "Till konto";
            }
            column[43].DataType = DataTypes.Nvarchar;
            column[44].Name = "Title";
            if (selectedLanguage == "en")
            {
                column[44].Text = "Title";
            }
            else if (selectedLanguage == "no")
            {
                column[44].Text = "Tittel";
            }
            else if (selectedLanguage == "de")
            {
                column[44].Text = "Titel";
            }
            else if (selectedLanguage == "fi")
            {
                column[44].Text = "Otsikko";
            }
            else
            {
                column[44].Text = "Titel";
            }
            column[44].DataType = DataTypes.Nvarchar;
            // The string "Text" stored here is this descriptor's Name value. It is separate from
            // the descriptor's Text member, which receives the caption on the following lines.
            column[45].Name = "Text";
            if (selectedLanguage == "en")
            {
                column[45].Text = "Text";
            }
            else if (selectedLanguage == "no")
            {
                column[45].Text = "Tekst";
            }
            else if (selectedLanguage == "de")
            {
                column[45].Text = "Tekst";
            }
            else if (selectedLanguage == "fi")
            {
                column[45].Text = "Teksti";
            }
            else
            {
                column[45].Text = "Text";
            }
            column[45].DataType = DataTypes.Nvarchar;
            // FollowUpDate and FinalisedDate at 46 and 47 are typed Date, while the similarly
            // named FollowUp and Finalised at 57 and 54 are Boolean, so the name stem alone does
            // not give the type.
            column[46].Name = "FollowUpDate";
            if (selectedLanguage == "en")
            {
                column[46].Text = "Follow-up date";
            }
            else if (selectedLanguage == "no")
            {
                column[46].Text = "Oppfølging dato";
            }
            else if (selectedLanguage == "de")
            {
                column[46].Text = "Opfølgning dato";
            }
            else if (selectedLanguage == "fi")
            {
                column[46].Text = "Seurantapäivä";
            }
            else
            {
                column[46].Text = "Följ upp datum";
            }
            column[46].DataType = DataTypes.Date;
            column[47].Name = "FinalisedDate";
            if (selectedLanguage == "en")
            {
                column[47].Text = "Closed date";
            }
            else if (selectedLanguage == "no")
            {
                column[47].Text = "Lukket dato";
            }
            else if (selectedLanguage == "de")
            {
                column[47].Text = "Lukket dato";
            }
            else if (selectedLanguage == "fi")
            {
                column[47].Text = "Suljettu päivämäärä";
            }
            else
            {
                column[47].Text = "Avslutad datum";
            }
            column[47].DataType = DataTypes.Date;
            // Second Amount entry: its Name, every caption and its Float type match index 33
            // exactly.
            column[48].Name = "Amount";
            if (selectedLanguage == "en")
            {
                column[48].Text = "Quantity / Amount";
            }
            else if (selectedLanguage == "no")
            {
                column[48].Text = "Antall / Beløp";
            }
            else if (selectedLanguage == "de")
            {
                column[48].Text = "Mængde / Beløb";
            }
            else if (selectedLanguage == "fi")
            {
                column[48].Text = "Määrä";
            }
            else
            {
                column[48].Text = "Kvantitet / Belopp";
            }
            column[48].DataType = DataTypes.Float;
            // Currency is text, placed between the second Amount entry and the second PaymentDate
            // entry.
            column[49].Name = "Currency";
            if (selectedLanguage == "en")
            {
                column[49].Text = "Currency";
            }
            else if (selectedLanguage == "no")
            {
                column[49].Text = "Valuta";
            }
            else if (selectedLanguage == "de")
            {
                column[49].Text = "Valuta";
            }
            else if (selectedLanguage == "fi")
            {
                column[49].Text = "Valuutta";
            }
            else
            {
                column[49].Text = "Valuta";
            }
            column[49].DataType = DataTypes.Nvarchar;
            // Second PaymentDate entry: same Name and Date type as index 41, but "en" shows "Date"
            // and "fi" shows "Päiväys" instead of the longer captions used there.
            column[50].Name = "PaymentDate";
            if (selectedLanguage == "en")
            {
                column[50].Text = "Date";
            }
            else if (selectedLanguage == "no")
            {
                column[50].Text = "Dato";
            }
            else if (selectedLanguage == "de")
            {
                column[50].Text = "Dato";
            }
            else if (selectedLanguage == "fi")
            {
                column[50].Text = "Päiväys";
            }
            else
            {
                column[50].Text = "Datum";
            }
            column[50].DataType = DataTypes.Date;
            // One fixed caption for every language, typed Nvarchar, so this account number is
            // described as text.
            column[51].Name = "ToBGAccount";
            column[51].Text = "Bankgironummer";
            column[51].DataType = DataTypes.Nvarchar;
            // Name1 and Name2 at 52 and 53 only append a digit to the word for name in each
            // language; "de" and "no" both give "Navn 1" here.
            column[52].Name = "Name1";
            if (selectedLanguage == "en")
            {
                column[52].Text = "Name 1";
            }
            else if (selectedLanguage == "no")
            {
                column[52].Text = "Navn 1";
            }
            else if (selectedLanguage == "de")
            {
                column[52].Text = "Navn 1";
            }
            else if (selectedLanguage == "fi")
            {
                column[52].Text = "Nimi 1";
            }
            else
            {
                column[52].Text = "Namn 1";
            }
            column[52].DataType = DataTypes.Nvarchar;
            column[53].Name = "Name2";
            if (selectedLanguage == "en")
            {
                column[53].Text = "Name 2";
            }
            else if (selectedLanguage == "no")
            {
                column[53].Text = "Navn 2";
            }
            else if (selectedLanguage == "de")
            {
                column[53].Text = "Navn 2";
            }
            else if (selectedLanguage == "fi")
            {
                column[53].Text = "Nimi 2";
            }
            else
            {
                column[53].Text = "Namn 2";
            }
            column[53].DataType = DataTypes.Nvarchar;
            // Boolean entries start here: Finalised, DoNotAccount, Imported, FollowUp, Billed and
            // Collect at indices 54 to 59 all use DataTypes.Boolean.
            column[54].Name = "Finalised";
            if (selectedLanguage == "en")
            {
                column[54].Text = "Closed / Finalised";
            }
            else if (selectedLanguage == "no")
            {
                column[54].Text = "Lukket / Fullført";
            }
            else if (selectedLanguage == "de")
            {
                column[54].Text = "Lukket / Afsluttet";
            }
            else if (selectedLanguage == "fi")
            {
                column[54].Text = "Suljettu / Viimeistelty";
            }
            else
            {
                column[54].Text = "Slutförd / Avslutad";
            }
            column[54].DataType = DataTypes.Boolean;
            column[55].Name = "DoNotAccount";
            if (selectedLanguage == "en")
            {
                column[55].Text = "Do not account";
            }
            else if (selectedLanguage == "no")
            {
                column[55].Text = "Ikke bokfør";
            }
            else if (selectedLanguage == "de")
            {
                column[55].Text = "Ikke bogfør";
            }
            else if (selectedLanguage == "fi")
            {
                column[55].Text = "Älä ota huomioon";
            }
            else
            {
                column[55].Text = "Bokför ej";
            }
            column[55].DataType = DataTypes.Boolean;
            column[56].Name = "Imported";
            if (selectedLanguage == "en")
            {
                column[56].Text = "Imported";
            }
            else if (selectedLanguage == "no")
            {
                column[56].Text = "Importert";
            }
            else if (selectedLanguage == "de")
            {
                column[56].Text = "Importeret";
            }
            else if (selectedLanguage == "fi")
            {
                column[56].Text = "Tuotu";
            }
            else
            {
                column[56].Text = "Importerad";
            }
            column[56].DataType = DataTypes.Boolean;
            column[57].Name = "FollowUp";
            if (selectedLanguage == "en")
            {
                column[57].Text = "Follow up";
            }
            else if (selectedLanguage == "no")
            {
                column[57].Text = "Følg opp";
            }
            else if (selectedLanguage == "de")
            {
                column[57].Text = "Følg op";
            }
            else if (selectedLanguage == "fi")
            {
                column[57].Text = "Seuranta";
            }
            else
            {
                column[57].Text = "Följ upp";
            }
            column[57].DataType = DataTypes.Boolean;
            column[58].Name = "Billed";
            if (selectedLanguage == "en")
            {
                column[58].Text = "Billed";
            }
            else if (selectedLanguage == "no")
            {
                column[58].Text = "Fakturert";
            }
            else if (selectedLanguage == "de")
            {
                column[58].Text = "Faktureret";
            }
            else if (selectedLanguage == "fi")
            {
                column[58].Text = "Laskutetaan";
            }
            else
            {
                column[58].Text = "Fakturerad";
            }
            column[58].DataType = DataTypes.Boolean;
            column[59].Name = "Collect";
            if (selectedLanguage == "en")
            {
                column[59].Text = "Debt collection";
            }
            else if (selectedLanguage == "no")
            {
                column[59].Text = "Inkasso";
            }
            else if (selectedLanguage == "de")
            {
                column[59].Text = "Indsamling";
            }
            else if (selectedLanguage == "fi")
            {
                column[59].Text = "Perintätoimisto";
            }
            else
            {
                column[59].Text = "Inkasso";
            }
            column[59].DataType = DataTypes.Boolean;
            // DaysBeforeBill interrupts the run of Boolean entries with an Int type; the flags
            // resume at Terminated, index 61.
            column[60].Name = "DaysBeforeBill";
            if (selectedLanguage == "en")
            {
                column[60].Text = "Min. days before billing period";
            }
            else if (selectedLanguage == "no")
            {
                column[60].Text = "Minst dager før fakturaperiode";
            }
            else if (selectedLanguage == "de")
            {
                column[60].Text = "Minst dage før fakturaperiode";
            }
            else if (selectedLanguage == "fi")
            {
                column[60].Text = "Laskutusaikaa edeltävien päivien vähimmäismäärä";
            }
            else
            {
                column[60].Text = "Minst dagar innan fakturaperiod";
            }
            column[60].DataType = DataTypes.Int;
            // The Name is Terminated, while the "en" caption reads "Canceled", so Name and caption
            // do not share wording.
            column[61].Name = "Terminated";
            if (selectedLanguage == "en")
            {
                column[61].Text = "Canceled";
            }
            else if (selectedLanguage == "no")
            {
                column[61].Text = "Avlyst";
            }
            else if (selectedLanguage == "de")
            {
                column[61].Text = "Annuleret";
            }
            else if (selectedLanguage == "fi")
            {
                column[61].Text = "Peruttu";
            }
            else
            {
                column[61].Text = "Makulerad";
            }
            column[61].DataType = DataTypes.Boolean;
            column[62].Name = "Paid";
            if (selectedLanguage == "en")
            {
                column[62].Text = "Paid";
            }
            else if (selectedLanguage == "no")
            {
                column[62].Text = "Betald";
            }
            else if (selectedLanguage == "de")
            {
                column[62].Text = "Betald";
            }
            else if (selectedLanguage == "fi")
            {
                column[62].Text = "Maksettu";
            }
            else
            {
                column[62].Text = "Betald";
            }
            column[62].DataType = DataTypes.Boolean;
            // Last flag of this group; index 63 is followed by the five price entries.
            column[63].Name = "LastBill";
            if (selectedLanguage == "en")
            {
                column[63].Text = "Final invoice";
            }
            else if (selectedLanguage == "no")
            {
                column[63].Text = "Sluttfaktura";
            }
            else if (selectedLanguage == "de")
            {
                column[63].Text = "Endelige faktura";
            }
            else if (selectedLanguage == "fi")
            {
                column[63].Text = "Lopullinen lasku";
            }
            else
            {
                column[63].Text = "Slutfaktura";
            }
            column[63].DataType = DataTypes.Boolean;
            // Price1 to Price5 at indices 64 to 68 are all Float, and each caption appends the
            // digit to the word for price; with "fi", for example, index 66 reads "Hinta 3".
            column[64].Name = "Price1";
            if (selectedLanguage == "en")
            {
                column[64].Text = "Price 1";
            }
            else if (selectedLanguage == "no")
            {
                column[64].Text = "Pris 1";
            }
            else if (selectedLanguage == "de")
            {
                column[64].Text = "Pris 1";
            }
            else if (selectedLanguage == "fi")
            {
                column[64].Text = "Hinta 1";
            }
            else
            {
                column[64].Text = "Pris 1";
            }
            column[64].DataType = DataTypes.Float;
            column[65].Name = "Price2";
            if (selectedLanguage == "en")
            {
                column[65].Text = "Price 2";
            }
            else if (selectedLanguage == "no")
            {
                column[65].Text = "Pris 2";
            }
            else if (selectedLanguage == "de")
            {
                column[65].Text = "Pris 2";
            }
            else if (selectedLanguage == "fi")
            {
                column[65].Text = "Hinta 2";
            }
            else
            {
                column[65].Text = "Pris 2";
            }
            column[65].DataType = DataTypes.Float;
            column[66].Name = "Price3";
            if (selectedLanguage == "en")
            {
                column[66].Text = "Price 3";
            }
            else if (selectedLanguage == "no")
            {
                column[66].Text = "Pris 3";
            }
            else if (selectedLanguage == "de")
            {
                column[66].Text = "Pris 3";
            }
            else if (selectedLanguage == "fi")
            {
                column[66].Text = "Hinta 3";
            }
            else
            {
                column[66].Text = "Pris 3";
            }
            column[66].DataType = DataTypes.Float;
            column[67].Name = "Price4";
            if (selectedLanguage == "en")
            {
                column[67].Text = "Price 4";
            }
            else if (selectedLanguage == "no")
            {
                column[67].Text = "Pris 4";
            }
            else if (selectedLanguage == "de")
            {
                column[67].Text = "Pris 4";
            }
            else if (selectedLanguage == "fi")
            {
                column[67].Text = "Hinta 4";
            }
            else
            {
                column[67].Text = "Pris 4";
            }
            column[67].DataType = DataTypes.Float;
            column[68].Name = "Price5";
            if (selectedLanguage == "en")
            {
                column[68].Text = "Price 5";
            }
            else if (selectedLanguage == "no")
            {
                column[68].Text = "Pris 5";
            }
            else if (selectedLanguage == "de")
            {
                column[68].Text = "Pris 5";
            }
            else if (selectedLanguage == "fi")
            {
                column[68].Text = "Hinta 5";
            }
            else
            {
                column[68].Text = "Pris 5";
            }
            column[68].DataType = DataTypes.Float;
            // SuspectedLoss and ActualLoss at 69 and 70 are Boolean flags, not amounts, even
            // though their captions name an expense.
            column[69].Name = "SuspectedLoss";
            if (selectedLanguage == "en")
            {
                column[69].Text = "Feared bad debt expense";
            }
            else if (selectedLanguage == "no")
            {
                column[69].Text = "Fryktet tap";
            }
            else if (selectedLanguage == "de")
            {
                column[69].Text = "Frygted tab";
            }
            else if (selectedLanguage == "fi")
            {
                column[69].Text = "Pelättiin huonoja velkanehtoja";
            }
            else
            {
                column[69].Text = "Befarad kundförlust";
            }
            column[69].DataType = DataTypes.Boolean;
            column[70].Name = "ActualLoss";
            if (selectedLanguage == "en")
            {
                column[70].Text = "Detected bad debt expense";
            }
            else if (selectedLanguage == "no")
            {
                column[70].Text = "Bekreftet tap";
            }
            else if (selectedLanguage == "de")
            {
                column[70].Text = "Bekræftet tab";
            }
            else if (selectedLanguage == "fi")
            {
                column[70].Text = "Havaitut huonot velat";
            }
            else
            {
                column[70].Text = "Konstaterad kundförlust";
            }
            column[70].DataType = DataTypes.Boolean;
            // Quantity, Value and QuantityMin at 71 to 73 are Float. With "fi", Quantity reads
            // "Määrä", the same caption that "fi" gives both Amount entries.
            column[71].Name = "Quantity";
            if (selectedLanguage == "en")
            {
                column[71].Text = "Quantity";
            }
            else if (selectedLanguage == "no")
            {
                column[71].Text = "Kvantitet";
            }
            else if (selectedLanguage == "de")
            {
                column[71].Text = "Kvantitet";
            }
            else if (selectedLanguage == "fi")
            {
                column[71].Text = "Määrä";
            }
            else
            {
                column[71].Text = "Kvantitet";
            }
            column[71].DataType = DataTypes.Float;
            column[72].Name = "Value";
            if (selectedLanguage == "en")
            {
                column[72].Text = "Value";
            }
            else if (selectedLanguage == "no")
            {
                column[72].Text = "Verdi";
            }
            else if (selectedLanguage == "de")
            {
                column[72].Text = "Værdi";
            }
            else if (selectedLanguage == "fi")
            {
                column[72].Text = "Arvo";
            }
            else
            {
                column[72].Text = "Värde";
            }
            column[72].DataType = DataTypes.Float;
            column[73].Name = "QuantityMin";
            if (selectedLanguage == "en")
            {
                column[73].Text = "Quantity minimum level";
            }
            else if (selectedLanguage == "no")
            {
                column[73].Text = "Kvantitet minimumsnivå";
            }
            else if (selectedLanguage == "de")
            {
                column[73].Text = "Kvantitet mindste niveau";
            }
            else if (selectedLanguage == "fi")
            {
                column[73].Text = "Määrä vähimmäistaso";
            }
            else
            {
                column[73].Text = "Kvantitet minimumnivå";
            }
            column[73].DataType = DataTypes.Float;
            // Entries with the List prefix run from 74 to 82: four Boolean flags, a pair of dates,
            // one text note, and two time entries that are also typed Date.
            column[74].Name = "ListFinalised";
            if (selectedLanguage == "en")
            {
                column[74].Text = "Closed";
            }
            else if (selectedLanguage == "no")
            {
                column[74].Text = "Avslutet";
            }
            else if (selectedLanguage == "de")
            {
                column[74].Text = "Afsluttet";
            }
            else if (selectedLanguage == "fi")
            {
                column[74].Text = "Suljettu";
            }
            else
            {
                column[74].Text = "Avslutad";
            }
            column[74].DataType = DataTypes.Boolean;
            // ListReturn and ListFollowUp at 77 share the same "en", "no", "de" and "fi" captions;
            // they differ only in the fallback, which is "Återkom" here and "Följ upp" there.
            column[75].Name = "ListReturn";
            if (selectedLanguage == "en")
            {
                column[75].Text = "Follow up";
            }
            else if (selectedLanguage == "no")
            {
                column[75].Text = "Følg opp";
            }
            else if (selectedLanguage == "de")
            {
                column[75].Text = "Følg op";
            }
            else if (selectedLanguage == "fi")
            {
                column[75].Text = "Suljettu";
            }
            else
            {
                column[75].Text = "Återkom";
            }
            column[75].DataType = DataTypes.Boolean;
            // ListPriority is typed Boolean, so priority is described as an on/off flag rather
            // than a graded level.
            column[76].Name = "ListPriority";
            if (selectedLanguage == "en")
            {
                column[76].Text = "Priority";
            }
            else if (selectedLanguage == "no")
            {
                column[76].Text = "Prioritet";
            }
            else if (selectedLanguage == "de")
            {
                column[76].Text = "Prioritet";
            }
            else if (selectedLanguage == "fi")
            {
                column[76].Text = "Prioriteetti";
            }
            else
            {
                column[76].Text = "Prioritet";
            }
            column[76].DataType = DataTypes.Boolean;
            column[77].Name = "ListFollowUp";
            if (selectedLanguage == "en")
            {
                column[77].Text = "Follow up";
            }
            else if (selectedLanguage == "no")
            {
                column[77].Text = "Følg opp";
            }
            else if (selectedLanguage == "de")
            {
                column[77].Text = "Følg op";
            }
            else if (selectedLanguage == "fi")
            {
                column[77].Text = "Suljettu";
            }
            else
            {
                column[77].Text = "Följ upp";
            }
            column[77].DataType = DataTypes.Boolean;
            column[78].Name = "ListDateTimeFrom";
            if (selectedLanguage == "en")
            {
                column[78].Text = "Date from";
            }
            else if (selectedLanguage == "no")
            {
                column[78].Text = "Dato fra";
            }
            else if (selectedLanguage == "de")
            {
                column[78].Text = "Dato fra";
            }
            else if (selectedLanguage == "fi")
            {
                column[78].Text = "Päivämäärä alkaen";
            }
            else
            {
                column[78].Text = "Datum från";
            }
            column[78].DataType = DataTypes.Date;
            column[79].Name = "ListDateTimeTo";
            if (selectedLanguage == "en")
            {
                column[79].Text = "Date to";
            }
            else if (selectedLanguage == "no")
            {
                column[79].Text = "Dato til";
            }
            else if (selectedLanguage == "de")
            {
                column[79].Text = "Dato til";
            }
            else if (selectedLanguage == "fi")
            {
                column[79].Text = "Päivämäärä";
            }
            else
            {
                column[79].Text = "Datum till";
            }
            column[79].DataType = DataTypes.Date;
            column[80].Name = "ListNote";
            if (selectedLanguage == "en")
            {
                column[80].Text = "Sales note";
            }
            else if (selectedLanguage == "no")
            {
                column[80].Text = "Selgnotering";
            }
            else if (selectedLanguage == "de")
            {
                column[80].Text = "Sælg note";
            }
            else if (selectedLanguage == "fi")
            {
                column[80].Text = "Myyntihuomautus";
            }
            else
            {
                column[80].Text = "Säljnotering";
            }
            column[80].DataType = DataTypes.Nvarchar;
            // ListTimeFrom and ListTimeTo use DataTypes.Date like the date pair above; this method
            // uses no separate type for times.
            column[81].Name = "ListTimeFrom";
            if (selectedLanguage == "en")
            {
                column[81].Text = "Time from";
            }
            else if (selectedLanguage == "no")
            {
                column[81].Text = "Tid fra";
            }
            else if (selectedLanguage == "de")
            {
                column[81].Text = "Tid fra";
            }
            else if (selectedLanguage == "fi")
            {
                column[81].Text = "Aika alkaen";
            }
            else
            {
                column[81].Text = "Tid från";
            }
            column[81].DataType = DataTypes.Date;
            column[82].Name = "ListTimeTo";
            if (selectedLanguage == "en")
            {
                column[82].Text = "Time to";
            }
            else if (selectedLanguage == "no")
            {
                column[82].Text = "Tid til";
            }
            else if (selectedLanguage == "de")
            {
                column[82].Text = "Tid til";
            }
            else if (selectedLanguage == "fi")
            {
                column[82].Text = "Aika";
            }
            else
            {
                column[82].Text = "Tid till";
            }
            column[82].DataType = DataTypes.Date;
            // Interest is Float; the Unit entry after it is text.
            column[83].Name = "Interest";
            if (selectedLanguage == "en")
            {
                column[83].Text = "Interest";
            }
            else if (selectedLanguage == "no")
            {
                column[83].Text = "Rente";
            }
            else if (selectedLanguage == "de")
            {
                column[83].Text = "Rente";
            }
            else if (selectedLanguage == "fi")
            {
                column[83].Text = "Korko";
            }
            else
            {
                column[83].Text = "Ränta";
            }
            column[83].DataType = DataTypes.Float;
            column[84].Name = "Unit";
            if (selectedLanguage == "en")
            {
                column[84].Text = "Unit";
            }
            else if (selectedLanguage == "no")
            {
                column[84].Text = "Enhet";
            }
            else if (selectedLanguage == "de")
            {
                column[84].Text = "Enhet";
            }
            else if (selectedLanguage == "fi")
            {
                column[84].Text = "Yksikkö";
            }
            else
            {
                column[84].Text = "Enhet";
            }
            column[84].DataType = DataTypes.Nvarchar;
            // Second OurReference entry: the Name matches index 6, but the caption comes from its
            // own language chain instead of strStandard_OurReference, so the two headers can
            // differ.
            column[85].Name = "OurReference";
            if (selectedLanguage == "en")
            {
                column[85].Text = "Our reference";
            }
            else if (selectedLanguage == "no")
            {
                column[85].Text = "Vår referanse";
            }
            else if (selectedLanguage == "de")
            {
                column[85].Text = "Vores reference";
            }
            else if (selectedLanguage == "fi")
            {
                column[85].Text = "Viitamme";
            }
            else
            {
                column[85].Text = "Vår referens";
            }
            column[85].DataType = DataTypes.Nvarchar;
            // Second YourReference entry, mirroring index 5 in Name; under "en" it shows "Your
            // reference", whatever strStandard_YourReference holds.
            column[86].Name = "YourReference";
            if (selectedLanguage == "en")
            {
                column[86].Text = "Your reference";
            }
            else if (selectedLanguage == "no")
            {
                column[86].Text = "Deres referanse";
            }
            else if (selectedLanguage == "de")
            {
                column[86].Text = "Deres reference";
            }
            else if (selectedLanguage == "fi")
            {
                column[86].Text = "Viittauksesi";
            }
            else
            {
                column[86].Text = "Er referens";
            }
            column[86].DataType = DataTypes.Nvarchar;
            // BillName is text like the invoice address entries 12 to 16, and its captions use the
            // same bracketed invoice suffix.
            column[87].Name = "BillName";
            if (selectedLanguage == "en")
            {
                column[87].Text = "Customer name (Invoice)";
            }
            else if (selectedLanguage == "no")
            {
                column[87].Text = "Kundenavn (Faktura)";
            }
            else if (selectedLanguage == "de")
            {
                column[87].Text = "Kundenavn (Faktura)";
            }
            else if (selectedLanguage == "fi")
            {
                column[87].Text = "Asiakkaan nimi (Lasku)";
            }
            else
            {
                column[87].Text = "Kundnamn (Faktura)";
            }
            column[87].DataType = DataTypes.Nvarchar;
            // OrderDate is the last Date-typed entry in the table.
            column[88].Name = "OrderDate";
            if (selectedLanguage == "en")
            {
                column[88].Text = "Order date";
            }
            else if (selectedLanguage == "no")
            {
                column[88].Text = "Orderdato";
            }
            else if (selectedLanguage == "de")
            {
                column[88].Text = "Ordredato";
            }
            else if (selectedLanguage == "fi")
            {
                column[88].Text = "Tilauspäivämäärä";
            }
            else
            {
                column[88].Text = "Orderdatum";
            }
            column[88].DataType = DataTypes.Date;
            // Renew and UpdatePrice, the final two entries, are both Boolean.
            column[89].Name = "Renew";
            if (selectedLanguage == "en")
            {
                column[89].Text = "Renew the contract";
            }
            else if (selectedLanguage == "no")
            {
                column[89].Text = "Fornye avtalen";
            }
            else if (selectedLanguage == "de")
            {
                column[89].Text = "Forny aftalen";
            }
            else if (selectedLanguage == "fi")
            {
                column[89].Text = "Uudista sopimus uudelleen";
            }
            else
            {
                column[89].Text = "Förläng vid avtalsslut";
            }
            column[89].DataType = DataTypes.Boolean;
            // Index 90 is the last of the 91 slots allocated at the top, so any further descriptor
            // needs a larger array size there.
            column[90].Name = "UpdatePrice";
            if (selectedLanguage == "en")
            {
                column[90].Text = "Update price at new contract period";
            }
            else if (selectedLanguage == "no")
            {
                column[90].Text = "Oppdatere pris i ny avtalsperiode";
            }
            else if (selectedLanguage == "de")
            {
                column[90].Text = "Opdatere pris i ny aftalsperiode";
            }
            else if (selectedLanguage == "fi")
            {
                column[90].Text = "Päivitä hinta uudella sopimuskaudella";
            }
            else
            {
                column[90].Text = "Uppdatera pris vid ny avtalsperiod";
            }
            column[90].DataType = DataTypes.Boolean;


        }

    }
}
