/*
 * Reads one bill amount by type from the bill amount array.
 */
namespace Ekonomi
{
    using System;
    using System.Windows.Forms;

    public partial class DatabaseEdit : Form
    {
        private double GetBillAmount(string billID, Int16 type)
        {
            return (GetBillAmountArray(billID, type)[type]);
        }
    }
}
