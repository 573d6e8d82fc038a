/*
 * Abstract base holding the id, name, note and original file name of an outgoing document.
 */
using System;

namespace SmartClient.DomainItems
{
	public abstract class DocumentOutBase
	{
		#region Public Properties

		public System.Guid Id { get; set; }

		public string Name { get; set; }

		public string Note { get; set; }

		public string OriginalFileName { get; set; }

		#endregion
	}
}
