/*
 * Serves four fixed blocks for demo mode, each filled with the demo kilns whose BlockId equals
 * that block's id. A static helper prints C# source of the same shape, built from the live block
 * data, to the console; its output is not read by anything here. GetBlocks first checks that the
 * factory is in demo mode. It then queries a fresh DemoKilnManager once per block and builds each
 * Block from a fixed id, a name and the matching kilns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager {
    class DemoBlockManager : IBlockManager {
        /// <summary>
        /// Builds the source text of GetBlocks below from the live BlockManager's blocks, so real
        /// data can be frozen into demo data.
        /// </summary>
        public static void GenerateDemoCode() {
            StringBuilder sb = new StringBuilder();

            // The banner lines mark where the generated code starts and ends in the console
            // output, so it can be cut out and pasted.
            sb.AppendLine("==================================");
            sb.AppendLine("Code für DemoBlockManager:");
            sb.AppendLine("----------------------------------");
            sb.AppendLine("public IList<Block> GetBlocks() {");
            sb.AppendLine("IList<Kiln> kilnsInBlock;");
            sb.AppendLine("List<Block> blocks = new List<Block>();");

            // This is the live manager, not the demo one, so the printed code reflects the real
            // blocks at the moment of the call.
            BlockManager blockManager = new BlockManager();

            // ToList is needed because ForEach is a List method. Each block yields one pair of
            // lines, in the order the live manager returns the blocks.
            blockManager.GetBlocks().ToList().ForEach(b => {
                // The id is embedded as a string literal inside new Guid(...), so the generated
                // code rebuilds the same Guid from its text form.
                sb.AppendLine($"kilnsInBlock = (new DemoKilnManager()).GetKilns().Where(k => k.BlockId == new Guid(\"{b.Id}\")).ToList();");
                sb.AppendLine($"blocks.Add(new Block(new Guid(\"{b.Id}\"), \"{b.Name}\", kilnsInBlock));");
            });

            sb.AppendLine("return blocks;");
            sb.AppendLine("}");
            sb.AppendLine("==================================");
            Console.WriteLine(sb.ToString());
        }

        /// <summary>
        /// The block ids here must match the BlockId values of the demo kilns, or the blocks come
        /// back empty.
        /// </summary>
        public IList<Block> GetBlocks() {
            // The demo check runs before any demo data is built.
            ManagerFactory.Instance.EnsureIsDemo();
            List<Block> result = new List<Block>();
            IList<Kiln> kilnsInBlock;

            // A block with no matching kilns gets an empty list, and a kiln whose BlockId matches
            // none of the four ids appears in no block.
            kilnsInBlock = 
                (from k in (new DemoKilnManager()).GetKilns()
                 where k.BlockId == new Guid("9de990ed-9d83-4477-9bbb-6207598ce701")
                 select k).ToList();

            // The order of the Add calls fixes the order of the result: Block 1 through Block 4.
            result.Add(new Block(new Guid("9de990ed-9d83-4477-9bbb-6207598ce701"), "Block 1", kilnsInBlock));

            kilnsInBlock = 
                (from k in (new DemoKilnManager()).GetKilns()
                 where k.BlockId == new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13")
                 select k).ToList();

            result.Add(new Block(new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "Block 2", kilnsInBlock));

            kilnsInBlock = 
                (from k in (new DemoKilnManager()).GetKilns()
                 where k.BlockId == new Guid("f4814be5-33bb-491c-90b0-c78f388c25db")
                 select k).ToList();

            result.Add(new Block(new Guid("f4814be5-33bb-491c-90b0-c78f388c25db"), "Block 3", kilnsInBlock));

            kilnsInBlock = 
                (from k in (new DemoKilnManager()).GetKilns()
                 where k.BlockId == new Guid("4717559f-0fcd-4c8f-b066-01e1f671186e")
                 select k).ToList();

            result.Add(new Block(new Guid("4717559f-0fcd-4c8f-b066-01e1f671186e"), "Block 4", kilnsInBlock));

            return result;
        }
    }
}
