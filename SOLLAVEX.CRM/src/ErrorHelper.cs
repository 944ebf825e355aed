using System;
using System.Text;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Describes exceptions for logs and messages.
    /// </summary>
    public static class ErrorHelper
    {
        /// <summary>
        /// The exception's message followed by the messages of its inner exceptions.
        /// </summary>
        public static string GetErrorDescription(Exception ex)
        {
            StringBuilder sb = new StringBuilder(ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                sb.Append(" ---> ").Append(inner.Message);
            }
            return sb.ToString();
        }
    }
}
