using System.Reflection;
using System.Transactions;
using Xunit;
using Xunit.Sdk;

// The tests share one database, the stand-ins' ports and the WinForms message loop: they run one
// class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: RendaDex.Tests.NoAmbientTransaction]

namespace RendaDex.Tests
{
    /// <summary>
    /// Mono's net.tcp binding opens each channel factory and listener in a TransactionScope that it
    /// never disposes, which leaves an ambient transaction on that thread; a connection opened there
    /// later would enlist in it and keep its locks. Each test starts and ends without one.
    /// </summary>
    sealed class NoAmbientTransaction : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            Transaction.Current = null;
        }

        public override void After(MethodInfo methodUnderTest)
        {
            Transaction.Current = null;
        }
    }
}
