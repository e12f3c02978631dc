/*
 * Grows arrays of strings, ints, shorts, longs, booleans, dates and doubles by returning a new,
 * longer copy whose added slots get a default value, and works out when an order agreement ends.
 * The array helpers share one pattern: copy every old element by index, then fill the added tail.
 * The end-date helper depends only on its arguments.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        /// <summary>
        /// The copy loop runs over the whole old array, so increase is expected to be zero or more;
        /// the old array itself is left unchanged.
        /// </summary>
        private string[] IncreaseStringArray(string[] oldArray, int increase)
        {
            int intReset;
            string[] newArray = new string[oldArray.Length + increase];

            for (intReset = 0; intReset < oldArray.Length; intReset++)
            {
                newArray[intReset] = oldArray[intReset];
            }

            for (intReset = oldArray.Length; intReset < newArray.Length; intReset++)
            {
                // Added string slots get "" rather than null.
                newArray[intReset] = "";
            }

            return newArray;
        }

        private int[] IncreaseInt32Array(int[] oldArray, int increase)
        {
            int intReset;
            int[] newArray = new int[oldArray.Length + increase];

            for (intReset = 0; intReset < oldArray.Length; intReset++)
            {
                newArray[intReset] = oldArray[intReset];
            }

            for (intReset = oldArray.Length; intReset < newArray.Length; intReset++)
            {
                newArray[intReset] = 0;
            }

            return newArray;
        }

        private short[] IncreaseInt16Array(short[] oldArray, int increase)
        {
            int intReset;
            short[] newArray = new short[oldArray.Length + increase];

            for (intReset = 0; intReset < oldArray.Length; intReset++)
            {
                newArray[intReset] = oldArray[intReset];
            }

            for (intReset = oldArray.Length; intReset < newArray.Length; intReset++)
            {
                newArray[intReset] = 0;
            }

            return newArray;
        }

        private Int64[] IncreaseInt64Array(Int64[] oldArray, int increase)
        {
            int intReset;
            Int64[] newArray = new Int64[oldArray.Length + increase];

            for (intReset = 0; intReset < oldArray.Length; intReset++)
            {
                newArray[intReset] = oldArray[intReset];
            }

            for (intReset = oldArray.Length; intReset < newArray.Length; intReset++)
            {
                newArray[intReset] = 0;
            }

            return newArray;
        }

        private bool[] IncreaseBooleanArray(bool[] oldArray, int increase)
        {
            int intReset;
            bool[] newArray = new bool[oldArray.Length + increase];

            for (intReset = 0; intReset < oldArray.Length; intReset++)
            {
                newArray[intReset] = oldArray[intReset];
            }

            for (intReset = oldArray.Length; intReset < newArray.Length; intReset++)
            {
                newArray[intReset] = false;
            }

            return newArray;
        }

        private DateTime[] IncreaseDateArray(DateTime[] oldArray, int increase)
        {
            int intReset;
            DateTime[] newArray = new DateTime[oldArray.Length + increase];

            for (intReset = 0; intReset < oldArray.Length; intReset++)
            {
                newArray[intReset] = oldArray[intReset];
            }

            for (intReset = oldArray.Length; intReset < newArray.Length; intReset++)
            {
                // DateTime.Now is read on each pass, so the added slots hold the time of filling
                // and can differ slightly.
                DateTime dteNow = System.DateTime.Now;
                newArray[intReset] = dteNow;
            }

            return newArray;
        }

        private double[] IncreaseDoubleArray(double[] oldArray, int increase)
        {
            int intReset;
            double[] newArray = new double[oldArray.Length + increase];

            for (intReset = 0; intReset < oldArray.Length; intReset++)
            {
                newArray[intReset] = oldArray[intReset];
            }

            for (intReset = oldArray.Length; intReset < newArray.Length; intReset++)
            {
                newArray[intReset] = 0;
            }

            return newArray;
        }

        /// <summary>
        /// An agreement that is not canceled gets an end 100 periods of length months after the
        /// start. For a canceled one, the notice end is cancelDate plus cancelTime months, and the
        /// result is the first period end, a whole multiple of length months after the start, that
        /// is not earlier than that notice end.
        /// </summary>
        private DateTime GetLastOrderAgreementEndDate (DateTime agreementStart, int length, bool canceled, DateTime cancelDate, int cancelTime)
        {
            if (!canceled)
            {
                return agreementStart.AddMonths (length * 100);
            }

            short shoReset;
            DateTime newAddDate = agreementStart.AddMonths (length);
            DateTime cancelAddDate = cancelDate.AddMonths (cancelTime);

            // Example: length 12 and a notice ending 23 months after the start. The first end at
            // month 12 is earlier, so it moves to month 24 and then stays. The loop caps the
            // search at 1000 periods.
            for (shoReset = 0; shoReset < 999; shoReset++)
            {
                if (cancelAddDate > newAddDate)
                {
                    newAddDate = agreementStart.AddMonths (length * (shoReset + 2));
                }
            }

            return newAddDate;
        }
    }
}
