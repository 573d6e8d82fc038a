/*
 * Holds one optional flap value with its Specified flag; Clone returns a shallow copy.
 */
namespace SmartClient.DomainItems
{
	public class KilnStateDehumInfo
	{
		#region Public Properties

		public double? Flap1Act { get; set; }

		public bool Flap1ActSpecified { get; set; }

		#endregion

		#region Public Methods

		public KilnStateDehumInfo Clone()
		{
			return (KilnStateDehumInfo)MemberwiseClone();
		}
		#endregion
	}
}
