using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager
{
  internal class FunctionTestManager : IFunctionTestManager
  {
    /// <summary>
    /// Fields the server did not flag as specified fall back to false or 0.
    /// CanUseAndStopFunctionTest works the other way: a missing flag gives true, and only a
    /// specified false gives false. For example, Specified=false gives true, and Specified=true
    /// with a value of false gives false. The error text is copied whatever the flags say.
    /// </summary>
    private FunctionTestInfo fromWebAccess(SmartClient.Core.webaccess.FunctionTestInfo info)
    {
      if (info != null)
      {
        return new FunctionTestInfo
        {
          AlarmLamp = info.AlarmLampSpecified ? info.AlarmLamp : false,
          DehumValue = info.DehumValueSpecified ? info.DehumValue : 0,
          FanAirDirection = info.FanAirDirectionSpecified ? info.FanAirDirection : 0,
          FanValue = info.FanValueSpecified ? info.FanValue : 0,
          HeatPump = info.HeatPumpSpecified ? info.HeatPump : false,
          HeatPumpValue = info.HeatPumpValueSpecified ? info.HeatPumpValue : 0,
          Hum1Value = info.Hum1ValueSpecified ? info.Hum1Value : 0,
          Hum2Value = info.Hum2ValueSpecified ? info.Hum2Value : 0,
          HumAValue = info.HumAValueSpecified ? info.HumAValue : 0,
          SpecificAlarm = info.SpecificAlarmSpecified ? info.SpecificAlarm : false,
          StartLamp = info.StartLampSpecified ? info.StartLamp : false,
          SteamBasin = info.SteamBasinSpecified ? info.SteamBasin : false,
          CanUseAndStopFunctionTest = !info.CanUseAndStopFunctionTestSpecified || info.CanUseAndStopFunctionTestSpecified && info.CanUseAndStopFunctionTest,
          CanStopFunctionTestErrorText = info.CanStopFunctionTestErrorText
        };
      }
      return null;
    }

    private UserGroup fromWebAccess(Core.webaccess.UserGroup group)
    {
      if(group != null)
      {
        return new UserGroup
        {
          Id = new System.Guid(group.Id),
          Name = group.Name
        };
      }
      return null;
    }

    private FunctionTestInfo getFunctionTestInfo(System.Guid kilnId)
    {
      SmartClient.Core.webaccess.FunctionTestInfo info = null;
      string infoJson = null;
      if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(9, 4, 0, 0))
      {
        string lang = SettingsManager.Instance.LanguageIsoCode;
        infoJson = Helper.FireRESTWebAccessGET("functionTest/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString() + "/" + lang);
      }
      else
      {
        infoJson = Helper.FireRESTWebAccessGET("functionTest/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString());
      }
      // A blank reply maps to a null FunctionTestInfo.
      if (!string.IsNullOrWhiteSpace(infoJson))
      {
        info = Newtonsoft.Json.JsonConvert.DeserializeObject<SmartClient.Core.webaccess.FunctionTestInfo>(infoJson);
      }
      return fromWebAccess(info);
    }

    private List<UserGroup> getUserGroupsForStartFunctionTest()
    {
      List<UserGroup> groups = new List<UserGroup>();
      string groupsJson = Helper.FireRESTWebAccessGET("userGroupsForStartFunctionTest/" + ManagerFactory.Instance.SessionManager.SessionId);
      if (!string.IsNullOrWhiteSpace(groupsJson))
      {
        // Each web-access group goes through fromWebAccess, so a null entry in the JSON array
        // becomes a null item in the list.
        groups = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SmartClient.Core.webaccess.UserGroup>>(groupsJson).Select(fromWebAccess).ToList();
      }
      return groups;
    }

    private void setFunctionTest(System.Guid kilnId, FunctionTestRequest request)
    {
      string requestJson = Newtonsoft.Json.JsonConvert.SerializeObject(toWebAccess(request));
      Helper.FireRESTWebAccessPUT("functionTest/" + ManagerFactory.Instance.SessionManager.SessionId + "/" + kilnId.ToString(), requestJson);
    }

    /// <summary>
    /// Each Specified flag mirrors HasValue on the nullable request field, so only the outputs the
    /// caller set are flagged for the server. For example, a request with only FanValue=40 flags
    /// FanValueSpecified alone.
    /// </summary>
    private SmartClient.Core.webaccess.FunctionTestRequest toWebAccess(FunctionTestRequest request)
    {
      return new SmartClient.Core.webaccess.FunctionTestRequest
      {
        AlarmLamp = request.AlarmLamp,
        AlarmLampSpecified = request.AlarmLamp.HasValue,
        DehumValue = request.DehumValue,
        DehumValueSpecified = request.DehumValue.HasValue,
        FanAirDirection = request.FanAirDirection,
        FanAirDirectionSpecified = request.FanAirDirection.HasValue,
        FanValue = request.FanValue,
        FanValueSpecified = request.FanValue.HasValue,
        HeatPump = request.HeatPump,
        HeatPumpSpecified = request.HeatPump.HasValue,
        HeatPumpValue = request.HeatPumpValue,
        HeatPumpValueSpecified = request.HeatPumpValue.HasValue,
        Hum1Value = request.Hum1Value,
        Hum1ValueSpecified = request.Hum1Value.HasValue,
        Hum2Value = request.Hum2Value,
        Hum2ValueSpecified = request.Hum2Value.HasValue,
        HumAValue = request.HumAValue,
        HumAValueSpecified = request.HumAValue.HasValue,
        SpecificAlarm = request.SpecificAlarm,
        SpecificAlarmSpecified = request.SpecificAlarm.HasValue,
        StartLamp = request.StartLamp,
        StartLampSpecified = request.StartLamp.HasValue,
        SteamBasin = request.SteamBasin,
        SteamBasinSpecified = request.SteamBasin.HasValue,
      };
    }

    public FunctionTestInfo GetFunctionTestInfo(System.Guid kilnId)
    {
      return getFunctionTestInfo(kilnId);
    }

    public List<UserGroup> GetUserGroupsForStartFunctionTest()
    {
      // Older servers get an empty list rather than null, so callers can enumerate the result
      // without a null check.
      if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(9, 4, 0, 0))
      {
        return getUserGroupsForStartFunctionTest();
      }
      return new List<UserGroup>();
    }

    public void SetFunctionTest(System.Guid kilnId, FunctionTestRequest request)
    {
      setFunctionTest(kilnId, request);
    }
  }
}
