using NetOpenX50;

namespace NetOpenX.Rest.Core.Models.OAuth
{
    /// <summary>
    /// A logged-in session: the engine's kernel and company, the session info handed to the 64-bit
    /// companion service and the company database's ADO.NET provider and connection string.
    /// </summary>
    public class OAuthItem
    {
        public Kernel NKernel { get; set; }

        public Sirket NSirket { get; set; }

        public string NetSessionInfo { get; set; }

        public string Dorlevel64BitServiceAddress { get; set; }

        public string ProviderName { get; set; }

        public string ConnectionString { get; set; }
    }
}
