/*
 * Holds three slots, each with an actual and a nominal nullable int, a caption and Specified
 * flags, plus VntDir with its flag. Unlike the other kiln state classes it has no Clone method.
 */
namespace SmartClient.DomainItems
{
	public class KilnStateVntInfo
	{
		#region Public Properties

		public int? Vnt1Act { get; set; }

        public bool Vnt1ActSpecified { get; set; }
        
		public string Vnt1Caption { get; set; }

		public int? Vnt1Nom { get; set; }
        
		public bool Vnt1NomSpecified { get; set; }

		public int? Vnt2Act { get; set; }
        
		public bool Vnt2ActSpecified { get; set; }
        
		public string Vnt2Caption { get; set; }

		public int? Vnt2Nom { get; set; }
        
		public bool Vnt2NomSpecified { get; set; }

		public int? Vnt3Act { get; set; }
        
		public bool Vnt3ActSpecified { get; set; }
        
		public string Vnt3Caption { get; set; }

		public int? Vnt3Nom { get; set; }
        
		public bool Vnt3NomSpecified { get; set; }

		public int? VntDir { get; set; }
        
		public bool VntDirSpecified { get; set; }
        
		#endregion
	}
}
