/*
 * Supplies the language-dependent text of a Windows Forms statistics window, its disposal logic,
 * and several nested data holders. SetSelectedLanguage picks one of five fixed blocks by exact
 * match on a short code. It writes captions into menu items, the chart, the switch button, two
 * toolbar text boxes and the window title, and fills two string fields. Dispose runs the class's
 * own cleanup first, then the base form's disposal, then releases the wait timer, and each step is
 * guarded so the later ones still run when an earlier one throws. The nested classes hold public
 * fields whose defaults are set in their constructors, and two of them offer Copy methods that
 * overwrite their fields from another instance.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic.CompilerServices;

namespace Ekonomi
{
	public partial class StatisticsTableView : Form
	{
		/// <summary>
		/// Rewrites the visible text for the chosen language in one pass. Every block assigns the
		/// same set of members, so if a member is left out of one block, switching to that language
		/// keeps whatever text the previously applied language gave it. When adding a control, add
		/// its assignment to all five blocks, including the final fallback. Each matched block
		/// returns at its end, so at most one block runs per call.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// CompareString with false as its third argument does a binary, case-sensitive
			// comparison and returns 0 only on an exact match. For example, "en" matches this
			// branch, but "EN" or "en-US" does not; those fall through to the last block.
			if (Operators.CompareString(selectedLanguage, "en", false) == 0)
			{
				this.menuStrip.Text = "menowStrip1";
				this.arkivToolStripMenuItem.Text = "Archive";
				this.ToolStripMenuItemSaveImage.Text = "Save image file";
				this.toolStripMenuItemOpenProfile.Text = "Open profil...";
				this.toolStripMenuItemSaveStandardProfile.Text = "Save default profile";
				this.toolStripMenuItemSaveProfile.Text = "Save profil...";
				this.ToolStripMenuItemExport.Text = "Export data";
				this.ToolStripMenuItemClose.Text = "Close";
				this.chart.Text = "chart2";
				this.ToolStripMenuItemPalette.Text = "Palette";
				this.ToolStripMenuItemPaletteExcel.Text = "Excel";
				this.ToolStripMenuItemPaletteBright.Text = "Bright";
				this.ToolStripMenuItemPalettePastel.Text = "Pastel";
				this.ToolStripMenuItemPaletteBrightPastel.Text = "Bright pastell";
				this.ToolStripMenuItemPaletteFire.Text = "Red";
				this.ToolStripMenuItemPaletteSeaGreen.Text = "Green";
				this.ToolStripMenuItemPaletteChocolate.Text = "Brown";
				this.ToolStripMenuItemPaletteBerry.Text = "Blue";
				this.ToolStripMenuItemPaletteSemiTransparent.Text = "Semi-transparent";
				this.ToolStripMenuItemTitel.Text = "Title";
				this.ToolStripMenuItem3D.Text = "3D";
				this.ToolStripMenuItemInclination.Text = "Inclination";
				this.ToolStripMenuItemClustered.Text = "Clustered";
				this.ToolStripMenuItemIsRightAngleAxes.Text = "Right angle";
				this.ToolStripMenuItemLightStyle.Text = "Bright style";
				this.ToolStripMenuItemLightStyleNone.Text = "None";
				this.ToolStripMenuItemLightStyleSimplistic.Text = "Simple";
				this.ToolStripMenuItemLightStyleRealistic.Text = "Realistic";
				this.ToolStripMenuItemPerspective.Text = "Perspective";
				this.ToolStripMenuItemPointDepth.Text = "Point depth";
				this.ToolStripMenuItemPointGapDepth.Text = "Point depth gap";
				this.ToolStripMenuItemRotation.Text = "Rotation";
				this.ToolStripMenuItemWallWidth.Text = "Wall width";
				this.toolStripMenuItemIsValueShownAsLabel.Text = "Show values";
				this.toolStripMenuItemHideAxisLabel.Text = "Hide labels";
				this.ToolStripMenuItemFont.Text = "Font";
				this.titelToolStripMenuItem.Text = "Title";
				this.serieToolStripMenuItem.Text = "Series";
				this.ToolStripMenuItemFontValueLabel.Text = "Value";
				this.ToolStripMenuItemFontXAxis.Text = "X axis";
				this.ToolStripMenuItemFontYAxis.Text = "Y axis";
				this.ToolStripMenuItemColor.Text = "Color";
				this.ToolStripMenuItemColorBackground.Text = "Background";
				this.ToolStripMenuItemColorChart.Text = "Chart";
				this.ToolStripMenuItemColorTitle.Text = "Title";
				this.ToolStripMenuItemColorSerie.Text = "Series";
				this.ToolStripMenuItemColorValueLabel.Text = "Value";
				this.ToolStripMenuItemColorXAxis.Text = "X axis";
				this.ToolStripMenuItemColorYAxis.Text = "Y axis";
				this.ToolStripMenuItemAngle.Text = "Angle";
				this.ToolStripMenuItemAngleXAxis.Text = "X axis";
				this.toolStripTextBoxAngleXAxis.Text = "0";
				this.ToolStripMenuItemResetProfile.Text = "Restore profile";
				this.buttonSwitch.Text = "button1";
				// These two fields only receive strings here; this method sets no control's text
				// from them. buttonSwitch itself gets a fixed caption a few lines above.
				this.strButton_Chart = "Chart";
				this.strButton_DataGridView = "Table";
				this.toolStripMenuItemWidth.Text = "Line width";
				this.toolStripMenuItemBorderWidth.Text = "Series";
				this.toolStripTextBoxBorderWidth.Text = "4";
				// Setting Text on the form itself changes the window's title bar caption.
				this.Text = "Statistics";
				return;
			}
			// Second branch, taken only for the exact code "no". It assigns the same members in
			// the same order as the "en" block.
			if (Operators.CompareString(selectedLanguage, "no", false) == 0)
			{
				this.menuStrip.Text = "menåStrip1";
				this.arkivToolStripMenuItem.Text = "Arkiv";
				this.ToolStripMenuItemSaveImage.Text = "Lagre bildefil";
				this.toolStripMenuItemOpenProfile.Text = "Åpne profil...";
				this.toolStripMenuItemSaveStandardProfile.Text = "Lagre standardprofil";
				this.toolStripMenuItemSaveProfile.Text = "Lagre profil...";
				this.ToolStripMenuItemExport.Text = "Eksporter data";
				this.ToolStripMenuItemClose.Text = "Lukk";
				this.chart.Text = "chart2";
				this.ToolStripMenuItemPalette.Text = "Palett";
				this.ToolStripMenuItemPaletteExcel.Text = "Excel";
				this.ToolStripMenuItemPaletteBright.Text = "Lys";
				this.ToolStripMenuItemPalettePastel.Text = "Pastell";
				this.ToolStripMenuItemPaletteBrightPastel.Text = "Lys pastell";
				this.ToolStripMenuItemPaletteFire.Text = "Rød";
				this.ToolStripMenuItemPaletteSeaGreen.Text = "Grønn";
				this.ToolStripMenuItemPaletteChocolate.Text = "Brun";
				this.ToolStripMenuItemPaletteBerry.Text = "Blå";
				this.ToolStripMenuItemPaletteSemiTransparent.Text = "Semitransparent";
				this.ToolStripMenuItemTitel.Text = "Titel";
				this.ToolStripMenuItem3D.Text = "3D";
				this.ToolStripMenuItemInclination.Text = "Tilbøyelighet";
				this.ToolStripMenuItemClustered.Text = "Gruppert";
				this.ToolStripMenuItemIsRightAngleAxes.Text = "Rett vinkel";
				this.ToolStripMenuItemLightStyle.Text = "Lys stil";
				this.ToolStripMenuItemLightStyleNone.Text = "Ingen";
				this.ToolStripMenuItemLightStyleSimplistic.Text = "Enkel";
				this.ToolStripMenuItemLightStyleRealistic.Text = "Realistisk";
				this.ToolStripMenuItemPerspective.Text = "Perspektiv";
				this.ToolStripMenuItemPointDepth.Text = "Punktdybde";
				this.ToolStripMenuItemPointGapDepth.Text = "Punktdybde gap";
				this.ToolStripMenuItemRotation.Text = "Rotasjon";
				this.ToolStripMenuItemWallWidth.Text = "Veggbredde";
				this.toolStripMenuItemIsValueShownAsLabel.Text = "Vis verdier";
				this.toolStripMenuItemHideAxisLabel.Text = "Skjul etiketter";
				this.ToolStripMenuItemFont.Text = "Font";
				this.titelToolStripMenuItem.Text = "Titel";
				this.serieToolStripMenuItem.Text = "Serie";
				this.ToolStripMenuItemFontValueLabel.Text = "Verdi";
				this.ToolStripMenuItemFontXAxis.Text = "X aksen";
				this.ToolStripMenuItemFontYAxis.Text = "Y aksen";
				this.ToolStripMenuItemColor.Text = "Farge";
				this.ToolStripMenuItemColorBackground.Text = "Bakgrunn";
				this.ToolStripMenuItemColorChart.Text = "Diagram";
				this.ToolStripMenuItemColorTitle.Text = "Titel";
				this.ToolStripMenuItemColorSerie.Text = "Serie";
				this.ToolStripMenuItemColorValueLabel.Text = "Verdi";
				this.ToolStripMenuItemColorXAxis.Text = "X aksen";
				this.ToolStripMenuItemColorYAxis.Text = "Y aksen";
				this.ToolStripMenuItemAngle.Text = "Vinkel";
				this.ToolStripMenuItemAngleXAxis.Text = "X aksen";
				this.toolStripTextBoxAngleXAxis.Text = "0";
				this.ToolStripMenuItemResetProfile.Text = "Tilbakestill profil";
				this.buttonSwitch.Text = "button1";
				this.strButton_Chart = "Diagram";
				this.strButton_DataGridView = "Tabell";
				this.toolStripMenuItemWidth.Text = "Linjebredde";
				this.toolStripMenuItemBorderWidth.Text = "Serie";
				this.toolStripTextBoxBorderWidth.Text = "4";
				this.Text = "Statistikk";
				return;
			}
			// Third branch, taken only for the exact code "de". The strings assigned are those
			// written below, whatever the code's usual meaning.
			if (Operators.CompareString(selectedLanguage, "de", false) == 0)
			{
				this.menuStrip.Text = "menuStrip1";
				this.arkivToolStripMenuItem.Text = "Arkiv";
				this.ToolStripMenuItemSaveImage.Text = "Gem billedfile";
				this.toolStripMenuItemOpenProfile.Text = "Åbne profil...";
				this.toolStripMenuItemSaveStandardProfile.Text = "Gem standardprofil";
				this.toolStripMenuItemSaveProfile.Text = "Gem profil...";
				this.ToolStripMenuItemExport.Text = "Eksporter data";
				this.ToolStripMenuItemClose.Text = "Lukk";
				this.chart.Text = "chart2";
				this.ToolStripMenuItemPalette.Text = "Palett";
				this.ToolStripMenuItemPaletteExcel.Text = "Excel";
				this.ToolStripMenuItemPaletteBright.Text = "Lys";
				this.ToolStripMenuItemPalettePastel.Text = "Pastel";
				this.ToolStripMenuItemPaletteBrightPastel.Text = "Lys pastell";
				this.ToolStripMenuItemPaletteFire.Text = "Rød";
				this.ToolStripMenuItemPaletteSeaGreen.Text = "Grøn";
				this.ToolStripMenuItemPaletteChocolate.Text = "Brun";
				this.ToolStripMenuItemPaletteBerry.Text = "Blå";
				this.ToolStripMenuItemPaletteSemiTransparent.Text = "Semi-gennemsigtig";
				this.ToolStripMenuItemTitel.Text = "Titel";
				this.ToolStripMenuItem3D.Text = "3D";
				this.ToolStripMenuItemInclination.Text = "Hældning";
				this.ToolStripMenuItemClustered.Text = "Grupperet";
				this.ToolStripMenuItemIsRightAngleAxes.Text = "Ret vinkel";
				this.ToolStripMenuItemLightStyle.Text = "Lys stil";
				this.ToolStripMenuItemLightStyleNone.Text = "Ingen";
				this.ToolStripMenuItemLightStyleSimplistic.Text = "Enkel";
				this.ToolStripMenuItemLightStyleRealistic.Text = "Realistisk";
				this.ToolStripMenuItemPerspective.Text = "Perspektiv";
				this.ToolStripMenuItemPointDepth.Text = "Punktdybde";
				this.ToolStripMenuItemPointGapDepth.Text = "Punktdybde gap";
				this.ToolStripMenuItemRotation.Text = "Rotation";
				this.ToolStripMenuItemWallWidth.Text = "Vægbredde";
				this.toolStripMenuItemIsValueShownAsLabel.Text = "Vis værdier";
				this.toolStripMenuItemHideAxisLabel.Text = "Skjul etiketter";
				this.ToolStripMenuItemFont.Text = "Skrifttype";
				this.titelToolStripMenuItem.Text = "Titel";
				this.serieToolStripMenuItem.Text = "Serie";
				this.ToolStripMenuItemFontValueLabel.Text = "Værdi";
				this.ToolStripMenuItemFontXAxis.Text = "X aksen";
				this.ToolStripMenuItemFontYAxis.Text = "Y aksen";
				this.ToolStripMenuItemColor.Text = "Farve";
				this.ToolStripMenuItemColorBackground.Text = "Baggrunn";
				this.ToolStripMenuItemColorChart.Text = "Diagram";
				this.ToolStripMenuItemColorTitle.Text = "Titel";
				this.ToolStripMenuItemColorSerie.Text = "Serie";
				this.ToolStripMenuItemColorValueLabel.Text = "Værdi";
				this.ToolStripMenuItemColorXAxis.Text = "X aksen";
				this.ToolStripMenuItemColorYAxis.Text = "Y aksen";
				this.ToolStripMenuItemAngle.Text = "Vinkel";
				this.ToolStripMenuItemAngleXAxis.Text = "X aksen";
				this.toolStripTextBoxAngleXAxis.Text = "0";
				this.ToolStripMenuItemResetProfile.Text = "Genoprette profil";
				this.buttonSwitch.Text = "button1";
				this.strButton_Chart = "Diagram";
				this.strButton_DataGridView = "Tabel";
				this.toolStripMenuItemWidth.Text = "Linjebredd";
				this.toolStripMenuItemBorderWidth.Text = "Serie";
				this.toolStripTextBoxBorderWidth.Text = "4";
				this.Text = "Statistik";
				return;
			}
			// Fourth branch, taken only for the exact code "fi". Most of its captions match the
			// fallback block, and only a few items differ, such as Close, the no-light-style
			// option, Font, Reset profile and the two button strings.
			if (Operators.CompareString(selectedLanguage, "fi", false) == 0)
			{
				this.menuStrip.Text = "menuStrip1";
				this.arkivToolStripMenuItem.Text = "Arkiv";
				this.ToolStripMenuItemSaveImage.Text = "Spara bildfil";
				this.toolStripMenuItemOpenProfile.Text = "Öppna profil...";
				this.toolStripMenuItemSaveStandardProfile.Text = "Spara standardprofil";
				this.toolStripMenuItemSaveProfile.Text = "Spara profil...";
				this.ToolStripMenuItemExport.Text = "Exportera data";
				this.ToolStripMenuItemClose.Text = "Kiinni";
				this.chart.Text = "chart2";
				this.ToolStripMenuItemPalette.Text = "Palett";
				this.ToolStripMenuItemPaletteExcel.Text = "Excel";
				this.ToolStripMenuItemPaletteBright.Text = "Ljus";
				this.ToolStripMenuItemPalettePastel.Text = "Pastell";
				this.ToolStripMenuItemPaletteBrightPastel.Text = "Ljus pastell";
				this.ToolStripMenuItemPaletteFire.Text = "Röd";
				this.ToolStripMenuItemPaletteSeaGreen.Text = "Grön";
				this.ToolStripMenuItemPaletteChocolate.Text = "Brun";
				this.ToolStripMenuItemPaletteBerry.Text = "Blå";
				this.ToolStripMenuItemPaletteSemiTransparent.Text = "Semitransparent";
				this.ToolStripMenuItemTitel.Text = "Titel";
				this.ToolStripMenuItem3D.Text = "3D";
				this.ToolStripMenuItemInclination.Text = "Inklination";
				this.ToolStripMenuItemClustered.Text = "Klustrad";
				this.ToolStripMenuItemIsRightAngleAxes.Text = "Högervinklad";
				this.ToolStripMenuItemLightStyle.Text = "Ljusstil";
				this.ToolStripMenuItemLightStyleNone.Text = "Ei mitään";
				this.ToolStripMenuItemLightStyleSimplistic.Text = "Simpel";
				this.ToolStripMenuItemLightStyleRealistic.Text = "Realistisk";
				this.ToolStripMenuItemPerspective.Text = "Perspektiv";
				this.ToolStripMenuItemPointDepth.Text = "Punktdjup";
				this.ToolStripMenuItemPointGapDepth.Text = "Punktdjup gap";
				this.ToolStripMenuItemRotation.Text = "Rotation";
				this.ToolStripMenuItemWallWidth.Text = "Väggvidd";
				this.toolStripMenuItemIsValueShownAsLabel.Text = "Visa värden";
				this.toolStripMenuItemHideAxisLabel.Text = "Dölj etiketter";
				this.ToolStripMenuItemFont.Text = "Tyyppisnitt";
				this.titelToolStripMenuItem.Text = "Titel";
				this.serieToolStripMenuItem.Text = "Serie";
				this.ToolStripMenuItemFontValueLabel.Text = "Värde";
				this.ToolStripMenuItemFontXAxis.Text = "X axel";
				this.ToolStripMenuItemFontYAxis.Text = "Y axel";
				this.ToolStripMenuItemColor.Text = "Färg";
				this.ToolStripMenuItemColorBackground.Text = "Bakgrund";
				this.ToolStripMenuItemColorChart.Text = "Diagram";
				this.ToolStripMenuItemColorTitle.Text = "Titel";
				this.ToolStripMenuItemColorSerie.Text = "Serie";
				this.ToolStripMenuItemColorValueLabel.Text = "Värde";
				this.ToolStripMenuItemColorXAxis.Text = "X axel";
				this.ToolStripMenuItemColorYAxis.Text = "Y axel";
				this.ToolStripMenuItemAngle.Text = "Vinkel";
				this.ToolStripMenuItemAngleXAxis.Text = "X axel";
				this.toolStripTextBoxAngleXAxis.Text = "0";
				this.ToolStripMenuItemResetProfile.Text = "Palauttaa profil";
				this.buttonSwitch.Text = "button1";
				this.strButton_Chart = "Kaavio";
				this.strButton_DataGridView = "Taulukko";
				this.toolStripMenuItemWidth.Text = "Linjebredd";
				this.toolStripMenuItemBorderWidth.Text = "Serie";
				this.toolStripTextBoxBorderWidth.Text = "4";
				this.Text = "Statistik";
				return;
			}
			// Fallback reached for any code that matched none of the four branches, including an
			// empty string. Because there is no return before it, every code that is not exactly
			// "en", "no", "de" or "fi" gets this text.
			this.menuStrip.Text = "menuStrip1";
			this.arkivToolStripMenuItem.Text = "Arkiv";
			this.ToolStripMenuItemSaveImage.Text = "Spara bildfil";
			this.toolStripMenuItemOpenProfile.Text = "Öppna profil...";
			this.toolStripMenuItemSaveStandardProfile.Text = "Spara standardprofil";
			this.toolStripMenuItemSaveProfile.Text = "Spara profil...";
			this.ToolStripMenuItemExport.Text = "Exportera data";
			this.ToolStripMenuItemClose.Text = "Stäng";
			this.chart.Text = "chart2";
			this.ToolStripMenuItemPalette.Text = "Palett";
			this.ToolStripMenuItemPaletteExcel.Text = "Excel";
			this.ToolStripMenuItemPaletteBright.Text = "Ljus";
			this.ToolStripMenuItemPalettePastel.Text = "Pastell";
			this.ToolStripMenuItemPaletteBrightPastel.Text = "Ljus pastell";
			this.ToolStripMenuItemPaletteFire.Text = "Röd";
			this.ToolStripMenuItemPaletteSeaGreen.Text = "Grön";
			this.ToolStripMenuItemPaletteChocolate.Text = "Brun";
			this.ToolStripMenuItemPaletteBerry.Text = "Blå";
			this.ToolStripMenuItemPaletteSemiTransparent.Text = "Semitransparent";
			this.ToolStripMenuItemTitel.Text = "Titel";
			this.ToolStripMenuItem3D.Text = "3D";
			this.ToolStripMenuItemInclination.Text = "Inklination";
			this.ToolStripMenuItemClustered.Text = "Klustrad";
			this.ToolStripMenuItemIsRightAngleAxes.Text = "Högervinklad";
			this.ToolStripMenuItemLightStyle.Text = "Ljusstil";
			this.ToolStripMenuItemLightStyleNone.Text = "Ingen";
			this.ToolStripMenuItemLightStyleSimplistic.Text = "Simpel";
			this.ToolStripMenuItemLightStyleRealistic.Text = "Realistisk";
			this.ToolStripMenuItemPerspective.Text = "Perspektiv";
			this.ToolStripMenuItemPointDepth.Text = "Punktdjup";
			this.ToolStripMenuItemPointGapDepth.Text = "Punktdjup gap";
			this.ToolStripMenuItemRotation.Text = "Rotation";
			this.ToolStripMenuItemWallWidth.Text = "Väggvidd";
			this.toolStripMenuItemIsValueShownAsLabel.Text = "Visa värden";
			this.toolStripMenuItemHideAxisLabel.Text = "Dölj etiketter";
			this.ToolStripMenuItemFont.Text = "Typsnitt";
			this.titelToolStripMenuItem.Text = "Titel";
			this.serieToolStripMenuItem.Text = "Serie";
			this.ToolStripMenuItemFontValueLabel.Text = "Värde";
			this.ToolStripMenuItemFontXAxis.Text = "X axel";
			this.ToolStripMenuItemFontYAxis.Text = "Y axel";
			this.ToolStripMenuItemColor.Text = "Färg";
			this.ToolStripMenuItemColorBackground.Text = "Bakgrund";
			this.ToolStripMenuItemColorChart.Text = "Diagram";
			this.ToolStripMenuItemColorTitle.Text = "Titel";
			this.ToolStripMenuItemColorSerie.Text = "Serie";
			this.ToolStripMenuItemColorValueLabel.Text = "Värde";
			this.ToolStripMenuItemColorXAxis.Text = "X axel";
			this.ToolStripMenuItemColorYAxis.Text = "Y axel";
			this.ToolStripMenuItemAngle.Text = "Vinkel";
			this.ToolStripMenuItemAngleXAxis.Text = "X axel";
			this.toolStripTextBoxAngleXAxis.Text = "0";
			this.ToolStripMenuItemResetProfile.Text = "Återställ profil";
			this.buttonSwitch.Text = "button1";
			this.strButton_Chart = "Diagram";
			this.strButton_DataGridView = "Tabell";
			this.toolStripMenuItemWidth.Text = "Linjebredd";
			this.toolStripMenuItemBorderWidth.Text = "Serie";
			this.toolStripTextBoxBorderWidth.Text = "4";
			this.Text = "Statistik";
		}

		/// <summary>
		/// On .NET Framework this attribute lets the method's exception handling also take part
		/// when a corrupted-state exception, such as an access violation, passes through it. The
		/// finally blocks below are the parts that rely on this.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// disposing is true when called through Dispose() and false when called from the finalizer.
			// Only the true path touches other managed objects.
			if (disposing)
			{
				// The nested try/finally blocks fix the order and make it hold even on failure.
				// StatisticsTableView_Disposed runs first, base.Dispose runs even if it throws,
				// and timerWait is disposed even if base.Dispose throws. If more than one step
				// throws, the exception from the later step is the one that propagates.
				try
				{
					// Class-level cleanup runs before the base form disposes its child controls,
					// so it can still reach them while they are alive.
					this.StatisticsTableView_Disposed();
				}
				finally
				{
					try
					{
						bool flag = true;
						// Passing true tells Form.Dispose to release its components and child
						// controls as well.
						base.Dispose(flag);
					}
					finally
					{
						// The timer is released last and unconditionally on the explicit-dispose
						// path. After this, it must not be started or its interval changed.
						this.timerWait.Dispose();
					}
				}
			}
			else
			{
				// Finalizer path: only the base class runs, and neither the class cleanup nor the
				// timer is touched, since other managed objects may already have been finalized.
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Public data holder that pairs a display name with a chart series type and a short flag.
		/// A new instance starts with an empty name, a column chart and a flag of 1.
		/// </summary>
		public class CustomChartTypes
		{
			public string Name;

			public SeriesChartType Type;

			/// <summary>
			/// Stored as a short with a default of 1. No code in this class reads or interprets it.
			/// </summary>
			public short Compatible;

			public CustomChartTypes()
			{
				this.Name = "";
				this.Type = SeriesChartType.Column;
				this.Compatible = 1;
			}
		}

		/// <summary>
		/// Holds two strings for a table, Name and ShowName. Both start as empty strings rather
		/// than null, so callers can compare or display them right after construction without a
		/// null check.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				string empty = "";
				this.Name = empty;
				this.ShowName = empty;
			}
		}

		/// <summary>
		/// Holds two double coordinates and a name. A new instance is 0.0 by 0.0 with an empty
		/// name.
		/// </summary>
		private class DocumentSize
		{
			public double X;

			public double Y;

			public string Name;

			public DocumentSize()
			{
				this.X = 0.0;
				this.Y = 0.0;
				this.Name = "";
			}

			/// <summary>
			/// Overwrites all three fields of this instance from the argument. The argument must
			/// not be null, because reading copy.X would throw NullReferenceException. The string
			/// is shared by reference, which is harmless because .NET strings are immutable.
			/// </summary>
			public void Copy(StatisticsTableView.DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}

		/// <summary>
		/// Flat record of a name, a password string, five short fields and three booleans. All
		/// numeric fields start at 0, the booleans at false and the strings empty.
		/// </summary>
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

			public Users()
			{
				string empty = "";
				this.Name = empty;
				this.Password = empty;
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
			/// Assigns each of the ten fields from the argument, in a different order than they are
			/// declared, which has no effect since the assignments are independent. A null argument
			/// throws on the first read. To keep the Copy complete, add any new field to both the
			/// constructor and this method.
			/// </summary>
			public void Copy(StatisticsTableView.Users copy)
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

		private partial class Users2
		{
			/// <summary>
			/// Wider per-user record than Users. Most areas from Customer through Offer each carry
			/// four UserAccess fields, for Read, SaveNew, SaveChanges and Delete. Several areas
			/// also carry an int cap on search results. General feature switches and logging
			/// switches follow as booleans.
			/// </summary>
			public string UserName;

			public string FullName;

			public string Password;

			public bool Admin;

			/// <summary>
			/// Stored as a short and set to 0 by the constructor. Nothing in this class reads it.
			/// </summary>
			public short PasswordCriteria;

			public StatisticsTableView.UserAccess CustomerRead;

			public StatisticsTableView.UserAccess CustomerSaveNew;

			public StatisticsTableView.UserAccess CustomerSaveChanges;

			public StatisticsTableView.UserAccess CustomerDelete;

			/// <summary>
			/// Default is 1, not 0. A new instance therefore carries a cap of one result until a
			/// real value is assigned. The same default applies to the Order, Bill, Payment,
			/// Document and Offer caps.
			/// </summary>
			public int CustomerMaxSearchResults;

			public StatisticsTableView.UserAccess TemplateRead;

			public StatisticsTableView.UserAccess TemplateSaveNew;

			public StatisticsTableView.UserAccess TemplateSaveChanges;

			public StatisticsTableView.UserAccess TemplateDelete;

			public StatisticsTableView.UserAccess OrderRead;

			public StatisticsTableView.UserAccess OrderSaveNew;

			public StatisticsTableView.UserAccess OrderSaveChanges;

			public StatisticsTableView.UserAccess OrderDelete;

			public int OrderMaxSearchResults;

			public StatisticsTableView.UserAccess BillRead;

			public StatisticsTableView.UserAccess BillSaveNew;

			public StatisticsTableView.UserAccess BillSaveChanges;

			public StatisticsTableView.UserAccess BillDelete;

			public int BillMaxSearchResults;

			public StatisticsTableView.UserAccess PaymentRead;

			public StatisticsTableView.UserAccess PaymentSaveNew;

			public StatisticsTableView.UserAccess PaymentSaveChanges;

			public StatisticsTableView.UserAccess PaymentDelete;

			public int PaymentMaxSearchResults;

			/// <summary>
			/// Verification, Company and Ticket have the four access fields but no search-results
			/// cap, unlike Customer, Order, Bill, Payment, Document and Offer.
			/// </summary>
			public StatisticsTableView.UserAccess VerificationRead;

			public StatisticsTableView.UserAccess VerificationSaveNew;

			public StatisticsTableView.UserAccess VerificationSaveChanges;

			public StatisticsTableView.UserAccess VerificationDelete;

			public StatisticsTableView.UserAccess CompanyRead;

			public StatisticsTableView.UserAccess CompanySaveNew;

			public StatisticsTableView.UserAccess CompanySaveChanges;

			public StatisticsTableView.UserAccess CompanyDelete;

			public StatisticsTableView.UserAccess TicketRead;

			public StatisticsTableView.UserAccess TicketSaveNew;

			public StatisticsTableView.UserAccess TicketSaveChanges;

			public StatisticsTableView.UserAccess TicketDelete;

			public StatisticsTableView.UserAccess DocumentRead;

			public StatisticsTableView.UserAccess DocumentSaveNew;

			public StatisticsTableView.UserAccess DocumentSaveChanges;

			public StatisticsTableView.UserAccess DocumentDelete;

			public int DocumentMaxSearchResults;

			public StatisticsTableView.UserAccess OfferRead;

			public StatisticsTableView.UserAccess OfferSaveNew;

			public StatisticsTableView.UserAccess OfferSaveChanges;

			public StatisticsTableView.UserAccess OfferDelete;

			public int OfferMaxSearchResults;

			/// <summary>
			/// Feature switches that each default to false in the constructor, so a freshly built
			/// instance has none of them enabled.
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
			/// Logging switches, split into single and Multi variants for Select, Update, Insert
			/// and Delete, plus Export, Print and Email. All of them default to false.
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

			/// <summary>
			/// Every access field starts at UserAccess.None, every boolean at false, and each of
			/// the six search-results caps at 1. This way a new instance grants nothing until its
			/// fields are filled in. A field added to the class without an assignment here gets the
			/// language default for its type instead.
			/// </summary>
			public Users2()
			{
				string empty = "";
				this.UserName = empty;
				this.FullName = empty;
				this.Password = empty;
				this.Admin = false;
				this.PasswordCriteria = 0;
				this.CustomerRead = StatisticsTableView.UserAccess.None;
				this.CustomerSaveNew = StatisticsTableView.UserAccess.None;
				this.CustomerSaveChanges = StatisticsTableView.UserAccess.None;
				this.CustomerDelete = StatisticsTableView.UserAccess.None;
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = StatisticsTableView.UserAccess.None;
				this.TemplateSaveNew = StatisticsTableView.UserAccess.None;
				this.TemplateSaveChanges = StatisticsTableView.UserAccess.None;
				this.TemplateDelete = StatisticsTableView.UserAccess.None;
				this.OrderRead = StatisticsTableView.UserAccess.None;
				this.OrderSaveNew = StatisticsTableView.UserAccess.None;
				this.OrderSaveChanges = StatisticsTableView.UserAccess.None;
				this.OrderDelete = StatisticsTableView.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = StatisticsTableView.UserAccess.None;
				this.BillSaveNew = StatisticsTableView.UserAccess.None;
				this.BillSaveChanges = StatisticsTableView.UserAccess.None;
				this.BillDelete = StatisticsTableView.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = StatisticsTableView.UserAccess.None;
				this.PaymentSaveNew = StatisticsTableView.UserAccess.None;
				this.PaymentSaveChanges = StatisticsTableView.UserAccess.None;
				this.PaymentDelete = StatisticsTableView.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = StatisticsTableView.UserAccess.None;
				this.VerificationSaveNew = StatisticsTableView.UserAccess.None;
				this.VerificationSaveChanges = StatisticsTableView.UserAccess.None;
				this.VerificationDelete = StatisticsTableView.UserAccess.None;
				this.CompanyRead = StatisticsTableView.UserAccess.None;
				this.CompanySaveNew = StatisticsTableView.UserAccess.None;
				this.CompanySaveChanges = StatisticsTableView.UserAccess.None;
				this.CompanyDelete = StatisticsTableView.UserAccess.None;
				this.TicketRead = StatisticsTableView.UserAccess.None;
				this.TicketSaveNew = StatisticsTableView.UserAccess.None;
				this.TicketSaveChanges = StatisticsTableView.UserAccess.None;
				this.TicketDelete = StatisticsTableView.UserAccess.None;
				this.DocumentRead = StatisticsTableView.UserAccess.None;
				this.DocumentSaveNew = StatisticsTableView.UserAccess.None;
				this.DocumentSaveChanges = StatisticsTableView.UserAccess.None;
				this.DocumentDelete = StatisticsTableView.UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = StatisticsTableView.UserAccess.None;
				this.OfferSaveNew = StatisticsTableView.UserAccess.None;
				this.OfferSaveChanges = StatisticsTableView.UserAccess.None;
				this.OfferDelete = StatisticsTableView.UserAccess.None;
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
		}
	}
}
