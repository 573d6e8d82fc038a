/*
 * Contract for a single access point to the business-logic managers, each exposed as a read-only
 * property, plus read-write flags for demo mode and login state and the logged-in user name.
 */
namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IManagerFactory
	{
		IBlockManager BlockManager { get; }
		IChangeKBOSettingsManager ChangeKBOSettingsManager { get; }
        IChargeInfoManager ChargeInfoManager { get; }
        IDocumentManager DocumentManager { get; }
		IDryingAssistantManager DryingAssistantManager { get; }
		IFunctionTestManager FunctionTestManager { get; }
		bool IsDemo { get; set; }
		bool IsLoggedIn { get; set; }
		IKilnAlarmInfoManager KilnAlarmInfoManager { get; }
		IKilnManager KilnManager { get; }
		IKilnStatusChangeManager KilnStatusChangeManager { get; }
		IKilnStatusInfoManager KilnStatusInfoManager { get; }
		ILanguageManager LanguageManager { get; }
        ILogBookManager LogBookManager { get; }
		string LoggedInUserName { get; set; }
		/// <summary>
		/// The trend and wood managers read SessionId and the server version check from this
		/// manager through ManagerFactory.Instance.
		/// </summary>
		ISessionManager SessionManager { get; }
		ITrendManager TrendManager { get; }
		IWoodMoistureInfoManager WoodMoistureInfoManager { get; }
		IWoodTemperatureInfoManager WoodTemperatureInfoManager { get; }
	}
}
