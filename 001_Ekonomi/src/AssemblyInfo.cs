#region Using directives

using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime;
using System.Runtime.InteropServices;

#endregion

#region Assembly Attributes

[assembly: global::System.Reflection.AssemblyProductAttribute("EE")]
[assembly: global::System.Reflection.AssemblyCopyrightAttribute("Copyright ©  2018")]
[assembly: global::System.Reflection.AssemblyTrademarkAttribute("")]
[assembly: ComVisibleAttribute(false)]
#endregion
