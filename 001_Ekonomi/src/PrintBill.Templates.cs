/*
 * Reads a saved bill print template from a binary file into the form's print objects, page size,
 * margin and document titles, and supplies small helpers that work with print object data.
 * LoadTemplate first calls ClearObjects. It then reads a header whose length selects a format
 * version, the page settings, the titles and a count of print objects. Each object's fields follow
 * as strings in a fixed order, and some fields are present only from a given version onward.
 * ConvertToTextType turns each stored type code into a TextTypes value during that read, while
 * GetNewIDForObject and RectangleIsWithinRectangle take their data as arguments and do not touch
 * the file.
 */
namespace Ekonomi {
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows.Forms;
    
    
    public partial class PrintBill : System.Windows.Forms.Form {
        
        /// <summary>
        /// Returns true once the whole file is read and strCurrentFileName is set to it, and false
        /// after a missing file or after five failed attempts. Any exception other than
        /// FileNotFoundException counts as a failed attempt and is retried after a half-second
        /// pause, including a badly formatted number, an overflowing short or a file that ends
        /// early. A malformed template is therefore parsed five times, with about two and a half
        /// seconds of waiting in all, before giving up. editMode only changes which messages are
        /// shown.
        /// </summary>
        private bool LoadTemplate(string fileName, bool editMode) {
            for (int intTries = 0; (intTries < 5); intTries = (intTries + 1)) {
                // Declared outside the try so that the catch block can reach it; it is still null
                // there when the FileStream constructor itself threw.
                FileStream StreamFile = null;
                try {
                    // The file is opened for reading and shared for reading only. The open
                    // therefore fails while another handle has the file open for writing, which
                    // is what the retry loop waits out.
                    StreamFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    // Every value except the image bytes is stored as a length-prefixed string
                    // read with ReadString, and numbers and flags are parsed from that text with
                    // Convert. The reads must therefore follow exactly the order in which the
                    // template was written, because one missing or extra read shifts every later
                    // field.
                    BinaryReader BReader = new BinaryReader(StreamFile);
                    
                    //Clear current Print Objects
                    this.ClearObjects();
                    
					//Version of save file
					string strChecker = BReader.ReadString();
					// The header's length picks the version: 14 characters give one digit at index
					// 13, 16 characters give three digits starting at index 13, and any other
					// length means version 0, which skips every versioned field below. For
					// example, a 16-character header whose last three characters are 010 yields
					// version 10. Non-digit characters at those positions make Convert.ToInt16
					// throw, and the outer catch counts that as a failed attempt.
					short intVersion = 0;
					if ((strChecker.Length == 14)) {
						intVersion = Convert.ToInt16(strChecker.Substring(13, 1));
					}
					else if ((strChecker.Length == 16)) {
						intVersion = Convert.ToInt16(strChecker.Substring(13, 3));
					}
					else {
						intVersion = 0;
					}
					
                    //Read Number of Pages for this bill
                    this.intNumberPages = Convert.ToInt16(BReader.ReadString());
                    
                    // Template width and height come first, then the four margin values in X, Y,
                    // Width, Height order. Each is parsed as a short, so a stored value above
                    // 32767 throws and fails the attempt.
                    this.intTemplateX = Convert.ToInt16(BReader.ReadString());
                    
                    this.intTemplateY = Convert.ToInt16(BReader.ReadString());
                    
                    rectangleMargin.X = Convert.ToInt16(BReader.ReadString());
                    
                    rectangleMargin.Y = Convert.ToInt16(BReader.ReadString());
                    
                    rectangleMargin.Width = Convert.ToInt16(BReader.ReadString());
                    
                    rectangleMargin.Height = Convert.ToInt16(BReader.ReadString());
                    
					//Title of documents
                    this.strDocumentTitleBill = BReader.ReadString();
                    // All four of these titles are present in every version, so they are read
                    // unconditionally.
                    this.strDocumentTitleBillRemind = BReader.ReadString();
                    this.strDocumentTitleCreditBill = BReader.ReadString();
                    this.strDocumentTitleLastBill = BReader.ReadString();
					// Version 3 added three titles and version 5 added one more. Older files set
					// them to empty strings, which keeps a title from a previously loaded template
					// from surviving into this one.
					if (intVersion >= 3) {
						this.strDocumentTitleCustomer = BReader.ReadString();
						this.strDocumentTitleAgreement = BReader.ReadString();
						this.strDocumentTitleCancelConfirm = BReader.ReadString();
					}
					else {
						this.strDocumentTitleCustomer = "";
						this.strDocumentTitleAgreement = "";
						this.strDocumentTitleCancelConfirm = "";
					}
					if (intVersion >= 5) {
						this.strDocumentTitleOffer = BReader.ReadString();
					}
					else {
						this.strDocumentTitleOffer = "";
					}
					
                    //Read number of printables
                    short intNumberPrintables = Convert.ToInt16(BReader.ReadString());
                    
                    //Create Array to hold the printables
                    NewArrayPrintObjects((intNumberPrintables + 10));
                    
                    //temp values
                    FontStyle fontStyle = FontStyle.Regular;
                    
                    //Read printables
                    for (int i = 0; (i < intNumberPrintables); i = (i + 1)) {
                        //is visible
                        this.printObject[i].SetActive(Convert.ToBoolean(BReader.ReadString()));
                        
                        //font
                        string fontName = BReader.ReadString();
                        // The font size is parsed with Convert.ToSingle, which uses the current
                        // culture, so the decimal separator in the file has to match the one in
                        // use.
                        float fontSize = Convert.ToSingle(BReader.ReadString());
                        //font style needed to be read seperatly
                        short intfontStyle = Convert.ToInt16(BReader.ReadString());
                        // Stored style codes 0 to 3 map to Regular, Bold, Italic and Underline.
                        // Code 4 is cast from the value 8, and any other code falls back to 0,
                        // which is Regular. Only one style is kept per object, so combined styles
                        // cannot come from this field. Every branch assigns fontStyle, so no value
                        // carries over from the previous object.
                        if ((intfontStyle == 0)) {
                            fontStyle = FontStyle.Regular;
                        }
                        else {
                            if ((intfontStyle == 1)) {
                                fontStyle = FontStyle.Bold;
                            }
                            else {
                                if ((intfontStyle == 2)) {
                                    fontStyle = FontStyle.Italic;
                                }
                                else {
                                    if ((intfontStyle == 3)) {
                                        fontStyle = FontStyle.Underline;
                                    }
                                    else {
                                        int styleValue = 0;
                                        if ((intfontStyle == 4)) {
                                            styleValue = 8;
                                        }
                                        fontStyle = ((FontStyle)(styleValue));
                                    }
                                }
                            }
                        }
                        //set font
                        this.printObject[i].Font = new Font(fontName, fontSize, fontStyle);
                        
                        //grapics color
                        short grap_a = Convert.ToInt16(BReader.ReadString());
                        // Each color is stored as four separate strings in alpha, red, green, blue
                        // order. Color.FromArgb throws for a component outside 0 to 255, which
                        // fails the whole attempt.
                        short grap_r = Convert.ToInt16(BReader.ReadString());
                        short grap_g = Convert.ToInt16(BReader.ReadString());
                        short grap_b = Convert.ToInt16(BReader.ReadString());
                        //set grapics color
                        Color graphicsColor = System.Drawing.Color.FromArgb(grap_a, grap_r, grap_g, grap_b);
                        this.printObject[i].GraphicsColor = graphicsColor;
                        
                        //text color
                        short text_a = Convert.ToInt16(BReader.ReadString());
                        short text_r = Convert.ToInt16(BReader.ReadString());
                        short text_g = Convert.ToInt16(BReader.ReadString());
                        short text_b = Convert.ToInt16(BReader.ReadString());
                        //set text color
                        Color textColor = System.Drawing.Color.FromArgb(text_a, text_r, text_g, text_b);
                        this.printObject[i].TextColor = textColor;
                        
                        //has image
                        this.printObject[i].HasImage = Convert.ToBoolean(BReader.ReadString());
                        
                        //height of row
                        this.printObject[i].Height = Convert.ToInt16(BReader.ReadString());
                        
                        //use rectangle or not
                        this.printObject[i].Rectangle = Convert.ToBoolean(BReader.ReadString());
                        
                        //smoothing
                        this.printObject[i].RectangleSmoothing = Convert.ToInt16(BReader.ReadString());
                        
                        //rtf text to view in textbox
                        this.printObject[i].TextRtf = BReader.ReadString();
                        
                        //orgtext
                        this.printObject[i].Text = BReader.ReadString();
                        
                        //index when text has diffent meanings
                        this.printObject[i].TextIndex = Convert.ToInt16(BReader.ReadString());
                        
                        //text type
                        short type = Convert.ToInt16(BReader.ReadString());
                        // For an unknown code, ConvertToTextType shows a message box and returns
                        // None, so the load continues rather than failing.
                        this.printObject[i].Type = ConvertToTextType(type);
                        
                        //width of column
                        this.printObject[i].Width = Convert.ToInt16(BReader.ReadString());
                        
                        //x placement
                        this.printObject[i].X = Convert.ToInt16(BReader.ReadString());
                        
                        //y placement
                        this.printObject[i].Y = Convert.ToInt16(BReader.ReadString());
                        
                        //line width
                        this.printObject[i].LineWidth = Convert.ToSingle(BReader.ReadString());
                        
                        short intTextAlign, intTextLineAlign;
                        // The line alignment is stored before the horizontal alignment. For both,
                        // codes 0, 1 and 2 map to Near, Center and Far, and any other code leaves
                        // the existing TextStringFormat setting untouched.
                        intTextLineAlign = Convert.ToInt16(BReader.ReadString());
                        intTextAlign = Convert.ToInt16(BReader.ReadString());
                        if ((intTextLineAlign == 0)) {
                            this.printObject[i].TextStringFormat.LineAlignment = StringAlignment.Near;
                        }
                        else {
                            if ((intTextLineAlign == 1)) {
                                this.printObject[i].TextStringFormat.LineAlignment = StringAlignment.Center;
                            }
                            else {
                                if ((intTextLineAlign == 2)) {
                                    this.printObject[i].TextStringFormat.LineAlignment = StringAlignment.Far;
                                }
                            }
                        }
                        if ((intTextAlign == 0)) {
                            this.printObject[i].TextStringFormat.Alignment = StringAlignment.Near;
                        }
                        else {
                            if ((intTextAlign == 1)) {
                                this.printObject[i].TextStringFormat.Alignment = StringAlignment.Center;
                            }
                            else {
                                if ((intTextAlign == 2)) {
                                    this.printObject[i].TextStringFormat.Alignment = StringAlignment.Far;
                                }
                            }
                        }
                        
                        //priority
                        this.printObject[i].Priority = Convert.ToInt16(BReader.ReadString());

						// Version 7 fields sit between Priority and the condition flags. For older
						// files they are not read or assigned here, so the object keeps whatever
						// values it already held.
						if (intVersion >= 7) {
							//FormatTextCapitals
							this.printObject[i].FormatTextCapitals = Convert.ToBoolean(BReader.ReadString());

							//FormatTextCase
							this.printObject[i].FormatTextCase = Convert.ToBoolean(BReader.ReadString());

							this.printObject[i].FormatTextMax = Convert.ToInt32(BReader.ReadString());
						}

						
						//ConditionBill
						this.printObject[i].BillEqualsAgreement = Convert.ToBoolean(BReader.ReadString());
                        // The three condition flags and NumberContainsText are read for every
                        // version, ahead of the version 6 text conditions.
                        this.printObject[i].BillNotEqualsAgreement = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].NumberContains = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].NumberContainsText = BReader.ReadString();

						// Version 6 inserts four contain/doesn't-contain fields in this position.
						// For older files they are skipped entirely and are not given defaults
						// here.
						if (intVersion >= 6) {
							this.printObject[i].DoesContain = Convert.ToBoolean(BReader.ReadString());
							this.printObject[i].DoesContainText = BReader.ReadString();
							this.printObject[i].DoesntContain = Convert.ToBoolean(BReader.ReadString());
							this.printObject[i].DoesntContainText = BReader.ReadString();
						}
						
						//spcific
                        this.printObject[i].FormatOCR = Convert.ToBoolean(BReader.ReadString());
                        // These page and layout fields are read for every version in a fixed
                        // sequence, and the image data, if any, follows right after NextPageY.
                        this.printObject[i].Move = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].Expand = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].OnePage = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].Exact = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].MoveY = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].CopyText = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].ExpandCopy = Convert.ToBoolean(BReader.ReadString());
                        this.printObject[i].ExpandCopyMargin = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].TextFormatFrom1 = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].TextFormatFrom2 = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].TextFormatTo1 = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].TextFormatTo2 = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].TextFormatChange1 = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].TextFormatChange2 = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].FirstPageAdd = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].FirstPageMax = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].FirstPageY = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].NextPageAdd = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].NextPageMax = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].NextPageStartY = Convert.ToInt16(BReader.ReadString());
                        this.printObject[i].NextPageY = Convert.ToInt16(BReader.ReadString());
                        
                        //Image if any
                        if ((printObject[i].HasImage == true)) {
                            //image length
                            int bytes = Convert.ToInt32(BReader.ReadString());

							// The image is stored as a length string followed by that many raw
							// bytes, which are copied into a memory stream before Image.FromStream
							// decodes them. If the file holds fewer bytes, or the bytes are not a
							// readable image, the exception is swallowed here. In that case Image
							// stays unset and reading goes on from wherever ReadBytes stopped. The
							// length string itself is parsed outside this try, so an unparsable
							// length fails the whole attempt.
							try {
								MemoryStream mStream = new MemoryStream();
								StreamReader read = new StreamReader(mStream);
								BinaryWriter bw = new BinaryWriter(mStream);
								byte[] abyte = null;
								abyte = BReader.ReadBytes(bytes);
								bw.Write(abyte);
								bw.Flush();
								// Writing left the position at the end of the data, and without
								// this rewind FromStream would find nothing to decode.
								mStream.Position = 0;
								this.printObject[i].Image = Image.FromStream(mStream);
							} catch (Exception) {
								// Ignore error at this time that occurs when 
								// the <ReadBytes(bytes)> does not have the proper amount of bytes
							}
                        }

						// All fields from versions 2, 4, 8, 9, 10 and 11 come after the image
						// bytes, in that order. Any field a newer writer appends must be read
						// after these, in the same order.
						if (intVersion >= 2) {
							//Circle
							this.printObject[i].Circle = Convert.ToBoolean(BReader.ReadString());

							//Rotate
							this.printObject[i].Rotate = Convert.ToInt16(BReader.ReadString());
							
							//SecondPage
							this.printObject[i].SecondPage = Convert.ToBoolean(BReader.ReadString());
						}
						
						if (intVersion >= 4) {
                            this.printObject[i].SumIsNotZero = Convert.ToBoolean(BReader.ReadString());
                            this.printObject[i].SumIsNotZeroReplace = Convert.ToBoolean(BReader.ReadString());
                            this.printObject[i].SumIsNotZeroReplaceText = BReader.ReadString();
						}
						// Before version 8 the ID is set to -1, and before version 9 both
						// visibility references are also -1. GetNewIDForObject starts counting at
						// 1, so it never hands out -1.
						if (intVersion >= 8) {
							this.printObject[i].ID = Convert.ToInt32(BReader.ReadString());
						}
						else {
							this.printObject[i].ID = -1;
						}
						if (intVersion >= 9) {
							this.printObject[i].IDVisible = Convert.ToInt32(BReader.ReadString());
							this.printObject[i].IDNotVisible = Convert.ToInt32(BReader.ReadString());
						}
						else {
							this.printObject[i].IDVisible = -1;
							this.printObject[i].IDNotVisible = -1;
						}
						// Version 10 adds barcode settings. The barcode font is read in exactly
						// the same way as the text font above and reuses the fontStyle variable.
						if (intVersion >= 10) {
							this.printObject[i].Barcode = Convert.ToBoolean(BReader.ReadString());
							this.printObject[i].BarcodeType = GetBarcodeType(BReader.ReadString());
							//font
							string fntName = BReader.ReadString();
							float fntSize = Convert.ToSingle(BReader.ReadString());
							//font style needed to be read seperatly
							short intfntStyle = Convert.ToInt16(BReader.ReadString());
							// Uses the same style code mapping as the object's text font,
							// including the fallback to Regular for unknown codes.
							if ((intfntStyle == 0)) {
								fontStyle = FontStyle.Regular;
							}
							else {
								if ((intfntStyle == 1)) {
									fontStyle = FontStyle.Bold;
								}
								else {
									if ((intfntStyle == 2)) {
										fontStyle = FontStyle.Italic;
									}
									else {
										if ((intfntStyle == 3)) {
											fontStyle = FontStyle.Underline;
										}
										else {
											int styleValue = 0;
											if ((intfntStyle == 4)) {
												styleValue = 8;
											}
											fontStyle = ((FontStyle)(styleValue));
										}
									}
								}
							}
							//set font
							this.printObject[i].BarcodeFont = new Font(fntName, fntSize, fontStyle);
							this.printObject[i].BarcodeIncludeLabel = Convert.ToBoolean(BReader.ReadString());
							//forecolor
							grap_a = Convert.ToInt16(BReader.ReadString());
							// The barcode foreground and background colors reuse the grap_
							// variables. Each set of four values is therefore built into a Color
							// before the next set is read over it.
							grap_r = Convert.ToInt16(BReader.ReadString());
							grap_g = Convert.ToInt16(BReader.ReadString());
							grap_b = Convert.ToInt16(BReader.ReadString());
							Color forecolor = System.Drawing.Color.FromArgb(grap_a, grap_r, grap_g, grap_b);
							//backcolor
							grap_a = Convert.ToInt16(BReader.ReadString());
							grap_r = Convert.ToInt16(BReader.ReadString());
							grap_g = Convert.ToInt16(BReader.ReadString());
							grap_b = Convert.ToInt16(BReader.ReadString());							
							Color backcolor = System.Drawing.Color.FromArgb(grap_a, grap_r, grap_g, grap_b);
							this.printObject[i].BarcodeForeColor = forecolor;
							this.printObject[i].BarcodeBackColor = backcolor;
							this.printObject[i].BarcodeRotate = Convert.ToInt32(BReader.ReadString());
							// The stored integers are indexes into barcodePositions, and an index
							// outside that array throws and fails the attempt. Only the alignment
							// is taken from the first entry and only the label position from the
							// second.
							PrintBill.BarcodePositions pos = barcodePositions[Convert.ToInt32(BReader.ReadString())];
							this.printObject[i].BarcodeAlignmentPositions = pos.BarcodeAlignmentPositions;
							pos = barcodePositions[Convert.ToInt32(BReader.ReadString())];
							this.printObject[i].BarcodeLabelPositions = pos.BarcodeLabelPositions;
							this.printObject[i].BarcodeText = BReader.ReadString();
						}
						if(intVersion >= 11) {
							// Version 11 adds three barcode error flags at the very end of each
							// object's record.
							this.printObject[i].BarcodeErrorEmpty = Convert.ToBoolean(BReader.ReadString());
							this.printObject[i].BarcodeErrorGeneric = Convert.ToBoolean(BReader.ReadString());
							this.printObject[i].BarcodeErrorMessage = Convert.ToBoolean(BReader.ReadString());
						}
						
					}
{
                        
                        //Close file stream
                        StreamFile.Close();
                        
                        //set filename
                        this.strCurrentFileName = fileName;
                        
                        //return true
                        return true;
                    }
                }
                catch (Exception ex) {
                    //probably due to file in use
                    try {
                        // When the open itself failed, StreamFile is null and this Close throws.
                        // The inner catch discards that exception so that the retry logic still
                        // runs.
                        StreamFile.Close();
                    }
                    catch (Exception) {
                        //ignore any error as the code here is to make sure the file in not used
                    }
                    // A missing file ends the load at once with no retry. The message mentions the
                    // company settings path when printing, and the chosen path when editing. Other
                    // I/O errors, such as a missing directory, are not FileNotFoundException and
                    // go through all five attempts.
                    if (ex is FileNotFoundException) {
                        //show errmessage
						if (editMode == false)
							MessageBox.Show("Kunde inte hitta utskriftsmallen för det dokument som ska skrivas ut. " + "Sökväg till utskriftsmall måste anges i inställnigar för Företag.", "Kunde inte hitta filen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						else
							MessageBox.Show("Kunde inte hitta filen. " + "Kontrollera att rätt sökväg har angivits.", "Kunde inte hitta filen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						
                        return false;
                    }
                    //wait half sec then try again
                    System.Threading.Thread.Sleep(500);
                }
            }
			
			// Reached only after the fifth failed attempt, and only edit mode reports it. When
			// printing, false comes back with no message. By then ClearObjects has already emptied
			// strCurrentFileName and the previous objects, and the last attempt may have partly
			// filled the new ones.
			if (editMode == true)
				MessageBox.Show("Kunde inte öppna filen. " + "Kontrollera att filen har rätt format och inte används av ett annat program.", "Kunde inte öppna filen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
		}
		
		/// <summary>
		/// With editMode false, a missing file still shows a message, but all other failures return
		/// false silently.
		/// </summary>
		private bool LoadTemplate(string fileName) {
			return LoadTemplate(fileName, false);
		}
        
        /// <summary>
        /// Called at the start of each load attempt, so a failed load never leaves the previous
        /// template's file name in place.
        /// </summary>
        private void ClearObjects() {
            this.strCurrentFileName = "";
            
            // The loop resets every element of the newly requested array, using whatever length
            // NewArrayPrintObjects gave it.
            NewArrayPrintObjects(10);
            for (int i = 0; (i < this.printObject.Length); i = (i + 1)) {
                printObject[i].Clear();
            }
        }
        
        /// <summary>
        /// Maps stored codes 0 to 119 one to one, in order, onto TextTypes values; for example,
        /// code 26 gives BillNumber and code 43 gives BillDate. Saved templates hold these numbers,
        /// so the code-to-type pairing must stay fixed for existing files to keep their meaning.
        /// </summary>
        private TextTypes ConvertToTextType(short i) {
            if ((i == 0)) {
                return TextTypes.None;
            }
            if ((i == 1)) {
                return TextTypes.FreeText;
            }
            if ((i == 2)) {
                return TextTypes.NoTextVertical;
            }
            if ((i == 3)) {
                return TextTypes.NoTextHorizontal;
            }
            if ((i == 4)) {
                return TextTypes.CompanyName;
            }
            if ((i == 5)) {
                return TextTypes.CompanyOrganisationNumber;
            }
            if ((i == 6)) {
                return TextTypes.CompanyAddress1;
            }
            if ((i == 7)) {
                return TextTypes.CompanyAddress2;
            }
            if ((i == 8)) {
                return TextTypes.CompanyZipCode;
            }
            if ((i == 9)) {
                return TextTypes.CompanyCity;
            }
            if ((i == 10)) {
                return TextTypes.CustomerName;
            }
            if ((i == 11)) {
                return TextTypes.CustomerNumber;
            }
            if ((i == 12)) {
                return TextTypes.CustomerOrganisationNumber;
            }
            if ((i == 13)) {
                return TextTypes.CustomerAddress1;
            }
            if ((i == 14)) {
                return TextTypes.CustomerAddress2;
            }
            if ((i == 15)) {
                return TextTypes.CustomerZipCode;
            }
            if ((i == 16)) {
                return TextTypes.CustomerCity;
            }
            if ((i == 17)) {
                return TextTypes.CustomerEmail;
            }
            if ((i == 18)) {
                return TextTypes.CustomerBillName;
            }
            if ((i == 19)) {
                return TextTypes.CustomerBillAddress1;
            }
            if ((i == 20)) {
                return TextTypes.CustomerBillAddress2;
            }
            if ((i == 21)) {
                return TextTypes.CustomerBillZipCode;
            }
            if ((i == 22)) {
                return TextTypes.CustomerBillCity;
            }
            if ((i == 23)) {
                return TextTypes.CustomerYourReference;
            }
            if ((i == 24)) {
                return TextTypes.CustomerOurReference;
            }
            if ((i == 25)) {
                return TextTypes.BillOcr;
            }
            if ((i == 26)) {
                return TextTypes.BillNumber;
            }
            if ((i == 27)) {
                return TextTypes.BillTotalAmountExcl;
            }
            if ((i == 28)) {
                return TextTypes.BillTotalAmountIncl;
            }
            if ((i == 29)) {
                return TextTypes.BillVat;
            }
            if ((i == 30)) {
                return TextTypes.PostNumber;
            }
            if ((i == 31)) {
                return TextTypes.PostName;
            }
            if ((i == 32)) {
                return TextTypes.PostDescription;
            }
            if ((i == 33)) {
                return TextTypes.PostEachPriceExcl;
            }
            if ((i == 34)) {
                return TextTypes.PostPriceExcl;
            }
            if ((i == 35)) {
                return TextTypes.PostPriceIncl;
            }
            if ((i == 36)) {
                return TextTypes.PostPriceExclDiscounted;
            }
            if ((i == 37)) {
                return TextTypes.PostPriceInclDiscounted;
            }
            if ((i == 38)) {
                return TextTypes.PostAmount;
            }
            if ((i == 39)) {
                return TextTypes.PostPriceVat;
            }
            if ((i == 40)) {
                return TextTypes.PostDiscount;
            }
            if ((i == 41)) {
                return TextTypes.PostBillPeriod;
            }
            if ((i == 42)) {
                return TextTypes.BillRound;
            }
            if ((i == 43)) {
                return TextTypes.BillDate;
            }
            if ((i == 44)) {
                return TextTypes.BillDueDate;
            }
            if ((i == 45)) {
                return TextTypes.BillCurrency;
            }
            if ((i == 46)) {
                return TextTypes.PostAgreementPeriod;
            }
            if ((i == 47)) {
                return TextTypes.Title;
            }
            if ((i == 48)) {
                return TextTypes.PostBillStart;
            }
            if ((i == 49)) {
                return TextTypes.PostBillEnd;
            }
            if ((i == 50)) {
                return TextTypes.PostAgreementStart;
            }
            if ((i == 51)) {
                return TextTypes.PostAgreementEnd;
            }
            if ((i == 52)) {
                return TextTypes.PostCanceled;
            }
            if ((i == 53)) {
                return TextTypes.PostCancelDate;
            }
            if ((i == 54)) {
                return TextTypes.PostDiscountAmountExcl;
            }
            if ((i == 55)) {
                return TextTypes.PostDiscountAmountIncl;
            }
            if ((i == 56)) {
                return TextTypes.PostEachPriceIncl;
            }
            if ((i == 57)) {
                return TextTypes.Page;
            }
            if ((i == 58)) {
                return TextTypes.BillFee;
            }
            if ((i == 59)) {
                return TextTypes.BillTotalAmountVat;
            }
            if ((i == 60)) {
                return TextTypes.PostUnit;
            }
            if ((i == 61)) {
                return TextTypes.BillRemindCount;
            }
            if ((i == 62)) {
                return TextTypes.BillRemindDate;
            }
            if ((i == 63)) {
                return TextTypes.BillRemindDueDate;
            }
            if ((i == 64)) {
                return TextTypes.BillRemindTotalExcl;
            }
            if ((i == 65)) {
                return TextTypes.BillRemindTotalIncl;
            }
            if ((i == 66)) {
                return TextTypes.BillRemindTotalVat;
            }
            if ((i == 67)) {
                return TextTypes.BillRemindTotalDueExcl;
            }
            if ((i == 68)) {
                return TextTypes.BillRemindTotalDueIncl;
            }
            if ((i == 69)) {
                return TextTypes.BillRemindTotalDueVat;
            }
            if ((i == 70)) {
                return TextTypes.BillRemindTotalFeeExcl;
            }
            if ((i == 71)) {
                return TextTypes.BillRemindTotalFeeIncl;
            }
            if ((i == 72)) {
                return TextTypes.BillRemindTotalFeeVat;
            }
            if ((i == 73)) {
                return TextTypes.BillRemindRound;
            }
            if ((i == 74)) {
                return TextTypes.BillRemindDaysDue;
            }
            if ((i == 75)) {
                return TextTypes.BillRemindInterest;
            }
            if ((i == 76)) {
                return TextTypes.PostAgreementFinalEnd;
            }
            if ((i == 77)) {
                return TextTypes.CustomerGroup;
            }
            if ((i == 78)) {
                return TextTypes.DateNow;
            }
            if ((i == 79)) {
                return TextTypes.VerificationNumber;
            }
            if ((i == 80)) {
                return TextTypes.VerificationText;
            }
            if ((i == 81)) {
                return TextTypes.VerificationDate;
            }
            if ((i == 82)) {
                return TextTypes.PostRow;
            }
            if ((i == 83)) {
                return TextTypes.BillPaid;
            }
            if ((i == 84)) {
                return TextTypes.BillCredited;
            }
            if ((i == 85)) {
                return TextTypes.PostOurReference;
            }
            if ((i == 86)) {
                return TextTypes.PostCampaign;
            }
            if ((i == 87)) {
                return TextTypes.PostSupplier;
            }
            if ((i == 88)) {
                return TextTypes.PostOther;
            }
            if ((i == 89)) {
                return TextTypes.DocumentTitle;
            }
            if ((i == 90)) {
                return TextTypes.DocumentText;
            }
            if ((i == 91)) {
                return TextTypes.CustomerCampaign;
            }
            if ((i == 92)) {
                return TextTypes.CustomerInterest;
            }
            if ((i == 93)) {
                return TextTypes.CustomerOther;
            }
            if ((i == 94)) {
                return TextTypes.CustomerTermDays;
            }
            if ((i == 95)) {
                return TextTypes.CustomerWeb;
            }
            if ((i == 96)) {
                return TextTypes.CustomerFax;
            }
            if ((i == 97)) {
                return TextTypes.Comment;
            }
            if ((i == 98)) {
                return TextTypes.BillTotalDiscountExcl;
            }
            if ((i == 99)) {
                return TextTypes.BillTotalDiscountIncl;
			}
			if ((i == 100)) {
                return TextTypes.CustomerCountry;
            }
            if ((i == 101)) {
                return TextTypes.CustomerBillCountry;
            }
			if ((i == 102)) {
                return TextTypes.CompanyCountry;
            }
            if ((i == 103)) {
                return TextTypes.CompanyEmail;
            }
            if ((i == 104)) {
                return TextTypes.CompanyWeb;
			}
			if ((i == 105)) {
                return TextTypes.CompanyPhone;
            }
            if ((i == 106)) {
                return TextTypes.CompanyFax;
            }
            if ((i == 107)) {
                return TextTypes.CompanyBankgiro;
			}
			if ((i == 108)) {
                return TextTypes.CompanyPlusGiro;
            }
            if ((i == 109)) {
                return TextTypes.CompanyAccount;
            }
			if ((i == 110)) {
                return TextTypes.OfferDeliveryDate;
            }
            if ((i == 111)) {
                return TextTypes.OfferDeliveryMethod;
			}
			if ((i == 112)) {
                return TextTypes.CustomerPhone;
            }
			if ((i == 113)) {
                return TextTypes.OfferDate;
			}
			if ((i == 114)) {
                return TextTypes.CompanyVatNumber;
			}
			if ((i == 115)) {
                return TextTypes.OfferNumber;
            }
			if ((i == 116)) {
                return TextTypes.DocumentPaymentTerm;
			}
			if ((i == 117)) {
                return TextTypes.DocumentDeliveryTerm;
			}
			if ((i == 118)) {
                return TextTypes.PostOrderNumber;
			}
			if ((i == 119)) {
                return TextTypes.PostOrderDate;
            }
			
            // Any code outside 0 to 119, including a negative one, shows this message once per
            // object and returns None.
            MessageBox.Show("The value of TextTypes could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return TextTypes.None;
        }
        
        /// <summary>
        /// Ger Ett nytt id för ett printobject
        /// </summary>
        /// <param name="passedObjects">Objekten i arrayn</param>
        /// <returns>Ett id som inte används i arrayn med passedObjects</returns>
        private int GetNewIDForObject(PrintObject[] passedObjects) {
            // Returns one more than the largest ID in the array, with 1 as the lowest possible
            // result. For example, IDs -1, 3 and 7: the candidate starts at 1, -1 leaves it, 3
            // raises it to 4, and 7 raises it to 8, so the result is 8. An empty array gives 1.
            int i;
            Int32 newID = 1;
            for (i = 0; (i < passedObjects.Length); i = (i + 1)) {//gå igenom arrayn med printobjects 
                Int32 curID = passedObjects[i].ID; //hämta nuvarande id
                // The comparison is >=, so an ID equal to the current candidate also raises it.
                // Gaps left by removed IDs are never reused, and the -1 IDs of older templates
                // never affect the result.
                if ((curID >= newID)) {//om mindre än nuvarande id
                    newID = (curID + 1);//sätter detta som nytt id
                }
            }
            return newID;//ska nu ha ett nytt id som inte används av andra i arrayn
        }
        
        /// <summary>
        /// Kollar om en rektangel är helt eller delvis innanför en annan rektangel
        /// </summary>
        /// <param name="pointUpperLeft1">Övre vänstra hörnet på rektangel 1</param>
        /// <param name="pointLoweRight1">Nedre högra hörnet på rektangel 1</param>
        /// <param name="pointUpperLeft2">Övre vänstra hörnet på rektangel 2</param>
        /// <param name="pointLoweRight2">Nedre högra hörnet på rektangel 2</param>
        /// <returns>True om en av hörnen i rektangel 1 är inne i rektangel 2</returns>
        private bool RectangleIsWithinRectangle(Point pointUpperLeft1, Point pointLoweRight1, Point pointUpperLeft2, Point pointLoweRight2) {
            // Despite the summary, this checks whether the two rectangles overlap on both axes,
            // not only whether a corner of rectangle 1 lies inside rectangle 2. The X test is true
            // when either end of one span lies within the other span, and all bounds are
            // inclusive. For example, rectangle 1 from (0,4) to (10,6) and rectangle 2 from (4,0)
            // to (6,10) form a cross: no corner of either lies inside the other, yet X passes via
            // 4 within 0..10 and Y via 4 within 0..10. The result is true.
            if (((((pointUpperLeft1.X >= pointUpperLeft2.X) && pointUpperLeft1.X <= pointLoweRight2.X)
                || ((pointLoweRight1.X >= pointUpperLeft2.X) && (pointLoweRight1.X <= pointLoweRight2.X)))
                || ((pointUpperLeft2.X >= pointUpperLeft1.X) && (pointUpperLeft2.X <= pointLoweRight1.X)))
                || ((pointLoweRight2.X >= pointUpperLeft1.X) && (pointLoweRight2.X <= pointLoweRight1.X))) {
                // Reached only when the X spans overlap, and uses the same four-way test on Y.
                // Edges that only touch count as overlap: rectangle 1 from (0,0) to (10,10) and
                // rectangle 2 from (10,5) to (20,15) give true. Each upper-left point is expected
                // to be no greater than its lower-right point, and swapped corners make the span
                // tests miss overlaps.
                if (((((pointUpperLeft1.Y >= pointUpperLeft2.Y) && pointUpperLeft1.Y <= pointLoweRight2.Y)
                    || ((pointLoweRight1.Y >= pointUpperLeft2.Y) && (pointLoweRight1.Y <= pointLoweRight2.Y)))
                    || ((pointUpperLeft2.Y >= pointUpperLeft1.Y) && (pointUpperLeft2.Y <= pointLoweRight1.Y)))
                    || ((pointLoweRight2.Y >= pointUpperLeft1.Y) && (pointLoweRight2.Y <= pointLoweRight1.Y))) {
                    return true;
                }
            }
            return false;
        }
    }
}
