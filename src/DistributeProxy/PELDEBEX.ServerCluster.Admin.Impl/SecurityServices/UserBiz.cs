/*
 * User administration for the cluster: listing users and online sessions, creating users under
 * licence and email checks, updating them, and carrying enable or disable changes through to their
 * accounts. Within one UserBiz instance, creation and update each hold their own writer lock for
 * the whole operation. Two creates, or two updates, therefore run one after the other, but a
 * create and an update are not kept apart. Every Access here is opened from the same PayloadLoader
 * string. After each create or update completes, the permission cache is rebuilt through
 * IPermissionService.InitCache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using SecureLoader;
using PELDEBEX.ServerCluster.Admin.Interface.Exceptions;
using PELDEBEX.ServerCluster.Admin.Interface.LicenseManagement;
using PELDEBEX.ServerCluster.Admin.Interface.Utilities;
using PELDEBEX.ServerCluster.Client;
using PELDEBEX.ServerCluster.Database;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Module;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Permission;
using PELDEBEX.ServerCluster.Session;

namespace PELDEBEX.ServerCluster.Admin.Impl.SecurityServices
{
    public class UserBiz : MarshalByRefObject, PELDEBEX.ServerCluster.Admin.Interface.SecurityServices.IUserBiz
    {
        /// <summary>
        /// Holds per-user licence records. Creation saves one through CreateUserLicense, and
        /// disabling a user deletes them by user id.
        /// </summary>
        private PELDEBEX.ServerCluster.License.IUserLicenseService _clientLicenseService;

        /// <summary>
        /// Supplies the licence file item, which provides the offline flag, and the user-limit
        /// check used during creation.
        /// </summary>
        private PELDEBEX.ServerCluster.License.ILicenseProxy _licenseProxy;

        private IClientAccessLicenseManager _clientAccessLicenseManager;

        private PELDEBEX.ServerCluster.Permission.IPermissionService _permissionService;

        private PELDEBEX.ServerCluster.Module.IAccountAggregateService _accountAggregateService;

        /// <summary>
        /// Held for the whole of CreateUser, so the read of existing users, the checks and the
        /// insert of one create are not interleaved with another create.
        /// </summary>
        private readonly ReaderWriterLock _createUserLock;

        /// <summary>
        /// Held for the whole of Update. It is a separate lock from _createUserLock.
        /// </summary>
        private readonly ReaderWriterLock _updateUserLock;

        public UserBiz(PELDEBEX.ServerCluster.License.IUserLicenseService clientLicenseService, PELDEBEX.ServerCluster.License.ILicenseProxy licenseProxy, IClientAccessLicenseManager clientAccessLicenseManager, PELDEBEX.ServerCluster.Permission.IPermissionService permissionService, PELDEBEX.ServerCluster.Module.IAccountAggregateService accountAggregateService)
        {
            _clientLicenseService = clientLicenseService;
            _licenseProxy = licenseProxy;
            _clientAccessLicenseManager = clientAccessLicenseManager;
            _permissionService = permissionService;
            _accountAggregateService = accountAggregateService;
            _createUserLock = new ReaderWriterLock();
            _updateUserLock = new ReaderWriterLock();
        }

        public bool HasAdmin()
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8898));
            return RoleOps.HasAdmin(access);
        }

        public DataTable GetUserListDataTable(bool includeDisabled)
        {
            return Helper.ConvertObjectArrayToDataTable(GetUserList(includeDisabled));
        }

        public DataTable GetOnlineUserListDataTable()
        {
            return Helper.ConvertObjectArrayToDataTable(GetOnlineUserLongList());
        }

        public IList<UserShort> GetUserList(bool includeDisabled)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8898));
            return PELDEBEX.ServerCluster.Entity.UserOps.ReadAll(access, includeDisabled);
        }

        /// <summary>
        /// Used for the very first account. In the administrator path CreateUser returns Guid.Empty
        /// instead of throwing when users already exist, when the licence is offline, or when the
        /// user limit is not met.
        /// </summary>
        public Guid CreateInitializeUser(UserLong userLong)
        {
            return CreateUser(userLong, isAdministrator: true);
        }

        public Guid Create(UserLong userLong)
        {
            return CreateUser(userLong, isAdministrator: false);
        }

        /// <summary>
        /// Order of steps: take the lock, read the enabled users, run the licence checks, check the
        /// email, then insert the user and the licence in one transaction. A non-administrator
        /// either gets a new id or gets UserCreateException.
        /// </summary>
        private Guid CreateUser(UserLong userLong, bool isAdministrator)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8898));
            _createUserLock.AcquireWriterLock(Timeout.Infinite);
            try
            {
                // Only enabled users are counted. Disabled users neither block the initial
                // administrator nor count toward the limit. For example, with 3 enabled and 2
                // disabled users, ValidateUserLimit receives 3.
                IList<UserShort> users = PELDEBEX.ServerCluster.Entity.UserOps.ReadAll(access, includeDisabled: false);
                if (isAdministrator && users.Count > 0)
                {
                    // The initial administrator can only be created when there are no enabled
                    // users; otherwise the call quietly returns Guid.Empty.
                    return Guid.Empty;
                }
                if (isAdministrator && _licenseProxy.GetLicenseFileItem().IsOffline)
                {
                    return Guid.Empty;
                }
                // The same failed limit check ends differently by caller: Guid.Empty for the
                // administrator path, an exception for a normal create.
                if (!_licenseProxy.ValidateUserLimit(users.Count))
                {
                    if (isAdministrator)
                    {
                        return Guid.Empty;
                    }
                    throw new UserCreateException(PayloadLoader.DecodeEncryptedString(9114));
                }
                // The email address must not already belong to a user. The exception message wraps
                // the rejected address between two decoded strings.
                if (PELDEBEX.ServerCluster.Entity.UserOps.UserFromEmailAddress(access, userLong.EmailAddress) != null)
                {
                    throw new UserCreateException(PayloadLoader.DecodeEncryptedString(9224) + userLong.EmailAddress + PayloadLoader.DecodeEncryptedString(5034));
                }
                _createUserLock.UpgradeToWriterLock(Timeout.Infinite);
                // The user insert and the licence save share one RepeatableRead transaction. The
                // commit is reached only when both return without throwing.
                access.BeginTransaction(PELDEBEX.ServerCluster.Database.IsolationLevel.RepeatableRead);
                Guid userId = PELDEBEX.ServerCluster.Client.UserOps.Insert(access, userLong);
                CreateUserLicense(userId);
                access.CommitTransaction();
                // Reached only after a successful commit, so the cache is not rebuilt for a failed
                // create.
                _permissionService.InitCache();
                return userId;
            }
            catch (UserCreateException ex)
            {
                // Rethrows with only the message kept. Exceptions of other types are not caught
                // and pass through unchanged.
                throw new UserCreateException(ex.Message);
            }
            finally
            {
                // Runs on every exit, including the early Guid.Empty returns and thrown
                // exceptions.
                _createUserLock.ReleaseLock();
            }
        }

        public void Update(UserLong userLong)
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8898));
            _updateUserLock.AcquireWriterLock(Timeout.Infinite);
            try
            {
                // FindById throws UserNotExistsException for an unknown id before anything is
                // written; its result is the stored state used for the enable comparison below.
                UserLong storedUser = FindById(userLong.Id);
                // Only the stored address is trimmed. For example, a stored " a@x " and a new
                // "a@x" count as unchanged, so the conflict lookup is skipped.
                if (CheckIfEmailAddressChanged(storedUser.EmailAddress, userLong.EmailAddress))
                {
                    // A changed address must be free. A match throws UserCreateException, with the
                    // conflicting user's Id formatted into the message.
                    UserShort user = PELDEBEX.ServerCluster.Entity.UserOps.UserFromEmailAddress(access, userLong.EmailAddress);
                    if (user != null)
                    {
                        throw new UserCreateException(string.Format(PayloadLoader.DecodeEncryptedString(9394), user.Id));
                    }
                    // Both branches clear IsRemoved before writing, so every update stores the
                    // user as not removed.
                    userLong.IsRemoved = false;
                    _updateUserLock.UpgradeToWriterLock(Timeout.Infinite);
                    PELDEBEX.ServerCluster.Client.UserOps.Update(access, userLong);
                }
                else
                {
                    _updateUserLock.UpgradeToWriterLock(Timeout.Infinite);
                    userLong.IsRemoved = false;
                    PELDEBEX.ServerCluster.Client.UserOps.Update(access, userLong);
                }
                // On an enabled-to-disabled transition the user's sessions and licence records are
                // deleted. Then accounts loaded with returnAll false are switched off.
                if (storedUser.IsEnabled && !userLong.IsEnabled)
                {
                    SessionOps.DeleteByUserId(access, userLong.Id);
                    _clientLicenseService.DeleteByUserId(userLong.Id);
                    IList<AccountBase> accounts = _accountAggregateService.LoadAll(userLong.Id, returnAll: false);
                    // The bag is seeded with the loaded list, and only accounts whose Enabled flag
                    // actually flips are passed to updateBag.Update. Accounts already disabled are
                    // left as they were.
                    PELDEBEX.ServerCluster.Object.UpdateBag<AccountBase> updateBag = new PELDEBEX.ServerCluster.Object.UpdateBag<AccountBase>(accounts);
                    for (int i = 0; i < accounts.Count; i++)
                    {
                        AccountBase accountBase = accounts[i];
                        if (accountBase.Enabled)
                        {
                            accountBase.Enabled = false;
                            updateBag.Update(accountBase);
                        }
                    }
                    // The return value of the aggregate update is discarded.
                    _ = _accountAggregateService.Update(updateBag);
                }
                else if (!storedUser.IsEnabled && userLong.IsEnabled)
                {
                    // Re-enabling loads with returnAll true and switches on every disabled
                    // account. Sessions and licence records deleted by an earlier disable are not
                    // recreated here.
                    IList<AccountBase> accounts = _accountAggregateService.LoadAll(userLong.Id, returnAll: true);
                    PELDEBEX.ServerCluster.Object.UpdateBag<AccountBase> updateBag = new PELDEBEX.ServerCluster.Object.UpdateBag<AccountBase>(accounts);
                    for (int j = 0; j < accounts.Count; j++)
                    {
                        AccountBase accountBase = accounts[j];
                        if (!accountBase.Enabled)
                        {
                            accountBase.Enabled = true;
                            updateBag.Update(accountBase);
                        }
                    }
                    _ = _accountAggregateService.Update(updateBag);
                }
                // The cache is rebuilt on every update, including updates that only change names.
                _permissionService.InitCache();
            }
            finally
            {
                _updateUserLock.ReleaseLock();
            }
        }

        private static bool CheckIfEmailAddressChanged(string oldEmailAddress, string newEmailAddress)
        {
            return oldEmailAddress.Trim() != newEmailAddress;
        }

        /// <summary>
        /// Rebuilds a UserLong from the stored User entity. The entity's Username becomes
        /// EmailAddress, and Version and Timestamp are copied across alongside the profile fields.
        /// </summary>
        public UserLong FindById(Guid userId)
        {
            UserLong userLong = new UserLong
            {
                Id = userId
            };
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8898));
            PELDEBEX.ServerCluster.Entity.User user = EntityDao<PELDEBEX.ServerCluster.Entity.User>.Read(access, userId);
            if (user == null)
            {
                throw new UserNotExistsException(PayloadLoader.DecodeEncryptedString(9532));
            }
            userLong.EmailAddress = user.Username;
            userLong.Password = user.Password;
            userLong.RoleId = user.RoleId;
            userLong.FirstName = user.FirstName;
            userLong.LastName = user.LastName;
            userLong.IsEnabled = user.IsEnabled;
            userLong.Version = user.Version;
            userLong.Timestamp = user.Timestamp;
            userLong.IsRemoved = user.IsRemoved;
            return userLong;
        }

        /// <summary>
        /// The new licence grants every client feature with Available above zero, except
        /// DefaultCAL. For example, features A (2 available), B (0) and DefaultCAL (5) give the
        /// list [A].
        /// </summary>
        private void CreateUserLicense(Guid userId)
        {
            UserLicense userLicense = new UserLicense
            {
                UserId = userId
            };
            LicenseFileItem licenseFileItem = _licenseProxy.GetLicenseFileItem();
            List<ClientFeatureType> clientFeatureTypes = new List<ClientFeatureType>();
            foreach (ClientFeatureLong clientFeatureLong in _clientAccessLicenseManager.GetClientFeatureLongList())
            {
                if (clientFeatureLong.Available > 0 && clientFeatureLong.Type != ClientFeatureType.DefaultCAL)
                {
                    clientFeatureTypes.Add(clientFeatureLong.Type);
                }
            }
            // The licence file item is fetched again here, separately from the checks made in
            // CreateUser.
            ClientLicense clientLicense = new ClientLicense(licenseFileItem, clientFeatureTypes);
            userLicense.ClientLicense = clientLicense;
            _clientLicenseService.Save(userLicense);
        }

        /// <summary>
        /// Returns the current session rows, which GetOnlineUserListDataTable turns into a table.
        /// </summary>
        private IList<SessionLong> GetOnlineUserLongList()
        {
            using Access access = Access.NewAccess(PayloadLoader.DecodeEncryptedString(8898));
            return SessionOps.ReadAll(access);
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
