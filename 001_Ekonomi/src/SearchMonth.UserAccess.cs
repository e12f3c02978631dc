/*
 * Nests a three-level, short-backed access enum inside the SearchMonth form.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class SearchMonth : Form
    {
        public enum UserAccess : short
        {
            None = 0,
            /// <summary>
            /// Limited is implicitly 1 and Full is 2.
            /// </summary>
            Limited,
            Full
        }
    }
}
