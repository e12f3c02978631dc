/*
 * Sets the captions of the statistics form's controls for a chosen language code, and defines the
 * small data holder classes the form uses. SetSelectedLanguage picks one of five fixed caption
 * sets and writes it into labels, checkboxes, buttons, group boxes, column headers and the window
 * title. Dispose releases the form in a fixed order, using nested finally blocks so that later
 * steps still run when an earlier one throws. The nested classes are plain field holders. Profile
 * owns an array of ProfileCollection entries and grows, shrinks or copies it by building new
 * arrays of deep-copied entries rather than editing the array in place.
 */
using System;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class StatisticsData : Form
    {
        /// <summary>
        /// Chooses a caption set by exact, case-sensitive string comparison against "en", "no",
        /// "de" and "fi". Any other value falls through to the last branch, including null (== on
        /// strings does not throw), an empty string, or a different casing such as "EN". Each call
        /// overwrites every caption it touches, so it can be called again at runtime to switch
        /// language without rebuilding the form.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // English
            if (selectedLanguage == "en")
            {
                // Every branch assigns the same set of controls. A control added to one branch
                // must be added to all five, or it keeps whatever caption the previously selected
                // language gave it.
                this.groupBoxPeriod.Text = "Period";
                // Caption for the strict-period checkbox. The wording changes per language but the
                // checkbox itself is the same control in every branch.
                this.checkBoxStrictPeriod.Text = "Don't include several months/years for each period";
                this.labelPeriod.Text = "Sub-period";
                this.buttonCollectData.Text = "Chart";
                this.labelChart.Text = "Chart";
                this.labelNumber.Text = "Number";
                this.labelText.Text = "Text";
                this.labelData.Text = "Data type";
                this.labelCurrency.Text = "Currency";
                this.labelType.Text = "Type";
                // Each Yes/No checkbox pair sits under its own label, so the same "No"/"Yes" words
                // repeat for every status field.
                this.checkBoxAccountedNo.Text = "No";
                this.checkBoxAccountedYes.Text = "Yes";
                this.labelAccounted.Text = "Accounted";
                this.checkBoxCollectNo.Text = "No";
                this.checkBoxCollectYes.Text = "Yes";
                this.labelCollect.Text = "Debt collection";
                this.checkBoxLastBillNo.Text = "No";
                this.checkBoxLastBillYes.Text = "Yes";
                this.labelLastBill.Text = "Final invoice";
                this.checkBoxPaidNo.Text = "No";
                this.checkBoxPaidYes.Text = "Yes";
                this.labelPaid.Text = "Paid";
                this.checkBoxBilledNo.Text = "No";
                this.checkBoxBilledYes.Text = "Yes";
                this.labelBilled.Text = "Finalised";
                this.checkBoxTerminatedNo.Text = "No";
                this.checkBoxTerminatedYes.Text = "Yes";
                this.labelTerminated.Text = "Canceled";
                this.checkBoxBillReferenceNo.Text = "No";
                this.checkBoxBillReferenceYes.Text = "Yes";
                this.labelBillReference.Text = "Invoice";
                this.checkBoxVerifiedNo.Text = "No";
                this.checkBoxVerifiedYes.Text = "Yes";
                this.labelVerified.Text = "Verified";
                this.groupBoxCollection.Text = "Data collection";
                this.buttonCollectionDelete.Text = "Delete";
                this.buttonCollectionNew.Text = "New";
                // The column headers are numbered rather than named, and numbers do not follow
                // caption order (columnHeader13 is "Number", columnHeader14 is "Chart"). When
                // editing, match each header by its number, not by its position in this list.
                this.columnHeader1.Text = "Type";
                this.columnHeader14.Text = "Chart";
                this.columnHeader2.Text = "Currency";
                this.columnHeader3.Text = "Data type";
                this.columnHeader4.Text = "Text";
                this.columnHeader13.Text = "Number";
                this.columnHeader5.Text = "Finalised";
                this.columnHeader6.Text = "Paid";
                this.columnHeader7.Text = "Final invoice";
                this.columnHeader8.Text = "Debt collection";
                this.columnHeader9.Text = "Canceled";
                this.columnHeader10.Text = "Accounted";
                this.columnHeader11.Text = "Verified";
                this.columnHeader12.Text = "Invoice";
                // button1 gets the same literal caption in every branch, so switching language
                // never changes its text.
                this.button1.Text = "button1";
                this.buttonAdd.Text = "Add";
                this.groupBoxProfile.Text = "Profile";
                this.labelTitle.Text = "Title";
                this.buttonProfileDelete.Text = "Delete";
                this.buttonProfileNew.Text = "New";
                this.labelProfileName.Text = "Name";
                this.columnHeader15.Text = "Name";
                this.buttonClose.Text = "Close";
                // Setting the form's own Text changes the window title bar caption.
                this.Text = "Statistics";
            }

            // Norwegian
            else if (selectedLanguage == "no")
            {
                // Branch for the "no" code. It has the same assignment order as the branch above,
                // so the two can be compared line by line.
                this.groupBoxPeriod.Text = "Periode";
                this.checkBoxStrictPeriod.Text = "Ikke inkludere flere måneder/år per periode";
                this.labelPeriod.Text = "Delperiod";
                this.buttonCollectData.Text = "Diagram";
                this.labelChart.Text = "Diagram";
                this.labelNumber.Text = "Nummer";
                this.labelText.Text = "Tekst";
                this.labelData.Text = "Datatype";
                this.labelCurrency.Text = "Valuta";
                this.labelType.Text = "Type";
                this.checkBoxAccountedNo.Text = "Nei";
                this.checkBoxAccountedYes.Text = "Ja";
                this.labelAccounted.Text = "Bokførd";
                this.checkBoxCollectNo.Text = "Nei";
                this.checkBoxCollectYes.Text = "Ja";
                this.labelCollect.Text = "Inkasso";
                this.checkBoxLastBillNo.Text = "Nei";
                this.checkBoxLastBillYes.Text = "Ja";
                this.labelLastBill.Text = "Sluttfaktura";
                this.checkBoxPaidNo.Text = "Nei";
                this.checkBoxPaidYes.Text = "Ja";
                this.labelPaid.Text = "Betald";
                this.checkBoxBilledNo.Text = "Nei";
                this.checkBoxBilledYes.Text = "Ja";
                this.labelBilled.Text = "Fullført";
                this.checkBoxTerminatedNo.Text = "Nei";
                this.checkBoxTerminatedYes.Text = "Ja";
                this.labelTerminated.Text = "Avlyst";
                this.checkBoxBillReferenceNo.Text = "Nei";
                this.checkBoxBillReferenceYes.Text = "Ja";
                this.labelBillReference.Text = "Faktura";
                this.checkBoxVerifiedNo.Text = "Nei";
                this.checkBoxVerifiedYes.Text = "Ja";
                this.labelVerified.Text = "Verifisert";
                this.groupBoxCollection.Text = "Datainnsamling";
                this.buttonCollectionDelete.Text = "Slette";
                this.buttonCollectionNew.Text = "Ny";
                this.columnHeader1.Text = "Type";
                this.columnHeader14.Text = "Diagram";
                this.columnHeader2.Text = "Valuta";
                this.columnHeader3.Text = "Datatype";
                this.columnHeader4.Text = "Tekst";
                this.columnHeader13.Text = "Nummer";
                this.columnHeader5.Text = "Fullført";
                this.columnHeader6.Text = "Betald";
                this.columnHeader7.Text = "Sluttfaktura";
                this.columnHeader8.Text = "Inkasso";
                this.columnHeader9.Text = "Avlyst";
                this.columnHeader10.Text = "Bokførd";
                this.columnHeader11.Text = "Verifisert";
                this.columnHeader12.Text = "Faktura";
                this.button1.Text = "button1";
                this.buttonAdd.Text = "Legg til";
                this.groupBoxProfile.Text = "Profil";
                this.labelTitle.Text = "Titel";
                this.buttonProfileDelete.Text = "Slette";
                this.buttonProfileNew.Text = "Ny";
                this.labelProfileName.Text = "Navn";
                this.columnHeader15.Text = "Navn";
                this.buttonClose.Text = "Lukk";
                this.Text = "Statistikk";
            }

            else if (selectedLanguage == "de")
            {
                // Branch for the "de" code. It follows the same control order as the other
                // branches.
                this.groupBoxPeriod.Text = "Periode";
                this.checkBoxStrictPeriod.Text = "Ikke inkludere flere måneder/år for hver periode";
                this.labelPeriod.Text = "Delperiod";
                this.buttonCollectData.Text = "Diagram";
                this.labelChart.Text = "Diagram";
                this.labelNumber.Text = "Nummer";
                this.labelText.Text = "Tekst";
                this.labelData.Text = "Datatype";
                this.labelCurrency.Text = "Valuta";
                this.labelType.Text = "Type";
                this.checkBoxAccountedNo.Text = "Nej";
                this.checkBoxAccountedYes.Text = "Ja";
                this.labelAccounted.Text = "Bogført";
                this.checkBoxCollectNo.Text = "Nej";
                this.checkBoxCollectYes.Text = "Ja";
                this.labelCollect.Text = "Indsamling";
                this.checkBoxLastBillNo.Text = "Nej";
                this.checkBoxLastBillYes.Text = "Ja";
                this.labelLastBill.Text = "Endelige faktura";
                this.checkBoxPaidNo.Text = "Nej";
                this.checkBoxPaidYes.Text = "Ja";
                this.labelPaid.Text = "Betald";
                this.checkBoxBilledNo.Text = "Nej";
                this.checkBoxBilledYes.Text = "Ja";
                this.labelBilled.Text = "Afsluttet";
                this.checkBoxTerminatedNo.Text = "Nej";
                this.checkBoxTerminatedYes.Text = "Ja";
                this.labelTerminated.Text = "Annuleret";
                this.checkBoxBillReferenceNo.Text = "Nej";
                this.checkBoxBillReferenceYes.Text = "Ja";
                this.labelBillReference.Text = "Faktura";
                this.checkBoxVerifiedNo.Text = "Nej";
                this.checkBoxVerifiedYes.Text = "Ja";
                this.labelVerified.Text = "Bekræftet";
                this.groupBoxCollection.Text = "Dataindsamling";
                this.buttonCollectionDelete.Text = "Slet";
                this.buttonCollectionNew.Text = "Ny";
                this.columnHeader1.Text = "Type";
                this.columnHeader14.Text = "Diagram";
                this.columnHeader2.Text = "Valuta";
                this.columnHeader3.Text = "Datatype";
                this.columnHeader4.Text = "Tekst";
                this.columnHeader13.Text = "Nummer";
                this.columnHeader5.Text = "Afsluttet";
                this.columnHeader6.Text = "Betald";
                this.columnHeader7.Text = "Endelige faktura";
                this.columnHeader8.Text = "Indsamling";
                this.columnHeader9.Text = "Annuleret";
                this.columnHeader10.Text = "Bogført";
                this.columnHeader11.Text = "Bekræftet";
                this.columnHeader12.Text = "Faktura";
                this.button1.Text = "button1";
                this.buttonAdd.Text = "Tilføj";
                this.groupBoxProfile.Text = "Profil";
                this.labelTitle.Text = "Titel";
                this.buttonProfileDelete.Text = "Slet";
                this.buttonProfileNew.Text = "Ny";
                this.labelProfileName.Text = "Navn";
                this.columnHeader15.Text = "Navn";
                this.buttonClose.Text = "Lukk";
                this.Text = "Statistik";
            }

            // Finnish
            else if (selectedLanguage == "fi")
            {
                // Branch for the "fi" code. Some captions here are the same strings that the final
                // branch uses.
                this.groupBoxPeriod.Text = "Period";
                this.checkBoxStrictPeriod.Text = "Inkludera inte flera månader/år per period";
                this.labelPeriod.Text = "Delperiod";
                this.buttonCollectData.Text = "Diagram";
                this.labelChart.Text = "Diagram";
                this.labelNumber.Text = "Numero";
                this.labelText.Text = "Text";
                this.labelData.Text = "Datatyp";
                this.labelCurrency.Text = "Valuutta";
                this.labelType.Text = "Tyyppi";
                this.checkBoxAccountedNo.Text = "Ei";
                this.checkBoxAccountedYes.Text = "Joo";
                this.labelAccounted.Text = "Bokförd";
                this.checkBoxCollectNo.Text = "Ei";
                this.checkBoxCollectYes.Text = "Joo";
                this.labelCollect.Text = "Perintätoimisto";
                this.checkBoxLastBillNo.Text = "Ei";
                this.checkBoxLastBillYes.Text = "Joo";
                this.labelLastBill.Text = "Lopullinen lasku";
                this.checkBoxPaidNo.Text = "Ei";
                this.checkBoxPaidYes.Text = "Joo";
                this.labelPaid.Text = "Betald";
                this.checkBoxBilledNo.Text = "Ei";
                this.checkBoxBilledYes.Text = "Joo";
                this.labelBilled.Text = "Slutförd";
                this.checkBoxTerminatedNo.Text = "Ei";
                this.checkBoxTerminatedYes.Text = "Joo";
                this.labelTerminated.Text = "Makulerad";
                this.checkBoxBillReferenceNo.Text = "Ei";
                this.checkBoxBillReferenceYes.Text = "Joo";
                this.labelBillReference.Text = "Lasku";
                this.checkBoxVerifiedNo.Text = "Ei";
                this.checkBoxVerifiedYes.Text = "Joo";
                this.labelVerified.Text = "Verifierad";
                this.groupBoxCollection.Text = "Datakollektion";
                this.buttonCollectionDelete.Text = "Poistaa";
                this.buttonCollectionNew.Text = "Uusi";
                this.columnHeader1.Text = "Tyyppi";
                this.columnHeader14.Text = "Diagram";
                this.columnHeader2.Text = "Valuutta";
                this.columnHeader3.Text = "Datatyp";
                this.columnHeader4.Text = "Text";
                this.columnHeader13.Text = "Numero";
                this.columnHeader5.Text = "Slutförd";
                this.columnHeader6.Text = "Betald";
                this.columnHeader7.Text = "Lopullinen lasku";
                this.columnHeader8.Text = "Perintätoimisto";
                this.columnHeader9.Text = "Makulerad";
                this.columnHeader10.Text = "Bokförd";
                this.columnHeader11.Text = "Verifierad";
                this.columnHeader12.Text = "Lasku";
                this.button1.Text = "button1";
                this.buttonAdd.Text = "Lisätä";
                this.groupBoxProfile.Text = "Profil";
                this.labelTitle.Text = "Titel";
                this.buttonProfileDelete.Text = "Poistaa";
                this.buttonProfileNew.Text = "Uusi";
                this.labelProfileName.Text = "Nimi";
                this.columnHeader15.Text = "Nimi";
                this.buttonClose.Text = "Kiinni";
                this.Text = "Statistik";
            }

            // Swedish
            else
            {
                // Default branch. It runs for every code not matched above, so these captions are
                // what users see when the code is missing or unknown.
                this.groupBoxPeriod.Text = "Period";
                this.checkBoxStrictPeriod.Text = "Inkludera inte flera månader/år per period";
                this.labelPeriod.Text = "Delperiod";
                this.buttonCollectData.Text = "Diagram";
                this.labelChart.Text = "Diagram";
                this.labelNumber.Text = "Nummer";
                this.labelText.Text = "Text";
                this.labelData.Text = "Datatyp";
                this.labelCurrency.Text = "Valuta";
                this.labelType.Text = "Typ";
                this.checkBoxAccountedNo.Text = "Nej";
                this.checkBoxAccountedYes.Text = "Ja";
                this.labelAccounted.Text = "Bokförd";
                this.checkBoxCollectNo.Text = "Nej";
                this.checkBoxCollectYes.Text = "Ja";
                this.labelCollect.Text = "Inkasso";
                this.checkBoxLastBillNo.Text = "Nej";
                this.checkBoxLastBillYes.Text = "Ja";
                this.labelLastBill.Text = "Slutfaktura";
                this.checkBoxPaidNo.Text = "Nej";
                this.checkBoxPaidYes.Text = "Ja";
                this.labelPaid.Text = "Betald";
                this.checkBoxBilledNo.Text = "Nej";
                this.checkBoxBilledYes.Text = "Ja";
                this.labelBilled.Text = "Slutförd";
                this.checkBoxTerminatedNo.Text = "Nej";
                this.checkBoxTerminatedYes.Text = "Ja";
                this.labelTerminated.Text = "Makulerad";
                this.checkBoxBillReferenceNo.Text = "Nej";
                this.checkBoxBillReferenceYes.Text = "Ja";
                this.labelBillReference.Text = "Faktura";
                this.checkBoxVerifiedNo.Text = "Nej";
                this.checkBoxVerifiedYes.Text = "Ja";
                this.labelVerified.Text = "Verifierad";
                this.groupBoxCollection.Text = "Datakollektion";
                this.buttonCollectionDelete.Text = "Ta Bort";
                this.buttonCollectionNew.Text = "Ny";
                this.columnHeader1.Text = "Typ";
                this.columnHeader14.Text = "Diagram";
                this.columnHeader2.Text = "Valuta";
                this.columnHeader3.Text = "Datatyp";
                this.columnHeader4.Text = "Text";
                this.columnHeader13.Text = "Nummer";
                this.columnHeader5.Text = "Slutförd";
                this.columnHeader6.Text = "Betald";
                this.columnHeader7.Text = "Slutfaktura";
                this.columnHeader8.Text = "Inkasso";
                this.columnHeader9.Text = "Makulerad";
                this.columnHeader10.Text = "Bokförd";
                this.columnHeader11.Text = "Verifierad";
                this.columnHeader12.Text = "Faktura";
                this.button1.Text = "button1";
                this.buttonAdd.Text = "Lägg Till";
                this.groupBoxProfile.Text = "Profil";
                this.labelTitle.Text = "Titel";
                this.buttonProfileDelete.Text = "Ta Bort";
                this.buttonProfileNew.Text = "Ny";
                this.labelProfileName.Text = "Namn";
                this.columnHeader15.Text = "Namn";
                this.buttonClose.Text = "Stäng";
                this.Text = "Statistik";
            }
        }

        /// <summary>
        /// The attribute lets this method take part in handling corrupted-state exceptions in the
        /// .NET Framework. The try/finally structure below is what guarantees cleanup order.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
			// disposing is true for an explicit Dispose call and false when called from a
			// finalizer. Only the true path touches other managed objects.
			if (disposing)
			{
				// DisposeComponents runs first. If it throws, the finally blocks still run base
				// disposal and then the timer disposal before the exception continues upward.
				try
				{
                    DisposeComponents();
				}
				finally
				{
					// This inner try makes sure timerWait is disposed even if base.Dispose(true)
					// throws.
					try
					{
						// true is passed explicitly, matching the disposing value this branch was
						// entered with.
						base.Dispose(true);
					}
					finally
					{
                        // timerWait is released last and only on the explicit-dispose path. After
                        // Dispose it must not be started again.
                        this.timerWait.Dispose();
					}
				}
			}
			else
			{
				// On the finalizer path only the base class cleanup runs. DisposeComponents and
				// the timer are not touched here.
				base.Dispose(false);
			}
        }

        /// <summary>
        /// Holds one time window and an array of numeric values for it. Active is a flag the form
        /// can set; it starts false.
        /// </summary>
        class DataCollection
        {
            /// <summary>
            /// Start and End both begin at the current time, and Value starts as an empty array
            /// rather than null, so reading Value.Length on a new instance is safe.
            /// </summary>
            public DataCollection()
            {
                Active = false;
                // DateTime.Now is read twice, once for Start and once for End, so End can be a
                // tick later than Start, never earlier.
                Start = System.DateTime.Now;
                End = System.DateTime.Now;
                Value = new double[0];
            }

            /// <summary>
            /// Replaces Value with a new array of the given length, with every slot set to 0. Any
            /// previous values are dropped, not carried over. For example, NewValueArray(3) leaves
            /// Value as {0, 0, 0}. A length of 0 gives an empty array, and a negative length throws
            /// OverflowException at the array creation.
            /// </summary>
            public void NewValueArray(int length)
            {
                // Clearing the old reference before allocation means no code path keeps the old
                // array once this method returns.
                if (Value != null)
                {
                    Value = null;
                }

                Value = new double[length];

                // Writes 0 to each slot explicitly, so every element is zero whatever the array
                // held before.
                for (int i = 0; i < length; i++)
                {
                    Value[i] = 0;
                }
            }

            public bool Active;
            public DateTime Start;
            public DateTime End;
            /// <summary>
            /// Indexed by the caller. Its length is whatever was last passed to NewValueArray, or 0
            /// after construction.
            /// </summary>
            public double[] Value;
        }

        /// <summary>
        /// One filter/chart row of a profile. It holds a type, currency, data kind, text, number
        /// and chart kind, plus a No/Yes flag pair for each status. Each pair shares its name with
        /// a pair of checkboxes captioned in SetSelectedLanguage.
        /// </summary>
        class ProfileCollection
        {
            /// <summary>
            /// Defaults are Type 0, Data 1, Chart 1, Text "-", empty Currency and Number, and every
            /// flag false. Code that checks for an unset entry should compare against these values.
            /// </summary>
            public ProfileCollection()
            {
                Type = 0;
                Currency = "";
                Data = 1;
                // Text defaults to "-" rather than an empty string, so a fresh entry is told apart
                // from one whose text was cleared to "".
                Text = "-";
                Number = "";
                Chart = 1;
                // Both flags of each pair start false. Nothing in this class stops both flags of a
                // pair from being true at once; that depends on how callers set them.
                AccountedNo = false;
                AccountedYes = false;
                CollectNo = false;
                CollectYes = false;
                LastBillNo = false;
                LastBillYes = false;
                PaidNo = false;
                PaidYes = false;
                BilledNo = false;
                BilledYes = false;
                TerminatedNo = false;
                TerminatedYes = false;
                BillReferenceNo = false;
                BillReferenceYes = false;
                VerifiedNo = false;
                VerifiedYes = false;
            }

            /// <summary>
            /// Overwrites every field of this instance with the values from copy, field by field.
            /// Strings are shared references, which does not matter because strings are immutable.
            /// A null argument throws NullReferenceException on the first read.
            /// </summary>
            public void Copy(ProfileCollection copy)
            {
                Type = copy.Type;
                Currency = copy.Currency;
                Data = copy.Data;
                Text = copy.Text;
                Number = copy.Number;
                Chart = copy.Chart;
                AccountedNo = copy.AccountedNo;
                AccountedYes = copy.AccountedYes;
                CollectNo = copy.CollectNo;
                CollectYes = copy.CollectYes;
                LastBillNo = copy.LastBillNo;
                LastBillYes = copy.LastBillYes;
                PaidNo = copy.PaidNo;
                PaidYes = copy.PaidYes;
                BilledNo = copy.BilledNo;
                BilledYes = copy.BilledYes;
                TerminatedNo = copy.TerminatedNo;
                TerminatedYes = copy.TerminatedYes;
                BillReferenceNo = copy.BillReferenceNo;
                BillReferenceYes = copy.BillReferenceYes;
                VerifiedNo = copy.VerifiedNo;
                VerifiedYes = copy.VerifiedYes;
            }

            /// <summary>
            /// Type, Data and Chart are short codes whose meanings are set by the code that reads
            /// them. Only their defaults are fixed here.
            /// </summary>
            public short Type;
            public string Currency;
            public short Data;
            public string Text;
            public string Number;
            public short Chart;
            /// <summary>
            /// The flag pairs below are in the same order as the constructor and Copy. Adding a
            /// field means updating all three places, or copies silently lose it.
            /// </summary>
            public bool AccountedNo;
            public bool AccountedYes;
            public bool CollectNo;
            public bool CollectYes;
            public bool LastBillNo;
            public bool LastBillYes;
            public bool PaidNo;
            public bool PaidYes;
            public bool BilledNo;
            public bool BilledYes;
            public bool TerminatedNo;
            public bool TerminatedYes;
            public bool BillReferenceNo;
            public bool BillReferenceYes;
            public bool VerifiedNo;
            public bool VerifiedYes;
        }

        /// <summary>
        /// Named profile with a title and an owned array of ProfileCollection entries. Every method
        /// here replaces Collection with a new array of new entries, so no entry object is ever
        /// shared with another Profile.
        /// </summary>
        class Profile
        {
            /// <summary>
            /// Name defaults to "-" and Collection to an empty array. Length checks and loops over
            /// Collection therefore work on a new instance without a null check.
            /// </summary>
            public Profile()
            {
                Name = "-";
                Title = "";
                Collection = new ProfileCollection[0];
            }

            /// <summary>
            /// Deep copy: Name and Title are assigned, then a new array is filled with new entries,
            /// each given the fields of the matching source entry. Later edits to either profile's
            /// entries do not affect the other. The source's Collection must be non-null with no
            /// null elements, or the loop throws.
            /// </summary>
            public void Copy(Profile copy)
            {
                Name = copy.Name;
                Title = copy.Title;
                Collection = null;
                // The length is taken from the source, so a source with 3 entries gives this
                // profile exactly 3 fresh entries.
                Collection = new ProfileCollection[copy.Collection.Length];

                for (int i = 0; i < (Collection.Length); i++)
                {
                    Collection[i] = new ProfileCollection();
                    Collection[i].Copy(copy.Collection[i]);
                }
            }

            /// <summary>
            /// Discards the current entries and creates length new default entries.
            /// CreateCollection(2) yields two entries with Type 0, Data 1, Chart 1 and Text "-". A
            /// length of 0 gives an empty array.
            /// </summary>
            public void CreateCollection(int length)
            {
                Collection = null;
                Collection = new ProfileCollection[length];

                for (int i = 0; i < (Collection.Length); i++)
                {
                    Collection[i] = new ProfileCollection();
                }
            }

            /// <summary>
            /// Appends one default entry at the end and keeps the existing entries in order. With 2
            /// entries, index 0 and 1 keep their values and index 2 is new with default values.
            /// Existing entries end up as new objects, so any outside reference to an old entry no
            /// longer points into Collection.
            /// </summary>
            public void AddCollection()
            {
                // First pass: builds a temporary array one slot longer and fills every slot but
                // the last with copies of the current entries.
                int originalLength = Collection.Length;
                ProfileCollection[] original = new ProfileCollection[originalLength + 1];

                for (int i = 0; i < (Collection.Length); i++)
                {
                    original[i] = new ProfileCollection();
                    original[i].Copy(Collection[i]);
                }

                // The extra slot at index originalLength is filled with a default entry. This is
                // the appended row.
                original[Collection.Length] = new ProfileCollection();

                // Second pass: copies the temporary array into a fresh array assigned to
                // Collection, so Collection ends with the new length and its own entry objects.
                Collection = null;
                ProfileCollection[] copy = new ProfileCollection[original.Length];
                Collection = copy;

                for (int i = 0; i < (Collection.Length); i++)
                {
                    Collection[i] = new ProfileCollection();
                    Collection[i].Copy(original[i]);
                }
            }

            /// <summary>
            /// Removes the entry at index and shifts later entries down one place. With 4 entries
            /// and index 1, the result has 3 entries: old 0, old 2, old 3. On an empty collection
            /// it does nothing. index must be in 0 to Length-1; a negative index or one equal to or
            /// above the old length throws IndexOutOfRangeException during the copy loops.
            /// </summary>
            public void DeleteCollection(int index)
            {
                int collectionLength = Collection.Length;

                // Guard for the empty case. Without it the new array length would be -1 and the
                // allocation would throw.
                if (collectionLength != 0)
                {
                    // Snapshot of the current entries, taken before Collection is replaced, so the
                    // shifting loops read from a stable source.
                    ProfileCollection[] copy = new ProfileCollection[collectionLength];

                    for (int i = 0; i < (copy.Length); i++)
                    {
                        copy[i] = new ProfileCollection();
                        copy[i].Copy(Collection[i]);
                    }

                    Collection = null;
                    // The new array is one shorter than the snapshot. Its slots are filled by the
                    // two loops below.
                    Collection = new ProfileCollection[copy.Length - 1];

                    // Entries before index are copied straight across at the same position.
                    for (int i = 0; i < index; i++)
                    {
                        Collection[i] = new ProfileCollection();
                        Collection[i].Copy(copy[i]);
                    }

                    // Entries after index are read from copy[i + 1], which closes the gap left by
                    // the removed entry.
                    for (int i = index; i < (Collection.Length); i++)
                    {
                        Collection[i] = new ProfileCollection();
                        Collection[i].Copy(copy[i + 1]);
                    }
                }
            }

            public string Name;
            public string Title;
            /// <summary>
            /// Owned exclusively by this profile after any of the methods above, because each one
            /// builds new entry objects.
            /// </summary>
            public ProfileCollection[] Collection;
        }

        /// <summary>
        /// Pairs a stored table name with a separate name for display. Both start empty.
        /// </summary>
        class MainDatabaseTables
        {
            public MainDatabaseTables()
            {
                Name = "";
                ShowName = "";
            }

            public string Name;
            public string ShowName;
        }

        /// <summary>
        /// Named pair of X and Y values. Both start at 0 and the name starts empty.
        /// </summary>
        class DocumentSize
        {
            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            /// <summary>
            /// Takes X, Y and Name from copy. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }

            public double X;
            public double Y;
            public string Name;
        }

        /// <summary>
        /// User record with a name, password, short-valued permission levels for Administrator,
        /// Customer, Product, Order and Bill, and true/false permissions for Print, Settings and
        /// Backup. The constructor sets every level to 0 and every flag to false.
        /// </summary>
        class Users
        {
            public Users()
            {
                Name = "";
                Password = "";
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Copies all ten fields. Customer is assigned before Administrator, but this order has
            /// no effect because the assignments are independent.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }

            public string Name;
            public string Password;
            /// <summary>
            /// The short levels are plain numbers here. What each value allows is decided by the
            /// code that reads them.
            /// </summary>
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;
        }

        partial class Users2
        {
            /// <summary>
            /// Holds per-user settings for one account: identity fields, an Admin flag and a
            /// password-criteria code.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            /// <summary>
            /// Each entity has one UserAccess field for each of read, save-new, save-changes and
            /// delete. Some entities also have an int cap on the number of search results.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Search-result caps exist only for customers, orders, bills, payments, documents and
            /// offers. Templates, verifications, companies and tickets have access fields but no
            /// cap.
            /// </summary>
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
            /// <summary>
            /// Flags for actions outside the per-entity groups, such as printing, settings,
            /// backups, export and email.
            /// </summary>
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            /// <summary>
            /// The Log flags come in single and multi pairs for select, update, insert and delete,
            /// plus single flags for export, print and email.
            /// </summary>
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
        }
    }
}
