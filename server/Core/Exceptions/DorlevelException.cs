using System;

namespace NetOpenX.Rest.Core.Exceptions
{
    /// <summary>
    /// An error of the ERP engine or of the rules the service checks before it.
    /// </summary>
    public class DorlevelException : Exception
    {
        public DorlevelException(string message) : base(message)
        {
        }
    }
}
