namespace SmartClient.DomainItems
{
    /// <summary>
    /// Nominal air direction (entry side) of a zone. It is cast by number from the web access enum of
    /// the same name, so every member takes its number from there.
    /// </summary>
    public enum SollDirection
    {
        Unkown = (int)Core.webaccess.SollDirection.Unkown,
        First = (int)Core.webaccess.SollDirection.First,
        Second = (int)Core.webaccess.SollDirection.Second
    }
}
