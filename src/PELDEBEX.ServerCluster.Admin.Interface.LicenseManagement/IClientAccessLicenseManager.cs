/*
 * Contract for reading licence data per user and across all users. The parameterless list pairs
 * each client feature type with its total and available counts. The overload with a user id
 * returns only that user's feature types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using PELDEBEX.ServerCluster.License;

namespace PELDEBEX.ServerCluster.Admin.Interface.LicenseManagement
{
    public interface IClientAccessLicenseManager
    {
        IList<ClientFeatureType> GetClientFeatureLongList(Guid userId);

        IList<ClientFeatureLong> GetClientFeatureLongList();

        DataTable GetAllClientFeaturesTable();

        void UpdateLicense(UserLicense userLicense);

        IList<ServerFeatureType> ServerFeatureTypes { get; }

        LicenseFileItem LicenseFileItem { get; }

        IDictionary<Guid, ClientLicense> LoadAllUserLicenses();
    }

    /// <summary>
    /// Total and Available counts for one client feature type; Available is at most Total in a
    /// consistent licence.
    /// </summary>
    public class ClientFeatureLong
    {
        public ClientFeatureType Type { get; set; }

        public int Total { get; set; }

        public int Available { get; set; }
    }
}
