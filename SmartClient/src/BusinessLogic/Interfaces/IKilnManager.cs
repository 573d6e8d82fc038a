/*
 * Contract for fetching all Kiln items as a list.
 */
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IKilnManager
	{
		IList<Kiln> GetKilns();
	}
}
