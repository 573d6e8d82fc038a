/*
 * Sort orders for label-and-value tables, by caption or by value, each ascending or descending.
 */
using System.Security.Cryptography;

namespace SmartClient.BusinessLogic
{
    public enum LabelAndValueTableSortOrder
	{
		CaptionAsc,
		CaptionDesc,
		ValueAsc,
		ValueDesc,
		/// <summary>
		/// Default aliases CaptionAsc, so both are 0.
		/// </summary>
		Default = CaptionAsc,
	}
}
