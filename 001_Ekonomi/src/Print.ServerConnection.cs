/*
 * Saves and restores the form's connection and server settings, and makes sure a background server
 * process is running. The server settings are written as nine encrypted strings in a fixed order,
 * and the loader reads them back in that same order into the form's shared fields, so the two
 * sequences must stay in step. File reads and writes are tried up to five times with half-second
 * pauses, and an error entry is logged when every try fails. Server start-up checks for a named
 * mutex to tell whether the server is running, launches the server if not, then polls for the
 * mutex. The remaining methods show a localized connection-failure message and raise an
 * administrator's rights to full access.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Print : System.Windows.Forms.Form
	{




	
  

     

		//*********************************************************************
		// LOAD THE CURRENT CONNECTION
		// We will open a file which has the currently selected connection
		// The connection file contains the database name
		//*********************************************************************
		private bool LoadCurrentConnection()
		{
            //Periodically check CPU load
            ProcessStart();

            // fstream is declared outside the loop so the catch can close the stream from the
            // failed attempt; if the constructor itself threw, Close may fail, and that exception
            // is swallowed.
            FileStream			fstream	= null;
            // A locked file raises an IOException and is retried after 500 ms, so the worst case
            // waits about 2.5 seconds before the failure is logged.
            for(int m=0;m<5;m++)
			{
				try
				{
					try
					{
						fstream		= new FileStream(tempDirectory+"CI.tmp", FileMode.Open, FileAccess.Read);
						BinaryReader	binReader		= new BinaryReader(fstream);
						// ReadString expects a length-prefixed string, so the file must use the
						// format of BinaryWriter.Write(string); the text is decrypted before it is
						// stored in currentConnectionName.
						currentConnectionName			= DeCryptString(binReader.ReadString());
						fstream.Close();

						return true;
					}
					catch(Exception fatal)
					{
						try
						{
							fstream.Close();
						}
						catch (Exception)
						{
						}
			
						// A missing file is neither retried nor logged; it means no connection is
						// saved, so false is returned at once.
						if(fatal is  FileNotFoundException)
						{
							return false;
						}
						Thread.Sleep(500);
					}
				}
				finally
				{
					// This finally runs at the end of every pass, including the one that returns,
					// so ProcessStop runs once per attempt while ProcessStart ran once before the
					// loop.
					ProcessStop(); //Stop to check CPU load
				}
			}

			DateTime errorTime						= DateTime.Now;
			SaveErrorLogEntry(errorTime, "The connection could not be loaded", "");
            return false;
		}

		//*************************************************************************
		// SAVE CURRENT SERVER
		// It will be saved in the server folder in the file "SI.bin"
		//*************************************************************************
		private bool SaveCurrentServer(bool localServer, string serverName)
		{
			BinaryWriter		binWriter;
			FileStream			fstream		= null;
			for(int m=0;m<5;m++)
			{
				try
				{
					// FileMode.Create truncates an existing file, so a partial write from a failed
					// attempt is replaced by the next try.
					fstream				= new FileStream(serverDirectory+"SI.bin", FileMode.Create);
					binWriter			= new BinaryWriter(fstream);

                    // The order must match LoadCurrentServer: local flag, server name, timeout,
                    // key, TCP flag, IP address, port, TCP timeout, TCP attempts. Numbers are
                    // stored as ToString text and parsed back with Convert.ToInt16 or ToInt32.
                    binWriter.Write(EnCryptBool(localServer));
                    binWriter.Write(EnCryptString(serverName));
                    binWriter.Write(EnCryptString(serverTimeOut.ToString()));
                    binWriter.Write(EnCryptString(userDefinedServerKey));
                    binWriter.Write(EnCryptBool(boolTcpClient));
				    binWriter.Write(EnCryptString(currentTcpIPAdress));
				    binWriter.Write(EnCryptString(currentTcpPort.ToString()));
				    binWriter.Write(EnCryptString(serverTimeOutTcp.ToString()));
				    binWriter.Write(EnCryptString(serverAttemptsTcp.ToString()));

                    fstream.Close();

	                // The derived TCP timeout increment is recomputed after a save, just as after
	                // a load, so it matches the values just written.
	                CalculateServerTimeOutTcpIncrement();

					return true;
				}
				catch (Exception)
				{
					try
					{
				    	fstream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep(500);
				}
			}

			// Closes the stream left by the last failed attempt; errors are ignored because that
			// stream may already be closed or was never opened.
			try
			{
				fstream.Close();
			}
			catch (Exception)
			{
			}
			DateTime errorTime						= DateTime.Now;
			SaveErrorLogEntry(errorTime, "The server information could not be saved", "");
            return false; 
		}

		//*************************************************************************
		// LOAD THE CURRENT SERVER
		// We will open a file which has the currently selected server, either
		// a local server or a network server
		//*************************************************************************
		private bool LoadCurrentServer()
		{
            short serverIn;

            // For licenseType 11 the file is not read at all. Fixed values are used, and
            // currentServer, the TCP address, the port and the TCP timing keep whatever values
            // they already held.
            if(licenseType == 11)
            {
                boolLocalServer         = true;
                serverTimeOut           = 20;
                userDefinedServerKey    = "&#anhs6";
                boolTcpClient           = false;
                return true;
                
            }
            
            //Periodically check CPU load
            ProcessStart();

            BinaryReader	binReader;
			FileStream		fstream		= null;
			for(int m=0;m<5;m++)
			{
				try
				{
					try
					{
						fstream				= new FileStream(serverDirectory+"SI.bin", FileMode.Open, FileAccess.Read);
						binReader			= new BinaryReader(fstream);

						boolLocalServer = DeCryptBool(binReader.ReadString());
						if (licenseType == 11) boolLocalServer = true;  //Exceptional

						currentServer = DeCryptString(binReader.ReadString());

						// Convert.ToInt16 throws for text that is not a number or lies outside
						// -32768..32767. The catch below logs that error and retries the whole
						// read from the start of the file.
						serverIn				= Convert.ToInt16(DeCryptString(binReader.ReadString()));

						serverTimeOut		= serverIn;

						userDefinedServerKey  = DeCryptString(binReader.ReadString());
                   
						boolTcpClient		= DeCryptBool(binReader.ReadString());

						currentTcpIPAdress  = DeCryptString(binReader.ReadString());

						currentTcpPort      = Convert.ToInt32(DeCryptString(binReader.ReadString()));

						serverTimeOutTcp	= Convert.ToInt16(DeCryptString(binReader.ReadString()));

						serverAttemptsTcp	= Convert.ToInt16(DeCryptString(binReader.ReadString()));

						fstream.Close();

						CalculateServerTimeOutTcpIncrement();
						return true;
					}
					catch (Exception err)
					{
						// Every failed attempt is logged with the exception message, including a
						// missing file, before the code decides whether to retry.
						DateTime errorTime	= DateTime.Now;
						SaveErrorLogEntry(errorTime, err.Message, "");
						try
						{
							fstream.Close();
						}
						catch (Exception)
						{
						}
						// A missing file ends the method with false straight away instead of
						// retrying.
						if(err is FileNotFoundException)
						{
							return false;
						}
						Thread.Sleep(500);
					}
				}
				finally
				{
					ProcessStop(); //Stop to check CPU load
				}
			}
			
			DateTime errorTime2						= DateTime.Now;
			SaveErrorLogEntry(errorTime2, "The server information could not be loaded", "");
            return false;
        }
        
        //*************************************************************************
        // OPEN NEW SERVER
        // Start the server process, if it is not running
        //*************************************************************************
        private bool OpenServer()
        {
            //Periodically check CPU load
            ProcessStart();

            int m;
			// The server is expected to create a mutex with this name, and whether it exists is
			// the only sign used to judge if the server runs.
			string strFilename               = "TeldeLio_S1";

            string loadmsg = "";
            bool boolServerNotRunning = false;
            
            try
            {
                // OpenExisting throws WaitHandleCannotBeOpenedException when no such mutex exists;
                // the handle is closed at once because only its existence matters.
                Mutex.OpenExisting(strFilename).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                boolServerNotRunning = true;
            }
            catch (UnauthorizedAccessException theError)
            {
                // This exception means the mutex exists but cannot be opened with the requested
                // rights, so the server is treated as running and only the error is logged.
                DateTime errorTime				= DateTime.Now;
                SaveErrorLogEntry(errorTime, "UnauthorizedAccessException", theError.Message);
            }
            catch (Exception theError)
            {
                // Any other failure is logged and treated as a stopped server, which leads to a
                // start attempt.
                DateTime errorTime				= DateTime.Now;
                SaveErrorLogEntry(errorTime, "System::Threading::Mutex::OpenExisting Exception", theError.Message);
                boolServerNotRunning = true;
            }

            //Don't open the server
            if (boolServerNotRunning == false)
            {
                ProcessStop();
                return true;
            }

            //Server is not running, start the server
            try
            {
                // The process is launched with the argument "hide"; a launch failure is the only
                // path on which this method returns false.
                Process.Start(mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception err)
            {
                DateTime errorTime				= DateTime.Now;
                SaveErrorLogEntry(errorTime, "Could not open the server file", err.Message);
                ProcessStop();
                return false;
            }

            // After this initial pause, the loop waits 0, 100, 200, 300, 400 and 500 ms after
            // successive misses, about 2 seconds in all, while it waits for the new process to
            // create the mutex.
            Thread.Sleep(500);

			//Try six times if the server did not open immediately
			for(m=0;m<6;m++)
			{
				try
				{
                    //Try if mutex is opened - server is loaded
                    Mutex.OpenExisting(strFilename).Close();
                    // HideServer runs only once the mutex is seen, meaning the server process has
                    // started.
                    HideServer();
                    ProcessStop(); //Stop to check CPU load
                    return true;
				}
				catch (WaitHandleCannotBeOpenedException msg)
				{
					Thread.Sleep(m*100);
					loadmsg = msg.Message;
				}
				catch (Exception msg)
				{
					Thread.Sleep(m*100);
					loadmsg = msg.Message;
				}
			}

			// After six misses, the message from the last exception is logged; the method still
			// returns true on this path.
			DateTime errorTime2						= DateTime.Now;
			SaveErrorLogEntry(errorTime2, "Could not find the correct Mutex", loadmsg);
            ProcessStop(); //Stop to check CPU load
            return true;
		}

		//*************************************************************************
		//
		// NO CONNECTION TO SERVER MESSAGE
		//
		//*************************************************************************
		private void NoConnectionToServerMessage()
		{
            string strMessage;
            // The language code picks the text, and any code not listed gets the final Swedish
            // text.
            if (selectedLanguage == "en")
                strMessage = "Unable to connect to the server.";
            else if (selectedLanguage == "no")
                strMessage = "Kan ikke koble til serveren.";
            else if (selectedLanguage == "de")
                strMessage = "Kan ikke oprette forbindelse til serveren.";
            else if (selectedLanguage == "fi")
                strMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            else
                strMessage = "Det går inte att ansluta till servern.";
			
            // The title comes from GetMessageTitle, given the same localized text.
            MessageBox.Show(strMessage, GetMessageTitle(strMessage),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
		}

        /// <summary>
        /// Ensure that an admin user get full rights to everything. This is a mandatory task.
        /// </summary>
		private void EnsureFullRightsForAdmin()
		{
			// Only admins are changed; other users keep the rights they already have.
			if (loggedInUser.Admin == true)
			{
				loggedInUser.CustomerRead				     = UserAccess.Full;
				loggedInUser.CustomerSaveNew			     = UserAccess.Full;
				loggedInUser.CustomerSaveChanges		     = UserAccess.Full;
				loggedInUser.CustomerDelete			         = UserAccess.Full;
				// 0x7FFE is 32766, one below short.MaxValue, and the same limit is set for each
				// area that has a search-result maximum.
				loggedInUser.CustomerMaxSearchResults	     = 0x7FFE;

                loggedInUser.TemplateRead                    = UserAccess.Full;
				loggedInUser.TemplateSaveNew			     = UserAccess.Full;
				loggedInUser.TemplateSaveChanges		     = UserAccess.Full;
				loggedInUser.TemplateDelete			         = UserAccess.Full;

				loggedInUser.OrderRead					     = UserAccess.Full;
				loggedInUser.OrderSaveNew				     = UserAccess.Full;
				loggedInUser.OrderSaveChanges			     = UserAccess.Full;
				loggedInUser.OrderDelete				     = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults		     = 0x7FFE;

				loggedInUser.BillRead					     = UserAccess.Full;
				loggedInUser.BillSaveNew				     = UserAccess.Full;
				loggedInUser.BillSaveChanges			     = UserAccess.Full;
				loggedInUser.BillDelete				         = UserAccess.Full;
				loggedInUser.BillMaxSearchResults		     = 0x7FFE;

				loggedInUser.PaymentRead				     = UserAccess.Full;
				loggedInUser.PaymentSaveNew				     = UserAccess.Full;
				loggedInUser.PaymentSaveChanges		         = UserAccess.Full;
				loggedInUser.PaymentDelete				     = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults	     = 0x7FFE;

				loggedInUser.VerificationRead                = UserAccess.Full;
				loggedInUser.VerificationSaveNew             = UserAccess.Full;
				loggedInUser.VerificationSaveChanges         = UserAccess.Full;
				loggedInUser.VerificationDelete              = UserAccess.Full;

				loggedInUser.CompanyRead				     = UserAccess.Full;
				loggedInUser.CompanySaveNew				     = UserAccess.Full;
				loggedInUser.CompanySaveChanges			     = UserAccess.Full;
				loggedInUser.CompanyDelete				     = UserAccess.Full;

                loggedInUser.TicketRead                      = UserAccess.Full;
				loggedInUser.TicketSaveNew				     = UserAccess.Full;
				loggedInUser.TicketSaveChanges			     = UserAccess.Full;
				loggedInUser.TicketDelete				     = UserAccess.Full;

				loggedInUser.DocumentRead                    = UserAccess.Full;
				loggedInUser.DocumentSaveNew			     = UserAccess.Full;
				loggedInUser.DocumentSaveChanges		     = UserAccess.Full;
				loggedInUser.DocumentDelete			         = UserAccess.Full;
				loggedInUser.DocumentMaxSearchResults	     = 0x7FFE;

				loggedInUser.OfferRead					     = UserAccess.Full;
				loggedInUser.OfferSaveNew				     = UserAccess.Full;
				loggedInUser.OfferSaveChanges			     = UserAccess.Full;
				loggedInUser.OfferDelete				     = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults		     = 0x7FFE;

                // The feature flags are turned on together with the area rights, so an admin
                // reaches every function.
                loggedInUser.Print                           = true;
                loggedInUser.Settings                        = true;
				loggedInUser.Backup					         = true;
				loggedInUser.PrintTemplate				     = true;
				loggedInUser.MassUpdate				         = true;
				loggedInUser.Export					         = true;
				loggedInUser.Email						     = true;
			}
		}

    }
}
