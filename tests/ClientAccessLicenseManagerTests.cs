using System;
using System.Linq;
using PELDEBEX.ServerCluster.Admin.Impl.LicenseManagement;
using PELDEBEX.ServerCluster.Admin.Interface.LicenseManagement;
using PELDEBEX.ServerCluster.License;
using Xunit;

namespace PELDEBEX.ServerCluster.Admin.Impl.Tests
{
    public class ClientAccessLicenseManagerTests
    {
        private readonly UserLicenseService m_licenses = new UserLicenseService();
        private readonly GrantingLicenseProxy m_licenseProxy = new GrantingLicenseProxy(10,
            new ClientFeature { Type = ClientFeatureType.DefaultCAL, LicenseCount = 5 },
            new ClientFeature { Type = ClientFeatureType.Video, LicenseCount = 3 });
        private readonly IClientAccessLicenseManager m_manager;

        public ClientAccessLicenseManagerTests()
        {
            m_manager = new ClientAccessLicenseManager(m_licenseProxy, m_licenses);
        }

        private static UserLicense License(Guid userId, params ClientFeatureType[] types)
        {
            return new UserLicense { UserId = userId, ClientLicense = new ClientLicense(null, types.ToList()) };
        }

        [Fact]
        public void Licences_are_assigned_and_counted()
        {
            var ann = Guid.NewGuid();
            m_manager.UpdateLicense(License(ann, ClientFeatureType.DefaultCAL, ClientFeatureType.Video));

            Assert.Equal(new[] { ClientFeatureType.DefaultCAL, ClientFeatureType.Video }, m_manager.GetClientFeatureLongList(ann));
            Assert.Empty(m_manager.GetClientFeatureLongList(Guid.NewGuid()));
            Assert.Equal(new[] { ann }, m_manager.LoadAllUserLicenses().Keys);
            Assert.Same(m_licenseProxy.LicenseFileItem, m_manager.LicenseFileItem);
            var row = m_manager.GetAllClientFeaturesTable().Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal(new object[] { (int)ClientFeatureType.DefaultCAL, 5, 4 }, row.ItemArray);
        }

        [Fact]
        public void Available_counts_leave_out_the_excluded_types_and_subtract_each_user_holding_one()
        {
            m_licenses.Save(License(Guid.NewGuid(), ClientFeatureType.DefaultCAL));
            m_licenses.Save(License(Guid.NewGuid(), ClientFeatureType.DefaultCAL, ClientFeatureType.Video));
            m_licenses.Save(License(Guid.NewGuid()));

            var feature = m_manager.GetClientFeatureLongList().Single();

            Assert.Equal(ClientFeatureType.DefaultCAL, feature.Type);
            Assert.Equal(5, feature.Total);
            Assert.Equal(3, feature.Available);
        }

        [Fact]
        public void UpdateLicense_replaces_an_existing_licence_and_deletes_it_when_it_holds_nothing()
        {
            var ann = Guid.NewGuid();
            m_manager.UpdateLicense(License(ann, ClientFeatureType.DefaultCAL));

            m_manager.UpdateLicense(License(ann, ClientFeatureType.Video));
            Assert.Equal(new[] { ClientFeatureType.Video }, m_manager.GetClientFeatureLongList(ann));

            m_manager.UpdateLicense(License(ann));
            Assert.Empty(m_licenses.Licenses);
        }

        [Fact]
        public void Server_feature_types_are_listed_once_each_and_empty_when_the_licence_cannot_be_read()
        {
            m_licenseProxy.LicenseFileItem.ServerFeatures.Add(new ServerFeature());
            m_licenseProxy.LicenseFileItem.ServerFeatures.Add(new ServerFeature());
            Assert.Single(m_manager.ServerFeatureTypes);

            m_licenseProxy.LicenseFileItem.ServerFeatures = null;
            Assert.Empty(m_manager.ServerFeatureTypes);
        }
    }
}
