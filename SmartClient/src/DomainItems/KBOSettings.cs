/*
 * Holds a single final moisture setting as a double.
 */
namespace SmartClient.DomainItems
{
    public class KBOSettings
    {
        public double FinalMoisture
        { get; set; }
    }
}
