/*
 * Contract for reading a kiln's function test info, sending a function test request for a kiln,
 * and listing the user groups for starting one.
 */
using System;
using System.Collections.Generic;
using SmartClient.DomainItems;

namespace SmartClient.BusinessLogic.Interfaces
{
    public interface IFunctionTestManager
	{
		FunctionTestInfo GetFunctionTestInfo(Guid kilnId);
        List<UserGroup> GetUserGroupsForStartFunctionTest();
		void SetFunctionTest(Guid kilnId, FunctionTestRequest request);
	}
}
