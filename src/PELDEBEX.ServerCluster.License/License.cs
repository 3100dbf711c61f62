/*
 * Licence types shared by the admin and server code: the user-licence store contract, the licence
 * server proxy, feature kinds, the licence file contents and per-user licences. A LicenseFileItem
 * lists client features with their licence counts. A UserLicense ties a user's Id to the client
 * feature types granted to that user.
 */
using System;
using System.Collections.Generic;

namespace PELDEBEX.ServerCluster.License
{
    public interface IUserLicenseService
    {
        UserLicense LoadByUserId(Guid userId);

        IEnumerable<UserLicense> LoadAll();

        void Save(UserLicense userLicense);

        void Update(UserLicense userLicense);

        void Delete(UserLicense userLicense);

        void DeleteByUserId(Guid userId);
    }

    /// <summary>
    /// Speaks for the licence server.
    /// </summary>
    public interface ILicenseProxy
    {
        LicenseFileItem GetLicenseFileItem();

        /// <summary>
        /// Returns whether the licence allows userCount users.
        /// </summary>
        bool ValidateUserLimit(int userCount);
    }

    public enum ClientFeatureType
    {
        /// <summary>
        /// When written through Access an enum goes as its int value, so DefaultCAL is 0 and FaxIn
        /// 6; inserting a member in between changes what stored numbers mean.
        /// </summary>
        DefaultCAL,
        Video,
        FaxOneInt,
        FaxOutInt,
        FaxInInt,
        FaxOut,
        FaxIn
    }

    public enum ServerFeatureType
    {
    }

    public class ClientFeature
    {
        public ClientFeatureType Type { get; set; }

        /// <summary>
        /// The number of licences for this feature in the licence file.
        /// </summary>
        public int LicenseCount { get; set; }
    }

    public class ServerFeature
    {
        public ServerFeatureType ServerFeatureType { get; set; }
    }

    public class LicenseFileItem
    {
        public bool IsOffline { get; set; }

        public IEnumerable<ClientFeature> ClientFeatures { get; set; }

        public List<ServerFeature> ServerFeatures { get; set; }
    }

    public class ClientLicense
    {
        public ClientLicense(LicenseFileItem licenseFileItem, IList<ClientFeatureType> clientFeatureTypes)
        {
            ClientFeatureTypes = clientFeatureTypes;
        }

        /// <summary>
        /// The feature types granted, set once by the constructor.
        /// </summary>
        public IList<ClientFeatureType> ClientFeatureTypes { get; }
    }

    public class UserLicense
    {
        /// <summary>
        /// The key by which licences are stored and looked up.
        /// </summary>
        public Guid UserId { get; set; }

        public ClientLicense ClientLicense { get; set; }
    }
}
