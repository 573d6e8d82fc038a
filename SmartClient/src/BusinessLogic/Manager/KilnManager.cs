/*
 * Loads the kiln list from the server and caches it per server, using Helper.ServerKey as the
 * cache key. The lock guards the two cache fields, while the REST call runs outside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
  internal class KilnManager : IKilnManager
  {
    private readonly object locker;

    private string cachedForServer;

    private IList<Kiln> cachedKilns;

    public KilnManager()
    {
      this.locker = new object();
    }

    public static Kiln FromWebAccessKiln(SmartClient.Core.webaccess.Kiln kiln)
    {
      Guid? blockId = null;
      // A null or empty BlockId gives a kiln that belongs to no block.
      if (!string.IsNullOrEmpty(kiln.BlockId))
      {
        blockId = new Guid(kiln.BlockId);
      }

      return new Kiln(new Guid(kiln.Id), blockId, kiln.Name);
    }

    public IList<Kiln> GetKilns()
    {
      List<Kiln> kilns = new List<Kiln>();
      string kilnsJson;
      lock (this.locker)
      {
        if (this.cachedKilns != null && this.cachedForServer.Equals(Helper.ServerKey, StringComparison.InvariantCulture))
        {
          // On a cache hit the same list instance is returned to every caller.
          return this.cachedKilns;
        }
      }
      // Made outside the lock, so two callers that both miss the cache each fetch the list, and
      // the later one's result replaces the cache.
      kilnsJson = Helper.FireRESTWebAccessGET("kilns/" + ManagerFactory.Instance.SessionManager.SessionId);
      if (!string.IsNullOrWhiteSpace(kilnsJson))
      {
        kilns = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SmartClient.Core.webaccess.Kiln>>(kilnsJson).Select(FromWebAccessKiln).ToList();
      }

      lock (this.locker)
      {
        this.cachedForServer = Helper.ServerKey;
        // An empty list from a blank reply is cached as well, so it is not fetched again for this
        // server.
        this.cachedKilns = kilns;
        return this.cachedKilns;
      }
    }
  }
}
