/*
 * Serves a fixed, hard-coded kiln list for demo mode and includes a helper that prints C# source
 * in the same shape as that list. GenerateDemoCode reads whatever KilnManager.GetKilns returns and
 * writes one `kilns.Add(...)` line per kiln between a header and a footer. GetKilns runs the
 * factory's demo check and then builds a fresh list on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
    internal class DemoKilnManager : IKilnManager
    {
        /// <summary>
        /// Builds C# source for a GetKilns body from the kilns KilnManager returns and writes it to
        /// the console.
        /// </summary>
        public static void GenerateDemoCode()
        {
            // All output is gathered in one StringBuilder and written with a single
            // Console.WriteLine, so the header, the generated lines and the footer appear as one
            // block.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("==================================");
            sb.AppendLine("Code für DemoKilnManager:");
            sb.AppendLine("----------------------------------");
            sb.AppendLine("public IList<Kiln> GetKilns() {");
            sb.AppendLine("List<Kiln> kilns = new List<Kiln>();");
            var mgr = new KilnManager();
            // ToList copies the returned IList into a List so ForEach can be used. Each kiln fills
            // the three format slots in order: Id goes into {0}, BlockId into {1} and Name into
            // {2}, each wrapped in quotes inside the generated text.
            mgr.GetKilns().ToList().ForEach(k => sb.AppendLine(string.Format("kilns.Add(new Kiln(new Guid(\"{0}\"), new Guid(\"{1}\"), \"{2}\"));", k.Id, k.BlockId, k.Name)));
            sb.AppendLine("return kilns;");
            sb.AppendLine("}");
            sb.AppendLine("==================================");
            Console.WriteLine(sb.ToString());
        }

        /// <summary>
        /// Builds a new list on every call, so a caller can add to or remove from the result
        /// without changing what later calls return.
        /// </summary>
        public IList<Kiln> GetKilns()
        {
            // The demo check runs before any list is built.
            ManagerFactory.Instance.EnsureIsDemo();
            // The list holds 21 kilns, indexed 0 to 20 in the inline markers. They fall into four
            // BlockId groups of 4, 8, 5 and 4 kilns, separated by blank lines. Code that groups
            // kilns by BlockId in demo mode sees exactly these four blocks.
            return new List<Kiln>()
            {
                /*0*/ new Kiln(new Guid("0d0f187e-bba0-4241-84c8-13aa5c425083"), new Guid("9de990ed-9d83-4477-9bbb-6207598ce701"), "TK 01 - 603"),
                /*1*/ new Kiln(new Guid("b6eb8fdd-d349-412f-9cb1-6fb4a8cb4461"), new Guid("9de990ed-9d83-4477-9bbb-6207598ce701"), "TK 02 - 603"),
                /*2*/ new Kiln(new Guid("76298bdd-42f5-43a9-b1f0-a5c2831709ce"), new Guid("9de990ed-9d83-4477-9bbb-6207598ce701"), "TK 03 - 606"),
                /*3*/ new Kiln(new Guid("ca6bcfc4-1a6e-4267-a796-54aa3339ce2d"), new Guid("9de990ed-9d83-4477-9bbb-6207598ce701"), "TK 04 - 606"),

                /*4*/ new Kiln(new Guid("4944464f-acb8-44f3-a1d4-fff7ecd9ae57"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 05 - Booster"),
                /*5*/ new Kiln(new Guid("f2aeac76-910d-44c0-833f-98eba1290514"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 06 - 603"),
                /*6*/ new Kiln(new Guid("0f9049ff-2de6-48cf-bb9c-ac7714c62830"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 07 - VLSM"),
                /*7*/ new Kiln(new Guid("1906e4b3-d4d8-49f3-a38a-ee32ef874d7c"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 08 - Dämpf"),
                /*8*/ new Kiln(new Guid("a473cdb8-b931-4bae-90cc-1b09a326b294"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 09 -  1306"),
                /*9*/ new Kiln(new Guid("594d9e26-ce25-43e2-9118-592a3016b1e3"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 13 - Kanal"),
                /*10*/ new Kiln(new Guid("a934b0cb-2ff7-47b0-ad9e-d7ddc83fabc5"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 14 - Kanal"),
                /*11*/ new Kiln(new Guid("13cf8a17-9991-48e9-a03b-d760d9d0a543"), new Guid("dd771c5e-3f0d-4ca9-8b34-15a0aa444f13"), "TK 15 - Kanal 1003"),

                /*12*/ new Kiln(new Guid("cae280f9-d358-4826-8b6f-25f1e67d3a82"), new Guid("f4814be5-33bb-491c-90b0-c78f388c25db"), "TK 17 - Classic"),
                /*13*/ new Kiln(new Guid("220eba36-4883-4ee7-bd89-4d79432508a2"), new Guid("f4814be5-33bb-491c-90b0-c78f388c25db"), "TK 18 - Classic"),
                /*14*/ new Kiln(new Guid("a334bf35-c594-44f8-a100-f24114c172a5"), new Guid("f4814be5-33bb-491c-90b0-c78f388c25db"), "TK 19 - Classic"),
                /*15*/ new Kiln(new Guid("87850463-3602-46cc-8409-165c9fa7a037"), new Guid("f4814be5-33bb-491c-90b0-c78f388c25db"), "TK 20 - Classic"),
                /*16*/ new Kiln(new Guid("d08199ab-8e1a-4e1b-8946-0578d5af8e4e"), new Guid("f4814be5-33bb-491c-90b0-c78f388c25db"), "TK 21 - Classic"),

                /*17*/ new Kiln(new Guid("3e48632a-c4ef-4ed7-80bd-4ee90f2e8114"), new Guid("4717559f-0fcd-4c8f-b066-01e1f671186e"), "TK 25 - 1003"),
                /*18*/ new Kiln(new Guid("43aa2bb3-b4df-43be-b786-edb85005ccf8"), new Guid("4717559f-0fcd-4c8f-b066-01e1f671186e"), "TK 26 - 1003"),
                /*19*/ new Kiln(new Guid("1c99786a-ed65-44ef-b615-2dad6d3c2a15"), new Guid("4717559f-0fcd-4c8f-b066-01e1f671186e"), "TK 27 - 1003"),
                /*20*/ new Kiln(new Guid("acb5b551-35a9-4b8f-8850-a82a38972f69"), new Guid("4717559f-0fcd-4c8f-b066-01e1f671186e"), "TK 28 - 1003"),
            };
        }
    }
}
