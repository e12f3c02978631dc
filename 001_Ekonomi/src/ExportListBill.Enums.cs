using System.Windows.Forms;
using System.Data.OleDb;

namespace Ekonomi
{
    public partial class ExportListBill : Form
    {
        #region Variables And Enumerators
        /// <summary>
        /// Private to this form; values number from zero in declaration order, so adding a member
        /// anywhere but the end renumbers those after it.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None, Select, MultiSelect, Update, MultiUpdate, Insert, MultiInsert, Delete, MultiDelete, SelectAndExport, SelectAndPrint
        }
        /// <summary>
        /// Ordered None, Limited, Full, so comparisons on the short value rank access levels.
        /// </summary>
        public enum UserAccess : short 
        {
            // The user is banned from viewing this form:
            None, 
            // the user is allowed some usage of the form:
            Limited,
            // the user has full access privileges:
            Full
        }
        #endregion
    }
}
