/*
 * Restores the main window's saved layout from a binary settings file, and winds the session down
 * when the window closes. LoadMainForm reads Main.frm as a sequence of length-prefixed strings in
 * one fixed order: a version header, window position and size, list column widths, splitter
 * distances, date filter ranges, search history, and menu toggles. Fields added in later formats
 * are read only when the header's version number is high enough. Form1_FormClosing logs the user
 * out, saves layout and session state through the class's save methods, and deletes temporary
 * files. It then asks a server to close when a named mutex exists or the local-server flag is set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ZXing;
using BarcodeLib;
using System.Management;

namespace Ekonomi {
	public partial class Form1 : Form {
		#region // Subroutine
		#region // SUB LoadMainForm
		/// <summary>
		/// Returns true once every field has been applied to the controls. Returns false at once if
		/// the file does not exist, and also returns false after two failed read attempts. Fields
		/// are applied to controls as they are read, so a failure partway through leaves the
		/// earlier controls already changed before the retry starts over.
		/// </summary>
		private bool LoadMainForm()
		{
			TempText("set0");
			int y;
            BinaryReader BR;
			Int16 versionNumber;
			Int16 j;
			Int16 i;
			Int16 numberOfSearchHistory;
            // Starts as null so the catch block can try to close it. If the constructor threw,
            // closing null or an already closed stream raises an exception, and the inner try in
            // the catch absorbs it.
            FileStream FS = null;
			// Allows at most two attempts, and each attempt reopens the file and reads from its
			// first byte.
			for (i = 0; i < 2; i++) {
				try {
					// This constructor overload opens with read sharing only, so the open fails
					// with an IOException while another handle is writing the file; that case goes
					// to the retry path.
					FS = new FileStream(formDirectory + "Main.frm", FileMode.Open, FileAccess.Read);
                    // Every field, numbers and dates included, is stored as a length-prefixed
                    // string, so each value below costs exactly one ReadString and is then parsed
                    // with Convert.
                    BR = new BinaryReader(FS);
                    string strVersion = BR.ReadString();
                    versionNumber = 0;
                    TempText("set1");
					// A version number is taken only from a header exactly seven characters long,
					// using its last three characters. Any other length, or a non-numeric tail,
					// leaves the version at 0, and then only the base field set is read.
					if (strVersion.Length == 7) {
						try {
                            // Characters 4 to 6 are parsed as a number, so a header ending in
                            // "013" gives version 13. A FormatException here is caught locally and
                            // yields 0 rather than aborting the load.
                            versionNumber = Convert.ToInt16(strVersion.Substring(4, 3));
						} catch (Exception ex) {
                            versionNumber = 0;
						}
					}
					// Reads X and then Y. Convert.ToInt16 throws OverflowException for text
					// outside -32768..32767, and that sends control to the outer catch and the
					// retry.
					Point orgLocation = new Point(Convert.ToInt16(BR.ReadString()), Convert.ToInt16(BR.ReadString()));
					Location = orgLocation;
					// The Point's X and Y become the window's width and height, in that order.
					Size orgSize = new Size(new Point(Convert.ToInt16(BR.ReadString()), Convert.ToInt16(BR.ReadString())));
					Size = orgSize;
					y = 0;
                    // Column widths follow in a fixed sequence. Adding, removing or reordering any
                    // read below shifts every later field, so later values land on the wrong
                    // controls or fail to parse. Non-numeric text throws FormatException and
                    // triggers the retry.
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTicketNumber.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTicketDate.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTicketTitle.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateService1.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateService2.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateService3.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateAgreement1.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateAgreement2.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateAgreement3.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateAgreement4.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTemplateAgreement5.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService1.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService2.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService3.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService4.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService5.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService6.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService7.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService8.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderOrderService9.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderNoteNumber.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTicketNoteDate.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderTicketNoteTitle.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderMainTicketNumber.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderMainTicketDate.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderMainTicketFinalised.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderMainTicketCustomer.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeaderMainTicketTitle.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    // The numbered headers 1 through 123 belong to the base set and are read for
                    // every version, including version 0.
                    columnHeader1.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader2.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader3.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader4.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader5.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader6.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader7.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader8.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader9.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader10.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader11.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader12.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader13.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader14.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader15.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader16.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader17.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader18.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader19.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader20.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader21.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader22.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader23.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader24.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader25.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader26.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader27.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader28.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader29.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader30.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader31.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader32.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader33.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader34.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader35.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader36.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader37.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader38.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader39.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader40.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader41.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader42.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader43.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader44.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader45.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader46.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader47.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader48.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader49.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader50.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader51.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader52.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader53.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader54.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader55.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader56.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader57.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader58.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader59.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader60.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader61.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader62.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader63.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader64.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader65.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader66.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader67.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader68.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader69.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader70.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader71.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader72.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader73.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader74.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader75.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader76.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader77.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader78.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader79.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader80.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader81.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader82.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader83.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader84.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader85.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader86.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader87.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader88.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader89.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader90.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader91.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader92.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader93.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader94.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader95.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader96.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader97.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader98.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader99.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader100.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader101.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader102.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader103.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader104.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader105.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader106.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader107.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader108.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader109.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader110.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader111.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader112.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader113.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader114.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader115.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader116.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader117.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader118.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader119.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader120.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader121.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader122.Width = y;
                    y = Convert.ToInt32(BR.ReadString());
                    columnHeader123.Width = y;
                    // Each version-gated block exists only in files whose version is at least the
                    // bound. For a version 5 file, headers 124 to 152 are read and headers 153 to
                    // 182 keep their current widths. No column block is gated on 3 or 8; those
                    // versions only add the menu fields further down.
                    if (versionNumber >= 1) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader124.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader125.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader126.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader127.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader128.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader129.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader130.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader131.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader132.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader133.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader134.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader135.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader136.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader137.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader138.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader139.Width = y;
                    }
                    // Version 2 adds three widths after the version 1 block. The blocks must be
                    // read in ascending version order because the file stores them in that order.
                    if (versionNumber >= 2) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader140.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader141.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader142.Width = y;
                    }
                    // Version 4 adds headers 143 to 151. A version 3 file skips this block and
                    // goes on to the version 5 check.
                    if (versionNumber >= 4) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader143.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader144.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader145.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader146.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader147.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader148.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader149.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader150.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader151.Width = y;
                    }
                    // A single width, header 152, is added at version 5.
                    if (versionNumber >= 5) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader152.Width = y;
                    }
                    if (versionNumber >= 6) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader153.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader154.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader155.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader156.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader157.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader158.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader159.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader160.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader161.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader162.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader163.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader164.Width = y;
                    }
                    // Version 7 adds four widths. A version 8 file reads this block, skips the
                    // version 9 block, and continues with the splitter distances.
                    if (versionNumber >= 7) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader165.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader166.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader167.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader168.Width = y;
                    }
                    // Version 9 adds headers 169 to 172.
                    if (versionNumber >= 9) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader169.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader170.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader171.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader172.Width = y;
                    }
                    if (versionNumber >= 10) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader173.Width = y;
                    }
                    if (versionNumber >= 11) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader174.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader175.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader176.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader177.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader178.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader179.Width = y;
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader180.Width = y;
                    }
                    if (versionNumber >= 12) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader181.Width = y;
                    }
                    // Version 13 is the highest column gate, so header 182 is the last width in
                    // any file this method reads.
                    if (versionNumber >= 13) {
                        y = Convert.ToInt32(BR.ReadString());
                        columnHeader182.Width = y;
                    }
                    // Splitter distances are stored after every column width, whatever the
                    // version. Eleven are always present, four more from version 1, and one more
                    // from version 6.
                    splitContainer1.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer2.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer3.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer4.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer5.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer6.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer7.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer8.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer9.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer10.SplitterDistance = Convert.ToInt32(BR.ReadString());
					splitContainer11.SplitterDistance = Convert.ToInt32(BR.ReadString());
                    // A version 0 file goes straight from splitter 11 to the dates, leaving
                    // splitters 12 to 16 at their current distances.
                    if (versionNumber >= 1) {
                        splitContainer12.SplitterDistance = Convert.ToInt32(BR.ReadString());
                        splitContainer13.SplitterDistance = Convert.ToInt32(BR.ReadString());
                        splitContainer14.SplitterDistance = Convert.ToInt32(BR.ReadString());
						splitContainer15.SplitterDistance = Convert.ToInt32(BR.ReadString());
					}
                    // Splitter 16 appears at version 6, the same version that added headers 153 to
                    // 164.
                    if (versionNumber >= 6) {
                        splitContainer16.SplitterDistance = Convert.ToInt32(BR.ReadString());
                    }
                    // Twelve from/to date pairs follow, with no version gate, so every file
                    // version stores all 24 values. Convert.ToDateTime parses with the current
                    // culture, so text that the current culture cannot parse throws and triggers
                    // the retry. DateTimePicker.Value throws when a date falls outside the
                    // picker's allowed range.
                    DateTime oad = Convert.ToDateTime(BR.ReadString());
                    dateTimePickerOrderAgreementDateFrom.Value = oad;
                    DateTime oae = Convert.ToDateTime(BR.ReadString());
                    dateTimePickerOrderAgreementDateTo.Value = oae;
                    DateTime osd = Convert.ToDateTime(BR.ReadString());
                    dateTimePickerOrderServiceDateFrom.Value = osd;
                    DateTime ose = Convert.ToDateTime(BR.ReadString());
					dateTimePickerOrderServiceDateTo.Value = ose;
					DateTime ofd = Convert.ToDateTime(BR.ReadString());
					dateTimePickerOrderFeeDateFrom.Value = ofd;
					DateTime ofe = Convert.ToDateTime(BR.ReadString());
					dateTimePickerOrderFeeDateTo.Value = ofe;
					DateTime bud = Convert.ToDateTime(BR.ReadString());
					dateTimePickerBillDateFrom.Value = bud;
					DateTime bue = Convert.ToDateTime(BR.ReadString());
					dateTimePickerBillDateTo.Value = bue;
					DateTime brd = Convert.ToDateTime(BR.ReadString());
					dateTimePickerBillRemindDateFrom.Value = brd;
					DateTime bre = Convert.ToDateTime(BR.ReadString());
					dateTimePickerBillRemindDateTo.Value = bre;
					DateTime cbd = Convert.ToDateTime(BR.ReadString());
					dateTimePickerCreditBillDateFrom.Value = cbd;
					DateTime cbe = Convert.ToDateTime(BR.ReadString());
					dateTimePickerCreditBillDateTo.Value = cbe;
					DateTime dsf = Convert.ToDateTime(BR.ReadString());
					dateTimePickerDocumentSearchFrom.Value = dsf;
					DateTime dst = Convert.ToDateTime(BR.ReadString());
					dateTimePickerDocumentSearchTo.Value = dst;
					DateTime asf = Convert.ToDateTime(BR.ReadString());
					dateTimePickerAgreementDocumentSearchFrom.Value = asf;
					DateTime ast = Convert.ToDateTime(BR.ReadString());
					dateTimePickerAgreementDocumentSearchTo.Value = ast;
					DateTime csf = Convert.ToDateTime(BR.ReadString());
					dateTimePickerCancelConfirmSearchDateFrom.Value = csf;
					DateTime cct = Convert.ToDateTime(BR.ReadString());
					dateTimePickerCancelConfirmSearchDateTo.Value = cct;
					DateTime psd = Convert.ToDateTime(BR.ReadString());
					dateTimePickerPaymentDateFrom.Value = psd;
					DateTime pse = Convert.ToDateTime(BR.ReadString());
					dateTimePickerPaymentDateTo.Value = pse;
					// The import range pair sits between the payment pair and the ticket search
					// pair, and must stay in that position.
					DateTime im = Convert.ToDateTime(BR.ReadString());
					dateTimePickerImportFrom.Value = im;
					DateTime it = Convert.ToDateTime(BR.ReadString());
					dateTimePickerImportTo.Value = it;
					DateTime tsf = Convert.ToDateTime(BR.ReadString());
					dateTimePickerTicketSearchFrom.Value = tsf;
					DateTime tst = Convert.ToDateTime(BR.ReadString());
					dateTimePickerTicketSearchTo.Value = tst;
					// Stores an entry count followed by that many strings. A count of 0 gives an
					// empty history. A negative count makes the array creation throw, which sends
					// control to the outer catch.
					numberOfSearchHistory = Convert.ToInt16(BR.ReadString());
					try {
						if (numberOfSearchHistory > 0) {
							searchHistory = null;
						}
					} catch (Exception ex) {
					}
					// Replaces any history already held with a new array sized from the file.
					searchHistory = new string[numberOfSearchHistory];
					// Reads exactly numberOfSearchHistory strings, so the menu toggles start at
					// the string right after the last entry.
					for (j = 0; j < searchHistory.Length; j++) {
						searchHistory[j] = BR.ReadString();
					}
					// Five checked states are stored as Boolean text. Convert.ToBoolean accepts
					// "True" or "False" in any letter case and throws on any other text.
					ToolStripMenuItemEmailSend.Checked = Convert.ToBoolean(BR.ReadString());
					ToolStripMenuItemThemeWindows.Checked = Convert.ToBoolean(BR.ReadString());
					ToolStripMenuItemThemeTextNormal.Checked = Convert.ToBoolean(BR.ReadString());
					ToolStripMenuItemThemeTextLarger.Checked = Convert.ToBoolean(BR.ReadString());
					ToolStripMenuItemThemeTextLargest.Checked = Convert.ToBoolean(BR.ReadString());
                    // Unlike the other fields, a bad or missing value here does not abort the
                    // load. Any exception, including reaching the end of the stream, sets the mode
                    // to 2 and reading continues.
                    try {
                        showToolTipListView = Convert.ToInt16(BR.ReadString());
					} catch (Exception ex) {
                        showToolTipListView = 2;
					}
					// The null check lets the mode still be set and applied when the toolbar combo
					// box is absent.
					if (toolStripComboBoxShowToolTipListView != null) {
                        // Modes 0, 1 and 2 show the matching entry of strShowToolTipListView. Any
                        // other stored value shows entry 2's text but leaves showToolTipListView
                        // holding the out-of-range number; a stored 7 displays entry 2 while the
                        // field stays 7.
                        switch (showToolTipListView) {
                            case 0:
                                toolStripComboBoxShowToolTipListView.Text = strShowToolTipListView[0];
                                break;
                            case 1:
                                toolStripComboBoxShowToolTipListView.Text = strShowToolTipListView[1];
                                break;
                            case 2:
                                toolStripComboBoxShowToolTipListView.Text = strShowToolTipListView[2];
                                break;
                            default:
                                toolStripComboBoxShowToolTipListView.Text = strShowToolTipListView[2];
                                break;
                        }
                    }
                    // Called whether or not the combo box exists, so the mode read above always
                    // takes effect.
                    SetShowToolTipListView();

                    // Files older than version 3 hold no date-format flags, so the two items keep
                    // their current checked states and go through the normalisation below.
                    if (versionNumber >= 3) {
                        ToolStripMenuItemThemeDateShort.Checked = Convert.ToBoolean(BR.ReadString());
                        ToolStripMenuItemThemeDateLong.Checked = Convert.ToBoolean(BR.ReadString());
                    }
                    // Makes exactly one date format checked. If both are checked, Short is
                    // cleared. If neither is checked, Long is set. Either way, Long wins when the
                    // stored states conflict.
                    if ((ToolStripMenuItemThemeDateShort.Checked == true) &&
                        (ToolStripMenuItemThemeDateLong.Checked == true)) {
                        ToolStripMenuItemThemeDateShort.Checked = false;
                    } else if (
                        (ToolStripMenuItemThemeDateShort.Checked == false) &&
                        (ToolStripMenuItemThemeDateLong.Checked == false)) {
                        ToolStripMenuItemThemeDateLong.Checked = true;
                    }

                    // Files below version 8 leave the automatic import item unchanged.
                    if (versionNumber >= 8) {
                        ToolStripMenuItemImportAutomatic.Checked = Convert.ToBoolean(BR.ReadString());
                    }
                    // Unlike the other version gates, files below version 14 do not keep the
                    // current state here; they force the update reminder on.
                    if (versionNumber >= 14) {
                        ToolStripMenuItemUpdateRemind.Checked = Convert.ToBoolean(BR.ReadString());
                    } else {
                        ToolStripMenuItemUpdateRemind.Checked = true;
                    }
                    // These three columns are set to zero width after their stored widths have
                    // been applied, so they stay hidden whatever the file holds.
                    columnHeader24.Width = 0;
                    columnHeader33.Width = 0;
                    columnHeader160.Width = 0;
                    // Closing the stream before returning releases the file, so a later open of
                    // Main.frm is not blocked by this handle.
                    FS.Close();
                    return true;
				} catch (Exception ex) {
					try {
						FS.Close();
					} catch (Exception ex2) {
					}
					// A missing file is final and skips the retry. DirectoryNotFoundException is
					// not a FileNotFoundException, so a missing folder still waits and retries.
					if (ex is FileNotFoundException) {
						return false;
					} else {
						// Waits half a second so that a writer holding the file open can finish
						// before the second attempt.
						Thread.Sleep(500);
					}
				}
			}
			// Reached only after both attempts failed with errors other than a missing file, after
			// about one second of waiting in total.
			return false;
		}
		#endregion // SUB LoadMainForm

		#endregion // Subroutine

		#region // Event procedure - Form
		#region // SUB Form1_FormClosing
		/// <summary>
		/// Runs the shutdown steps in order: logout, saving layout and state, clearing the stored
		/// user and connection, deleting temporary files, and closing the server. The handler never
		/// sets e.Cancel, so the close is not stopped here.
		/// </summary>
		private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Logout needs both loggedInUser and its UserName to be set. This outer test allows
			// that whenever a user object exists, whatever Module1.g_loggedIn says.
			if (loggedInUser != null || !Module1.g_loggedIn) {
				if (loggedInUser != null && loggedInUser.UserName != null) {
					// The backup message is shown before UserLoggedOut, while the user's details
					// are still in use.
					if (loggedInUser.Backup == true) {
						this.DisplayBackupMessage();
					}
					// Logs out by user name only, and only after the null checks above have
					// passed.
					this.UserLoggedOut(loggedInUser.UserName);
				}
			}

			// The layout is saved before the temporary files are deleted and the server is closed.
			this.SaveMainForm();

			this.SaveCustomerListColumnWidths();

			// Passes fixed literal values instead of the session's details, after logout has
			// already run.
			this.SaveCurrentUser("empty", "nothing");

			this.SaveCurrentConnection("empty");

			// Temporary files are removed only after all the save calls above have run.
			this.DeleteTemporaryFiles();

			// Starts as false, so a failed mutex lookup leaves it false.
			bool runningServer = false;
			try {
				// OpenExisting succeeds only if some process has already created a mutex with this
				// name, and that is the test for a running server. Only the not-found exception is
				// caught here; any other exception from OpenExisting is not handled in this
				// method.
				System.Threading.Mutex mutex = System.Threading.Mutex.OpenExisting("EconExact_S1");
				// The mutex exists, and we have access to it
                runningServer = true;
			} catch (System.Threading.WaitHandleCannotBeOpenedException ex) {
                // Mutex doesn't exist
                runningServer = false;
			}

            // The server is closed when the named mutex was found or the local-server flag is set.
            // The forced overload is used only when both boolForceCloseServer and boolLocalServer
            // are true. With the mutex present, boolLocalServer false and boolForceCloseServer
            // true, the plain CloseServer() runs.
            if ((runningServer == true) || (boolLocalServer == true)) {
                if ((boolForceCloseServer == true) && (boolLocalServer == true)) {
                    this.CloseServer(true);
                } else {
                    this.CloseServer();
                }
            }
        }
        #endregion // SUB Form1_FormClosing

    }
    #endregion // Event procedure - Form

}
