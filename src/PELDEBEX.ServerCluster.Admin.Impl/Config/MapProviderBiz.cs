/*
 * Reads and writes the single stored MapProvider setting through ClientConfigOps, with each call
 * in its own named database Access. When nothing is stored, the getter returns an unsaved default
 * holding a search URL template with a {0} placeholder.
 */
namespace PELDEBEX.ServerCluster.Admin.Impl.Config
{
  using System;
  using Database;
  using Property;

  /// <summary>
  /// Summary description for MapProviderBiz.
  /// </summary>
  [Serializable]
  public class MapProviderBiz : MarshalByRefObject, Interface.Config.IMapProviderBiz
  {
    public void Save(MapProvider mapProvider)
    {
      using Access access = Access.NewAccess("Save Map Provider");
      ClientConfigOps.WriteConfig(access, mapProvider);
    }

    public MapProvider MapProvider
    {
      get 
      {
        using Access access = Access.NewAccess("Get Map Provider");
        // The direct cast lets a stored null through to the default below.
        MapProvider mapProvider = (MapProvider)ClientConfigOps.ReadConfig(access, ClientConfigType.MapProvider);

        if (mapProvider == null)
        {
          mapProvider = new MapProvider
          {
            GoogleMapURL = "https://www.google.com/maps/search/{0}"
          };
        }
      
        return mapProvider;
      }
    }

    public override object InitializeLifetimeService() => null;
  }
}
