using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit.Sdk;

[assembly: Tests.Support.SynchronizationContextReset]

namespace Tests.Support
{
    /// <summary>
    /// Each test runs on the Windows Forms context of its own thread, as the program's thread does, and
    /// ends on the runner's own (none). Mono posts that context's work (a background worker's end) to one
    /// control, made on the first thread that used it; when the runner moves to another thread, the control
    /// is made anew on the test's, or the work would wait for a loop that never runs, and the runner with it.
    /// A test starts the main window in the test, not in its class's constructor: the runner wraps the
    /// context a test begins on and waits for the work posted to it.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    public sealed class SynchronizationContextResetAttribute : BeforeAfterTestAttribute
    {
        static readonly FieldInfo invokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);

        public override void Before(MethodInfo methodUnderTest)
        {
            var context = new WindowsFormsSynchronizationContext();
            if (invokeControl != null && ((Control)invokeControl.GetValue(null)).InvokeRequired)
            {
                var control = new Control();
                control.CreateControl();
                invokeControl.SetValue(null, control);
            }
            SynchronizationContext.SetSynchronizationContext(context);
        }

        public override void After(MethodInfo methodUnderTest) => SynchronizationContext.SetSynchronizationContext(null);
    }
}
