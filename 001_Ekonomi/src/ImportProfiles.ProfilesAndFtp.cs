/*
 * Grants admins full rights, stores each import type's profiles in a binary file, runs single FTP
 * operations, and loads the form's state when it is first shown and activated. Profiles pass
 * through SaveImportProfile and LoadImportProfile as a versioned run of length-prefixed strings,
 * and both methods must keep the same field order. Each FTP helper takes an FtpWebRequest such as
 * GetFtpRequest builds and sets its method. On any exception a helper hands the error to
 * HandleFtpError and returns null; HandleFtpError either shows a localized message box or writes
 * an error-log entry. ImportProfile_Activated ties these together: it loads settings, connection
 * and user, then reads the profiles for importType into the shared profile field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Data.Common;
using System.Security.Cryptography;
using System.Threading;
using System.Net;


namespace Ekonomi
{
    public partial class ImportProfiles : Form
    {
        /*************
        * 
        * USER AND BACKUP RELATED FUNCTIONS
        * 
        * ***********/
        private void EnsureFullRightsForAdmin()
        {
            // Full rights to all 
            Boolean True = true;
            // Users who are not admins keep whatever rights they held before. For admins, every
            // area's read, save-new, save-changes and delete rights are raised to Full, whatever
            // they were.
            if (loggedInUser.Admin == True)
            {
                // Customer
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The areas that have a search limit get 32766. Template, Verification, Company
                // and Ticket get no limit here and keep their previous values.
                loggedInUser.CustomerMaxSearchResults = 32766;
                // Template
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                // Order
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;
                // Bills
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;
                // Payments
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;
                // Verification
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;
                // Company
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;
                // Ticket
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;
                // Document
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;
                // Offer
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;
                // Additional User Contents
                loggedInUser.Print = True;
                loggedInUser.Settings = True;
                loggedInUser.Backup = True;
                loggedInUser.PrintTemplate = True;
                loggedInUser.MassUpdate = True;
                loggedInUser.Export = True;
                loggedInUser.Email = True;
            }
        }

        /// <summary>
        /// Maps an import type to the short prefix of its profile file name, so "CustomerOrderFee"
        /// gives binDirectory + "OF_ImportPrfl.bin". Any unknown type falls back to "ERR", so all
        /// unknown types share one file instead of failing.
        /// </summary>
        private string GetListViewFileName(string type)
        {
            switch (type)
            {
                case ("Customer"): return "C";
                case ("TemplateService"): return "TS";
                case ("TemplateFee"): return "TF";
                case ("TemplateServiceAgreement"): return "TA";
                case ("CustomerOrderService"): return "OS";
                case ("CustomerOrderFee"): return "OF";
                case ("CustomerOrderServiceAgreement"): return "OA";
                default: return "ERR";
            }
        }


        /*************
         * IMPORT PROFILES
         * ***********/
        private Boolean SaveImportProfile(Profile[] profile, string localImportType)
        {
            // No list (a file LoadImportProfile could not read, or none loaded yet) writes nothing,
            // since the file is emptied when it is opened below.
            if (profile == null)
            {
                return false;
            }
            FileStream _FileStream = null;
            // Makes up to maxSaveAttempts tries. Each failed try closes the stream and sleeps
            // timeBetweenSaveLoad, then starts again from an empty file, so a file that is locked
            // for a moment can still be written.
            for (Int16 i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so each
                    // attempt rewrites the whole file rather than appending to it.
                    _FileStream = new FileStream(binDirectory + GetListViewFileName(localImportType) + "_ImportPrfl.bin", FileMode.Create);
                    BinaryWriter _BinaryWriter = new BinaryWriter(_FileStream);

                    // LoadImportProfile reads this marker back and takes its last three characters
                    // as the format number. "ImportPrfl003" gives 3, the level at which every
                    // field written below is present.
                    _BinaryWriter.Write("ImportPrfl003");

                    int profilesCount = profile.Length;
                    // Every value, numbers and booleans included, is written as a length-prefixed
                    // string in its ToString form, and LoadImportProfile parses it back with
                    // Convert. The order of writes here must match the order of reads there field
                    // for field, or every later field shifts.
                    _BinaryWriter.Write(profilesCount.ToString());
                    for (Int16 t = 0; t < profile.Length; t++)
                    {
                        // Name, LogFolder and MeasureChangeValue are written as they are, so each
                        // must be non-null. BinaryWriter.Write throws on a null string, and that
                        // attempt then counts as failed and is retried.
                        _BinaryWriter.Write(profile[t].Name);
                        _BinaryWriter.Write(profile[t].Interval.ToString());

                        _BinaryWriter.Write(profile[t].SecSinceLastImport.ToString());

                        _BinaryWriter.Write(profile[t].SaveLog.ToString());
                        _BinaryWriter.Write(profile[t].LogFolder);

                        // Booleans become "True" or "False", which Convert.ToBoolean accepts on
                        // load.
                        _BinaryWriter.Write(profile[t].FromFile.ToString());

                        _BinaryWriter.Write(profile[t].FromFtp.ToString());
                        // The FTP user name, password, path and move path pass through
                        // EnCryptString before writing. LoadImportProfile applies DeCryptString to
                        // the same four fields.
                        _BinaryWriter.Write(EnCryptString(profile[t].FtpUserName));
                        _BinaryWriter.Write(EnCryptString(profile[t].FtpPassword));
                        _BinaryWriter.Write(profile[t].FtpUseBinary.ToString());
                        _BinaryWriter.Write(profile[t].FtpUsePassive.ToString());
                        _BinaryWriter.Write(profile[t].File.ToString());
                        _BinaryWriter.Write(EnCryptString(profile[t].Path));

                        _BinaryWriter.Write(profile[t].MeasureNone.ToString());
                        _BinaryWriter.Write(profile[t].MeasureDelete.ToString());
                        _BinaryWriter.Write(profile[t].MeasureMove.ToString());
                        _BinaryWriter.Write(profile[t].MeasureChange.ToString());
                        _BinaryWriter.Write(EnCryptString(profile[t].MeasureMovePath));
                        _BinaryWriter.Write(profile[t].MeasureChangeColumn.ToString());
                        _BinaryWriter.Write(profile[t].MeasureChangeValue);

                        // The column map is written as a count followed by one column/type pair
                        // per entry. DataTableType is indexed with the same y, so it must hold at
                        // least as many entries as DataTableColumn. Columns (3, type 1) and (5,
                        // type 2) give "2", "3", "1", "5", "2".
                        Int32 ColumnsNumber = profile[t].DataTableColumn.Length;
                        _BinaryWriter.Write(ColumnsNumber.ToString());
                        for (Int16 y = 0; y < profile[t].DataTableColumn.Length; y++)
                        {
                            int column = profile[t].DataTableColumn[y];
                            _BinaryWriter.Write(column.ToString());

                            int type = profile[t].DataTableType[y];
                            _BinaryWriter.Write(type.ToString());
                        }
                    }

                    // Closing the FileStream flushes its buffered writes to the file before
                    // success is reported.
                    _FileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // _FileStream is still null when the constructor itself threw, so the
                        // exception from this close is swallowed.
                        _FileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try
            {
                // This is reached only after every attempt failed. The last stream was already
                // closed in the catch, and closing a FileStream a second time does nothing more.
                _FileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Returns the profiles for one import type: an empty array when its file does not exist,
        /// the parsed profiles on success, or null after maxLoadAttempts failures. In the null case
        /// an error box has already been shown.
        /// </summary>
        private Profile[] LoadImportProfile(string type)
        {
            FileStream _FileStream = null;
            for (Int16 i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // The file is opened read-only, and each attempt reopens it and parses from
                    // the start, so a partly read attempt leaves nothing in the result.
                    _FileStream = new FileStream(binDirectory + GetListViewFileName(type) + "_ImportPrfl.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader _BinaryReader = new BinaryReader(_FileStream);

                    string binFileVersionString = _BinaryReader.ReadString();
                    Int16 binFileNumber = 0;
                    // Only a 13-character marker carries a version, taken from characters 10 to
                    // 12, so "ImportPrfl002" yields 2. Any other length, or a tail that is not a
                    // number, leaves the version at 0, and the file is then read in the oldest
                    // layout.
                    if (binFileVersionString.Length == 13)
                    {
                        try
                        {
                            binFileNumber = Convert.ToInt16(binFileVersionString.Substring(10, 3));
                        }
                        catch (Exception)
                        {
                            // "Troublesome" binfile --> might have not format such as ImportPrfl009asf.
                            binFileNumber = 0;
                        }
                    }

                    Profile[] profileReturn = null;
                    // The count is read as a string and parsed. A negative count makes the array
                    // allocation throw, and that, like any parse failure, sends this attempt to
                    // the retry path.
                    int profilesCount = Convert.ToInt32(_BinaryReader.ReadString());
                    profileReturn = new Profile[profilesCount];

                    for (Int16 t = 0; t < profilesCount; t++)
                    {
                        profileReturn[t] = new Profile();
                        profileReturn[t].Name = _BinaryReader.ReadString();
                        profileReturn[t].Interval = Convert.ToInt32(_BinaryReader.ReadString());
                        // SecSinceLastImport is present only in version 3 and later files. Older
                        // files leave it at whatever new Profile() sets.
                        if (binFileNumber >= 3)
                        {
                            profileReturn[t].SecSinceLastImport = Convert.ToInt32(_BinaryReader.ReadString());
                        }
                        profileReturn[t].SaveLog = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].LogFolder = _BinaryReader.ReadString();
                        // FromFile is present only from version 2 on. For a version 0 or 1 file
                        // the reader goes straight from LogFolder to FromFtp, and FromFile keeps
                        // its default from new Profile().
                        if (binFileNumber >= 2)
                        {
                            profileReturn[t].FromFile = Convert.ToBoolean(_BinaryReader.ReadString());
                        }
                        profileReturn[t].FromFtp = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].FtpUserName = DeCryptString(_BinaryReader.ReadString());
                        profileReturn[t].FtpPassword = DeCryptString(_BinaryReader.ReadString());
                        profileReturn[t].FtpUseBinary = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].FtpUsePassive = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].File = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].Path = DeCryptString(_BinaryReader.ReadString());

                        profileReturn[t].MeasureNone = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].MeasureDelete = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].MeasureMove = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].MeasureChange = Convert.ToBoolean(_BinaryReader.ReadString());
                        profileReturn[t].MeasureMovePath = DeCryptString(_BinaryReader.ReadString());
                        profileReturn[t].MeasureChangeColumn = Convert.ToInt32(_BinaryReader.ReadString());
                        profileReturn[t].MeasureChangeValue = _BinaryReader.ReadString();

                        int ColumnsNumber = Convert.ToInt32(_BinaryReader.ReadString());
                        // The stored count goes to CreateDataTables. The loop then reads one
                        // column/type pair for each entry of DataTableColumn as CreateDataTables
                        // left it.
                        profileReturn[t].CreateDataTables(ColumnsNumber);
                        for (Int16 y = 0; y < profileReturn[t].DataTableColumn.Length; y++)
                        {
                            profileReturn[t].DataTableColumn[y] = Convert.ToInt32(_BinaryReader.ReadString());
                            profileReturn[t].DataTableType[y] = Convert.ToInt32(_BinaryReader.ReadString());
                        }
                    }

                    _FileStream.Close();
                    return profileReturn;
                }
                catch (Exception err)
                {
                    try
                    {
                        // _FileStream is null when opening the file failed, so the exception from
                        // this close is swallowed.
                        _FileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file means this import type has no profiles yet. It returns an
                    // empty list at once, with no retry and no message, and the form starts with
                    // no profiles.
                    if (err is FileNotFoundException)
                    {
                        return new Profile[0];
                    }
                    // Other errors, such as a locked file or a parse failure, are retried after a
                    // pause; once maxLoadAttempts is used up the user is told, and the caller gets
                    // null, so that no save writes over the profiles the file holds.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // The message language follows selectedLanguage ("en", "no", "de", "fi"), and any
            // other value uses the last branch. The full file path is appended so the user can
            // find the file.
            string errorMessage;
            if (selectedLanguage == "en") errorMessage = "The file of import profiles could not be read:";
            else if (selectedLanguage == "no") errorMessage = "Filen med importprofiler kunne ikke leses:";
            else if (selectedLanguage == "de") errorMessage = "Filen med importprofiler kunne ikke læses:";
            else if (selectedLanguage == "fi") errorMessage = "Tuontiprofiilien tiedostoa ei voitu lukea:";
            else errorMessage = "Filen med importprofiler gick inte att läsa:";
            MessageBox.Show(errorMessage + "\r\n\r\n" + binDirectory + GetListViewFileName(type) + "_ImportPrfl.bin", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return null;
        }

        /// <summary>
        /// Builds a request with credentials and transfer options but no method; the helper that
        /// receives it sets Method and sends it. WebRequest.Create returns an FtpWebRequest only
        /// for an ftp: URI, so an http: address makes the cast throw. A malformed URI throws from
        /// Create. Both cases go to HandleFtpError and give null.
        /// </summary>
        private FtpWebRequest GetFtpRequest(string referenceOnError, string uri, string username, string password, bool useBinary, bool usePassive)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
                request.Credentials = new NetworkCredential(username, password);
                // An empty WebProxy replaces the default system proxy on this request, so no
                // configured proxy is used for the transfer.
                request.Proxy = new WebProxy();
                request.UseBinary = useBinary;
                request.UsePassive = usePassive;
                return request;
            }
            catch (Exception err)
            {   
                HandleFtpError(referenceOnError, err);
            }
            return null;
        }

        /// <summary>
        /// Picks a hint by searching the exception's lower-cased message for known phrases in
        /// order, so the first matching branch wins. A message that matches none gets the general
        /// hint.
        /// </summary>
        private void HandleFtpError(string referenceOnError, Exception err)
        {
            string errorMessage;
            // The cast in GetFtpRequest also fails this way for an http: URI: Create returns an
            // HttpWebRequest, the cast throws, and the message contains both phrases.
            if (err.Message.ToLower().Contains("unable") && err.Message.ToLower().Contains("to cast"))
            {
                // "Specified URI is not valid ..." - unable to cast object of type 'System.String' to type 'System.Uri'.
                if (selectedLanguage == "en") errorMessage = "The specified URI is invalid format. See error message for more information:";
                else if (selectedLanguage == "no") errorMessage = "Den angitte URI er ugyldig format. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de") errorMessage = "Den angivne URI er ugyldigt format. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi") errorMessage = "Määritetty URI on virheellinen muoto. Katso lisätietoja virheilmoituksesta:";
                else errorMessage = "Angiven URI är i ogiltigt format. Se felmeddelande för mer information:";
            }
            // "Specified URI is not valid ..." - Invalid URI: Invalid host name
            else if (err.Message.ToLower().Contains("invalid uri"))
            {
                if (selectedLanguage == "en") errorMessage = "The specified URI is invalid or can not be reached. Make sure the application has internet access and the specified URI is valid. See error message for more information:";
                else if (selectedLanguage == "no") errorMessage = "Den angitte URI er ugyldig eller kan ikke nås. Kontroller at programmet har internettilgang, og den angitte URI er gyldig. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de") errorMessage = "Den angivne URI er ugyldig eller kan ikke nås. Sørg for, at programmet har internetadgang, og den angivne URI er gyldig. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi") errorMessage = "Määritetty URI on virheellinen tai sitä ei voida saavuttaa. Varmista, että sovelluksella on internetyhteys ja että määritetty URI on kelvollinen. Katso lisätietoja virheilmoituksesta:";
                else errorMessage = "Angiven URI är ogiltigt eller kan inte nås. Se till att programmet har tillgång till internet och att angiven URI är giltig. Se felmeddelande för mer information:";
            }
            // "The remote server returned an error: (530) Not logged in...";
            else if (err.Message.ToLower().Contains("not logged in"))
            {
                if (selectedLanguage == "en") errorMessage = "Ensure that username and password are entered correctly. See error message for more information:";
                else if (selectedLanguage == "no") errorMessage = "Kontroller at brukernavn og passord er skrevet riktig. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de") errorMessage = "Kontroller, at brugernavn og adgangskode er indtastet korrekt. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi") errorMessage = "Tarkista, että käyttäjänimi ja salasana on syötetty oikein. Katso lisätietoja virheilmoituksesta:";
                else errorMessage = "Kontrollera att användarnamn och lösenord har angetts korrekt. Se felmeddelande för mer information:";
            }
            // "The remote server returned an error: (550) File unavailable (e.g., file not found, no access).";
            else if (err.Message.ToLower().Contains("file unavailable"))
            {
                if (selectedLanguage == "en") errorMessage = "Verify that the address of the file / directory has been entered correctly. See error message for more information:";
                else if (selectedLanguage == "no") errorMessage = "Kontroller at adressen til filen / katalogen er skrevet riktig. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de") errorMessage = "Kontroller, at adressen til filen / mappen er indtastet korrekt. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi") errorMessage = "Varmista, että tiedoston / hakemiston osoite on syötetty oikein. Katso lisätietoja virheilmoituksesta:";
                else errorMessage = "Kontrollera att adressen till filen / katalogen har angetts korrekt. Se felmeddelande för mer information:";
            }
            // The URI prefix is not recognized
            else if (err.Message.ToLower().Contains("uri prefix is not"))
            {
                // This case catches a URI scheme that WebRequest.Create does not recognize, such
                // as a mistyped "ftp:".
                if (selectedLanguage == "en") errorMessage = "Verify that the prefix of the specified URI is valid (for example, ftp: or http:). See error message for more information:";
                else if (selectedLanguage == "no") errorMessage = "Kontroller at prefikset for den angitte URI er gyldig (for eksempel, ftp: eller http:). Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de") errorMessage = "Sørg for at præfikset for den angivne URI er gyldigt (for eksempel, ftp: eller http:). Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi") errorMessage = "Varmista, että määritetyn URI: n etuliite on kelvollinen (esimerkiksi ftp: tai http:). Katso lisätietoja virheilmoituksesta:";
                else errorMessage = "Kontrollera att prefixet till angiven URI är giltig (exempelvis ftp: eller http:). Se felmeddelande för mer information:";
            }
            // "The remote server returned an error: (500) ... command unrecognized.";
            else if (err.Message.ToLower().Contains("command unrecognized"))
            {
                if (selectedLanguage == "en") errorMessage = "An error occurred. Try to enable 'Passive'. See error message for more information:";
                else if (selectedLanguage == "no") errorMessage = "Det oppsto en feil. Prøv å aktivere 'Passiv'. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de") errorMessage = "Der opstod en fejl. Prøv at aktivere 'Passiv'. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi") errorMessage = "Tapahtui virhe. Yritä ottaa käyttöön 'passiivinen'. Katso lisätietoja virheilmoituksesta:";
                else errorMessage = "Ett fel inträffade. Testa att aktivera 'Passiv'. Se felmeddelande för mer information:";
            }
            // General error
            else
            {
                if (selectedLanguage == "en") errorMessage = "An error occurred. See error message for more information:";
                else if (selectedLanguage == "no") errorMessage = "Det oppsto en feil. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de") errorMessage = "Der opstod en fejl. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi") errorMessage = "Tapahtui virhe. Katso lisätietoja virheilmoituksesta:";
                else errorMessage = "Ett fel inträffade. Se felmeddelande för mer information:";
            }

            // An empty reference shows the hint and the raw message in a box that waits for the
            // user. Any other reference sends both to SaveErrorLogEntry with the current time and
            // no dialog, with the reference in front of the hint, e.g. "Profile A: Ensure that
            // username and password...".
            if (referenceOnError == "")
            {
                MessageBox.Show(errorMessage + "\r\n\r\n" + err.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DateTime dd = DateTime.Now;
                SaveErrorLogEntry(dd, referenceOnError + ": " + errorMessage, err.Message);
            }
        }

        /// <summary>
        /// Each FTP helper sets Method on a request that has not been sent yet. An FtpWebRequest
        /// can be sent only once, so every operation needs its own new request. The responses
        /// returned by the delete, upload and rename helpers are left open for the caller to close.
        /// </summary>
        private FtpWebResponse DeleteFileOnFtpServer(string referenceOnError, FtpWebRequest request)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                return (FtpWebResponse)request.GetResponse();
            }
            catch (Exception err)
            {   
                HandleFtpError(referenceOnError, err);
            }
            return null;
        }
        private FtpWebResponse UploadFileToFtpServer(string referenceOnError, FtpWebRequest request, string fileName)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.UploadFile;
                // The local file is read as text with StreamReader's default decoding and
                // re-encoded with encodingCodePage. The bytes sent are therefore in the configured
                // code page, not the file's own bytes.
                StreamReader sourceStream = new StreamReader(fileName);
                byte[] fileContents = Encoding.GetEncoding(encodingCodePage).GetBytes(sourceStream.ReadToEnd());
                sourceStream.Close();
                // ContentLength is the byte count after re-encoding. It must be set before
                // GetRequestStream opens the upload.
                request.ContentLength = fileContents.Length;

                Stream requestStream = request.GetRequestStream();
                requestStream.Write(fileContents, 0, fileContents.Length);
                requestStream.Close();

                return (FtpWebResponse)request.GetResponse();
            }
            catch (Exception err)
            {   
                HandleFtpError(referenceOnError, err);
            }
            return null;
        }
        private string[] GetFilesInFtpFolder(string referenceOnError, FtpWebRequest request)
        {
            try
            {
                // ListDirectory returns bare entry names, one per line.
                request.Method = WebRequestMethods.Ftp.ListDirectory;

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                StreamReader sourceStream = new StreamReader(response.GetResponseStream());
                List<string> directories = new List<string>();

                string line = sourceStream.ReadLine();
                // Reading stops at the end of the stream or at the first empty line. An empty
                // folder yields an empty array, not null; null means the listing failed.
                while (!string.IsNullOrEmpty(line))
                {
                    directories.Add(line);
                    line = sourceStream.ReadLine();
                }
                sourceStream.Close();
                response.Close();
                // Take the results and convert them to an array.
                return directories.ToArray();
            }
            catch (Exception err)
            {   
                HandleFtpError(referenceOnError, err);
            }
            return null;
        }
        private FtpWebResponse RenameFileOnFtpServer(string referenceOnError, FtpWebRequest request, string newPath)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.Rename;
                // When newPath names a directory, so its file-name part is blank, the source file
                // name is appended. With newPath "done/" and a request for ".../in/a.txt", the
                // target becomes "done/a.txt".
                if (Path.GetFileName(newPath).Trim() == "")
                    // Not supporting directory entry
                    newPath = newPath + Path.GetFileName(request.RequestUri.ToString());

                request.RenameTo = newPath;
                return (FtpWebResponse)request.GetResponse();
            }
            catch (Exception err)
            {   
                HandleFtpError(referenceOnError, err);
            }
            return null;
        }
        private string[] ReadFileFromFtpServer(string referenceOnError, FtpWebRequest request)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                // The download is decoded with the same encodingCodePage that
                // UploadFileToFtpServer uses to encode, so a file uploaded by that method reads
                // back with the same characters.
                Encoding ec = Encoding.GetEncoding(encodingCodePage);
                StreamReader sourceStream = new StreamReader(response.GetResponseStream(), ec);
                // Splitting on each newline character with RemoveEmptyEntries drops blank lines
                // and the empty piece between CR and LF, so "a\r\n\r\nb\n" gives ["a", "b"].
                string[] result = sourceStream.ReadToEnd().Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                sourceStream.Close();
                response.Close();
                return result;
            }
            catch (Exception err)
            {
                HandleFtpError(referenceOnError, err);
            }
            return null;
        }

        /*************
         * LOAD AND SAVE SETTINGS
         * ***********/
        private void ImportProfiles_Load(object sender, EventArgs e)
        {
            // boolLoadFinished makes LoadAtFirstRun a one-time setup even if Load is raised again.
            if (!boolLoadFinished)
                LoadAtFirstRun();
        }
        private void LoadAtFirstRun()
        {
            // The flag is set before any setup step, so a second Load skips the setup even if a
            // later step here throws.
            boolLoadFinished = true;

            DeclareCommonParameters();

            // Setting formOpen to false lets the next Activated event run the full settings and
            // profile load.
            formOpen = false;

            currentColumnData = 0;
            currentSortAscendingData = true;

            // Profile list
            currentProfile = -1;

            // Number of columns for mapping
            for (int i = 1; i < 100; i++)
            {
                // The column picker offers the numbers 1 to 99 as text, because the bound of 100
                // is exclusive, and 1 is selected.
                comboBoxColumn.Items.Add(i.ToString());
            }
            comboBoxColumn.Text = "1";

            // Initial size
            LoadImportProfileForm();
            ImportProfileResizeForm();

            CheckFormValues(this);
        }

        private void ImportProfile_Activated(object sender, EventArgs e)
        {
            // Activated fires each time the form gains focus, and formOpen limits the load to the
            // first activation after LoadAtFirstRun cleared it. The flag is set before loading, so
            // the early returns below also leave it set.
            if (formOpen != true)
            {
                // Load all settings
                formOpen = true;
                // These loaders run before the connection and login checks below, which take
                // currentConnectionName, currentUserName and currentUserPassword as arguments.
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // Load connection set in XML
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    // Without a database the method returns here, and NoConnectionToServerMessage
                    // reports the problem; the same happens further down without a valid login. In
                    // both cases the profiles are not loaded.
                    NoConnectionToServerMessage();
                    return;
                }

                // Get user settings
                if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    // NOT already logged in
                    NoConnectionToServerMessage();
                    return;
                }

                // Set texts on form
                SetFormText();


                // The selection is reset and the form cleared before the profiles are read, so no
                // fields from an earlier profile remain on screen.
                currentProfile = -1;
                ClearForm();
                // The result goes into the shared profile field, the list the rest of the form
                // works on. An empty array here means no profile file exists yet.
                profile = LoadImportProfile(importType);
                // A file that could not be read closes the form unsaved; the next opening reads it
                // again.
                if (profile == null)
                {
                    CloseForm();
                    return;
                }

                // UpdateProfiles and ValidateForm run only when the read succeeded, including the
                // empty-list case.
                UpdateProfiles();

                // Check which buttons that may be active
                ValidateForm();
            }
        }
    }
}
