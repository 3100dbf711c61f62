/*
 * Reports and assigns per-user client feature licenses by combining the license file from
 * ILicenseProxy with the user licenses stored through IUserLicenseService. Availability starts
 * each listed feature at its license count and subtracts one for every stored user license that
 * holds it. The table form of that list is built by Helper.ConvertObjectArrayToDataTable.
 * UpdateLicense creates, replaces or deletes a user's stored license, which changes later
 * availability figures. Only the constructor taking both services sets them; the parameterless one
 * leaves them null.
 */
namespace PELDEBEX.ServerCluster.Admin.Impl.LicenseManagement
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using Interface.LicenseManagement;
    using Interface.Utilities;
    using License;
    using Microsoft.Extensions.Logging;
    using Utils.Common;

    /// <summary>
    /// Manages the client access licenses assigned to users.
    /// </summary>
    public class ClientAccessLicenseManager : MarshalByRefObject, IClientAccessLicenseManager
    {
        private static readonly ILogger Log = AppLogger.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        private readonly IUserLicenseService clientLicenseService;

        private readonly ILicenseProxy licenseProxy;

        /// <summary>
        /// Sets up the instance.
        /// </summary>
        public ClientAccessLicenseManager()
        {
        }

        public ClientAccessLicenseManager(ILicenseProxy licenseProxy, IUserLicenseService clientLicenseService)
        {
            this.licenseProxy = licenseProxy;
            this.clientLicenseService = clientLicenseService;
        }

        public IList<ClientFeatureType> GetClientFeatureLongList(Guid userId)
        {
            UserLicense userLicense = this.clientLicenseService.LoadByUserId(userId);

            if (userLicense != null)
            {
                // Returns the stored list itself, not a copy; a user with no stored license gets a
                // new empty list.
                return userLicense.ClientLicense.ClientFeatureTypes;
            }

            return new List<ClientFeatureType>();
        }

        public IList<ClientFeatureLong> GetClientFeatureLongList()
        {
            // Video and the fax types are left out of the summary even when the license file lists
            // them.
            IList<ClientFeatureType> clientFeatureTypes = new List<ClientFeatureType>()
            {
                ClientFeatureType.Video,
                ClientFeatureType.FaxOneInt,
                ClientFeatureType.FaxOutInt,
                ClientFeatureType.FaxInInt,
                ClientFeatureType.FaxOut,
                ClientFeatureType.FaxIn,
            };
            LicenseFileItem licenseFileItem = this.licenseProxy.GetLicenseFileItem();
            Dictionary<ClientFeatureType, ClientFeatureLong> clientFeatureLongs = new Dictionary<ClientFeatureType, ClientFeatureLong>();

            foreach (var clientFeature in licenseFileItem.ClientFeatures)
            {
                ClientFeatureType feature = clientFeature.Type;

                if (!clientFeatureTypes.Contains(feature))
                {
                    ClientFeatureLong clientFeatureLong = new ClientFeatureLong
                    {
                        Type = feature,
                        Total = clientFeature.LicenseCount,
                        Available = clientFeature.LicenseCount
                    };

                    // Add throws if the license file lists the same included feature type twice.
                    clientFeatureLongs.Add(feature, clientFeatureLong);
                }
            }

            var userLicenseCollection = this.clientLicenseService.LoadAll();

            foreach (var userLicense in userLicenseCollection)
            {
                foreach (var feature in userLicense.ClientLicense.ClientFeatureTypes)
                {
                    // Features that are excluded or not in the file are skipped. Available can go
                    // below zero when more users hold a feature than its count: a count of 5 with
                    // 7 holders gives -2.
                    if (clientFeatureLongs.TryGetValue(feature, out var clientFeatureLong))
                    {
                        clientFeatureLong.Available--;
                    }
                }
            }

            return new List<ClientFeatureLong>(clientFeatureLongs.Values);
        }

        public DataTable GetAllClientFeaturesTable() => Helper.ConvertObjectArrayToDataTable(this.GetClientFeatureLongList());

        public void UpdateLicense(UserLicense userLicense)
        {
            UserLicense existingLicense = this.clientLicenseService.LoadByUserId(userLicense.UserId);
            // An incoming license with no features deletes the existing record. Otherwise the
            // existing record is kept and takes the new ClientLicense. With no existing record the
            // license is saved as given, even when its feature list is empty.
            if (existingLicense != null)
            {
              // delete existing license if none left
              if (userLicense.ClientLicense.ClientFeatureTypes.Count == 0)
              {
                this.clientLicenseService.Delete(existingLicense);
              }
              else 
              {
                existingLicense.ClientLicense = userLicense.ClientLicense;
                this.clientLicenseService.Update(existingLicense);
              }
            }
            else
            {
                this.clientLicenseService.Save(userLicense);
            }
        }

        public IList<ServerFeatureType> ServerFeatureTypes
        {
            get
            {
                try
                {
                    List<ServerFeature> serverFeatures = this.licenseProxy.GetLicenseFileItem().ServerFeatures;
                    List<ServerFeatureType> serverFeatureTypes = new List<ServerFeatureType>();

                    foreach (ServerFeature serverFeature in serverFeatures)
                    {
                        // Keeps each type once, in the order it first appears.
                        if (serverFeatureTypes.IndexOf(serverFeature.ServerFeatureType) == -1)
                        {
                            serverFeatureTypes.Add(serverFeature.ServerFeatureType);
                        }
                    }

                    return serverFeatureTypes;
                }
                catch (Exception exception)
                {
                    Log.LogError(exception, "licensing");
                    return new List<ServerFeatureType>();
                }
            }
        }

        /// <summary>
        /// Asks the proxy on every access; nothing is cached here.
        /// </summary>
        public LicenseFileItem LicenseFileItem => this.licenseProxy.GetLicenseFileItem();

        /// <summary>
        /// Loads a the collection of client features that user has.
        /// </summary>
        /// <returns>Collection of features.</returns>
        public IDictionary<Guid, ClientLicense> LoadAllUserLicenses() =>
          this.clientLicenseService.LoadAll().ToDictionary(e => e.UserId, e => e.ClientLicense);

        /// <summary>
        /// Returning null gives this remoted object no lease, so it does not expire.
        /// </summary>
        public override object InitializeLifetimeService() => null;
    }
}
