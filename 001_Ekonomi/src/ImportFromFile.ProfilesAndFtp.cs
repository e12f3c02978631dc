/*
 * Stores import profiles in a binary file for each list and runs the FTP operations behind the
 * import form. SaveImportProfile writes a version header, a profile count, then each profile's
 * fields as strings, passing credentials and paths through EnCryptString. LoadImportProfile reads
 * them back in the same order and skips fields that older versions lack. Both retry with a pause
 * between attempts. Each FTP helper takes a request from GetFtpRequest and sets its method; on any
 * exception it passes the error to HandleFtpError and returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImportFromFile : Form
    {
        /// <summary>
        /// Writes the field order LoadImportProfile expects; both sides must change together. Every
        /// value goes through BinaryWriter.Write(string) as length-prefixed text, numbers and
        /// booleans via ToString. Returns true after the first complete write, or false once
        /// maxSaveAttempts tries have failed.
        /// </summary>
        bool SaveImportProfile(Profile[] profile, string localImportType)
        {
            // Declared outside the loop so the catch and the final cleanup can close it; while it
            // is still null, Close throws and the surrounding empty catch absorbs that.
            FileStream strmFile = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so a write that fails partway
                    // leaves a partial file until a later attempt rewrites it.
                    strmFile = new FileStream(binDirectory + GetListViewFileName(localImportType) + "_ImportPrfl.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(strmFile);
                    // The header is 13 characters and its last three digits are the version that
                    // LoadImportProfile reads with Substring(10, 3); "ImportPrfl003" yields 3.
                    writer.Write("ImportPrfl003");
                    // Written as text; the loader parses it with Convert.ToInt32 and sizes its
                    // array from it.
                    writer.Write(profile.Length.ToString());
                    for (short n = 0; n < profile.Length; n++)
                    {
                        writer.Write(profile[n].Name);
                        writer.Write(profile[n].Interval.ToString());
                        // Read back only when the header version is 3 or higher.
                        writer.Write(profile[n].SecSinceLastImport.ToString());
                        writer.Write(profile[n].SaveLog.ToString());
                        writer.Write(profile[n].LogFolder);

                        // Read back only when the header version is 2 or higher.
                        writer.Write(profile[n].FromFile.ToString());

                        writer.Write(profile[n].FromFtp.ToString());
                        // The username, the password, Path and MeasureMovePath are the only fields
                        // encrypted here; the loader applies DeCryptString to exactly these four.
                        writer.Write(EnCryptString(profile[n].FtpUserName));
                        writer.Write(EnCryptString(profile[n].FtpPassword));
                        writer.Write(profile[n].FtpUseBinary.ToString());
                        writer.Write(profile[n].FtpUsePassive.ToString());

                        writer.Write(profile[n].File.ToString());
                        writer.Write(EnCryptString(profile[n].Path));

                        writer.Write(profile[n].MeasureNone.ToString());
                        writer.Write(profile[n].MeasureDelete.ToString());
                        writer.Write(profile[n].MeasureMove.ToString());
                        writer.Write(profile[n].MeasureChange.ToString());
                        writer.Write(EnCryptString(profile[n].MeasureMovePath));
                        writer.Write(profile[n].MeasureChangeColumn.ToString());
                        // Written as is, and read back without decryption.
                        writer.Write(profile[n].MeasureChangeValue);
                        // The column count comes before the pairs, and each pair is the column
                        // followed by its type at the same index, so DataTableType must be at
                        // least as long as DataTableColumn.
                        writer.Write(profile[n].DataTableColumn.Length.ToString());
                        for (short m = 0; m < profile[n].DataTableColumn.Length; m++)
                        {
                            writer.Write(profile[n].DataTableColumn[m].ToString());
                            writer.Write(profile[n].DataTableType[m].ToString());
                        }
                    }
                    // Closing the FileStream writes out its buffer; the BinaryWriter is not closed
                    // separately.
                    strmFile.Close();
                    return true;
                }
                catch (System.Exception)
                {
                    try
                    {
                        strmFile.Close();
                    }
                    catch (System.Exception) { }
                    // Thread.Sleep takes milliseconds, so each failed attempt waits
                    // timeBetweenSaveLoad ms before the file is opened again.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try
            {
                // Runs after every attempt has failed; closing a stream that is already closed has
                // no effect, and a null stream's exception is swallowed.
                strmFile.Close();
            }
            catch (System.Exception) { }
            return false;
        }

        /// <summary>
        /// Returns an empty array when the file is missing, and null when every attempt fails, so
        /// that the caller can tell "no profiles" from "unreadable file" and save nothing over it.
        /// </summary>
        Profile[] LoadImportProfile(string type)
        {
            FileStream strmFile = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // Opened read-only; a missing file throws FileNotFoundException, which the
                    // catch below treats as a separate case.
                    strmFile = new FileStream(binDirectory + GetListViewFileName(type) + "_ImportPrfl.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(strmFile);
                    string txt = reader.ReadString();
                    short version = 0;
                    // A version is derived only from a 13-character header with a numeric suffix.
                    // Any other header leaves version 0, so the fields gated below are not read.
                    if (txt.Length == 13)
                    {
                        try
                        {
                            version = Convert.ToInt16(txt.Substring(10, 3));
                        }
                        catch (System.Exception) { version = 0; }
                    }
                    Profile[] localProfile = null;
                    // The file is read strictly in order, so a missing or extra field throws, for
                    // example a format or end-of-stream exception. The catch then retries.
                    int localLength = Convert.ToInt32(reader.ReadString());
                    localProfile = new Profile[localLength];
                    for (short n = 0; n < localLength; n++)
                    {
                        localProfile[n] = new Profile();
                        localProfile[n].Name = reader.ReadString();
                        localProfile[n].Interval = Convert.ToInt32(reader.ReadString());
                        // Fields added in later versions are read only when the header version
                        // includes them; otherwise they keep the values Profile gives them.
                        if (version >= 3)
                            localProfile[n].SecSinceLastImport = Convert.ToInt32(reader.ReadString());
                        localProfile[n].SaveLog = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].LogFolder = reader.ReadString();

                        if (version >= 2)
                            localProfile[n].FromFile = Convert.ToBoolean(reader.ReadString());

                        localProfile[n].FromFtp = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].FtpUserName = DeCryptString(reader.ReadString());
                        localProfile[n].FtpPassword = DeCryptString(reader.ReadString());
                        localProfile[n].FtpUseBinary = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].FtpUsePassive = Convert.ToBoolean(reader.ReadString());

                        localProfile[n].File = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].Path = DeCryptString(reader.ReadString());

                        localProfile[n].MeasureNone = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].MeasureDelete = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].MeasureMove = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].MeasureChange = Convert.ToBoolean(reader.ReadString());
                        localProfile[n].MeasureMovePath = DeCryptString(reader.ReadString());
                        localProfile[n].MeasureChangeColumn = Convert.ToInt32(reader.ReadString());
                        localProfile[n].MeasureChangeValue = reader.ReadString();

                        // CreateDataTables sizes the column and type arrays. The loop below runs
                        // to DataTableColumn.Length as that call leaves it, not to length
                        // directly.
                        int length = Convert.ToInt32(reader.ReadString());
                        localProfile[n].CreateDataTables(length);
                        for (short m = 0; m < localProfile[n].DataTableColumn.Length; m++)
                        {
                            localProfile[n].DataTableColumn[m] = Convert.ToInt32(reader.ReadString());
                            localProfile[n].DataTableType[m] = Convert.ToInt32(reader.ReadString());
                        }
                    }
                    strmFile.Close();
                    return localProfile;
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        strmFile.Close();
                    }
                    catch (System.Exception) { }
                    // A missing file returns an empty array at once, without retrying; every other
                    // exception waits and tries again.
                    if (ex is FileNotFoundException)
                        return new Profile[0];
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // Reached only after maxLoadAttempts failures.
            return null;
        }

        /// <summary>
        /// Builds a request without sending anything. The cast fails when WebRequest.Create returns
        /// a non-FTP request, for example for an http: URI. A malformed URI also throws.
        /// HandleFtpError matches both by their message text, and null is returned.
        /// </summary>
        FtpWebRequest GetFtpRequest(string referenceOnError, string uri, string username, string password, bool useBinary, bool usePassive)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
                request.Credentials = new NetworkCredential(username, password);
                // Assigns an empty WebProxy, which has no address, so the request does not go
                // through the system default proxy.
                request.Proxy = new WebProxy();
                request.UseBinary = useBinary;
                request.UsePassive = usePassive;
                return request;
            }
            catch (System.Exception ex)
            {
                HandleFtpError(referenceOnError, ex);
            }
            return null;
        }

        /// <summary>
        /// Chooses a hint by testing the lowercased exception message against the substrings in
        /// order; the first match wins, and the general text is used when none match. For each
        /// hint, selectedLanguage "en", "no", "de" or "fi" picks a translation, and any other value
        /// gets the last text of that group.
        /// </summary>
        void HandleFtpError(string referenceOnError, System.Exception ex)
        {
            string text;
            if (ex.Message.ToLower().Contains("unable") && ex.Message.ToLower().Contains("to cast"))
            {
                if (selectedLanguage == "en")
                    text = "The specified URI is invalid format. See error message for more information:";
                else if (selectedLanguage == "no")
                    text = "Den angitte URI er ugyldig format. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de")
                    text = "Den angivne URI er ugyldigt format. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi")
                    text = "Määritetty URI on virheellinen muoto. Katso lisätietoja virheilmoituksesta:";
                else
                    text = "Angiven URI är i ogiltigt format. Se felmeddelande för mer information:";
            }
            else if (ex.Message.ToLower().Contains("invalid uri"))
            {
                if (selectedLanguage == "en")
                    text = "The specified URI is invalid or can not be reached. Make sure the application has internet access and the specified URI is valid. See error message for more information:";
                else if (selectedLanguage == "no")
                    text = "Den angitte URI er ugyldig eller kan ikke nås. Kontroller at programmet har internettilgang, og den angitte URI er gyldig. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de")
                    text = "Den angivne URI er ugyldig eller kan ikke nås. Sørg for, at programmet har internetadgang, og den angivne URI er gyldig. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi")
                    text = "Määritetty URI on virheellinen tai sitä ei voida saavuttaa. Varmista, että sovelluksella on internetyhteys ja että määritetty URI on kelvollinen. Katso lisätietoja virheilmoituksesta:";
                else
                    text = "Angiven URI är ogiltigt eller kan inte nås. Se till att programmet har tillgång till internet och att angiven URI är giltig. Se felmeddelande för mer information:";
            }
            else if (ex.Message.ToLower().Contains("not logged in"))
            {
                if (selectedLanguage == "en")
                    text = "Ensure that username and password are entered correctly. See error message for more information:";
                else if (selectedLanguage == "no")
                    text = "Kontroller at brukernavn og passord er skrevet riktig. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de")
                    text = "Kontroller, at brugernavn og adgangskode er indtastet korrekt. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi")
                    text = "Tarkista, että käyttäjänimi ja salasana on syötetty oikein. Katso lisätietoja virheilmoituksesta:";
                else
                    text = "Kontrollera att användarnamn och lösenord har angetts korrekt. Se felmeddelande för mer information:";
            }
            else if (ex.Message.ToLower().Contains("file unavailable"))
            {
                if (selectedLanguage == "en")
                    text = "Verify that the address of the file / directory has been entered correctly. See error message for more information:";
                else if (selectedLanguage == "no")
                    text = "Kontroller at adressen til filen / katalogen er skrevet riktig. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de")
                    text = "Kontroller, at adressen til filen / mappen er indtastet korrekt. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi")
                    text = "Varmista, että tiedoston / hakemiston osoite on syötetty oikein. Katso lisätietoja virheilmoituksesta:";
                else
                    text = "Kontrollera att adressen till filen / katalogen har angetts korrekt. Se felmeddelande för mer information:";
            }
            else if (ex.Message.ToLower().Contains("uri prefix is not"))
            {
                if (selectedLanguage == "en")
                    text = "Verify that the prefix of the specified URI is valid (for example, ftp: or http:). See error message for more information:";
                else if (selectedLanguage == "no")
                    text = "Kontroller at prefikset for den angitte URI er gyldig (for eksempel, ftp: eller http:). Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de")
                    text = "Sørg for at præfikset for den angivne URI er gyldigt (for eksempel, ftp: eller http:). Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi")
                    text = "Varmista, että määritetyn URI: n etuliite on kelvollinen (esimerkiksi ftp: tai http:). Katso lisätietoja virheilmoituksesta:";
                else
                    text = "Kontrollera att prefixet till angiven URI är giltig (exempelvis ftp: eller http:). Se felmeddelande för mer information:";
            }
            else if (ex.Message.ToLower().Contains("command unrecognized"))
            {
                if (selectedLanguage == "en")
                    text = "An error occurred. Try to enable 'Passive'. See error message for more information:";
                else if (selectedLanguage == "no")
                    text = "Det oppsto en feil. Prøv å aktivere 'Passiv'. Se feilmelding for mer informasjon:";
                else if (selectedLanguage == "de")
                    text = "Der opstod en fejl. Prøv at aktivere 'Passiv'. Se fejlmeddelelse for mere information:";
                else if (selectedLanguage == "fi")
                    text = "Tapahtui virhe. Yritä ottaa käyttöön 'passiivinen'. Katso lisätietoja virheilmoituksesta:";
                else
                    text = "Ett fel inträffade. Testa att aktivera 'Passiv'. Se felmeddelande för mer information:";
            }
            else if (selectedLanguage == "en")
                text = "An error occurred. See error message for more information:";
            else if (selectedLanguage == "no")
                text = "Det oppsto en feil. Se feilmelding for mer informasjon:";
            else if (selectedLanguage == "de")
                text = "Der opstod en fejl. Se fejlmeddelelse for mere information:";
            else if (selectedLanguage == "fi")
                text = "Tapahtui virhe. Katso lisätietoja virheilmoituksesta:";
            else
                text = "Ett fel inträffade. Se felmeddelande för mer information:";
            // An empty reference shows a modal error box with the hint and the raw message. Any
            // other reference writes a log entry instead, prefixed with the reference and stamped
            // with the current time.
            if (referenceOnError == "")
                MessageBox.Show(text + "\r\n\r\n" + ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            else
            {
                DateTime dtNow = DateTime.Now;
                SaveErrorLogEntry(dtNow, referenceOnError + ": " + text, ex.Message);
            }
        }

        /// <summary>
        /// Sets the method and sends the request in one step. A WebRequest cannot be sent a second
        /// time after GetResponse, so every operation needs a fresh request from GetFtpRequest. The
        /// caller owns the returned response.
        /// </summary>
        FtpWebResponse DeleteFileOnFtpServer(string referenceOnError, FtpWebRequest request)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.DeleteFile;
                return (FtpWebResponse)request.GetResponse();
            }
            catch (System.Exception ex)
            {
                HandleFtpError(referenceOnError, ex);
            }
            return null;
        }

        /// <summary>
        /// Reads the whole local file as text with StreamReader's default decoding, then re-encodes
        /// it with encodingCodePage. The bytes sent are therefore in that code page, not
        /// necessarily the file's original bytes.
        /// </summary>
        FtpWebResponse UploadFileToFtpServer(string referenceOnError, FtpWebRequest request, string fileName)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.UploadFile;
                StreamReader source = new StreamReader(fileName);
                byte[] fileContents = Encoding.GetEncoding(encodingCodePage).GetBytes(source.ReadToEnd());
                source.Close();
                // ContentLength must be set before GetRequestStream is called, and it must equal
                // the number of bytes written.
                request.ContentLength = fileContents.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(fileContents, 0, fileContents.Length);
                requestStream.Close();

                return (FtpWebResponse)request.GetResponse();
            }
            catch (System.Exception ex)
            {
                HandleFtpError(referenceOnError, ex);
            }
            return null;
        }

        /// <summary>
        /// Uses the FTP name-list command and returns one entry for each line the server sends.
        /// </summary>
        string[] GetFilesInFtpFolder(string referenceOnError, FtpWebRequest request)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());
                List<string> directories = new List<string>();
                string line = reader.ReadLine();
                // Collecting stops at the end of the stream or at the first empty line, so no
                // entries after an empty line are returned.
                while (!string.IsNullOrEmpty(line))
                {
                    directories.Add(line);
                    line = reader.ReadLine();
                }
                reader.Close();
                response.Close();
                return directories.ToArray();
            }
            catch (System.Exception ex)
            {
                HandleFtpError(referenceOnError, ex);
            }
            return null;
        }

        /// <summary>
        /// Renaming on FTP also moves a file between directories when newPath names another
        /// directory.
        /// </summary>
        FtpWebResponse RenameFileOnFtpServer(string referenceOnError, FtpWebRequest request, string newPath)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.Rename;
                if (System.IO.Path.GetFileName(newPath).Trim() == "")
                    newPath = newPath + System.IO.Path.GetFileName(request.RequestUri.ToString());
                request.RenameTo = newPath;
                return (FtpWebResponse)request.GetResponse();
            }
            catch (System.Exception ex)
            {
                HandleFtpError(referenceOnError, ex);
                // Unlike the other helpers, returns null from inside the catch; the outcome is the
                // same.
                return null;
            }
        }

        /// <summary>
        /// Downloads the whole file into memory, decodes it with encodingCodePage, and returns its
        /// non-empty lines.
        /// </summary>
        string[] ReadFileFromFtpServer(string referenceOnError, FtpWebRequest request)
        {
            try
            {
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();

                Encoding encoding = Encoding.GetEncoding(encodingCodePage);

                StreamReader reader = new StreamReader(response.GetResponseStream(), encoding);
                string FileContents = reader.ReadToEnd();
                reader.Close();
                response.Close();

                // Splits on each newline character separately and drops empty entries. This
                // handles both "\r\n" and a bare "\n", and blank lines disappear: "a\r\n\r\nb"
                // gives ["a", "b"].
                string[] Lines = FileContents.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                return Lines;
            }
            catch (System.Exception ex)
            {
                HandleFtpError(referenceOnError, ex);
            }
            return null;
        }

        /// <summary>
        /// LoadAtFirstRun runs only while boolLoadFinished is false, so showing the form again does
        /// not repeat first-run setup.
        /// </summary>
        private void ImportFromFile_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
                LoadAtFirstRun();
        }

    }
}
