/*
 * Wraps the requested next kiln state in one object.
 */
namespace SmartClient.DomainItems
{
	public class KilnStatusChange
	{
		#region Public Properties

		public KilnStateChangeRequest NextStatus { get; set; }

		#endregion

		#region Public Constructors

		public KilnStatusChange(KilnStateChangeRequest nextStatus)
		{
			NextStatus = nextStatus;
		}

		#endregion
	}
}
