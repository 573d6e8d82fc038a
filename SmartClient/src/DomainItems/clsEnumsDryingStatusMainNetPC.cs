/*
 * Mirrors the web access drying status in the domain layer member for member, so a status can be
 * cast by number without a lookup table.
 */
namespace SmartClient.DomainItems
{
    /// <summary>
    /// Main drying status of a kiln. It is cast by number from the web access enum of the same name,
    /// so every member takes its number from there.
    /// </summary>
    public enum clsEnumsDryingStatusMainNetPC
    {
        /// <summary>
        /// Each number follows the web access member at build time; a value the web access enum has
        /// but this one lacks casts to an unnamed value.
        /// </summary>
        None = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.None,
        /// <summary>
        /// The plant's KilnState has the same names, and its Running check accepts only StartedNew
        /// and StartedContinue.
        /// </summary>
        StartedNew = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.StartedNew,
        StartedContinue = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.StartedContinue,
        StoppedBreak = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.StoppedBreak,
        StoppedSoftware = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.StoppedSoftware,
        StoppedDigInput = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.StoppedDigInput,
        StoppedWithFailure = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.StoppedWithFailure,
        StoppedFinish = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.StoppedFinish,
        Waiting = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.Waiting,
        FunctionTest = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.FunctionTest,
        /// <summary>
        /// In the plant, each Logistic* name is also a state change request, whose default branch
        /// sets the state of that name.
        /// </summary>
        LogisticKilnFill = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.LogisticKilnFill,
        LogisticKilnDoingFill = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.LogisticKilnDoingFill,
        LogisticKilnEmpty = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.LogisticKilnEmpty,
        LogisticKilnDoingEmpty = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.LogisticKilnDoingEmpty,
        Steaming = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.Steaming,
        DeAcidification = (int)Core.webaccess.clsEnumsDryingStatusMainNetPC.DeAcidification
    }
}
