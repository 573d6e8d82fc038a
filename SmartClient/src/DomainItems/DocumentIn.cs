/*
 * Carries a document's raw bytes together with its id, name, note and original file name.
 */
using System;

namespace SmartClient.DomainItems
{
	public class DocumentIn
	{
		#region Public Properties

		public byte[] Content { get; set; }

		public System.Guid Id { get; set; }

		public string Name { get; set; }

		public string Note { get; set; }

		public string OriginalFileName { get; set; }

		#endregion
	}
}
