namespace Ekonomi
{
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Management;
    using System.DirectoryServices;
    using System.IO.Compression;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.IO.Ports;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using BarcodeLib;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
    using System.Data.Common;
    using System.Web.UI.DataVisualization.Charting;
    using EE;
    using EEm;
    using EEp;
}
