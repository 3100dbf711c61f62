/*
 * Contract for the SMTP server settings: each item carries the server name, and Update sets a
 * server's maximum concurrency by that name.
 */
using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.Email
{
    public class SmtpConfiguration
    {
        public string ServerName { get; set; }
    }

    public interface ISmtpConfigurationDao
    {
        IList<SmtpConfiguration> LoadAll();

        void Update(string serverName, int maxConcurrence);
    }
}
