using System;
using System.Threading;
using SmartClient.BusinessLogic.Interfaces;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Manager {
    public class DemoChangeKBOSettingsManager : IChangeKBOSettingsManager {
        /// <summary>
        /// The pause imitates server latency. The new value is written onto the status object
        /// returned by the status manager, so the change shows only if that object is the one
        /// shared with later reads.
        /// </summary>
        public void ChangeNomFinalMoisture(Guid kilnId, double newValue) {
            KilnStatusInfo kilnStatus = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(kilnId);

            Thread.Sleep(2000);

            kilnStatus.NominalFinalHumidityControlValue = Helper.FormatNumber(newValue);
        }
    }
}
