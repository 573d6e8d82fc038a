/*
 * Fetches the blocks for the current session over REST, maps each one to a domain Block with its
 * kilns converted by KilnManager, and caches the list per server key. The locker guards only the
 * two cache fields. The request itself runs outside the lock, so concurrent callers may each
 * fetch, and the last one to finish sets the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using Newtonsoft.Json;

namespace SmartClient.BusinessLogic.Manager
{
    class BlockManager : IBlockManager
    {
        private readonly object locker;

        IList<Block> cachedBlocks;
        string cachedForServer;

        public BlockManager()
        {
            locker = new object();
        }

        private static Block fromWebAccess(SmartClient.Core.webaccess.Block block)
        {
            // A null entry maps to null, so the returned list can contain nulls.
            if (block != null)
                return new Block(new Guid(block.Id), block.Name, block.Kilns.Select(KilnManager.FromWebAccessKiln).ToList());
            return null;
        }

        public IList<Block> GetBlocks()
        {
            // Initialize step 1
            List<Block> blockList = new List<Block>();

            // Check cached blocks
            lock (locker)
            {
                // Both cache fields are written together below, so cachedForServer is non-null
                // whenever cachedBlocks is, and the short-circuit keeps Equals from running on
                // null.
                if (cachedBlocks != null && cachedForServer.Equals(Helper.ServerKey, StringComparison.InvariantCulture))
                    return cachedBlocks;
            }

            // Retrieve data
            string resultJson = Helper.FireRESTWebAccessGET("blocks/" + ManagerFactory.Instance.SessionManager.SessionId,
                                                            null, null, true);

            // A blank response leaves the empty list, which is still cached for this server until
            // the key changes.
            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                var blocks = JsonConvert.DeserializeObject<List<SmartClient.Core.webaccess.Block>>(resultJson);
                blockList = blocks.Select(fromWebAccess).ToList();
            }

            // Save data
            lock (locker)
            {
                cachedForServer = Helper.ServerKey;
                return cachedBlocks = blockList;
            }
        }
    }
}
