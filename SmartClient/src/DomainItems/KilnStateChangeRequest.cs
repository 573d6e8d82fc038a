namespace SmartClient.DomainItems
{
    /// <summary>
    /// State change a user asks for. It is cast by number to the web access enum of the same name,
    /// so every member takes its number from there.
    /// </summary>
    public enum KilnStateChangeRequest
    {
        StartNew = (int)Core.webaccess.KilnStateChangeRequest.StartNew,
        StartContinue = (int)Core.webaccess.KilnStateChangeRequest.StartContinue,
        StartContinueAt = (int)Core.webaccess.KilnStateChangeRequest.StartContinueAt,
        StopBreak = (int)Core.webaccess.KilnStateChangeRequest.StopBreak,
        StopFinish = (int)Core.webaccess.KilnStateChangeRequest.StopFinish,
        FunctionTestStart = (int)Core.webaccess.KilnStateChangeRequest.FunctionTestStart,
        FunctionTestStop = (int)Core.webaccess.KilnStateChangeRequest.FunctionTestStop,
        LogisticKilnFill = (int)Core.webaccess.KilnStateChangeRequest.LogisticKilnFill,
        LogisticKilnDoingFill = (int)Core.webaccess.KilnStateChangeRequest.LogisticKilnDoingFill,
        LogisticKilnEmpty = (int)Core.webaccess.KilnStateChangeRequest.LogisticKilnEmpty,
        LogisticKilnDoingEmpty = (int)Core.webaccess.KilnStateChangeRequest.LogisticKilnDoingEmpty
    }
}
