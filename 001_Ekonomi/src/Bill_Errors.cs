/*
 * Appends one error record to ErrorLog.bin under binDirectory, retrying on failure. Each attempt
 * opens the file for appending and writes the date text, the internal message and the exception
 * message as three BinaryWriter strings. A failed attempt closes the stream, waits
 * timeBetweenSaveLoad and tries again, up to maxSaveAttempts times, and the result tells whether a
 * record was written.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Web.UI;
using System.IO;
using System.Data.Common;
using System.Threading;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
        {
            FileStream logStream = null;
            BinaryWriter binWriter;
            int intCount = 0;

            while (intCount < maxSaveAttempts)
            {
                try
                {
                    logStream = new FileStream (binDirectory + "ErrorLog.bin", FileMode.Append);
                    binWriter = new BinaryWriter (logStream); 
                    binWriter.Write (dateTime.ToString());
                    binWriter.Write (internalError);
                    binWriter.Write (exceptionError);
                    logStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Close fails when the stream was never opened, and that error is ignored.
                        logStream.Close();
                    }
                    catch (Exception ex2)
                    {
                    }

                    Thread.Sleep (timeBetweenSaveLoad);
                }

                intCount ++;
            }

            try
            {
                logStream.Close();
            }
            catch (Exception ex2)
            {
            }

            return false;
        }
    }
}
