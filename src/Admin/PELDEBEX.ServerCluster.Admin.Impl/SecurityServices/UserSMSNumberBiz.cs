/*
 * Remotable facade over two injected module services. ISMSPhoneNumberService supplies the list of
 * SMS numbers, and IUserSMSNumberService holds the numbers assigned to each user. The two list
 * reads block on .Result, so the remote caller waits until the service finishes. The other calls
 * are forwarded unchanged.
 */
using System;
using System.Collections.Generic;
using PELDEBEX.ServerCluster.Admin.Interface.SecurityServices;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.ServerCluster.Admin.Impl.SecurityServices
{
    public class UserSMSNumberBiz : MarshalByRefObject, PELDEBEX.ServerCluster.Admin.Interface.SecurityServices.IUserSMSNumberBiz
    {
        private readonly PELDEBEX.ServerCluster.Module.IUserSMSNumberService _userSMSNumberService;

        private readonly PELDEBEX.ServerCluster.Module.ISMSPhoneNumberService _smsPhoneNumberService;

        public UserSMSNumberBiz(PELDEBEX.ServerCluster.Module.IUserSMSNumberService userSMSNumberService, PELDEBEX.ServerCluster.Module.ISMSPhoneNumberService smsPhoneNumberService)
        {
            _userSMSNumberService = userSMSNumberService;
            _smsPhoneNumberService = smsPhoneNumberService;
        }

        public IList<string> LoadAllSMSNumbers()
        {
            // Blocks until the service's result is ready and returns that list as the service
            // built it.
            return _smsPhoneNumberService.LoadAll().Result;
        }

        public UserSMSNumber Get(Guid id)
        {
            return _userSMSNumberService.Get(id);
        }

        public IList<UserSMSNumber> GetByUserId(Guid userId)
        {
            return _userSMSNumberService.LoadAllByUserId(userId).Result;
        }

        public void SaveOrUpdate(UserSMSNumber userSMSNumber)
        {
            // Unlike the list reads, these writes are not followed by .Result or .Wait(); whatever
            // the service returns is not used here.
            _userSMSNumberService.SaveOrUpdate(userSMSNumber);
        }

        public void Delete(Guid id)
        {
            _userSMSNumberService.Delete(id);
        }

        /// <summary>
        /// A null lease keeps this remoting object alive for as long as the host runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
