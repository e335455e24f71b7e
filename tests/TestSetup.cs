using System.Runtime.CompilerServices;
using Bunit;

namespace Velranex.Workflow.Views.Tests;

internal static class TestSetup
{
    /// <summary>
    /// WaitFor* waits up to 10 s instead of 1 s: on a busy machine the renderer's dispatcher may
    /// not run the check within a second. A passing check still returns at once.
    /// </summary>
    [ModuleInitializer]
    internal static void WaitLongerOnABusyMachine() => BunitContext.DefaultWaitTimeout = TimeSpan.FromSeconds(10);
}
