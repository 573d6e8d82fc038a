/*
 * Plain holder for the data of one charge. Measurements are kept as floats, the final moisture as
 * text, and the process number may be null.
 */
namespace SmartClient.DomainItems
{
	public class ChargeInfo
	{
        #region Public Properties

        public string ChargeNumber { get; set; }
		public string CustomerName { get; set; }
		public string Dimension { get; set; }
		public string FinalMoisture { get; set; }
		public string Notes { get; set; }
		public string OrderNumber { get; set; }
        public int? ProcessNumber { get; set; }
        public float Volume { get; set; }
		public string WoodKind { get; set; }

		public float WoodThickness { get; set; }

		#endregion

		#region Public Constructors

		/// <summary>
		/// The parameter order differs from the property order: customer and order number come
		/// first, and notes and process number come last, so callers must match positions
		/// carefully.
		/// </summary>
		public ChargeInfo(string customerName,
			string orderNumber,
			string chargeNumber,
			string dimension,
			string woodKind,
			float woodThickness,
			float volume,
			string finalMoisture,
            string notes,
            int? processNumber)
		{
			ChargeNumber = chargeNumber;
			CustomerName = customerName;
			Dimension = dimension;
			FinalMoisture = finalMoisture;
			Notes = notes;
			OrderNumber = orderNumber;
			Volume = volume;
			WoodKind = woodKind;
			WoodThickness = woodThickness;
            ProcessNumber = processNumber;
        }

		#endregion
	}
}
