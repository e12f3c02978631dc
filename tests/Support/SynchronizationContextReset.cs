using System.Reflection;
using System.Threading;
using Xunit.Sdk;

[assembly: Tests.Support.SynchronizationContextReset]

namespace Tests.Support
{
    /// <summary>
    /// Every test ends on the runner's own synchronization context (none). Under Mono each new control
    /// installs the Windows Forms context on its thread, in a test class's constructor too; the runner's
    /// later waits would be posted to that context, which nothing pumps once the test is over. For the same
    /// reason a test starts the main window in the test, not in its class's constructor: the runner wraps the
    /// context a test begins on and waits for the work posted to it, which only the window's loop would run.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Assembly)]
    public sealed class SynchronizationContextResetAttribute : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest) => SynchronizationContext.SetSynchronizationContext(null);
    }
}
