/*
 * Outgoing document that also carries the id of its drying.
 */
namespace SmartClient.DomainItems
{
	public class DryingDocumentOut : DocumentOutBase
	{
		#region Public Properties

		public System.Guid DryingId { get; set; }

		#endregion
	}
}
