/*
 * Gives the admin client the SMTP server configurations, both as a DataTable of all rows and as a
 * per-server update of the maximum concurrency. Both calls forward to ISmtpConfigurationDao
 * without validation, so matching serverName and limiting maxConcurrence are left to it.
 */
using System;
using System.Data;
using PELDEBEX.ServerCluster.Admin.Interface.Servers;
using PELDEBEX.ServerCluster.Admin.Interface.Utilities;
using PELDEBEX.ServerCluster.Email;

namespace PELDEBEX.ServerCluster.Admin.Impl.Servers
{
    public class SmtpConfigurationBiz : MarshalByRefObject, ISmtpConfigurationBiz
    {
        private readonly ISmtpConfigurationDao _smtpConfigurationDao;

        public SmtpConfigurationBiz(ISmtpConfigurationDao smtpConfigurationDao)
        {
            _smtpConfigurationDao = smtpConfigurationDao;
        }

        public DataTable GetAllDataTable()
        {
            return Helper.ConvertObjectArrayToDataTable<SmtpConfiguration>(_smtpConfigurationDao.LoadAll());
        }

        public void Update(string serverName, int maxConcurrence)
        {
            _smtpConfigurationDao.Update(serverName, maxConcurrence);
        }

        /// <summary>
        /// A null lease keeps this remoting object from expiring.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
