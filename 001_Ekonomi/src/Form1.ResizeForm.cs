/*
 * Sizes and positions the main window's controls from the current form size and the scale factor
 * autoScaleRatioX. Shared measurements come first: the header controls, the main tab control and
 * the six second-level tab controls that later blocks read their sizes from. Then each page gets
 * its own block. A block runs when its tab is selected or when every tab is requested. Within a
 * page, a container is always resized before the controls anchored to it. Split container helpers
 * run once their container has its final size. Extra room beyond MinimumSize is handed out as
 * capped shares, so controls grow to a limit and the layout stays aligned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Lays out every control on the main window for the current form size. All design-time
        /// pixel values are multiplied by ratio, so the layout follows the display scaling. Growth
        /// beyond the minimum size comes from extraWidth and extraHeight. When allTabs is false,
        /// only the selected tab at each level is laid out, which keeps a live resize cheap. When
        /// allTabs is true, every tab is laid out, so pages that are not visible are already
        /// correct when the user switches to them.
        /// </summary>
        private void ResizeForm(bool allTabs)
        {
            // doTabs is always true, so each "allTabs == doTabs" test is simply whether allTabs is
            // true.
            bool doTabs = true;
            // formSize, location and heightLeft are scratch values. Each block assigns them again
            // before use, so a value from an earlier block is never relied on, except where noted.
            Size formSize;
            Point location;
            int heightLeft;

            // A single factor scales both axes. Every Y value below is multiplied by the X ratio
            // as well, so horizontal and vertical scaling are assumed to be equal.
            double ratio = autoScaleRatioX;

            // How far the form is wider than a fixed width of 1003. A form 1203 wide gives 200.
            // Anything at or below 1003 gives 0 after the clamp. It is used only for the fee group
            // boxes.
            int margin = Size.Width - 1003;
            if (margin < 0) margin = 0;
            // Windows Forms keeps Size at or above MinimumSize, so extraWidth and extraHeight are
            // normally zero or positive. They are the room the user has added by enlarging the
            // window. Each section below hands out a capped share of this room to its controls.
            // For example, with MinimumSize 1000x700 and Size 1240x760, extraWidth is 240 and
            // extraHeight is 60.
            int extraWidth = Size.Width - MinimumSize.Width;
            int extraHeight = Size.Height - MinimumSize.Height;

            // Global Form1
            comboBoxSearch.Size = new Size(Convert.ToInt32(97 * ratio) + extraWidth, Convert.ToInt32(21 * ratio));
            // Size is read again before each use. Nothing in between changes the form size, so
            // every read gives the same value. Right-anchored controls sit at form width minus a
            // scaled offset. For example, at width 1240 and ratio 1, buttonSearch's X is 1240 -
            // 107 = 1133.
            formSize = Size;
            buttonSearch.Location = new Point(formSize.Width - Convert.ToInt32(107 * ratio), Convert.ToInt32(29 * ratio));
            formSize = Size;
            // buttonBill shares buttonSearch's right offset of 107 but sits in the top row at Y =
            // ratio (1 at ratio 1). buttonSearch is one row lower at Y 29.
            buttonBill.Location = new Point(formSize.Width - Convert.ToInt32(107 * ratio), Convert.ToInt32(ratio));
            formSize = Size;
            // The header buttons step leftwards from the right edge: 107, 197, then 313 scaled
            // pixels. At width 1240 and ratio 1 they sit at X 1133, 1043 and 927.
            buttonBillPrint.Location = new Point(formSize.Width - Convert.ToInt32(197 * ratio), Convert.ToInt32(ratio));
            formSize = Size;
            buttonPaymentVerify.Location = new Point(formSize.Width - Convert.ToInt32(313 * ratio), Convert.ToInt32(ratio));
            // A docked sales tools window follows the main form, so it has to be repositioned on
            // every resize. It is only moved when it exists, is visible and its dock box is
            // ticked.
            if (SalesToolsForm != null && SalesToolsForm.Visible && SalesToolsForm.checkBoxDock.Checked) AdjustSalesToolsForm();

            // main tab controls
            formSize = Size;
            // The outer tab control fills the form except for scaled borders: 39 across, and 98
            // down for the header row of buttons and the search box.
            tabControlMain.Size = new Size(formSize.Width - Convert.ToInt32(39 * ratio), formSize.Height - Convert.ToInt32(98 * ratio));
            formSize = Size;
            // All second-level tab controls use the same inset inside the main tab control. Later
            // code reads their Size to anchor buttons, so they must be sized before their pages
            // are laid out.
            tabControlCustomer.Size = new Size(formSize.Width - Convert.ToInt32(57 * ratio), formSize.Height - Convert.ToInt32(136 * ratio));
            // The other five tab controls get the same inset as tabControlCustomer. At form size
            // 1240x760 and ratio 1 each one is 1183x624. Later blocks sometimes read one of them
            // in place of another for this reason.
            tabControlTemplate.Size = new Size(formSize.Width - Convert.ToInt32(57 * ratio), formSize.Height - Convert.ToInt32(136 * ratio));
            tabControlOrder.Size = new Size(formSize.Width - Convert.ToInt32(57 * ratio), formSize.Height - Convert.ToInt32(136 * ratio));
            tabControlBill.Size = new Size(formSize.Width - Convert.ToInt32(57 * ratio), formSize.Height - Convert.ToInt32(136 * ratio));
            tabControlPayment.Size = new Size(formSize.Width - Convert.ToInt32(57 * ratio), formSize.Height - Convert.ToInt32(136 * ratio));
            tabControlDocument.Size = new Size(formSize.Width - Convert.ToInt32(57 * ratio), formSize.Height - Convert.ToInt32(136 * ratio));

            // main.tabPageMainStart
            if (tabControlMain.SelectedTab == tabPageMainStart || allTabs == doTabs)
            {
                formSize = Size;
                // The browser on the start page fills the form's client area, using the form size
                // rather than the tab control size.
                webBrowserMain.Size = new Size(formSize.Width - Convert.ToInt32(60 * ratio), formSize.Height - Convert.ToInt32(136 * ratio));
            }

            // main.tabPageMainCustomer
            if (tabControlMain.SelectedTab == tabPageMainCustomer || allTabs == doTabs)
            {
                // tabPageMainCustomer.tabPageCustomer
                if (tabControlCustomer.SelectedTab == tabPageCustomer || allTabs == doTabs)
                {
                    // From here on, right-aligned buttons are placed relative to
                    // tabControlCustomer's width, which was set above. If that sizing is moved
                    // after this point, the buttons use the old width.
                    formSize = tabControlCustomer.Size;
                    // The buttons form two columns anchored to the right edge: one at width - 98
                    // and one at width - 189. They sit in rows 29 scaled pixels apart, starting at
                    // Y 6 (6, 35, 64, 93, 122, 151 ...). The same grid is repeated on every page
                    // below.
                    buttonCustomerBill.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonCustomerService.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                    buttonCustomerSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonCustomerSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonCustomerClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    // The customer search combo is placed left of its button: the combo at width -
                    // 215 and the button at width - 98, on nearly the same row (Y 152 and 151).
                    comboBoxCustomerSearch.Location = new Point(formSize.Width - Convert.ToInt32(215 * ratio), Convert.ToInt32(152 * ratio));
                    buttonCustomerSearch.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(151 * ratio));
                    buttonCustomerDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonCustomerBillCreate.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                    buttonCustomerNote.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(122 * ratio));
                    buttonCustomerDocument.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));
                    // buttonCustomerTemplate2 fills row 122 of the right-hand column, next to
                    // buttonCustomerNote in the left column.
                    buttonCustomerTemplate2.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(122 * ratio));

                    // scriptShrink is how much narrower than MinimumSize + 60 the form is, and it
                    // is zero once the form is at least 60 wider than its minimum. At the minimum
                    // size it is exactly 60. The script buttons then shrink from 106 to 46 wide,
                    // and their left edge moves from width - 300 to width - 240. This leaves room
                    // for the fixed button columns until the window has grown by 60. The
                    // subtraction happens before scaling, so at ratio 1.5 a full shrink is 90
                    // pixels.
                    int scriptShrink = MinimumSize.Width + (60 - Size.Width);
                    // Example: MinimumSize width 1000 and form width 1030 give 1000 + 60 - 1030 =
                    // 30. The script buttons are then 76 wide at ratio 1.
                    if (scriptShrink < 0) scriptShrink = 0;
                    formSize = tabControlCustomer.Size;
                    // The shrink is applied to both the offset and the width, so the buttons'
                    // right edge stays at width - 194 × ratio whatever scriptShrink is.
                    buttonScript1.Location = new Point(formSize.Width - Convert.ToInt32((300 - scriptShrink) * ratio), Convert.ToInt32(6 * ratio));
                    buttonScript1.Size = new Size(Convert.ToInt32((106 - scriptShrink) * ratio), Convert.ToInt32(23 * ratio));
                    buttonScript2.Location = new Point(formSize.Width - Convert.ToInt32((300 - scriptShrink) * ratio), Convert.ToInt32(35 * ratio));
                    buttonScript2.Size = new Size(Convert.ToInt32((106 - scriptShrink) * ratio), Convert.ToInt32(23 * ratio));
                    buttonScript3.Location = new Point(formSize.Width - Convert.ToInt32((300 - scriptShrink) * ratio), Convert.ToInt32(64 * ratio));
                    buttonScript3.Size = new Size(Convert.ToInt32((106 - scriptShrink) * ratio), Convert.ToInt32(23 * ratio));
                    buttonScript4.Location = new Point(formSize.Width - Convert.ToInt32((300 - scriptShrink) * ratio), Convert.ToInt32(93 * ratio));
                    buttonScript4.Size = new Size(Convert.ToInt32((106 - scriptShrink) * ratio), Convert.ToInt32(23 * ratio));

                    // The contact fields grow with the window, but by at most 100 scaled pixels.
                    // With extraWidth 240 at ratio 1, contactWidth is 100 and the phone box is 264
                    // wide.
                    int contactWidth = extraWidth;
                    // The cap scales with ratio. At ratio 1.25 the contact fields may grow by 125
                    // before they stop.
                    if (extraWidth > Convert.ToInt32(100 * ratio)) contactWidth = Convert.ToInt32(100 * ratio);
                    textBoxCustomerPhone.Size = new Size(Convert.ToInt32(164 * ratio) + contactWidth, Convert.ToInt32(20 * ratio));
                    textBoxCustomerFax.Size = new Size(Convert.ToInt32(164 * ratio) + contactWidth, Convert.ToInt32(20 * ratio));
                    textBoxCustomerWeb.Size = new Size(Convert.ToInt32(164 * ratio) + contactWidth, Convert.ToInt32(20 * ratio));
                    textBoxCustomerEmail.Size = new Size(Convert.ToInt32(164 * ratio) + contactWidth, Convert.ToInt32(20 * ratio));
                    comboBoxCustomerCampaign.Size = new Size(Convert.ToInt32(165 * ratio) + contactWidth, Convert.ToInt32(21 * ratio));
                    // The e-mail and web buttons sit just right of their text boxes. They must be
                    // shifted by the same contactWidth that widened the boxes, or the boxes would
                    // run under them.
                    buttonCustomerEmail.Location = new Point(Convert.ToInt32(665 * ratio) + contactWidth, Convert.ToInt32(165 * ratio));
                    buttonCustomerWeb.Location = new Point(Convert.ToInt32(665 * ratio) + contactWidth, Convert.ToInt32(139 * ratio));
                    formSize = Size;
                    // The bill group box spans the form width minus 79, independent of the tab
                    // control size.
                    groupBoxCustomerBill.Size = new Size(formSize.Width - Convert.ToInt32(79 * ratio), Convert.ToInt32(168 * ratio));

                    // tabPageMainCustomer.tabPageCustomer.groupBoxCustomerBill
                    int halfWidth = extraWidth / 2;
                    // The bill-settings combos get half of the extra width, capped at 74 scaled
                    // pixels. Every control to their right in the group box is shifted by the same
                    // billWidth so the columns stay aligned.
                    int billWidth = halfWidth;
                    // Example: extraWidth 240 gives halfWidth 120, which is capped to 74 at ratio
                    // 1. The combos become 210 wide.
                    if (billWidth > Convert.ToInt32(74 * ratio)) billWidth = Convert.ToInt32(74 * ratio);
                    comboBoxCustomerTerms.Size = new Size(Convert.ToInt32(136 * ratio) + billWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCustomerDeliveryTerms.Size = new Size(Convert.ToInt32(136 * ratio) + billWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCustomerPrice.Size = new Size(Convert.ToInt32(136 * ratio) + billWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCustomerYourReference.Size = new Size(Convert.ToInt32(136 * ratio) + billWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCustomerOurReference.Size = new Size(Convert.ToInt32(136 * ratio) + billWidth, Convert.ToInt32(21 * ratio));
                    // The interval combo may grow by at most 20. Its label is shifted by both
                    // intervalWidth and billWidth, because it sits after the combo, which has
                    // itself moved by billWidth.
                    int intervalWidth = halfWidth;
                    // With halfWidth 120 at ratio 1, intervalWidth is capped to 20, so the
                    // interval combo is 67 wide.
                    if (intervalWidth > Convert.ToInt32(20 * ratio)) intervalWidth = Convert.ToInt32(20 * ratio);
                    // The scheme check box and the combos and labels on the right of the bill
                    // group box all move right by billWidth, so they follow the widened settings
                    // combos.
                    checkBoxCustomerBillScheme.Location = new Point(Convert.ToInt32(651 * ratio) + billWidth, Convert.ToInt32(19 * ratio));
                    comboBoxCustomerBillIntervall.Location = new Point(Convert.ToInt32(829 * ratio) + billWidth, Convert.ToInt32(17 * ratio));
                    comboBoxCustomerBillIntervall.Size = new Size(Convert.ToInt32(47 * ratio) + intervalWidth, Convert.ToInt32(21 * ratio));
                    // With billWidth 74 and intervalWidth 20 at ratio 1, the label sits at 877 +
                    // 20 + 74 = 971.
                    labelCustomerBillIntervall.Location = new Point(Convert.ToInt32(877 * ratio) + intervalWidth + billWidth, Convert.ToInt32(20 * ratio));
                    labelCustomerBillDate.Location = new Point(Convert.ToInt32(649 * ratio) + billWidth, Convert.ToInt32(45 * ratio));
                    dateTimePickerCustomerBillDate.Location = new Point(Convert.ToInt32(788 * ratio) + billWidth, Convert.ToInt32(41 * ratio));
                    // The bill date picker both moves and grows by billWidth, so its right edge
                    // moves by twice billWidth: 914 + 148 = 1062 at the 74 cap.
                    dateTimePickerCustomerBillDate.Size = new Size(Convert.ToInt32(126 * ratio) + billWidth, Convert.ToInt32(20 * ratio));
                    checkBoxCustomerFee.Location = new Point(Convert.ToInt32(651 * ratio) + billWidth, Convert.ToInt32(66 * ratio));
                    checkBoxCustomerBillFee.Location = new Point(Convert.ToInt32(651 * ratio) + billWidth, Convert.ToInt32(90 * ratio));
                    checkBoxCustomerLateFee.Location = new Point(Convert.ToInt32(651 * ratio) + billWidth, Convert.ToInt32(115 * ratio));
                    checkBoxCustomerNoVat.Location = new Point(Convert.ToInt32(651 * ratio) + billWidth, Convert.ToInt32(139 * ratio));
                    comboBoxCustomerFee.Location = new Point(Convert.ToInt32(812 * ratio) + billWidth, Convert.ToInt32(64 * ratio));
                    // Each fee combo also moves and grows by billWidth. Its right edge is
                    // therefore at 914 + 2 × billWidth, in line with the date picker above.
                    comboBoxCustomerFee.Size = new Size(Convert.ToInt32(102 * ratio) + billWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCustomerBillFee.Location = new Point(Convert.ToInt32(812 * ratio) + billWidth, Convert.ToInt32(88 * ratio));
                    comboBoxCustomerBillFee.Size = new Size(Convert.ToInt32(102 * ratio) + billWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCustomerLateFee.Location = new Point(Convert.ToInt32(812 * ratio) + billWidth, Convert.ToInt32(112 * ratio));
                    comboBoxCustomerLateFee.Size = new Size(Convert.ToInt32(102 * ratio) + billWidth, Convert.ToInt32(21 * ratio));

                    // tabPageMainCustomer.tabPageCustomer.tabControlCustomerExpanded
                    formSize = tabControlCustomer.Size;
                    // heightLeft is the space below the control's top inside its parent. The
                    // control takes that space minus a scaled 31 for the bottom margin and tab
                    // border. Its Location is not changed here, so only its height and width
                    // follow the window. The same pattern is used for every list and split
                    // container below.
                    location = tabControlCustomerExpanded.Location;
                    // Example: a tab control 624 high with the expanded tab control at Y 250 gives
                    // heightLeft 374. At ratio 1 the control then becomes 343 high.
                    heightLeft = formSize.Height - location.Y;
                    tabControlCustomerExpanded.Size = new Size(formSize.Width - Convert.ToInt32(24 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    // Controls on the expanded customer pages are sized from
                    // tabControlCustomerExpanded, so it must be resized first.
                    formSize = tabControlCustomerExpanded.Size;
                    // The free-text box fills its page, with 14 left for side borders and 32 for
                    // the tab header.
                    textBoxCustomerOther.Size = new Size(formSize.Width - Convert.ToInt32(14 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                    // The reference buttons are anchored to the expanded tab control's right edge,
                    // one column at width - 98 with rows 29 apart from Y 7.
                    buttonYourReferenceSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(7 * ratio));
                    buttonYourReferenceSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(36 * ratio));
                    buttonYourReferenceDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(65 * ratio));
                    buttonYourReferenceClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(94 * ratio));
                    // The reference list keeps a fixed width and only follows the height. The note
                    // box next to it takes the full extra width and extra height.
                    listViewYourReference.Size = new Size(Convert.ToInt32(310 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                    // The note box is sized from the raw extraWidth and extraHeight, not from the
                    // tab control's size. At extraWidth 240 and extraHeight 60 it is 630x78 at
                    // ratio 1.
                    textBoxYourReferenceOther.Size = new Size(Convert.ToInt32(390 * ratio) + extraWidth, Convert.ToInt32(18 * ratio) + extraHeight);
                    buttonCustomerTicketNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(7 * ratio));
                    // The ticket list leaves 112 on the right for the single new-ticket button
                    // column at width - 98.
                    listViewTicket.Size = new Size(formSize.Width - Convert.ToInt32(112 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                    // The two group boxes share the extra width equally. The second one's left
                    // edge moves by the same halfWidth that the first one grows by, so they never
                    // overlap.
                    groupBoxCustomerGroups.Size = new Size(Convert.ToInt32(429 * ratio) + halfWidth, formSize.Height - Convert.ToInt32(32 * ratio));
                    // Each list inside a customer-group box is 12 narrower and 25 shorter than its
                    // group box. It grows by the same halfWidth, so the margins stay the same.
                    listViewCustomerGroups.Size = new Size(Convert.ToInt32(417 * ratio) + halfWidth, formSize.Height - Convert.ToInt32(57 * ratio));
                    groupBoxCustomerGroupsOther.Location = new Point(Convert.ToInt32(438 * ratio) + halfWidth, Convert.ToInt32(3 * ratio));
                    groupBoxCustomerGroupsOther.Size = new Size(Convert.ToInt32(376 * ratio) + halfWidth, formSize.Height - Convert.ToInt32(32 * ratio));
                    textBoxCustomerGroups.Size = new Size(Convert.ToInt32(364 * ratio) + halfWidth, formSize.Height - Convert.ToInt32(57 * ratio));
                    // The group add button sits in the right-hand button column of the expanded
                    // tab control.
                    buttonCustomerGroupAdd.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(7 * ratio));
                    // The overview and file lists each fill their whole page with the same insets
                    // as the free-text box.
                    listViewCustomerOverview.Size = new Size(formSize.Width - Convert.ToInt32(14 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                    listViewCustomerFiles.Size = new Size(formSize.Width - Convert.ToInt32(14 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));

                    // tabPageMainCustomer.tabPageCustomer.tabControlCustomerExpanded.tabPageCustomerSale
                    if (tabControlCustomerExpanded.SelectedTab == tabPageCustomerSale || allTabs == doTabs)
                    {
                        // A quarter of the extra width, capped at 60 scaled pixels. It is spread
                        // over three columns: the category column grows by 2 × saleWidth, the date
                        // column grows by 1 × saleWidth and moves by 2 × saleWidth, and the note
                        // box starts 3 × saleWidth further right. With extraWidth 240 at ratio 1,
                        // saleWidth is 60, so the note box starts at 745 + 180 = 925.
                        int saleWidth = extraWidth / 4;
                        if (saleWidth > Convert.ToInt32(60 * ratio)) saleWidth = Convert.ToInt32(60 * ratio);
                        formSize = tabControlCustomerExpanded.Size;
                        // The mobile group box keeps a fixed width and follows only the height.
                        // All the sale-page extra width goes to the columns to its right.
                        groupBoxCustomerMobile.Size = new Size(Convert.ToInt32(168 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                        groupBoxCustomerCategory.Size = new Size(Convert.ToInt32(209 * ratio) + saleWidth * 2, formSize.Height - Convert.ToInt32(32 * ratio));
                        comboBoxCustomerColorCode.Size = new Size(Convert.ToInt32(119 * ratio) + saleWidth * 2, Convert.ToInt32(21 * ratio));
                        comboBoxCustomerAssignedReference.Size = new Size(Convert.ToInt32(119 * ratio) + saleWidth * 2, Convert.ToInt32(21 * ratio));
                        groupBoxCustomerDateTime.Size = new Size(Convert.ToInt32(347 * ratio) + saleWidth, formSize.Height - Convert.ToInt32(32 * ratio));
                        // The date group box starts where the widened category box ends: both move
                        // by 2 × saleWidth. At saleWidth 60 its X is 392 + 120 = 512.
                        groupBoxCustomerDateTime.Location = new Point(Convert.ToInt32(392 * ratio) + saleWidth * 2, Convert.ToInt32(3 * ratio));
                        dateTimePickerCustomerDateFrom.Size = new Size(Convert.ToInt32(145 * ratio) + saleWidth, Convert.ToInt32(20 * ratio));
                        // The time pickers sit right of the date pickers, which grew by saleWidth.
                        // They shift by that same amount so the two do not overlap.
                        dateTimePickerCustomerDateTimeFrom.Location = new Point(Convert.ToInt32(252 * ratio) + saleWidth, Convert.ToInt32(16 * ratio));
                        dateTimePickerCustomerDateTo.Size = new Size(Convert.ToInt32(145 * ratio) + saleWidth, Convert.ToInt32(20 * ratio));
                        dateTimePickerCustomerDateTimeTo.Location = new Point(Convert.ToInt32(252 * ratio) + saleWidth, Convert.ToInt32(42 * ratio));
                        groupBoxCustomerListNote.Location = new Point(Convert.ToInt32(745 * ratio) + saleWidth * 3, Convert.ToInt32(3 * ratio));
                        // The note box is placed first. Its width is then whatever remains to the
                        // right edge of the expanded tab control minus 12, so it takes up any
                        // width the capped columns leave unused.
                        location = groupBoxCustomerListNote.Location;
                        // noteWidth is measured from the note box's new X to the right edge of the
                        // expanded tab control. A wider window therefore widens the note box
                        // beyond the capped columns.
                        int noteWidth = formSize.Width - location.X;
                        groupBoxCustomerListNote.Size = new Size(noteWidth - Convert.ToInt32(12 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                        // The text box fills its group box, so it has to be sized after the group
                        // box.
                        formSize = groupBoxCustomerListNote.Size;
                        textBoxCustomerListNote.Size = new Size(formSize.Width - Convert.ToInt32(12 * ratio), formSize.Height - Convert.ToInt32(25 * ratio));
                    }
                }
                // tabPageMainCustomer.tabPageCustomerList
                if (tabControlCustomer.SelectedTab == tabPageCustomerList || allTabs == doTabs)
                {
                    formSize = tabControlCustomer.Size;
                    // The search box takes the width left next to groupBoxCustomerList, whose own
                    // size is not changed here. Its buttons are then anchored to the search box's
                    // new right edge.
                    int searchWidth = formSize.Width - groupBoxCustomerList.Size.Width;
                    groupBoxCustomerSearch.Size = new Size(searchWidth - Convert.ToInt32(25 * ratio), Convert.ToInt32(123 * ratio));
                    formSize = groupBoxCustomerSearch.Size;
                    // The three search buttons are placed from the search box's new width, so they
                    // must follow the resize above: search at width - 95, clear at width - 186,
                    // groups at width - 114 on the top row.
                    buttonCustomerListSearch.Location = new Point(formSize.Width - Convert.ToInt32(95 * ratio), Convert.ToInt32(94 * ratio));
                    buttonCustomerListSearchClear.Location = new Point(formSize.Width - Convert.ToInt32(186 * ratio), Convert.ToInt32(94 * ratio));
                    buttonCustomerListGroups.Location = new Point(formSize.Width - Convert.ToInt32(114 * ratio), Convert.ToInt32(12 * ratio));

                    formSize = tabControlCustomer.Size;
                    location = tabControlCustomerList.Location;
                    // Same fill pattern as the expanded customer tab control: the remaining height
                    // below the control, minus 31.
                    heightLeft = formSize.Height - location.Y;
                    tabControlCustomerList.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = tabControlCustomerList.Size;
                    // The list view and the data grid get the same size, so whichever one is
                    // visible on the list page fills it.
                    listViewCustomerList.Size = new Size(formSize.Width - Convert.ToInt32(17 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                    dataGridViewCustomer.Size = new Size(formSize.Width - Convert.ToInt32(17 * ratio), formSize.Height - Convert.ToInt32(32 * ratio));
                    // The search combos may grow by up to 160 scaled pixels of extra width.
                    int listWidth = extraWidth;
                    if (extraWidth > Convert.ToInt32(160 * ratio)) listWidth = Convert.ToInt32(160 * ratio);
                    comboBoxCustomerSearchGroup.Size = new Size(Convert.ToInt32(86 * ratio) + listWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCustomerSearchAssignedReference.Size = new Size(Convert.ToInt32(86 * ratio) + listWidth, Convert.ToInt32(21 * ratio));
                }
            }
            // tabPageMainTemplate
            if (tabControlMain.SelectedTab == tabPageTemplate || allTabs == doTabs)
            {
                // tabPageMainTemplate.tabPageTemplateService
                if (tabControlTemplate.SelectedTab == tabPageTemplateService || allTabs == doTabs)
                {
                    // Template pages anchor their buttons to tabControlTemplate's width and size
                    // their list to fill the remaining height.
                    formSize = tabControlTemplate.Size;
                    // The four template-service buttons form one column at width - 98, in the
                    // usual 29-pixel rows from Y 6.
                    buttonTemplateServiceSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonTemplateServiceSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonTemplateServiceDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonTemplateServiceClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    // A fifth button in the template-service column, at row 122.
                    buttonOrderServiceStock.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(122 * ratio));

                    location = listViewTemplateService.Location;
                    // The template list fills the height below its own top, in the same way as the
                    // customer lists.
                    heightLeft = formSize.Height - location.Y;
                    listViewTemplateService.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                }
                // tabPageMainTemplate.tabPageTemplateAgreement
                if (tabControlTemplate.SelectedTab == tabPageTemplateAgreement || allTabs == doTabs)
                {
                    // priceWidth is a short, so the cap is compared and stored as a short.
                    short priceWidth = (short)extraWidth;
                    // The agreement price grid may grow by at most 116 scaled pixels. The name
                    // column widens by priceWidth. Every price column to its right and its heading
                    // moves by the same amount, so the headings stay above their boxes.
                    if (priceWidth > Convert.ToInt32(116 * ratio)) priceWidth = (short)Convert.ToInt32(116 * ratio);
                    // The price group box grows by exactly priceWidth, the amount the name column
                    // widens. Its right margin after the last price column therefore stays the
                    // same.
                    groupBoxTemplateAgreementPrice.Size = new Size(Convert.ToInt32(361 * ratio) + priceWidth, Convert.ToInt32(182 * ratio));

                    // The headings move with their columns: the monthly heading over the column at
                    // 103, period at 186 and annual at 272, each plus priceWidth.
                    labelTemplateAgreementPrice.Location = new Point(Convert.ToInt32(100 * ratio) + priceWidth, Convert.ToInt32(16 * ratio));
                    labelTemplateAgreementMonthlyPrice.Location = new Point(Convert.ToInt32(100 * ratio) + priceWidth, Convert.ToInt32(32 * ratio));
                    labelTemplateAgreementPeriodPrice.Location = new Point(Convert.ToInt32(186 * ratio) + priceWidth, Convert.ToInt32(32 * ratio));
                    labelTemplateAgreementAnnualPrice.Location = new Point(Convert.ToInt32(272 * ratio) + priceWidth, Convert.ToInt32(32 * ratio));

                    // Only the name boxes grow. The price boxes keep their width and just move
                    // right by priceWidth.
                    textBoxTemplateAgreementPriceName1.Size = new Size(Convert.ToInt32(71 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxTemplateAgreementPriceName2.Size = new Size(Convert.ToInt32(71 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxTemplateAgreementPriceName3.Size = new Size(Convert.ToInt32(71 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxTemplateAgreementPriceName4.Size = new Size(Convert.ToInt32(71 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxTemplateAgreementPriceName5.Size = new Size(Convert.ToInt32(71 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));

                    // Five rows, 26 scaled pixels apart starting at 48, in three columns at 103,
                    // 189 and 275 (86 apart). Changing one column's X means changing its heading
                    // label too.
                    textBoxTemplateAgreementMonthlyPrice1.Location = new Point(Convert.ToInt32(103 * ratio) + priceWidth, Convert.ToInt32(48 * ratio));
                    textBoxTemplateAgreementMonthlyPrice2.Location = new Point(Convert.ToInt32(103 * ratio) + priceWidth, Convert.ToInt32(74 * ratio));
                    textBoxTemplateAgreementMonthlyPrice3.Location = new Point(Convert.ToInt32(103 * ratio) + priceWidth, Convert.ToInt32(100 * ratio));
                    textBoxTemplateAgreementMonthlyPrice4.Location = new Point(Convert.ToInt32(103 * ratio) + priceWidth, Convert.ToInt32(126 * ratio));
                    textBoxTemplateAgreementMonthlyPrice5.Location = new Point(Convert.ToInt32(103 * ratio) + priceWidth, Convert.ToInt32(152 * ratio));
                    textBoxTemplateAgreementPeriodPrice1.Location = new Point(Convert.ToInt32(189 * ratio) + priceWidth, Convert.ToInt32(48 * ratio));
                    textBoxTemplateAgreementPeriodPrice2.Location = new Point(Convert.ToInt32(189 * ratio) + priceWidth, Convert.ToInt32(74 * ratio));
                    textBoxTemplateAgreementPeriodPrice3.Location = new Point(Convert.ToInt32(189 * ratio) + priceWidth, Convert.ToInt32(100 * ratio));
                    textBoxTemplateAgreementPeriodPrice4.Location = new Point(Convert.ToInt32(189 * ratio) + priceWidth, Convert.ToInt32(126 * ratio));
                    textBoxTemplateAgreementPeriodPrice5.Location = new Point(Convert.ToInt32(189 * ratio) + priceWidth, Convert.ToInt32(152 * ratio));
                    textBoxTemplateAgreementPrice1.Location = new Point(Convert.ToInt32(275 * ratio) + priceWidth, Convert.ToInt32(48 * ratio));
                    textBoxTemplateAgreementPrice2.Location = new Point(Convert.ToInt32(275 * ratio) + priceWidth, Convert.ToInt32(74 * ratio));
                    textBoxTemplateAgreementPrice3.Location = new Point(Convert.ToInt32(275 * ratio) + priceWidth, Convert.ToInt32(100 * ratio));
                    textBoxTemplateAgreementPrice4.Location = new Point(Convert.ToInt32(275 * ratio) + priceWidth, Convert.ToInt32(126 * ratio));
                    textBoxTemplateAgreementPrice5.Location = new Point(Convert.ToInt32(275 * ratio) + priceWidth, Convert.ToInt32(152 * ratio));

                    formSize = tabControlTemplate.Size;
                    // formSize is read again here. When only this tab is laid out it was last set
                    // elsewhere, and it must hold tabControlTemplate's size before the buttons are
                    // anchored.
                    buttonTemplateAgreementSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonTemplateAgreementSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonTemplateAgreementDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonTemplateAgreementClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));

                    // The agreement list fills the remaining height of the template tab control.
                    location = listViewTemplateAgreement.Location;
                    heightLeft = formSize.Height - location.Y;
                    listViewTemplateAgreement.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                }
                // tabPageMainTemplate.tabPageTemplateFee
                if (tabControlTemplate.SelectedTab == tabPageTemplateFee || allTabs == doTabs)
                {
                    // The fee page repeats the service page layout: one four-button column and a
                    // list that fills the rest.
                    formSize = tabControlTemplate.Size;
                    buttonTemplateFeeSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonTemplateFeeSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonTemplateFeeDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonTemplateFeeClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));

                    location = listViewTemplateFee.Location;
                    heightLeft = formSize.Height - location.Y;
                    listViewTemplateFee.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                }
            }
            // tabPageMainOrder
            if (tabControlMain.SelectedTab == tabPageOrder || allTabs == doTabs)
            {
                // Half of the extra width, capped at 150 scaled pixels. It is shared by the
                // service, agreement and fee order pages, which all use the same customer column
                // width.
                int halfWidth = extraWidth / 2;
                short orderWidth = (short)halfWidth;
                // Example: extraWidth 240 gives halfWidth 120, below the 150 cap at ratio 1, so
                // orderWidth is 120. The order pages then grow their customer columns by 120.
                if (orderWidth > Convert.ToInt32(150 * ratio)) orderWidth = (short)Convert.ToInt32(150 * ratio);

                // tabPageMainOrder.tabPageOrderService
                if (tabControlOrder.SelectedTab == tabPageOrderService || allTabs == doTabs)
                {
                    // The order-page buttons are anchored to tabControlTemplate's width. It equals
                    // tabControlOrder's width because both got the same inset from the form size.
                    formSize = tabControlTemplate.Size;
                    buttonOrderServiceAdd.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonOrderServiceChange.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonOrderServiceDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonOrderServiceClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonOrderServiceNote.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(122 * ratio));
                    buttonOrderServiceOffer.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(151 * ratio));
                    buttonOrderServiceCopy.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(180 * ratio));

                    // This size is overwritten a few lines below with orderWidth instead of
                    // extraWidth. The later assignment is the one that remains.
                    groupBoxOrderService.Size = new Size(Convert.ToInt32(490 * ratio) + extraWidth, Convert.ToInt32(207 * ratio));
                    // The customer group box grows by orderWidth. The order group box to its right
                    // starts at 352 + orderWidth, so both stay 12 scaled pixels apart.
                    groupBoxOrderServiceCustomer.Size = new Size(Convert.ToInt32(340 * ratio) + orderWidth, Convert.ToInt32(126 * ratio));
                    // The customer combos and the customer group box all grow by orderWidth, so
                    // the combos keep their margin inside the box.
                    comboBoxOrderServiceCustomerNumber.Size = new Size(Convert.ToInt32(132 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderServiceOrganisationNumber.Size = new Size(Convert.ToInt32(132 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderServiceCustomerName.Size = new Size(Convert.ToInt32(204 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderServiceYourReference.Size = new Size(Convert.ToInt32(204 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    // The customer search button moves right by orderWidth, the same amount the
                    // combos grew, so it stays right of them.
                    buttonOrderServiceSearchCustomer.Location = new Point(Convert.ToInt32(268 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    groupBoxOrderServiceBillMonitor.Size = new Size(Convert.ToInt32(340 * ratio) + orderWidth, Convert.ToInt32(75 * ratio));

                    // Position
                    groupBoxOrderService.Location = new Point(Convert.ToInt32(352 * ratio) + orderWidth, Convert.ToInt32(55 * ratio));
                    // This is the final width, 490 + orderWidth. With orderWidth 120 at ratio 1 it
                    // is 610, starting at X 472.
                    groupBoxOrderService.Size = new Size(Convert.ToInt32(490 * ratio) + orderWidth, Convert.ToInt32(207 * ratio));
                    comboBoxOrderServiceNumber.Size = new Size(Convert.ToInt32(108 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderServiceName.Size = new Size(Convert.ToInt32(187 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderServiceOurReference.Size = new Size(Convert.ToInt32(206 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderServiceCampaign.Size = new Size(Convert.ToInt32(206 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderServiceSupplier.Size = new Size(Convert.ToInt32(206 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    // The template search button follows the widened number combo by moving right
                    // by orderWidth.
                    buttonOrderServiceTemplateSearch.Location = new Point(Convert.ToInt32(213 * ratio) + orderWidth, Convert.ToInt32(18 * ratio));
                    textBoxOrderServiceDescription.Size = new Size(Convert.ToInt32(383 * ratio) + orderWidth, Convert.ToInt32(20 * ratio));

                    // Price
                    labelOrderServicePrice.Location = new Point(Convert.ToInt32(313 * ratio) + orderWidth, Convert.ToInt32(19 * ratio));
                    labelOrderServiceToralPrice.Location = new Point(Convert.ToInt32(313 * ratio) + orderWidth, Convert.ToInt32(39 * ratio));
                    labelOrderServiceDiscount.Location = new Point(Convert.ToInt32(313 * ratio) + orderWidth, Convert.ToInt32(65 * ratio));
                    labelOrderServiceCurrency.Location = new Point(Convert.ToInt32(313 * ratio) + orderWidth, Convert.ToInt32(91 * ratio));
                    labelOrderServiceVat.Location = new Point(Convert.ToInt32(313 * ratio) + orderWidth, Convert.ToInt32(117 * ratio));
                    labelOrderServiceReference.Location = new Point(Convert.ToInt32(311 * ratio) + orderWidth, Convert.ToInt32(146 * ratio));
                    textBoxOrderServicePrice.Location = new Point(Convert.ToInt32(393 * ratio) + orderWidth, Convert.ToInt32(16 * ratio));
                    textBoxOrderServiceTotalPrice.Location = new Point(Convert.ToInt32(393 * ratio) + orderWidth, Convert.ToInt32(39 * ratio));
                    comboBoxOrderServiceDiscount.Location = new Point(Convert.ToInt32(392 * ratio) + orderWidth, Convert.ToInt32(65 * ratio));
                    textBoxOrderServiceCurrency.Location = new Point(Convert.ToInt32(392 * ratio) + orderWidth, Convert.ToInt32(91 * ratio));
                    textBoxOrderServiceVat.Location = new Point(Convert.ToInt32(392 * ratio) + orderWidth, Convert.ToInt32(114 * ratio));
                    textBoxOrderServiceReference.Location = new Point(Convert.ToInt32(391 * ratio) + orderWidth, Convert.ToInt32(143 * ratio));

                    // Item
                    formSize = tabControlOrder.Size;
                    // The item split container fills tabControlOrder below its own top, less 20 in
                    // width and 31 in height.
                    location = splitContainer9.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer9.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = splitContainer9.Size;
                    // The search group box spans the split container less 10. Its two buttons are
                    // placed from its new width at - 205 and - 94.
                    groupBoxTemplateServiceSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxTemplateServiceSearch.Size;
                    buttonOrderServiceAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                    buttonOrderServiceSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));

                    // The split container's panels are laid out by this helper. It must run after
                    // splitContainer9 has its new size, so the panels follow the outer size.
                    ResizeOrderServiceSplitContainer();
                }
                // tabPageMainOrder.tabPageOrderAgreement
                if (tabControlOrder.SelectedTab == tabPageOrderAgreement || allTabs == doTabs)
                {
                    // As on the service page, the agreement buttons use tabControlTemplate's
                    // width, which equals tabControlOrder's.
                    formSize = tabControlTemplate.Size;
                    buttonOrderAgreementAdd.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonOrderAgreementSaveChange.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonOrderAgreementDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonOrderAgreementClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonOrderAgreementNote.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(122 * ratio));
                    buttonOrderAgreementOffer.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(151 * ratio));
                    buttonOrderAgreementCopy.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(180 * ratio));
                    // This width, based on extraWidth, is replaced further down by the one based
                    // on orderWidth, which is the size that remains.
                    groupBoxOrderAgreement.Size = new Size(Convert.ToInt32(490 * ratio) + extraWidth, Convert.ToInt32(299 * ratio));

                    // One sixth of the extra width, with two caps. The date boxes may grow by 23
                    // and the change button by 32. The button's X adds 2 × dateWidth because both
                    // date boxes before it have grown. With extraWidth 240 at ratio 1: dateWidth
                    // is 23, dateButtonWidth is 32, and the button sits at 229 + 46 = 275.
                    int dateWidth = extraWidth / 6;
                    // dateButtonWidth copies the uncapped sixth before dateWidth is capped, so the
                    // two can have different caps.
                    int dateButtonWidth = dateWidth;
                    if (dateWidth > Convert.ToInt32(23 * ratio)) dateWidth = Convert.ToInt32(23 * ratio);
                    if (dateButtonWidth > Convert.ToInt32(32 * ratio)) dateButtonWidth = Convert.ToInt32(32 * ratio);
                    textBoxOrderAgreementStart.Size = new Size(Convert.ToInt32(65 * ratio) + dateWidth, Convert.ToInt32(20 * ratio));
                    // The end-date label and box move right by one dateWidth, the growth of the
                    // start box before them.
                    labelOrderAgreementEndDate.Location = new Point(Convert.ToInt32(151 * ratio) + dateWidth, Convert.ToInt32(21 * ratio));
                    textBoxOrderAgreementEnd.Size = new Size(Convert.ToInt32(65 * ratio) + dateWidth, Convert.ToInt32(20 * ratio));
                    textBoxOrderAgreementEnd.Location = new Point(Convert.ToInt32(160 * ratio) + dateWidth, Convert.ToInt32(18 * ratio));
                    buttonOrderAgreementDateChange.Location = new Point(dateWidth * 2 + Convert.ToInt32(229 * ratio), Convert.ToInt32(17 * ratio));
                    buttonOrderAgreementDateChange.Size = new Size(Convert.ToInt32(43 * ratio) + dateButtonWidth, Convert.ToInt32(23 * ratio));
                    // dateWidth is reused for the bill-date button, with half of the extra width
                    // capped at 32. Its earlier value is no longer needed at this point.
                    dateWidth = halfWidth;
                    // Example: halfWidth 120 is capped to 32 at ratio 1, so the bill-date button
                    // is 75 wide.
                    if (dateWidth > Convert.ToInt32(32 * ratio)) dateWidth = Convert.ToInt32(32 * ratio);
                    buttonOrderAgreementBillDateChange.Size = new Size(Convert.ToInt32(43 * ratio) + dateWidth, Convert.ToInt32(23 * ratio));

                    // The customer column on the agreement page grows by the same orderWidth as on
                    // the service page.
                    groupBoxOrderAgreementCustomer.Size = new Size(Convert.ToInt32(340 * ratio) + orderWidth, Convert.ToInt32(126 * ratio));
                    comboBoxOrderAgreementCustomerNumber.Size = new Size(Convert.ToInt32(132 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderAgreementOrganisationNumber.Size = new Size(Convert.ToInt32(132 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderAgreementCustomerName.Size = new Size(Convert.ToInt32(204 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderAgreementYourReference.Size = new Size(Convert.ToInt32(204 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    buttonOrderAgreementSearchCustomer.Location = new Point(Convert.ToInt32(268 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    groupBoxOrderAgreementBill.Size = new Size(Convert.ToInt32(340 * ratio) + orderWidth, Convert.ToInt32(165 * ratio));
                    // Position
                    groupBoxOrderAgreement.Location = new Point(Convert.ToInt32(352 * ratio) + orderWidth, Convert.ToInt32(55 * ratio));
                    groupBoxOrderAgreement.Size = new Size(Convert.ToInt32(490 * ratio) + orderWidth, Convert.ToInt32(299 * ratio));
                    comboBoxOrderAgreementNumber.Size = new Size(Convert.ToInt32(105 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderAgreementName.Size = new Size(Convert.ToInt32(183 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderAgreementOurReference.Size = new Size(Convert.ToInt32(183 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderAgreementCampaign.Size = new Size(Convert.ToInt32(206 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderAgreementSupplier.Size = new Size(Convert.ToInt32(206 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    buttonOrderAgreementSearchTemplate.Location = new Point(Convert.ToInt32(196 * ratio) + orderWidth, Convert.ToInt32(43 * ratio));
                    textBoxOrderAgreementDescription.Size = new Size(Convert.ToInt32(400 * ratio) + orderWidth, Convert.ToInt32(20 * ratio));
                    // Price
                    labelOrderAgreementPerMonth.Location = new Point(Convert.ToInt32(276 * ratio) + orderWidth, Convert.ToInt32(32 * ratio));
                    labelOrderAgreementPerYear.Location = new Point(Convert.ToInt32(276 * ratio) + orderWidth, Convert.ToInt32(52 * ratio));
                    labelOrderAgreementPerPeriod.Location = new Point(Convert.ToInt32(276 * ratio) + orderWidth, Convert.ToInt32(73 * ratio));
                    labelOrderAgreementDiscount.Location = new Point(Convert.ToInt32(276 * ratio) + orderWidth, Convert.ToInt32(97 * ratio));
                    labelOrderAgreementCurrency.Location = new Point(Convert.ToInt32(276 * ratio) + orderWidth, Convert.ToInt32(123 * ratio));
                    labelOrderAgreementVat.Location = new Point(Convert.ToInt32(276 * ratio) + orderWidth, Convert.ToInt32(147 * ratio));
                    checkBoxOrderAgreementRenew.Location = new Point(Convert.ToInt32(279 * ratio) + orderWidth, Convert.ToInt32(168 * ratio));
                    checkBoxOrderAgreementUpdatePrice.Location = new Point(Convert.ToInt32(279 * ratio) + orderWidth, Convert.ToInt32(191 * ratio));
                    // The two price columns, at 343 and 417 plus orderWidth, each have a heading
                    // label placed a few pixels left of its boxes.
                    labelPrice.Location = new Point(Convert.ToInt32(340 * ratio) + orderWidth, Convert.ToInt32(13 * ratio));
                    labelOrderAgreementTotalPrice.Location = new Point(Convert.ToInt32(414 * ratio) + orderWidth, Convert.ToInt32(13 * ratio));
                    textBoxOrderAgreementMonthlyPrice.Location = new Point(Convert.ToInt32(343 * ratio) + orderWidth, Convert.ToInt32(29 * ratio));
                    textBoxOrderAgreementPrice.Location = new Point(Convert.ToInt32(343 * ratio) + orderWidth, Convert.ToInt32(49 * ratio));
                    textBoxOrderAgreementPeriodPrice.Location = new Point(Convert.ToInt32(343 * ratio) + orderWidth, Convert.ToInt32(69 * ratio));
                    comboBoxOrderAgreementDiscount.Location = new Point(Convert.ToInt32(343 * ratio) + orderWidth, Convert.ToInt32(94 * ratio));
                    textBoxOrderAgreementCurrency.Location = new Point(Convert.ToInt32(343 * ratio) + orderWidth, Convert.ToInt32(120 * ratio));
                    textBoxOrderAgreementVat.Location = new Point(Convert.ToInt32(343 * ratio) + orderWidth, Convert.ToInt32(144 * ratio));
                    textBoxOrderAgreementMonthlyTotalPrice.Location = new Point(Convert.ToInt32(417 * ratio) + orderWidth, Convert.ToInt32(29 * ratio));
                    textBoxOrderAgreementTotalPrice.Location = new Point(Convert.ToInt32(417 * ratio) + orderWidth, Convert.ToInt32(49 * ratio));
                    textBoxOrderAgreementPeriodTotalPrice.Location = new Point(Convert.ToInt32(417 * ratio) + orderWidth, Convert.ToInt32(69 * ratio));
                    // The reference label and box at the bottom of the agreement box also move by
                    // orderWidth.
                    labelOrderAgreementReference.Location = new Point(Convert.ToInt32(294 * ratio) + orderWidth, Convert.ToInt32(249 * ratio));
                    textBoxOrderAgreementReference.Location = new Point(Convert.ToInt32(376 * ratio) + orderWidth, Convert.ToInt32(246 * ratio));
                    // Item
                    formSize = tabControlOrder.Size;
                    // The agreement item split container is sized from tabControlOrder in the same
                    // way as splitContainer9 on the service page.
                    location = splitContainer8.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer8.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = splitContainer8.Size;
                    groupBoxOrderAgreementSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxOrderAgreementSearch.Size;
                    buttonOrderAgreementAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                    buttonOrderAgreementSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));

                    // The helper runs after splitContainer8 has its final size.
                    ResizeOrderAgreementSplitContainer();
                }
                // tabPageMainOrder.tabPageOrderFee
                if (tabControlOrder.SelectedTab == tabPageOrderFee || allTabs == doTabs)
                {
                    // The fee-order buttons also use tabControlTemplate's width, in one column of
                    // five rows.
                    formSize = tabControlTemplate.Size;
                    buttonOrderFeeSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonOrderFeeSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonOrderFeeDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonOrderFeeClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonOrderFeeNote.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(122 * ratio));
                    // This width, based on margin, is replaced after the next block by the one
                    // based on orderWidth. The follow-up group box keeps its margin-based width.
                    groupBoxOrderFee.Size = new Size(Convert.ToInt32(490 * ratio) + margin, Convert.ToInt32(108 * ratio));
                    groupBoxOrderFeeCustomer.Size = new Size(Convert.ToInt32(340 * ratio) + orderWidth, Convert.ToInt32(108 * ratio));
                    comboBoxOrderFeeCustomerNumber.Size = new Size(Convert.ToInt32(132 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderFeeOrganisationNumber.Size = new Size(Convert.ToInt32(132 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderFeeCustomerName.Size = new Size(Convert.ToInt32(204 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    buttonOrderFeeSearchCustomer.Location = new Point(Convert.ToInt32(268 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    // The follow-up group box grows by margin, the form width over 1003. At form
                    // width 1203 and ratio 1 it is 836 + 200 = 1036 wide.
                    groupBoxOrderFeeFollowUp.Size = new Size(Convert.ToInt32(836 * ratio) + margin, Convert.ToInt32(51 * ratio));

                    // The fee box's final position and width use orderWidth, so it sits 12 scaled
                    // pixels right of the widened customer box.
                    groupBoxOrderFee.Location = new Point(Convert.ToInt32(352 * ratio) + orderWidth, Convert.ToInt32(55 * ratio));
                    groupBoxOrderFee.Size = new Size(Convert.ToInt32(490 * ratio) + orderWidth, Convert.ToInt32(108 * ratio));
                    comboBoxOrderFeeNumber.Size = new Size(Convert.ToInt32(104 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    comboBoxOrderFeeName.Size = new Size(Convert.ToInt32(183 * ratio) + orderWidth, Convert.ToInt32(21 * ratio));
                    textBoxOrderFeeDescription.Size = new Size(Convert.ToInt32(383 * ratio) + orderWidth, Convert.ToInt32(20 * ratio));
                    buttonOrderFeeSearchTemplate.Location = new Point(Convert.ToInt32(209 * ratio) + orderWidth, Convert.ToInt32(18 * ratio));
                    // The two fee check boxes and the price, currency and VAT fields all move by
                    // orderWidth with the box.
                    checkBoxOrderFeeBill.Location = new Point(Convert.ToInt32(297 * ratio) + orderWidth, Convert.ToInt32(15 * ratio));
                    checkBoxOrderFeeInterest.Location = new Point(Convert.ToInt32(297 * ratio) + orderWidth, Convert.ToInt32(36 * ratio));
                    labelOrderFeePrice.Location = new Point(Convert.ToInt32(376 * ratio) + orderWidth, Convert.ToInt32(16 * ratio));
                    labelOrderFeeCurrency.Location = new Point(Convert.ToInt32(376 * ratio) + orderWidth, Convert.ToInt32(37 * ratio));
                    labelOrderFeeVat.Location = new Point(Convert.ToInt32(350 * ratio) + orderWidth, Convert.ToInt32(60 * ratio));
                    textBoxOrderFeePrice.Location = new Point(Convert.ToInt32(426 * ratio) + orderWidth, Convert.ToInt32(13 * ratio));
                    textBoxOrderFeeCurrency.Location = new Point(Convert.ToInt32(426 * ratio) + orderWidth, Convert.ToInt32(34 * ratio));
                    textBoxOrderFeeVat.Location = new Point(Convert.ToInt32(394 * ratio) + orderWidth, Convert.ToInt32(57 * ratio));

                    // Item
                    formSize = tabControlOrder.Size;
                    // The fee item split container fills tabControlOrder below its own top, like
                    // the other order pages.
                    location = splitContainer7.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer7.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = splitContainer7.Size;
                    groupBoxOrderFeeSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxOrderFeeSearch.Size;
                    buttonOrderFeeAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                    buttonOrderFeeSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));

                    // The helper runs after splitContainer7 has its final size.
                    ResizeOrderFeeSplitContainer();
                }
            }
            // tabPageMainBill
            if (tabControlMain.SelectedTab == tabPageMainBill || allTabs == doTabs)
            {
                // tabPageMainBill.tabPageBill
                if (tabControlBill.SelectedTab == tabPageBill || allTabs == doTabs)
                {
                    // Half of the extra width is split into two capped shares. leftWidth, at most
                    // 60, widens the customer column. priceWidth, at most 30, widens the price
                    // column. The date and status column moves by both, and the group box grows by
                    // both. With extraWidth 240 at ratio 1, the bill box becomes 741 + 30 + 60 =
                    // 831 wide.
                    short halfWidth = (short)(extraWidth / 2);
                    short leftWidth = halfWidth;
                    if (leftWidth > Convert.ToInt32(60 * ratio)) leftWidth = (short)Convert.ToInt32(60 * ratio);
                    short priceWidth = halfWidth;
                    if (priceWidth > Convert.ToInt32(30 * ratio)) priceWidth = (short)Convert.ToInt32(30 * ratio);
                    groupBoxBill.Size = new Size(Convert.ToInt32(741 * ratio) + priceWidth + leftWidth, Convert.ToInt32(224 * ratio));
                    // The customer fields widen by leftWidth. At extraWidth 240 and ratio 1 they
                    // become 216 wide, and the OCR box 160.
                    textBoxBillCustomerBillNumber.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillCustomerName.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillCustomerNumber.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillOrganisationNumber.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillCustomerOCR.Size = new Size(Convert.ToInt32(100 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    comboBoxBillTerms.Size = new Size(Convert.ToInt32(142 * ratio) + leftWidth, Convert.ToInt32(21 * ratio));
                    comboBoxBillDeliveryTerms.Size = new Size(Convert.ToInt32(142 * ratio) + leftWidth, Convert.ToInt32(21 * ratio));
                    // The OCR button moves right by leftWidth to stay beside the widened OCR box.
                    buttonBillOCR.Location = new Point(Convert.ToInt32(213 * ratio) + leftWidth, Convert.ToInt32(102 * ratio));
                    // The amount labels and boxes start after the widened customer column, so they
                    // shift only by leftWidth. Their width is then set from priceWidth.
                    labelBoxBillTotalPriceExcl.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(14 * ratio));
                    labelBillVat.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(36 * ratio));
                    labelBillRound.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(58 * ratio));
                    labelBillTotalPriceIncl.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(80 * ratio));
                    labelBillCreditPrice.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(102 * ratio));
                    labelBillTotalPriceFee.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(124 * ratio));
                    labelBillTotalPriceFinal.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(146 * ratio));
                    labelBillAmountPaid.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(169 * ratio));
                    labelBillAmountRemain.Location = new Point(Convert.ToInt32(269 * ratio) + leftWidth, Convert.ToInt32(191 * ratio));
                    // The amount boxes shift by leftWidth only. The widths set just below then add
                    // priceWidth, so their right edges move by leftWidth + priceWidth.
                    textBoxBillTotalPrice.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(13 * ratio));
                    textBoxBillVat.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(35 * ratio));
                    textBoxBillRound.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(57 * ratio));
                    textBoxBillTotalPriceIncl.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(79 * ratio));
                    textBoxBillTotalPriceCredit.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(101 * ratio));
                    textBoxBillTotalPriceFee.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(123 * ratio));
                    textBoxBillTotalPriceFinal.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(145 * ratio));
                    textBoxBillAmountPaid.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(168 * ratio));
                    textBoxBillAmountRemain.Location = new Point(Convert.ToInt32(432 * ratio) + leftWidth, Convert.ToInt32(190 * ratio));
                    // With priceWidth 30 at ratio 1, every amount box is 75 wide.
                    textBoxBillTotalPrice.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillVat.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillRound.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillTotalPriceIncl.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillTotalPriceCredit.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillTotalPriceFee.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillTotalPriceFinal.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillAmountPaid.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillAmountRemain.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    // Everything after the price column shifts by leftWidth + priceWidth.
                    checkBoxBillBilled.Location = new Point(Convert.ToInt32(488 * ratio) + priceWidth + leftWidth, Convert.ToInt32(13 * ratio));
                    labelBillDate.Location = new Point(Convert.ToInt32(485 * ratio) + priceWidth + leftWidth, Convert.ToInt32(34 * ratio));
                    labelBillDueDate.Location = new Point(Convert.ToInt32(485 * ratio) + priceWidth + leftWidth, Convert.ToInt32(59 * ratio));
                    labelBillLatestRemind.Location = new Point(Convert.ToInt32(485 * ratio) + priceWidth + leftWidth, Convert.ToInt32(82 * ratio));
                    labelBillInterest.Location = new Point(Convert.ToInt32(485 * ratio) + priceWidth + leftWidth, Convert.ToInt32(105 * ratio));
                    checkBoxBillPaid.Location = new Point(Convert.ToInt32(488 * ratio) + priceWidth + leftWidth, Convert.ToInt32(134 * ratio));
                    checkBoxBillCollect.Location = new Point(Convert.ToInt32(488 * ratio) + priceWidth + leftWidth, Convert.ToInt32(157 * ratio));
                    checkBoxBillAccounted.Location = new Point(Convert.ToInt32(488 * ratio) + priceWidth + leftWidth, Convert.ToInt32(180 * ratio));
                    // The bill date pickers sit at 571 and the reminder and interest text boxes at
                    // 587. All of them move by leftWidth + priceWidth.
                    dateTimePickerBillDate.Location = new Point(Convert.ToInt32(571 * ratio) + priceWidth + leftWidth, Convert.ToInt32(31 * ratio));
                    dateTimePickerBillDueDate.Location = new Point(Convert.ToInt32(571 * ratio) + priceWidth + leftWidth, Convert.ToInt32(54 * ratio));
                    textBoxBillLatestRemind.Location = new Point(Convert.ToInt32(587 * ratio) + priceWidth + leftWidth, Convert.ToInt32(79 * ratio));
                    textBoxBillInterest.Location = new Point(Convert.ToInt32(587 * ratio) + priceWidth + leftWidth, Convert.ToInt32(102 * ratio));
                    dateTimePickerBillPayDate.Location = new Point(Convert.ToInt32(571 * ratio) + priceWidth + leftWidth, Convert.ToInt32(131 * ratio));
                    checkBoxBillLast.Location = new Point(Convert.ToInt32(595 * ratio) + priceWidth + leftWidth, Convert.ToInt32(157 * ratio));
                    checkBoxBillTerminated.Location = new Point(Convert.ToInt32(595 * ratio) + priceWidth + leftWidth, Convert.ToInt32(180 * ratio));

                    // formSize is switched to tabControlBill for the two button columns, at width
                    // - 98 and width - 189, each with eight rows from Y 6 to Y 209.
                    formSize = tabControlBill.Size;
                    buttonBillSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonBillDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonBillClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonBillNote.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonBillCredit.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(122 * ratio));
                    buttonBillCopyPost.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(151 * ratio));
                    buttonBillDivide.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(180 * ratio));
                    buttonBillCopy.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(209 * ratio));
                    buttonBillLoadCustomer.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                    buttonBillRemind.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonBillPayments.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                    buttonBillComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));
                    buttonBillOffer.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(122 * ratio));
                    buttonChangePost.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(151 * ratio));
                    buttonBillMerge.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(180 * ratio));
                    buttonBillPostMove.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(209 * ratio));

                    // formSize still holds tabControlBill's size from above, which is used for
                    // both the buttons and the split container.
                    location = splitContainer3.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer3.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = splitContainer3.Size;
                    // The bill search box is 65 high, taller than the 43 used on most pages. Its
                    // buttons therefore sit lower, at Y 36.
                    groupBoxBillSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(65 * ratio));
                    formSize = groupBoxBillSearch.Size;
                    buttonBillAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(36 * ratio));
                    buttonBillSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(36 * ratio));
                    // The helper must run after splitContainer3 and its search box have been
                    // resized.
                    ResizeBillSplitContainer();
                }
                // tabPageMainBill reminders
                if (tabControlBill.SelectedTab == tabPageBillRemind || allTabs == doTabs)
                {
                    // The reminder controls get half of the extra width, capped at 90 scaled
                    // pixels. The second reminder group box is moved by the same amount, so it
                    // stays to the right of the first.
                    short remindWidth = (short)(extraWidth / 2);
                    // Example: extraWidth 240 gives 120, capped to 90 at ratio 1. The first
                    // reminder box becomes 436 wide and the second starts at X 448.
                    if (remindWidth > Convert.ToInt32(90 * ratio)) remindWidth = (short)Convert.ToInt32(90 * ratio);
                    groupBoxBillRemind1.Size = new Size(Convert.ToInt32(346 * ratio) + remindWidth, Convert.ToInt32(157 * ratio));
                    // The reminder text boxes grow by remindWidth. The three check boxes to their
                    // right move by the same amount.
                    textBoxBillRemindNumber.Size = new Size(Convert.ToInt32(126 * ratio) + remindWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillRemindBillNumber.Size = new Size(Convert.ToInt32(126 * ratio) + remindWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillRemindCustomerName.Size = new Size(Convert.ToInt32(126 * ratio) + remindWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillRemindCustomerNumber.Size = new Size(Convert.ToInt32(126 * ratio) + remindWidth, Convert.ToInt32(20 * ratio));
                    textBoxBillRemindOrganisationNumber.Size = new Size(Convert.ToInt32(126 * ratio) + remindWidth, Convert.ToInt32(20 * ratio));
                    checkBoxBillRemindPaid.Location = new Point(Convert.ToInt32(239 * ratio) + remindWidth, Convert.ToInt32(15 * ratio));
                    checkBoxBillRemindTerminated.Location = new Point(Convert.ToInt32(239 * ratio) + remindWidth, Convert.ToInt32(38 * ratio));
                    checkBoxBillRemindCollect.Location = new Point(Convert.ToInt32(239 * ratio) + remindWidth, Convert.ToInt32(61 * ratio));
                    groupBoxBillRemind2.Location = new Point(Convert.ToInt32(358 * ratio) + remindWidth, Convert.ToInt32(6 * ratio));

                    // The reminder buttons use two columns from tabControlBill's width: four rows
                    // at width - 98 and four at width - 189.
                    formSize = tabControlBill.Size;
                    buttonBillRemindSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonBillRemindDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonBillRemindClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonBillRemindNote.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonBillRemindCustomer.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                    buttonBillRemindBill.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonBillRemindComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                    buttonBillRemindChangePost.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));

                    // This reuses the tabControlBill size read just above.
                    location = splitContainer4.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer4.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = splitContainer4.Size;
                    // The reminder search box is also 65 high, with its buttons at Y 36, like the
                    // bill page.
                    groupBoxBillRemindSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(65 * ratio));
                    formSize = groupBoxBillRemindSearch.Size;
                    buttonBillRemindAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(36 * ratio));
                    buttonBillRemindSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(36 * ratio));
                    // Runs after splitContainer4 and its search box have their new sizes.
                    ResizeBillRemindSplitContainer();
                }
                // tabPageMainBill.tabPageCreditBill
                if (tabControlBill.SelectedTab == tabPageCreditBill || allTabs == doTabs)
                {
                    // Same split as on the bill page, but the price column here is capped at 20
                    // instead of 30.
                    short halfWidth = (short)(extraWidth / 2);
                    short leftWidth = halfWidth;
                    if (leftWidth > Convert.ToInt32(60 * ratio)) leftWidth = (short)Convert.ToInt32(60 * ratio);
                    short priceWidth = halfWidth;
                    // Example: extraWidth 240 gives halfWidth 120, so leftWidth is 60 and
                    // priceWidth 20 at ratio 1. The credit box is 741 + 80 = 821 wide.
                    if (priceWidth > Convert.ToInt32(20 * ratio)) priceWidth = (short)Convert.ToInt32(20 * ratio);
                    groupBoxCreditBill.Size = new Size(Convert.ToInt32(741 * ratio) + priceWidth + leftWidth, Convert.ToInt32(159 * ratio));
                    textBoxCreditBillNumber.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    textBoxCreditBillCustomerName.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    textBoxCreditBillCustomerNumber.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    textBoxCreditBillOrganisationNumber.Size = new Size(Convert.ToInt32(156 * ratio) + leftWidth, Convert.ToInt32(20 * ratio));
                    // The credit amount labels and boxes shift by leftWidth. The boxes then widen
                    // by priceWidth.
                    labelCreditBillTotalPriceExcl.Location = new Point(Convert.ToInt32(293 * ratio) + leftWidth, Convert.ToInt32(18 * ratio));
                    labelCreditBillTotalPriceIncl.Location = new Point(Convert.ToInt32(293 * ratio) + leftWidth, Convert.ToInt32(38 * ratio));
                    labelCreditBillVat.Location = new Point(Convert.ToInt32(293 * ratio) + leftWidth, Convert.ToInt32(57 * ratio));
                    textBoxCreditBillTotalPriceExcl.Location = new Point(Convert.ToInt32(426 * ratio) + leftWidth, Convert.ToInt32(15 * ratio));
                    textBoxCreditBillTotalPriceIncl.Location = new Point(Convert.ToInt32(426 * ratio) + leftWidth, Convert.ToInt32(36 * ratio));
                    textBoxCreditBillVat.Location = new Point(Convert.ToInt32(426 * ratio) + leftWidth, Convert.ToInt32(57 * ratio));
                    textBoxCreditBillTotalPriceExcl.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxCreditBillTotalPriceIncl.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    textBoxCreditBillVat.Size = new Size(Convert.ToInt32(45 * ratio) + priceWidth, Convert.ToInt32(20 * ratio));
                    // The status check boxes and the date picker move by leftWidth + priceWidth,
                    // after both widened columns.
                    checkBoxCreditBillBilled.Location = new Point(Convert.ToInt32(494 * ratio) + priceWidth + leftWidth, Convert.ToInt32(17 * ratio));
                    labelCreditBillDate.Location = new Point(Convert.ToInt32(491 * ratio) + priceWidth + leftWidth, Convert.ToInt32(38 * ratio));
                    checkBoxCreditBillTerminated.Location = new Point(Convert.ToInt32(494 * ratio) + priceWidth + leftWidth, Convert.ToInt32(61 * ratio));
                    checkBoxCreditBillAccounted.Location = new Point(Convert.ToInt32(494 * ratio) + priceWidth + leftWidth, Convert.ToInt32(84 * ratio));
                    dateTimePickerCreditBillDate.Location = new Point(Convert.ToInt32(569 * ratio) + priceWidth + leftWidth, Convert.ToInt32(35 * ratio));
                    checkBoxCreditBillActualLoss.Location = new Point(Convert.ToInt32(494 * ratio) + priceWidth + leftWidth, Convert.ToInt32(130 * ratio));
                    checkBoxCreditBillSuspectedLoss.Location = new Point(Convert.ToInt32(494 * ratio) + priceWidth + leftWidth, Convert.ToInt32(107 * ratio));

                    // Two button columns from tabControlBill's width, four rows each.
                    formSize = tabControlBill.Size;
                    buttonCreditBillSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonCreditBillDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonCreditBillClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonCreditBillNote.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonCreditBillCustomer.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                    buttonCreditBill.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonCreditBillComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                    buttonCreditBillDeletePost.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));

                    // formSize still holds tabControlBill's size, and the credit split container
                    // is sized from it.
                    location = splitContainer6.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer6.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = splitContainer6.Size;
                    // The credit search box is the usual 43 high, with its buttons at Y 14.
                    groupBoxCreditBillSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxCreditBillSearch.Size;
                    buttonCreditBillAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                    buttonCreditBillSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));
                    // The helper runs after splitContainer6 is resized.
                    ResizeCreditBillSplitContainer();
                }
            }
            // tabPagePayment
            if (tabControlMain.SelectedTab == tabPagePayment || allTabs == doTabs)
            {
                // The payment page has two inner tabs. Each is laid out when selected or when
                // every tab is requested.
                if (tabControlPayment.SelectedTab == tabPagePaymentIn || allTabs == doTabs)
                {
                    // Two button columns anchored to tabControlPayment: four rows at width - 98,
                    // and three at width - 189 starting from row 35.
                    formSize = tabControlPayment.Size;
                    buttonPaymentSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonPaymentSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonPaymentDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonPaymentClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonPaymentComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonPaymentNote.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                    buttonPaymentInfo.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));

                    // The payment split container is sized against tabControlBill. It has the same
                    // size as tabControlPayment, because both are given the same inset above.
                    formSize = tabControlBill.Size;
                    location = splitContainer10.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer10.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    formSize = splitContainer10.Size;
                    // The search box spans the split container less 10, and its buttons follow its
                    // new width.
                    groupBoxPaymentSerach.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxPaymentSerach.Size;
                    buttonPaymentAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                    buttonPaymentSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));
                    // The payment split helper runs after splitContainer10 and its search box are
                    // sized.
                    ResizePaymentSplitContainer();
                }
                if (tabControlPayment.SelectedTab == tabPagePaymentImport || allTabs == doTabs)
                {
                    // The import page adds the extra size directly to design-time values. The list
                    // takes all of the extra width and height, and the button keeps its distance
                    // from the right.
                    groupBoxImportSearch.Size = new Size(Convert.ToInt32(827 * ratio) + extraWidth, Convert.ToInt32(43 * ratio));
                    // The import search button moves right by the full extraWidth, the amount its
                    // group box grew.
                    buttonImportSearch.Location = new Point(Convert.ToInt32(733 * ratio) + extraWidth, Convert.ToInt32(14 * ratio));
                    listViewImport.Size = new Size(Convert.ToInt32(926 * ratio) + extraWidth, Convert.ToInt32(491 * ratio) + extraHeight);
                    // The drop hint moves by half of the extra size in each direction, so it stays
                    // centred over the list view.
                    labelPaymentDropFilesHere.Location = new Point(Convert.ToInt32(430 * ratio) + extraWidth / 2, Convert.ToInt32(297 * ratio) + extraHeight / 2);
                    // The OCR button also moves by the full extraWidth, keeping its distance from
                    // the right edge.
                    buttonPaymentOcr.Location = new Point(Convert.ToInt32(847 * ratio) + extraWidth, Convert.ToInt32(6 * ratio));
                }
            }
            // tabPageMainTicket
            if (tabControlMain.SelectedTab == tabPageMainTicket || allTabs == doTabs)
            {
                // The ticket form may grow in height by half of the extra height, capped at 60
                // scaled pixels. Everything below it is moved down by the same ticketHeight.
                short ticketHeight = (short)(extraHeight / 2);
                if (ticketHeight > Convert.ToInt32(60 * ratio)) ticketHeight = (short)Convert.ToInt32(60 * ratio);
                // The customer width starts at half of the extra width. The title width is
                // whatever the customer column did not take, capped at 120.
                short customerWidth = (short)(extraWidth / 2);
                if (customerWidth > Convert.ToInt32(60 * ratio)) customerWidth = (short)Convert.ToInt32(80 * ratio);
                short titleWidth = (short)(extraWidth - customerWidth);
                if (titleWidth > Convert.ToInt32(120 * ratio)) titleWidth = (short)Convert.ToInt32(120 * ratio);
                // A third of the extra width, shared by three columns. The note list grows by
                // noteWidth. The text box moves and grows by noteWidth. The file list starts 2 ×
                // noteWidth further right and grows by noteWidth. With extraWidth 240, noteWidth
                // is 80 and the file list starts at 605 + 160 = 765.
                short noteWidth = (short)(extraWidth / 3);

                formSize = tabControlMain.Size;
                // The ticket group box spans tabControlMain less 14. Its height is 340 plus
                // ticketHeight. Example: extraHeight 60 gives 30 at ratio 1, so the box is 370
                // high.
                groupBoxMainTicket.Size = new Size(formSize.Width - Convert.ToInt32(14 * ratio), Convert.ToInt32(340 * ratio) + ticketHeight);
                // The customer combos grow by customerWidth. Every label, box and button to their
                // right moves by the same amount.
                comboBoxTicketCustomerNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxTicketOrganisationNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxTicketCustomerName.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxMainTicketYourReference.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                buttonTicketSearchCustomer.Location = new Point(Convert.ToInt32(274 * ratio) + customerWidth, Convert.ToInt32(23 * ratio));
                // The ticket's middle column of labels, at 356, and of fields, at 432, moves by
                // customerWidth.
                labelMainTicketNumber.Location = new Point(Convert.ToInt32(356 * ratio) + customerWidth, Convert.ToInt32(22 * ratio));
                labelMainTicketTitle.Location = new Point(Convert.ToInt32(356 * ratio) + customerWidth, Convert.ToInt32(48 * ratio));
                labelMainTicketOurReference.Location = new Point(Convert.ToInt32(356 * ratio) + customerWidth, Convert.ToInt32(77 * ratio));
                checkBoxMainTicketFollowUp.Location = new Point(Convert.ToInt32(356 * ratio) + customerWidth, Convert.ToInt32(101 * ratio));
                textBoxMainTicketNumber.Location = new Point(Convert.ToInt32(432 * ratio) + customerWidth, Convert.ToInt32(19 * ratio));
                comboBoxMainTicketTitle.Location = new Point(Convert.ToInt32(432 * ratio) + customerWidth, Convert.ToInt32(45 * ratio));
                comboBoxMainTicketOurReference.Location = new Point(Convert.ToInt32(432 * ratio) + customerWidth, Convert.ToInt32(71 * ratio));
                dateTimePickerMainTicketFollowUp.Location = new Point(Convert.ToInt32(432 * ratio) + customerWidth, Convert.ToInt32(99 * ratio));
                // The date and finalised controls, at 539 to 681, also move only by customerWidth.
                labelMainTicketDate.Location = new Point(Convert.ToInt32(539 * ratio) + customerWidth, Convert.ToInt32(22 * ratio));
                dateTimePickerMainTicketDate.Location = new Point(Convert.ToInt32(583 * ratio) + customerWidth, Convert.ToInt32(18 * ratio));
                checkBoxMainTicketFinalised.Location = new Point(Convert.ToInt32(608 * ratio) + customerWidth, Convert.ToInt32(101 * ratio));
                dateTimePickerMainTicketFinalised.Location = new Point(Convert.ToInt32(681 * ratio) + customerWidth, Convert.ToInt32(99 * ratio));

                // The reference row moves with the other ticket fields.
                labelTicketReference.Location = new Point(Convert.ToInt32(356 * ratio) + customerWidth, Convert.ToInt32(135 * ratio));
                textBoxTicketReferenceType.Location = new Point(Convert.ToInt32(432 * ratio) + customerWidth, Convert.ToInt32(132 * ratio));
                textBoxTicketReferenceNumber.Location = new Point(Convert.ToInt32(541 * ratio) + customerWidth, Convert.ToInt32(132 * ratio));
                buttonTicketReferenceChange.Location = new Point(Convert.ToInt32(650 * ratio) + customerWidth, Convert.ToInt32(130 * ratio));
                buttonTicketReferenceGoTo.Location = new Point(Convert.ToInt32(731 * ratio) + customerWidth, Convert.ToInt32(130 * ratio));
                // The buttons are anchored to the group box's right edge, so they must be placed
                // after the group box is resized.
                formSize = groupBoxMainTicket.Size;
                buttonMainTicketSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(12 * ratio));
                buttonMainTicketSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(41 * ratio));
                buttonMainTicketClear.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(70 * ratio));
                buttonMainTicketDelete.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(99 * ratio));
                // The title combo grows by titleWidth from its new X, which has already moved by
                // customerWidth.
                comboBoxMainTicketTitle.Size = new Size(Convert.ToInt32(396 * ratio) + titleWidth, Convert.ToInt32(21 * ratio));
                // The note group box takes all of the extra height, while the controls inside it
                // use only the capped ticketHeight.
                groupBoxTicketNote.Size = new Size(formSize.Width - Convert.ToInt32(12 * ratio), Convert.ToInt32(175 * ratio) + extraHeight);

                // The note list and text box grow in height by the capped ticketHeight, not by the
                // note box's full extraHeight.
                listViewTicketNote.Size = new Size(Convert.ToInt32(300 * ratio) + noteWidth, Convert.ToInt32(150 * ratio) + ticketHeight);
                textBoxTicketNoteText.Location = new Point(Convert.ToInt32(398 * ratio) + noteWidth, Convert.ToInt32(72 * ratio));
                textBoxTicketNoteText.Size = new Size(Convert.ToInt32(201 * ratio) + noteWidth, Convert.ToInt32(97 * ratio) + ticketHeight);
                listViewTicketFiles.Location = new Point(noteWidth * 2 + Convert.ToInt32(605 * ratio), Convert.ToInt32(72 * ratio));
                listViewTicketFiles.Size = new Size(Convert.ToInt32(218 * ratio) + noteWidth, Convert.ToInt32(97 * ratio) + ticketHeight);
                // The note labels and fields move right by noteWidth, the amount the note list
                // grew.
                labelNoteNumber.Location = new Point(Convert.ToInt32(323 * ratio) + noteWidth, Convert.ToInt32(22 * ratio));
                textBoxTicketNoteNumber.Location = new Point(Convert.ToInt32(398 * ratio) + noteWidth, Convert.ToInt32(19 * ratio));
                labelTicketNoteDate.Location = new Point(Convert.ToInt32(489 * ratio) + noteWidth, Convert.ToInt32(21 * ratio));
                dateTimePickerTicketNoteDate.Location = new Point(Convert.ToInt32(549 * ratio) + noteWidth, Convert.ToInt32(19 * ratio));
                labelTicketNoteTitle.Location = new Point(Convert.ToInt32(323 * ratio) + noteWidth, Convert.ToInt32(48 * ratio));
                comboBoxTicketNoteTitle.Location = new Point(Convert.ToInt32(398 * ratio) + noteWidth, Convert.ToInt32(45 * ratio));
                comboBoxTicketNoteTitle.Size = new Size(Convert.ToInt32(425 * ratio) + noteWidth, Convert.ToInt32(21 * ratio));
                labelTicketNoteText.Location = new Point(Convert.ToInt32(323 * ratio) + noteWidth, Convert.ToInt32(75 * ratio));
                // The note buttons are anchored to the note group box's new width, in one column
                // at width - 94.
                formSize = groupBoxTicketNote.Size;
                buttonTicketNoteSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(12 * ratio));
                buttonTicketNoteSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(41 * ratio));
                buttonTicketNoteClear.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(70 * ratio));
                buttonTicketNoteDelete.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(99 * ratio));
                // The search box and the list are moved down by ticketHeight first. heightLeft is
                // then read from the list's new Location. Swapping the order would size the list
                // from its old position.
                groupBoxTicketSearch.Location = new Point(Convert.ToInt32(3 * ratio), Convert.ToInt32(349 * ratio) + ticketHeight);
                listViewMainTicket.Location = new Point(Convert.ToInt32(3 * ratio), Convert.ToInt32(398 * ratio) + ticketHeight);
                // formSize is switched back to tabControlMain for the ticket list and the search
                // box, which both span its width less 14.
                formSize = tabControlMain.Size;
                location = listViewMainTicket.Location;
                heightLeft = formSize.Height - location.Y;
                listViewMainTicket.Size = new Size(formSize.Width - Convert.ToInt32(14 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                groupBoxTicketSearch.Size = new Size(formSize.Width - Convert.ToInt32(14 * ratio), Convert.ToInt32(43 * ratio));
                formSize = groupBoxTicketSearch.Size;
                // The three search buttons step leftwards from the search box's right edge: 94,
                // 205 and 316 scaled pixels.
                buttonTicketSearchAdvanced.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                buttonTicketSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));
                buttonTicketSearchMine.Location = new Point(formSize.Width - Convert.ToInt32(316 * ratio), Convert.ToInt32(14 * ratio));
            }
            // tabPageDocument
            if (tabControlMain.SelectedTab == tabPageDocument || allTabs == doTabs)
            {
                // Shared by the three document pages: half of the extra width, with the customer
                // column capped at 80 and the title at 180. The right-hand group box is placed
                // after the customer box.
                short halfWidth = (short)(extraWidth / 2);
                short customerWidth = halfWidth;
                if (customerWidth > Convert.ToInt32(80 * ratio)) customerWidth = (short)Convert.ToInt32(80 * ratio);
                short titleWidth = halfWidth;
                // Example: extraWidth 240 gives halfWidth 120. At ratio 1 customerWidth is capped
                // to 80 and titleWidth stays 120.
                if (titleWidth > Convert.ToInt32(180 * ratio)) titleWidth = (short)Convert.ToInt32(180 * ratio);
                if (tabControlDocument.SelectedTab == tabPageCancelConfirm || allTabs == doTabs)
                {
                    // The customer combos and the search button move or grow by customerWidth. The
                    // customer group box grows to match.
                    comboBoxCancelConfirmCustomerNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCancelConfirmOrganisationNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCancelConfirmCustomerName.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxCancelConfirmYourReference.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    buttonCancelConfirmSearchCustomer.Location = new Point(Convert.ToInt32(268 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    groupBoxCancelConfirmCustomer.Size = new Size(Convert.ToInt32(340 * ratio) + customerWidth, Convert.ToInt32(126 * ratio));
                    // The cancel box starts at 352 + customerWidth, 12 scaled pixels after the
                    // customer box's 340 + customerWidth width.
                    groupBoxCancelConfirm.Location = new Point(Convert.ToInt32(352 * ratio) + customerWidth, Convert.ToInt32(6 * ratio));
                    // The cancel box and its title box grow by titleWidth, independently of
                    // customerWidth.
                    groupBoxCancelConfirm.Size = new Size(Convert.ToInt32(400 * ratio) + titleWidth, Convert.ToInt32(126 * ratio));
                    textBoxCancelConfirmTitle.Size = new Size(Convert.ToInt32(305 * ratio) + titleWidth, Convert.ToInt32(20 * ratio));
                    // Two button columns anchored to tabControlDocument's width, four rows each.
                    formSize = tabControlDocument.Size;
                    buttonCancelConfirmSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonCancelConfirmSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonCancelConfirmDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonCancelConfirmClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonCancelConfirmComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                    buttonCancelConfirmAgreement.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonCancelConfirmNote.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                    buttonCancelConfirmTemplate.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));

                    // formSize still holds tabControlDocument's size, which is used for the split
                    // container's width and remaining height.
                    location = splitContainer11.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer11.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    // The split container helper runs right after splitContainer11 is resized, and
                    // before its search box is sized.
                    ResizeCancelConfirmSplitContainer();
                    formSize = splitContainer11.Size;
                    // The search box is sized after the helper has run, from splitContainer11's
                    // new size.
                    groupBoxCancelConfirmSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxCancelConfirmSearch.Size;
                    buttonCancelConfirmSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));
                    buttonCancelConfirmAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                }
                // The customer document page repeats the cancel page's layout with its own
                // controls.
                if (tabControlDocument.SelectedTab == tabPageCustomerDocument || allTabs == doTabs)
                {
                    comboBoxDocumentCustomerNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxDocumentOrganisationNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxDocumentCustomerName.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxDocumentYourReference.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    buttonDocumentSearchCustomer.Location = new Point(Convert.ToInt32(268 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    groupBoxDocumentCustomer.Size = new Size(Convert.ToInt32(340 * ratio) + customerWidth, Convert.ToInt32(126 * ratio));
                    groupBoxDocument.Location = new Point(Convert.ToInt32(352 * ratio) + customerWidth, Convert.ToInt32(6 * ratio));
                    groupBoxDocument.Size = new Size(Convert.ToInt32(400 * ratio) + titleWidth, Convert.ToInt32(126 * ratio));
                    textBoxDocumentTitle.Size = new Size(Convert.ToInt32(305 * ratio) + titleWidth, Convert.ToInt32(20 * ratio));
                    // Button columns from tabControlDocument's width: four rows at - 98 and three
                    // at - 189.
                    formSize = tabControlDocument.Size;
                    buttonDocumentSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonDocumentSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonDocumentDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonDocumentClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonDocumentComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                    buttonDocumentNote.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonCustomerTemplate.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));

                    location = splitContainer12.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer12.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    // Same order as above, for splitContainer12.
                    ResizeDocumentSplitContainer();
                    formSize = splitContainer12.Size;
                    // The search box and buttons follow splitContainer12's new size.
                    groupBoxDocumentSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxDocumentSearch.Size;
                    buttonDocumentSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));
                    buttonDocumentAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                }
                // The agreement document page uses the same customer and title split as the other
                // two document pages.
                if (tabControlDocument.SelectedTab == tabPageAgreementDocument || allTabs == doTabs)
                {
                    comboBoxAgreementCustomerNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxAgreementOrganisationNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxAgreementCustomerName.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    comboBoxAgreementYourReference.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    buttonAgreementSearchCustomer.Location = new Point(Convert.ToInt32(268 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                    groupBoxAgreementCustomer.Size = new Size(Convert.ToInt32(340 * ratio) + customerWidth, Convert.ToInt32(126 * ratio));
                    groupBoxAgreement.Location = new Point(Convert.ToInt32(352 * ratio) + customerWidth, Convert.ToInt32(6 * ratio));
                    groupBoxAgreement.Size = new Size(Convert.ToInt32(400 * ratio) + titleWidth, Convert.ToInt32(126 * ratio));
                    textBoxAgreementTitle.Size = new Size(Convert.ToInt32(305 * ratio) + titleWidth, Convert.ToInt32(20 * ratio));
                    // Two four-row button columns from tabControlDocument's width.
                    formSize = tabControlDocument.Size;
                    buttonAgreementSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                    buttonAgreementSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                    buttonAgreementDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                    buttonAgreementClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                    buttonAgreementComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                    buttonAgreement.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                    buttonAgreementNote.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                    buttonAgreementTemplate.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));

                    location = splitContainer14.Location;
                    heightLeft = formSize.Height - location.Y;
                    splitContainer14.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                    // Same order as above, for splitContainer14.
                    ResizeAgreementSplitContainer();
                    formSize = splitContainer14.Size;
                    // The search box and buttons follow splitContainer14's new size.
                    groupBoxAgreementDocumentSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                    formSize = groupBoxAgreementDocumentSearch.Size;
                    buttonAgreementDocumentSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));
                    buttonAgreementAdvancedSearch.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
                }
            }
            // tabPageOffer
            if (tabControlMain.SelectedTab == tabPageOffer || allTabs == doTabs)
            {
                // Same width split as on the document pages: the customer column is capped at 80
                // and the title at 180.
                short halfWidth = (short)(extraWidth / 2);
                short customerWidth = halfWidth;
                if (customerWidth > Convert.ToInt32(80 * ratio)) customerWidth = (short)Convert.ToInt32(80 * ratio);
                short titleWidth = halfWidth;
                if (titleWidth > Convert.ToInt32(180 * ratio)) titleWidth = (short)Convert.ToInt32(180 * ratio);
                // The offer customer fields, including the terms combos, grow by customerWidth.
                comboBoxOfferCustomerNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxOfferOrganisationNumber.Size = new Size(Convert.ToInt32(142 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxOfferCustomerName.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxOfferYourReference.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxOfferTerms.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                comboBoxOfferDeliveryTerms.Size = new Size(Convert.ToInt32(214 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                buttonOfferSearchCustomer.Location = new Point(Convert.ToInt32(268 * ratio) + customerWidth, Convert.ToInt32(21 * ratio));
                groupBoxOfferCustomer.Size = new Size(Convert.ToInt32(340 * ratio) + customerWidth, Convert.ToInt32(197 * ratio));
                // The information box starts at 349 + customerWidth, 9 scaled pixels after the
                // customer box, and grows by titleWidth.
                groupBoxOfferInformation.Location = new Point(Convert.ToInt32(349 * ratio) + customerWidth, Convert.ToInt32(3 * ratio));
                groupBoxOfferInformation.Size = new Size(Convert.ToInt32(400 * ratio) + titleWidth, Convert.ToInt32(197 * ratio));
                textBoxOfferTitle.Size = new Size(Convert.ToInt32(300 * ratio) + titleWidth, Convert.ToInt32(20 * ratio));
                // The offer page anchors its buttons and sizes its split container against
                // tabControlMain, because it has no second-level tab control.
                formSize = tabControlMain.Size;
                buttonOfferSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                buttonOfferSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                buttonOfferDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                buttonOfferClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                // The second offer column has five rows, one more than the first, from Y 6 to Y
                // 122.
                buttonOfferBill2.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                buttonOfferComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));
                buttonOfferNote.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(64 * ratio));
                buttonOfferOrder.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(93 * ratio));
                buttonOfferBill.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(122 * ratio));

                // The offer split container fills tabControlMain below its own top, less 20 in
                // width and 31 in height.
                location = splitContainer1.Location;
                heightLeft = formSize.Height - location.Y;
                splitContainer1.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                // The helper runs after splitContainer1 is resized, and before its search box is
                // sized.
                ResizeOfferSplitContainer();
                formSize = splitContainer1.Size;
                // The offer search box and buttons follow splitContainer1's new size.
                groupBoxOfferSearch.Size = new Size(formSize.Width - Convert.ToInt32(10 * ratio), Convert.ToInt32(43 * ratio));
                formSize = groupBoxOfferSearch.Size;
                buttonOfferSearch.Location = new Point(formSize.Width - Convert.ToInt32(94 * ratio), Convert.ToInt32(14 * ratio));
                buttonOfferSearchAdvanced.Location = new Point(formSize.Width - Convert.ToInt32(205 * ratio), Convert.ToInt32(14 * ratio));
            }
            // tabPageStock
            if (tabControlMain.SelectedTab == tabPageStock || allTabs == doTabs)
            {
                // The stock page also uses tabControlMain directly. The split container helper
                // runs last, after the container has its new size.
                formSize = tabControlMain.Size;
                // One four-row column at width - 98 and two buttons at width - 189, all from
                // tabControlMain's width.
                buttonStockSaveNew.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(6 * ratio));
                buttonStockSaveChanges.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(35 * ratio));
                buttonStockDelete.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(64 * ratio));
                buttonStockClear.Location = new Point(formSize.Width - Convert.ToInt32(98 * ratio), Convert.ToInt32(93 * ratio));
                buttonStockComment.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(6 * ratio));
                buttonStockNote.Location = new Point(formSize.Width - Convert.ToInt32(189 * ratio), Convert.ToInt32(35 * ratio));

                // The stock split container uses the same fill rule from tabControlMain's size.
                location = splitContainer16.Location;
                heightLeft = formSize.Height - location.Y;
                splitContainer16.Size = new Size(formSize.Width - Convert.ToInt32(20 * ratio), heightLeft - Convert.ToInt32(31 * ratio));
                ResizeStockSplitContainer();
            }
        }
    }
}
