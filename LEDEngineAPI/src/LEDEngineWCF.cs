/*
 * Wraps the generated LED engine WCF client, opening it over a NetTcpBinding with raised size
 * quotas and long timeouts. The constructor opens the connection right away, and Client exposes
 * that open proxy. Dispose() closes the proxy, or aborts it if closing fails, then clears the
 * field. After that, Client returns null and further Dispose() calls return early. The finalizer
 * only reaches Dispose(bool), which suppresses finalization without touching the channel.
 */
using System;
using System.ServiceModel;
using LEDEngineAPI.ServiceReference1;

namespace LEDEngineAPI
{
    public class LEDEngineWCF : IDisposable
    {
        public ServiceReference1.LEDEngineContractClient Client
        {
            get { return SvcClient; }
        }   

        private ServiceReference1.LEDEngineContractClient SvcClient = null;

        /// <summary>
        /// Initialize a new instance of LEDEngineWCF.
        /// </summary>
        public LEDEngineWCF(string svcAddress)
        {
            // Null or empty addresses are rejected with a plain System.Exception, not an
            // ArgumentException.
            if(string.IsNullOrEmpty(svcAddress))
            {
                throw new System.Exception("svcAddress is empty");
            }

            var b = new NetTcpBinding();
            // In buffered mode WCF requires MaxBufferSize to equal MaxReceivedMessageSize, so both
            // are set to Int32.MaxValue.
            b.MaxBufferSize = Int32.MaxValue;
            b.MaxBufferPoolSize = Int32.MaxValue;
            b.MaxReceivedMessageSize = Int32.MaxValue;
            b.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            b.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            b.ReaderQuotas.MaxDepth = Int32.MaxValue;
            b.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
            b.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            b.OpenTimeout = new TimeSpan(0, 1, 0);
            b.CloseTimeout = new TimeSpan(0, 1, 0);
            // Calls may run up to ten minutes before timing out.
            b.ReceiveTimeout = new TimeSpan(0, 10, 0);
            b.SendTimeout = new TimeSpan(0, 10, 0);
            b.TransactionFlow = false;
            b.TransferMode = TransferMode.Buffered;
            b.TransactionProtocol = TransactionProtocol.OleTransactions;
            b.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            b.ListenBacklog = 10;
            b.MaxConnections = 10;
            // Reliable sessions keep their default (off); Mono's NetTcpBinding has no ReliableSession.

            SvcClient = new ServiceReference1.LEDEngineContractClient(b,new EndpointAddress(svcAddress));
            // If opening fails, the exception escapes the constructor.
            SvcClient.Open();
        }
        //析构函数
        ~LEDEngineWCF()
        {
            Dispose(true);
        }

        //释放资源
        public void Dispose(bool disposing)
        {
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Dispose WCF.
        /// </summary>
        public void Dispose()
        {
            if (SvcClient == null)
                return;
            try
            {
                // Close can throw on a faulted channel; Abort then tears it down at once.
                try { SvcClient.Close(); }
                catch { SvcClient.Abort(); }
            }
            finally
            {
                // The field is cleared even if Abort throws.
                SvcClient = null;
            }
        }
    }
}
