/*
 * Fetches kiln state from the plant server, maps the web access types into client domain types and
 * turns raw numbers and hours into display strings. Both public GetKilnStatus overloads go through
 * the private getKilnStatus(block, kilnId). That method collects kiln ids and chooses either one
 * blockKilnStates request or one kilnState request per kiln. Each JSON answer is deserialized and
 * passed to the KilnStateInfo mapper, which calls the nested unit mappers. No state is kept
 * between calls; the session id and language code are read again on each call.
 */
using SYSAVIA.Shared.Core.DomainItems;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using webaccess = SmartClient.Core.webaccess;
using SmartClient.DomainItems;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartClient.BusinessLogic.Manager
{
    /// <summary>
    /// Builds display-ready kiln status, with formatted strings, from the server's KilnStateInfo
    /// for one kiln, a block or all kilns.
    /// </summary>
    internal class KilnStatusInfoManager : IKilnStatusInfoManager
    {
        /// <summary>
        /// Copies only the flap 1 value and its Specified flag.
        /// </summary>
        private static KilnStateDehumInfo fromWebAccess(webaccess.KilnStateDehumInfo info)
        {
            // Each nested info mapper passes null through, because a kiln may lack that unit.
            return info == null ? null : new KilnStateDehumInfo { Flap1Act = info.Flap1Act, Flap1ActSpecified = info.Flap1ActSpecified };
        }
        /// <summary>
        /// Copies each value with its Specified flag unchanged. Unlike the top-level KilnStateInfo
        /// mapper, it applies no formatting, so the UI still sees the flags.
        /// </summary>
        private static KilnStateHeatingInfo fromWebAccess(webaccess.KilnStateHeatingInfo info)
        {
            return info == null ? null : new KilnStateHeatingInfo
            {
                Suffix1 = info.Suffix1,
                Suffix2 = info.Suffix2,
                Suffix3 = info.Suffix3,
                SuffixBooster = info.SuffixBooster,
                FlowTemperature1 = info.FlowTemperature1,
                FlowTemperature1Specified = info.FlowTemperature1Specified,
                FlowTemperature2 = info.FlowTemperature2,
                FlowTemperature2Specified = info.FlowTemperature2Specified,
                FlowTemperature3 = info.FlowTemperature3,
                FlowTemperature3Specified = info.FlowTemperature3Specified,
                FlowTemperatureBooster = info.FlowTemperatureBooster,
                FlowTemperatureBoosterSpecified = info.FlowTemperatureBoosterSpecified,
                Heating1 = info.Heating1,
                Heating1Specified = info.Heating1Specified,
                Heating2 = info.Heating2,
                Heating2Specified = info.Heating2Specified,
                Heating3 = info.Heating3,
                Heating3Specified = info.Heating3Specified,
                HeatingBooster = info.HeatingBooster,
                HeatingBoosterSpecified = info.HeatingBoosterSpecified
            };
        }
        /// <summary>
        /// Humidifier values, sums and consumption are copied one to one with their Specified
        /// flags.
        /// </summary>
        private static KilnStateHumInfo fromWebAccess(webaccess.KilnStateHumInfo info)
        {
            return info == null ? null : new KilnStateHumInfo
            {
                Hum1Act = info.Hum1Act,
                Hum1ActSpecified = info.Hum1ActSpecified,
                Hum2Act = info.Hum2Act,
                Hum2ActSpecified = info.Hum2ActSpecified,
                HumAAct = info.HumAAct,
                HumAActSpecified = info.HumAActSpecified,
                SumHours = info.SumHours,
                SumHoursSpecified = info.SumHoursSpecified,
                SumPercent = info.SumPercent,
                SumPercentSpecified = info.SumPercentSpecified,
                SteamWaterCons = info.SteamWaterCons,
                SteamWaterConsSpecified = info.SteamWaterConsSpecified
            };
        }
        /// <summary>
        /// Fan actual and nominal values, captions and direction are copied one to one with their
        /// Specified flags.
        /// </summary>
        private static KilnStateVntInfo fromWebAccess(webaccess.KilnStateVntInfo info)
        {
            return info == null ? null : new KilnStateVntInfo
            {
                Vnt1Act = info.Vnt1Act,
                Vnt1ActSpecified = info.Vnt1ActSpecified,
                Vnt1Caption = info.Vnt1Caption,
                Vnt1Nom = info.Vnt1Nom,
                Vnt1NomSpecified = info.Vnt1NomSpecified,
                Vnt2Act = info.Vnt2Act,
                Vnt2ActSpecified = info.Vnt2ActSpecified,
                Vnt2Caption = info.Vnt2Caption,
                Vnt2Nom = info.Vnt2Nom,
                Vnt2NomSpecified = info.Vnt2NomSpecified,
                Vnt3Act = info.Vnt3Act,
                Vnt3ActSpecified = info.Vnt3ActSpecified,
                Vnt3Caption = info.Vnt3Caption,
                Vnt3Nom = info.Vnt3Nom,
                Vnt3NomSpecified = info.Vnt3NomSpecified,
                VntDir = info.VntDir,
                VntDirSpecified = info.VntDirSpecified
            };
        }
        /// <summary>
        /// EntrySide goes through the SollDirection overload below; every other field is copied as
        /// is. The zone, booster and 1003 climate infos all use this one mapper.
        /// </summary>
        private static KilnStateTempClimateInfo fromWebAccess(webaccess.KilnStateTempClimateInfo info)
        {
            return info == null ? null : new KilnStateTempClimateInfo
            {
                Caption = info.Caption,
                EmcAct1Zone = info.EmcAct1Zone,
                EmcAct1ZoneSpecified = info.EmcAct1ZoneSpecified,
                EmcAct2Zone = info.EmcAct2Zone,
                EmcAct2ZoneSpecified = info.EmcAct2ZoneSpecified,
                EmcNomZone = info.EmcNomZone,
                EmcNomZoneSpecified = info.EmcNomZoneSpecified,
                EntrySide = fromWebAccess(info.EntrySide),
                EntrySideSpecified = info.EntrySideSpecified,
                TempAct1Zone = info.TempAct1Zone,
                TempAct1ZoneSpecified = info.TempAct1ZoneSpecified,
                TempAct1ZoneText = info.TempAct1ZoneText,
                TempAct2Zone = info.TempAct2Zone,
                TempAct2ZoneSpecified = info.TempAct2ZoneSpecified,
                TempAct2ZoneText = info.TempAct2ZoneText,
                TempNomZone = info.TempNomZone,
                TempNomZoneSpecified = info.TempNomZoneSpecified
            };
        }
        private static SollDirection fromWebAccess(webaccess.SollDirection entrySide)
        {
            // A direct cast by numeric value, so both enums must keep the same underlying values.
            return (SollDirection)entrySide;
        }


        /// <summary>
        /// Maps the kiln state for the KilnStateInfo mapper with a numeric cast. An enum cast keeps
        /// any server value that has no named member here rather than failing.
        /// </summary>
        private static clsEnumsDryingStatusMainNetPC fromWebAccess(webaccess.clsEnumsDryingStatusMainNetPC state)
        {
            return (clsEnumsDryingStatusMainNetPC)state;
        }

        /// <summary>
        /// Turns one KilnStateInfo into the display model. Guidance value, final humidity and
        /// electric power get one decimal through FormatNumber, and the results are passed by
        /// position to the KilnStatusInfo constructor, so the argument order must match that
        /// constructor.
        /// </summary>
        private static KilnStatusInfo fromWebAccess(webaccess.KilnStateInfo status)
        {
            string dryingValueString = Helper.FormatNumber(status.DryingGuidanceValue, 1);
            string dryingProgram = status.DryingProgram;
            string dryingPhase = status.DryingPhase;
            // Both duration strings stay null when the server leaves the duration unspecified.
            string processDurationHours = status.ProcessDurationHoursSpecified ? Helper.FormatProcessHours(status.ProcessDurationHours) : null;
            // The same hours value is also shown as a time span. For example, 30.5 hours becomes
            // TimeSpan.FromHours(30.5), which is 1 day 6 hours 30 minutes, before
            // FormatDryingTime.
            string processDuration = status.ProcessDurationHoursSpecified ? Helper.FormatDryingTime(TimeSpan.FromHours(status.ProcessDurationHours)) : null;
            // RemainingProcessDurationHours is nullable, so both the Specified flag and HasValue
            // must hold before the value is read. The @ prefix is only a verbatim identifier and
            // changes nothing.
            string remainingTime =
                @status.RemainingProcessDurationHoursSpecified && @status.RemainingProcessDurationHours.HasValue
                    ? Helper.FormatDryingTime(TimeSpan.FromHours(status.RemainingProcessDurationHours.Value))
                    : null;
            // The ETA is computed from the device clock, so it shifts with each fetch. For
            // example, 2.5 remaining hours read at 10:00 gives 12:30.
            string eta =
                @status.RemainingProcessDurationHoursSpecified && @status.RemainingProcessDurationHours.HasValue
                    ? Helper.FormatDateTime(DateTime.Now.AddHours(status.RemainingProcessDurationHours.Value), false)
                    : null;
            string finalMoistureValue = Helper.FormatNumber(status.FinalHumidityControlValue, 1);
            // Unlike the duration strings, an unspecified nominal final humidity gives an empty
            // string rather than null.
            string finalMoistureNominalValue = status.NominalFinalHumidityControlValueSpecified ? Helper.FormatNumber(status.NominalFinalHumidityControlValue, 1) : string.Empty;
            string kilnName = status.KilnAlias;
            var state = fromWebAccess(status.State);
            // Uses plain ToString, so unlike the FormatNumber fields it has no fixed decimal
            // count.
            string electricEnergy = status.ElectricEnergy.ToString();
            string powerValueString = Helper.FormatNumber(status.ElectricPower, 1);
            // Thermic energy is divided by 1000 before display with three decimals, so 12345
            // becomes 12.345.
            string energyValueString = Helper.FormatNumber((status.ThermicEnergy / 1000.0), 3);
            // Thermic power is also plain ToString, while thermic energy above is scaled and
            // formatted.
            string kwValueString = status.ThermicPower.ToString();

            // An unspecified open logbook flag is shown as false. Nested infos the server omits
            // stay null through their mappers.
            return new KilnStatusInfo(dryingValueString, dryingProgram, dryingPhase, processDurationHours, processDuration, remainingTime, eta, finalMoistureValue, finalMoistureNominalValue, kilnName, state, electricEnergy, powerValueString, energyValueString, kwValueString,
                fromWebAccess(status.TempClimateZone1), fromWebAccess(status.TempClimateBooster), fromWebAccess(status.TempClimateZone1003), fromWebAccess(status.VntInfo), fromWebAccess(status.HumInfo), fromWebAccess(status.HeatingInfo),
                fromWebAccess(status.DehumInfo), status.HasOpenLogBookEntriesSpecified ? status.HasOpenLogBookEntries : false
            );
        }

        /// <summary>
        /// kilnId wins over block, and with neither set, every kiln known to KilnManager is used.
        /// </summary>
        private static List<KilnStatusInfo> getKilnStatus(Block block = null, Guid? kilnId = null)
        {
            List<KilnStatusInfo> status = new List<KilnStatusInfo>();

            List<Guid> kilnIds = new List<Guid>();
            if (kilnId.HasValue)
                kilnIds.Add(kilnId.Value);
            else if (block != null)
                block.Kilns.ToList().ForEach(bk => kilnIds.Add(bk.Id)); 
            else
                ManagerFactory.Instance.KilnManager.GetKilns().ToList().ForEach(k => kilnIds.Add(k.Id)); 

            // Read once, so every request of this call uses the same session and language.
            string sessionId = ManagerFactory.Instance.SessionManager.SessionId;
            string langCode = SettingsManager.Instance.LanguageIsoCode;

            if (block != null && ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(10, 5, 2, 0))
            {
                status = getKilnStatus(block.Id, sessionId, langCode);
            }
            else
            {
                status = getKilnStatus(kilnIds, sessionId, langCode);
            }

            return status;
        }

        private static List<KilnStatusInfo> getKilnStatus(List<Guid> kilnIds, string sessionId, string langCode)
        {
            List<KilnStatusInfo> kilnStatus = new List<KilnStatusInfo>();

            // One request per kiln. Kilns whose answer is blank are skipped, so the result may be
            // shorter than the id list, and its order follows the id list.
            kilnIds.ForEach(
                k =>
                {
                    // The language code is the last route segment and comes from the settings, not
                    // from the caller.
                    string resultJson = Helper.FireRESTWebAccessGET("kilnState/" + sessionId + "/" + k + "/" + langCode);

                    if (!string.IsNullOrWhiteSpace(resultJson))
                    {
                        webaccess.KilnStateInfo info = JsonConvert.DeserializeObject<webaccess.KilnStateInfo>(resultJson);

                        // Results are added in the order of the id list, so GetKilnStatus(kilnId)
                        // can take the first one.
                        kilnStatus.Add(fromWebAccess(info));
                    }
                }
            );
            return kilnStatus;
        }

        private static List<KilnStatusInfo> getKilnStatus(Guid blockId, string sessionId, string langCode)
        {
            List<KilnStatusInfo> kilnStatus = new List<KilnStatusInfo>();

          
            string resultJson = Helper.FireRESTWebAccessGET("blockKilnStates/" + sessionId + "/" + blockId + "/" + langCode);

            // A blank answer leaves the empty list, so a block with no reply looks like a block
            // with no kilns.
            if (!string.IsNullOrWhiteSpace(resultJson))
            {
                List<webaccess.KilnStateInfo> infos = JsonConvert.DeserializeObject<List<webaccess.KilnStateInfo>>(resultJson);
                if (infos != null)
                {
                    // Order follows the server's list; a JSON null answer gives an empty list.
                    kilnStatus = infos.Select(fromWebAccess).ToList();
                }
            }

            return kilnStatus;
        }
        public KilnStatusInfo GetKilnStatus(Guid kilnId)
        {
            // Null when the server returns nothing for the kiln.
            return getKilnStatus(null, kilnId).FirstOrDefault();
        }

        /// <summary>
        /// The block is passed through as is; a null block falls to the all-kilns case in
        /// getKilnStatus.
        /// </summary>
        public List<KilnStatusInfo> GetKilnStatus(Block block)
        {
            return getKilnStatus(block);
        }
    }
}
