/*
 * Keeps in-memory function test settings for each kiln in demo mode and serves the function test
 * manager interface from them. The constructor seeds one FunctionTestInfo per fixed kiln Guid into
 * a concurrent dictionary. GetFunctionTestInfo hands out the stored objects, and SetFunctionTest
 * changes them in place, one named property at a time, through applyRequest. applyRequest also
 * copies some values into the kiln status object returned by the kiln status manager.
 * GenerateDemoCode goes the other way: it reads the current settings of every kiln and prints C#
 * text with the same shape as the constructor. The three interface methods each call
 * ManagerFactory.Instance.EnsureIsDemo before doing anything else.
 */
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SmartClient.BusinessLogic.Manager
{
    internal class DemoFunctionTestManager : IFunctionTestManager
    {
        #region Private fields

        /// <summary>
        /// Holds the settings for each kiln Guid, and the stored FunctionTestInfo objects are the
        /// live demo state, so any reference obtained from GetFunctionTestInfo sees later changes
        /// made by SetFunctionTest. Entries are added only in the constructor and never removed, so
        /// the dictionary is not empty once construction finishes.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, FunctionTestInfo> infoByKilnId;

        #endregion Private fields

        #region Public constructors

        public DemoFunctionTestManager()
        {
            // The concurrent dictionary makes lookups from several threads possible, but it does
            // not coordinate changes to the FunctionTestInfo objects it holds.
            infoByKilnId = new ConcurrentDictionary<Guid, FunctionTestInfo>();
            // This single local is reassigned to a freshly built object before each TryAdd, so no
            // two kilns share one settings instance.
            FunctionTestInfo info;

            // Every seeded entry uses these same defaults: all switches false, all numeric values
            // zero, and CanUseAndStopFunctionTest true.
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            // The result of TryAdd is ignored, so if a Guid appeared twice the second entry would
            // be dropped without notice. These Guids have to match the kiln ids the kiln manager
            // reports, or lookups for those kilns return null.
            infoByKilnId.TryAdd(new Guid("0d0f187e-bba0-4241-84c8-13aa5c425083"), info);
            // A new object for each kiln; reusing the previous instance would make one
            // SetFunctionTest call change the settings of several kilns at once.
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("b6eb8fdd-d349-412f-9cb1-6fb4a8cb4461"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("76298bdd-42f5-43a9-b1f0-a5c2831709ce"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("ca6bcfc4-1a6e-4267-a796-54aa3339ce2d"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("4944464f-acb8-44f3-a1d4-fff7ecd9ae57"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("f2aeac76-910d-44c0-833f-98eba1290514"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("0f9049ff-2de6-48cf-bb9c-ac7714c62830"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("1906e4b3-d4d8-49f3-a38a-ee32ef874d7c"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("a473cdb8-b931-4bae-90cc-1b09a326b294"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("594d9e26-ce25-43e2-9118-592a3016b1e3"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("a934b0cb-2ff7-47b0-ad9e-d7ddc83fabc5"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("13cf8a17-9991-48e9-a03b-d760d9d0a543"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("cae280f9-d358-4826-8b6f-25f1e67d3a82"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("220eba36-4883-4ee7-bd89-4d79432508a2"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("a334bf35-c594-44f8-a100-f24114c172a5"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("87850463-3602-46cc-8409-165c9fa7a037"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("d08199ab-8e1a-4e1b-8946-0578d5af8e4e"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("3e48632a-c4ef-4ed7-80bd-4ee90f2e8114"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("43aa2bb3-b4df-43be-b786-edb85005ccf8"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            infoByKilnId.TryAdd(new Guid("1c99786a-ed65-44ef-b615-2dad6d3c2a15"), info);
            info = new FunctionTestInfo
            {
                AlarmLamp = false,
                DehumValue = 0,
                FanAirDirection = 0,
                FanValue = 0,
                HeatPump = false,
                HeatPumpValue = 0,
                Hum1Value = 0,
                Hum2Value = 0,
                HumAValue = 0,
                SpecificAlarm = false,
                StartLamp = false,
                CanUseAndStopFunctionTest = true,
                SteamBasin = false
            };

            // After this last seed, a kiln whose id is not among the keys gets null from
            // GetFunctionTestInfo, and SetFunctionTest has no effect on it.
            infoByKilnId.TryAdd(new Guid("acb5b551-35a9-4b8f-8850-a82a38972f69"), info);
        }

        #endregion Public constructors

        #region Public methods

        /// <summary>
        /// Builds C# text for a constructor that seeds each kiln with its current function test
        /// settings, read through ManagerFactory, in the same layout as the constructor above, and
        /// writes it to the console.
        /// </summary>
        public static void GenerateDemoCode()
        {
            // Collects the whole generated text so that it is written to the console in one call
            // at the end.
            var sb = new StringBuilder();

            // The banner lines frame the generated code so it stands apart from other console
            // output.
            sb.AppendLine("==================================");
            sb.AppendLine("Code für DemoFunctionTestManager:");
            sb.AppendLine("----------------------------------");
            // These lines reproduce the constructor's opening brace, the dictionary creation and
            // the local declaration, so the printed text can replace the constructor as a whole.
            sb.AppendLine("public DemoFunctionTestManager() {");
            sb.AppendLine("infoByKilnId = new ConcurrentDictionary<Guid, FunctionTestInfo>();");
            sb.AppendLine("FunctionTestInfo info;");
            // Kilns come from the kiln manager, and settings come from
            // ManagerFactory.Instance.FunctionTestManager rather than from this instance's
            // dictionary. The output therefore reflects whichever manager the factory currently
            // provides. ToList takes a copy of the kiln sequence so that List.ForEach can be used.
            ManagerFactory.Instance.KilnManager.GetKilns().ToList().ForEach(k =>
            {
                var info = ManagerFactory.Instance.FunctionTestManager.GetFunctionTestInfo(k.Id);

                // Each kiln produces two statements: an assignment of a new initializer to info,
                // then a TryAdd keyed by that kiln's id. This is the same pair pattern the
                // constructor repeats.
                sb.AppendLine($"info = {getSourceCodeForNewItem(info)};");
                // The escaped quotes put the Guid in quotes inside the generated text. Guid
                // interpolation uses the default hyphenated lowercase format, matching the new
                // Guid("...") calls above.
                sb.AppendLine($"infoByKilnId.TryAdd(new Guid(\"{k.Id}\"), info);");
            });
            sb.AppendLine("}");
            sb.AppendLine("==================================");
            // The text only goes to the console; nothing is returned or stored.
            Console.WriteLine(sb.ToString());
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Renders a FunctionTestInfo as a C# object initializer expression, with the properties in
        /// the same order as the constructor's initializers. Each value is converted with
        /// Helper.GetSourceCode, except CanUseAndStopFunctionTest, which is always written as true
        /// whatever the input holds. The doubled braces in the interpolated string become single
        /// literal braces in the output.
        /// </summary>
        private static string getSourceCodeForNewItem(FunctionTestInfo info)
        {
            return $"new FunctionTestInfo {{ AlarmLamp = {Helper.GetSourceCode(info.AlarmLamp)}, DehumValue = {Helper.GetSourceCode(info.DehumValue)}, FanAirDirection = {Helper.GetSourceCode(info.FanAirDirection)}, FanValue = {Helper.GetSourceCode(info.FanValue)}, HeatPump = {Helper.GetSourceCode(info.HeatPump)}, HeatPumpValue = {Helper.GetSourceCode(info.HeatPumpValue)}, Hum1Value = {Helper.GetSourceCode(info.Hum1Value)}, Hum2Value = {Helper.GetSourceCode(info.Hum2Value)}, HumAValue = {Helper.GetSourceCode(info.HumAValue)}, SpecificAlarm = {Helper.GetSourceCode(info.SpecificAlarm)}, StartLamp = {Helper.GetSourceCode(info.StartLamp)}, CanUseAndStopFunctionTest = true, SteamBasin = {Helper.GetSourceCode(info.SteamBasin)} }}";
        }

        /// <summary>
        /// Copies one property, chosen by name, from the request to the stored settings through
        /// reflection. It then mirrors selected values into the kiln status object from
        /// KilnStatusInfoManager. The name must match a public property on both types exactly;
        /// otherwise the call changes nothing.
        /// </summary>
        private void applyRequest(Guid kilnId, FunctionTestRequest request, FunctionTestInfo info, string name)
        {
            // GetProperty matches the name with case sensitivity and returns null when no public
            // property of that name exists.
            var requestProperty = request.GetType().GetProperty(name);

            // A null request value means that setting was not requested, so a request carrying
            // only some values changes only those settings.
            if (requestProperty != null && requestProperty.GetValue(request) != null)
            {
                var infoProperty = info.GetType().GetProperty(name);

                if (infoProperty != null)
                {
                    // The request's value is stored directly. If the request property is a
                    // nullable type, its non-null value boxes as the underlying type, which
                    // SetValue can assign to a plain property of that type. Types that are not
                    // assignable make SetValue throw.
                    infoProperty.SetValue(info, requestProperty.GetValue(request));
                    // The status is fetched only after the setting has been stored, so when the
                    // kiln has no status object, only the setting changes.
                    var kilnStatus = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId);

                    if (kilnStatus != null)
                    {
                        // THIS IS A HACK BUT DEMO :)

                        if (name.Equals("DehumValue") && kilnStatus.DehumInfo != null)
                        {
                            // Only one branch runs per call, selected by name, and each branch
                            // needs its status section to be non-null. Names with no branch here,
                            // such as AlarmLamp, HeatPump or SteamBasin, update only the settings.
                            // Every branch sets the section's matching Specified flag to true
                            // together with the value.
                            kilnStatus.DehumInfo.Flap1ActSpecified = true;
                            kilnStatus.DehumInfo.Flap1Act = Helper.VarToInt(requestProperty.GetValue(request));
                        }
                        else if (name.Equals("FanValue") && kilnStatus.VntInfo != null)
                        {
                            kilnStatus.VntInfo.Vnt1ActSpecified = true;
                            kilnStatus.VntInfo.Vnt1Act = Helper.VarToInt(requestProperty.GetValue(request));
                        }
                        else if (name.Equals("FanAirDirection") && kilnStatus.VntInfo != null)
                        {
                            kilnStatus.VntInfo.VntDirSpecified = true;
                            // The direction is stored one higher in the status than in the
                            // settings: if Helper.VarToInt yields 0 for the request value, VntDir
                            // becomes 1, and 1 becomes 2.
                            kilnStatus.VntInfo.VntDir = Helper.VarToInt(requestProperty.GetValue(request)) + 1;
                        }
                        else if (name.Equals("HeatPumpValue") && kilnStatus.HeatingInfo != null)
                        {
                            kilnStatus.HeatingInfo.Heating1Specified = true;
                            // HeatPumpValue is mirrored into Heating1 of the heating section.
                            kilnStatus.HeatingInfo.Heating1 = Helper.VarToInt(requestProperty.GetValue(request));
                        }
                        else if (name.Equals("Hum1Value") && kilnStatus.HumInfo != null)
                        {
                            kilnStatus.HumInfo.Hum1ActSpecified = true;
                            // The three humidity values go to Hum1Act, Hum2Act and HumAAct
                            // respectively, all in the same HumInfo section.
                            kilnStatus.HumInfo.Hum1Act = Helper.VarToInt(requestProperty.GetValue(request));
                        }
                        else if (name.Equals("Hum2Value") && kilnStatus.HumInfo != null)
                        {
                            kilnStatus.HumInfo.Hum2ActSpecified = true;
                            kilnStatus.HumInfo.Hum2Act = Helper.VarToInt(requestProperty.GetValue(request));
                        }
                        else if (name.Equals("HumAValue") && kilnStatus.HumInfo != null)
                        {
                            kilnStatus.HumInfo.HumAActSpecified = true;
                            kilnStatus.HumInfo.HumAAct = Helper.VarToInt(requestProperty.GetValue(request));
                        }
                    }
                }
            }
        }

        #endregion Private methods

        #region IFunctionTestManager implementation - not supported readonly

        /// <summary>
        /// Returns the stored object itself, not a copy, or null when the kiln id was never seeded.
        /// A caller that modifies the result changes the demo state directly.
        /// </summary>
        public FunctionTestInfo GetFunctionTestInfo(Guid kilnId)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            FunctionTestInfo info;

            if (infoByKilnId.TryGetValue(kilnId, out info))
            {
                return info;
            }

            return null;
        }

        #endregion IFunctionTestManager implementation - not supported readonly

        #region IFunctionTestManager implementation - Methods

        /// <summary>
        /// Returns a single placeholder group whose Id is borrowed from the key of the first
        /// dictionary entry. ConcurrentDictionary defines no enumeration order, so which kiln Guid
        /// appears is not fixed. First does not throw here because the constructor always adds
        /// entries and none are ever removed.
        /// </summary>
        public List<UserGroup> GetUserGroupsForStartFunctionTest()
        {
            ManagerFactory.Instance.EnsureIsDemo();
            // just return some demo user-group to make the demo keep working
            var demoGroups = new List<UserGroup>();
            demoGroups.Add(new UserGroup
            {
                Id = infoByKilnId.First().Key,
                Name = "Standard-Benutzergruppe"
            });

            return demoGroups;
        }

        /// <summary>
        /// Unknown kiln ids are ignored without error. Each listed name is applied independently
        /// through applyRequest, so one request can change any subset of the settings.
        /// CanUseAndStopFunctionTest is not in the list, so a request cannot change it here.
        /// </summary>
        public void SetFunctionTest(Guid kilnId, FunctionTestRequest request)
        {
            ManagerFactory.Instance.EnsureIsDemo();
            FunctionTestInfo info;

            if (infoByKilnId.TryGetValue(kilnId, out info))
            {
                // These strings must match property names on both FunctionTestRequest and
                // FunctionTestInfo. A misspelt or renamed property is skipped silently, so
                // renaming a property means updating this list as well.
                applyRequest(kilnId, request, info, "AlarmLamp");
                applyRequest(kilnId, request, info, "DehumValue");
                applyRequest(kilnId, request, info, "FanAirDirection");
                applyRequest(kilnId, request, info, "FanValue");
                applyRequest(kilnId, request, info, "HeatPump");
                applyRequest(kilnId, request, info, "HeatPumpValue");
                applyRequest(kilnId, request, info, "Hum1Value");
                applyRequest(kilnId, request, info, "Hum2Value");
                applyRequest(kilnId, request, info, "HumAValue");
                applyRequest(kilnId, request, info, "SpecificAlarm");
                applyRequest(kilnId, request, info, "StartLamp");
                applyRequest(kilnId, request, info, "SteamBasin");
            }
        }
        #endregion IFunctionTestManager implementation - Methods
    }
}
