/*
 * Keeps one Xamarin.Forms table section showing temperature and climate rows for up to three kiln
 * zones and a ventilation block, using a fixed set of pre-built four-column cells. ShowInfo passes
 * each part of a KilnStatusInfo to a method for that group. A null part removes the group's rows;
 * otherwise the group's cells get new texts and colours and are inserted if missing. Groups run in
 * display order (zone 1, booster, zone 1003, ventilation) because each later group checks which
 * earlier headers are present to decide on a spacer row and its position. SetLanguageTexts fills
 * the language-dependent title and headings separately.
 */
using SmartClient.DomainItems;
using SmartClient.UI;
using SmartClient.UI.Controls;
using Xamarin.Forms;
using static SmartClient.DomainItems.LanguageItems;

namespace SmartClient.BusinessLogic
{
	internal class TempClimateTableSectionHelper
	{
		/// <summary>
		/// Each zone owns a header row, a temperature row and an EMC row that is shown only when
		/// the zone has an EMC nominal value. The booster, 1003 and Vnt groups also own an empty
		/// spacer row placed before their header. Every cell is created once in the constructor and
		/// then moved in and out of the section rather than recreated.
		/// </summary>
		private readonly FourColViewCell emcCellZone1;
		private readonly FourColViewCell emcCellZone1003;
		private readonly FourColViewCell emcCellZoneBooster;
		private readonly FourColViewCell emptyCellVnt;
		private readonly FourColViewCell emptyCellZone1003;
		private readonly FourColViewCell emptyCellZoneBooster;
		private readonly FourColViewCell headerCellVnt;
		private readonly FourColViewCell headerCellZone1;
		private readonly FourColViewCell headerCellZone1003;
		private readonly FourColViewCell headerCellZoneBooster;
		private readonly FourColViewCell tempCellZone1;
		private readonly FourColViewCell tempCellZone1003;
		private readonly FourColViewCell tempCellZoneBooster;
		/// <summary>
		/// The section whose cell list all show methods edit; its contents at any moment reflect
		/// the last ShowInfo call.
		/// </summary>
		private readonly TableSection tempClimateSection;
		/// <summary>
		/// Up to three ventilation rows: vnt1Cell appears whenever ventilation info exists, while
		/// vnt2Cell and vnt3Cell depend on their captions being non-null.
		/// </summary>
		private readonly FourColViewCell vnt1Cell;
		private readonly FourColViewCell vnt2Cell;
		private readonly FourColViewCell vnt3Cell;

		public TempClimateTableSectionHelper(TableSection tempClimateSection)
		{
			this.tempClimateSection = tempClimateSection;
			// Fixed title text that SetLanguageTexts later replaces through SetLanguageText.
			tempClimateSection.Title = "Temperatur/Klima";

			// Header rows use small text in all four columns; value rows keep a small label in
			// column 1 and medium text for the three value columns.
			this.headerCellZone1 = new FourColViewCell(NamedSize.Small, NamedSize.Small, NamedSize.Small, NamedSize.Small);
			this.tempCellZone1 = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.emcCellZone1 = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);

			this.headerCellZoneBooster = new FourColViewCell(NamedSize.Small, NamedSize.Small, NamedSize.Small, NamedSize.Small);
			this.emptyCellZoneBooster = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.tempCellZoneBooster = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.emcCellZoneBooster = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);

			this.headerCellZone1003 = new FourColViewCell(NamedSize.Small, NamedSize.Small, NamedSize.Small, NamedSize.Small);
			this.emptyCellZone1003 = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.tempCellZone1003 = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.emcCellZone1003 = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);

			this.headerCellVnt = new FourColViewCell(NamedSize.Small, NamedSize.Small, NamedSize.Small, NamedSize.Small);
			this.emptyCellVnt = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.vnt1Cell = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.vnt2Cell = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
			this.vnt3Cell = new FourColViewCell(NamedSize.Small, NamedSize.Medium, NamedSize.Medium, NamedSize.Medium);
		}

		/// <summary>
		/// Only the Nom and Act headings are set here; zone header columns 3 and 4 come from the
		/// status data in updateHeaderRow, so both methods are needed for a complete header.
		/// </summary>
		public void SetLanguageTexts()
		{
			this.tempClimateSection.SetLanguageText(KilnStatusScreen.TempClimateHeader);

			this.headerCellZone1.Col2Text = KilnStatusScreen.Nom.GetLangText();
			this.headerCellZoneBooster.Col2Text = KilnStatusScreen.Nom.GetLangText();
			this.headerCellZone1003.Col2Text = KilnStatusScreen.Nom.GetLangText();

			this.headerCellVnt.Col2Text = KilnStatusScreen.Nom.GetLangText();
			this.headerCellVnt.Col3Text = KilnStatusScreen.Act.GetLangText();
		}

		/// <summary>
		/// The call order matters: zone 1003 and ventilation test for the zone 1 and booster
		/// headers, so those groups must be updated first within the same call.
		/// </summary>
		public void ShowInfo(KilnStatusInfo statusInfo)
		{
			this.showInfoZone1(statusInfo.TempClimateZone1);
			this.showInfoZoneBooster(statusInfo.TempClimateZoneBooster);
			this.showInfoZone1003(statusInfo.TempClimateZone1003);
			this.showVnt(statusInfo.VntInfo);
		}

		/// <summary>
		/// Zone 1 always sits at the top, so fixed indexes 0, 1 and 2 are used instead of computed
		/// positions. Removing an absent cell is harmless, which lets the null case clear all rows
		/// without checks.
		/// </summary>
		private void showInfoZone1(KilnStateTempClimateInfo info)
		{
			if (info == null)
			{
				this.tempClimateSection.Remove(this.headerCellZone1);
				this.tempClimateSection.Remove(this.tempCellZone1);
				this.tempClimateSection.Remove(this.emcCellZone1);
				return;
			}

			this.updateHeaderRow(this.headerCellZone1, info);
			this.updateValueRows(this.tempCellZone1, this.emcCellZone1, info);

			if (!this.tempClimateSection.Contains(this.headerCellZone1))
			{
				this.tempClimateSection.Insert(0, this.headerCellZone1);
			}

			if (!this.tempClimateSection.Contains(this.tempCellZone1))
			{
				this.tempClimateSection.Insert(1, this.tempCellZone1);
			}

			// The EMC row follows the temperature row only while EmcNomZone is set;
			// updateValueRows writes the EMC cell only in that same case.
			if (info.EmcNomZone != null)
			{
				if (!this.tempClimateSection.Contains(this.emcCellZone1))
				{
					this.tempClimateSection.Insert(2, this.emcCellZone1);
				}
			}
			else
			{
				this.tempClimateSection.Remove(this.emcCellZone1);
			}
		}

		private void showInfoZone1003(KilnStateTempClimateInfo info)
		{
			if (info == null)
			{
				this.tempClimateSection.Remove(this.emptyCellZone1003);
				this.tempClimateSection.Remove(this.headerCellZone1003);
				this.tempClimateSection.Remove(this.tempCellZone1003);
				this.tempClimateSection.Remove(this.emcCellZone1003);
				return;
			}

			this.updateHeaderRow(this.headerCellZone1003, info);
			this.updateValueRows(this.tempCellZone1003, this.emcCellZone1003, info);

			int insertIndex;
			// The spacer separates zone 1003 from rows above it, so it is dropped when neither
			// zone 1 nor the booster is shown. Otherwise its position is looked up from the value
			// rows of those zones that may precede it.
			if (!this.tempClimateSection.Contains(this.headerCellZone1) && !this.tempClimateSection.Contains(this.headerCellZoneBooster))
			{
				this.tempClimateSection.Remove(this.emptyCellZone1003);
			}
			else if (this.tempClimateSection.TryGetInsertIndex(this.emptyCellZone1003, out insertIndex, this.tempCellZone1, this.emcCellZone1, this.tempCellZoneBooster, this.emcCellZoneBooster))
			{
				this.tempClimateSection.Insert(insertIndex, this.emptyCellZone1003);
			}

			// The header, temperature row and EMC row are placed in turn after the previous row of
			// the group, so each insert depends on the one before it having run.
			if (this.tempClimateSection.TryGetInsertIndex(this.headerCellZone1003, out insertIndex, this.emptyCellZone1003))
			{
				this.tempClimateSection.Insert(insertIndex, this.headerCellZone1003);
			}

			if (this.tempClimateSection.TryGetInsertIndex(this.tempCellZone1003, out insertIndex, this.headerCellZone1003))
			{
				this.tempClimateSection.Insert(insertIndex, this.tempCellZone1003);
			}

			if (info.EmcNomZone == null)
			{
				this.tempClimateSection.Remove(this.emcCellZone1003);
			}
			else if (this.tempClimateSection.TryGetInsertIndex(this.emcCellZone1003, out insertIndex, this.tempCellZone1003))
			{
				this.tempClimateSection.Insert(insertIndex, this.emcCellZone1003);
			}
		}

		private void showInfoZoneBooster(KilnStateTempClimateInfo info)
		{
			if (info == null)
			{
				this.tempClimateSection.Remove(this.emptyCellZoneBooster);
				this.tempClimateSection.Remove(this.headerCellZoneBooster);
				this.tempClimateSection.Remove(this.tempCellZoneBooster);
				this.tempClimateSection.Remove(this.emcCellZoneBooster);
				return;
			}

			this.updateHeaderRow(this.headerCellZoneBooster, info);
			this.updateValueRows(this.tempCellZoneBooster, this.emcCellZoneBooster, info);

			int insertIndex;
			// The booster spacer is needed only below zone 1; with zone 1 absent, the booster
			// header becomes the first row.
			if (!this.tempClimateSection.Contains(this.headerCellZone1))
			{
				this.tempClimateSection.Remove(this.emptyCellZoneBooster);
			}
			else if (this.tempClimateSection.TryGetInsertIndex(this.emptyCellZoneBooster, out insertIndex, this.tempCellZone1, this.emcCellZone1))
			{
				this.tempClimateSection.Insert(insertIndex, this.emptyCellZoneBooster);
			}

			if (this.tempClimateSection.TryGetInsertIndex(this.headerCellZoneBooster, out insertIndex, this.emptyCellZoneBooster))
			{
				this.tempClimateSection.Insert(insertIndex, this.headerCellZoneBooster);
			}

			if (this.tempClimateSection.TryGetInsertIndex(this.tempCellZoneBooster, out insertIndex, this.headerCellZoneBooster))
			{
				this.tempClimateSection.Insert(insertIndex, this.tempCellZoneBooster);
			}

			if (info.EmcNomZone == null)
			{
				this.tempClimateSection.Remove(this.emcCellZoneBooster);
			}
			else if (this.tempClimateSection.TryGetInsertIndex(this.emcCellZoneBooster, out insertIndex, this.tempCellZoneBooster))
			{
				this.tempClimateSection.Insert(insertIndex, this.emcCellZoneBooster);
			}
		}

		private void showVnt(KilnStateVntInfo vntInfo)
		{
			if (vntInfo == null)
			{
				this.tempClimateSection.Remove(this.emptyCellVnt);
				this.tempClimateSection.Remove(this.headerCellVnt);
				this.tempClimateSection.Remove(this.vnt1Cell);
				this.tempClimateSection.Remove(this.vnt2Cell);
				this.tempClimateSection.Remove(this.vnt3Cell);
				return;
			}

			this.updateValueRows(vntInfo);

			int insertIndex;
			// The ventilation spacer is kept if any zone header is present and is positioned after
			// the value rows of all three zones.
			if (!this.tempClimateSection.Contains(this.headerCellZone1) && !this.tempClimateSection.Contains(this.headerCellZoneBooster) && !this.tempClimateSection.Contains(this.headerCellZone1003))
			{
				this.tempClimateSection.Remove(this.emptyCellVnt);
			}
			else if (this.tempClimateSection.TryGetInsertIndex(this.emptyCellVnt, out insertIndex, this.tempCellZone1, this.emcCellZone1, this.tempCellZoneBooster, this.emcCellZoneBooster, this.tempCellZone1003, this.emcCellZone1003))
			{
				this.tempClimateSection.Insert(insertIndex, this.emptyCellVnt);
			}

			if (this.tempClimateSection.TryGetInsertIndex(this.headerCellVnt, out insertIndex, this.emptyCellVnt))
			{
				this.tempClimateSection.Insert(insertIndex, this.headerCellVnt);
			}

			// The ventilation rows get no updateHeaderRow call; their header holds only the Nom
			// and Act headings from SetLanguageTexts.
			if (this.tempClimateSection.TryGetInsertIndex(this.vnt1Cell, out insertIndex, this.headerCellVnt))
			{
				this.tempClimateSection.Insert(insertIndex, this.vnt1Cell);
			}

			if (vntInfo.Vnt2Caption == null)
			{
				this.tempClimateSection.Remove(this.vnt2Cell);
			}
			else if (this.tempClimateSection.TryGetInsertIndex(this.vnt2Cell, out insertIndex, this.vnt1Cell))
			{
				this.tempClimateSection.Insert(insertIndex, this.vnt2Cell);
			}

			if (vntInfo.Vnt3Caption == null)
			{
				this.tempClimateSection.Remove(this.vnt3Cell);
			}
			else if (this.tempClimateSection.TryGetInsertIndex(this.vnt3Cell, out insertIndex, this.vnt1Cell, this.vnt2Cell))
			{
				this.tempClimateSection.Insert(insertIndex, this.vnt3Cell);
			}
		}

		/// <summary>
		/// Column 1 stays empty and column 2 holds the Nom heading; columns 3 and 4 name the two
		/// actual measuring points of the zone.
		/// </summary>
		private void updateHeaderRow(FourColViewCell header, KilnStateTempClimateInfo tempClimateInfo)
		{
			header.Col3Text = tempClimateInfo.TempAct1ZoneText;
			header.Col4Text = tempClimateInfo.TempAct2ZoneText;
		}

		/// <summary>
		/// Values are cast to double? before FormatNumber(0) and suffixed with " %". Rows 2 and 3
		/// are written only when their caption is set, so a removed row keeps its old texts until
		/// it is shown again.
		/// </summary>
		private void updateValueRows(KilnStateVntInfo vntInfo)
		{
			this.vnt1Cell.Col1Text = vntInfo.Vnt1Caption;
			this.vnt1Cell.Col2Text = ((double?)vntInfo.Vnt1Nom).FormatNumber(0) + " %";
			this.vnt1Cell.Col3Text = ((double?)vntInfo.Vnt1Act).FormatNumber(0) + " %";
			if (vntInfo.Vnt2Caption != null)
			{
				this.vnt2Cell.Col1Text = vntInfo.Vnt2Caption;
				this.vnt2Cell.Col2Text = ((double?)vntInfo.Vnt2Nom).FormatNumber(0) + " %";
				this.vnt2Cell.Col3Text = ((double?)vntInfo.Vnt2Act).FormatNumber(0) + " %";
			}

			if (vntInfo.Vnt3Caption != null)
			{
				this.vnt3Cell.Col1Text = vntInfo.Vnt3Caption;
				this.vnt3Cell.Col2Text = ((double?)vntInfo.Vnt3Nom).FormatNumber(0) + " %";
				this.vnt3Cell.Col3Text = ((double?)vntInfo.Vnt3Act).FormatNumber(0) + " %";
			}
		}

		private void updateValueRows(FourColViewCell tempCell, FourColViewCell emcCell, KilnStateTempClimateInfo tempClimateInfo)
		{
			// The entry-side marking colours the nominal column and the actual column of the entry
			// side. Example: EntrySide First gives red in columns 2 and 3. EntrySide Second gives
			// red in column 2 and also in column 4 when TempAct2Zone has a value. EntrySide Unkown
			// leaves all colours null.
			Color entrySideColor = Color.Red;

			string tempCol1 = KilnStatusScreen.DB.GetLangText() + " " + tempClimateInfo.Caption;
			string tempCol2 = tempClimateInfo.TempNomZone.FormatNumber(1) + " °C";
			Color? tempCol2Color = null;
			string tempCol3 = tempClimateInfo.TempAct1Zone.FormatNumber(1) + " °C";
			Color? tempCol3Color = null;
			// With no second actual value, column 4 is blank, so single-point zones show three
			// values.
			string tempCol4 = tempClimateInfo.TempAct2Zone.HasValue ? tempClimateInfo.TempAct2Zone.FormatNumber(1) + " °C" : "";
			Color? tempCol4Color = null;
			if (tempClimateInfo.EntrySide != SollDirection.Unkown)
			{
				tempCol2Color = entrySideColor;
			}

			if (tempClimateInfo.EntrySide == SollDirection.First)
			{
				tempCol3Color = entrySideColor;
			}

			if (tempClimateInfo.EntrySide == SollDirection.Second && tempClimateInfo.TempAct2Zone != null)
			{
				tempCol4Color = entrySideColor;
			}

			// Colours are reset to null on every update, so a marking from an earlier entry side
			// does not remain on the cell.
			tempCell.Col1Text = tempCol1;
			tempCell.Col2Text = tempCol2;
			tempCell.Col3Text = tempCol3;
			tempCell.Col4Text = tempCol4;
			tempCell.Text2Color = tempCol2Color;
			tempCell.Text3Color = tempCol3Color;
			tempCell.Text4Color = tempCol4Color;

			// The EMC row mirrors the temperature row with percent values and the same colouring
			// rules based on EmcAct2Zone. When EmcNomZone is null the EMC cell is left untouched,
			// since the show methods remove it from the section.
			if (tempClimateInfo.EmcNomZone != null)
			{
				string emcCol1 = KilnStatusScreen.EMC.GetLangText() + " " + tempClimateInfo.Caption;
				string emcCol2 = tempClimateInfo.EmcNomZone.FormatNumber(1) + " %";
				Color? emcCol2Color = null;
				string emcCol3 = tempClimateInfo.EmcAct1Zone.FormatNumber(1) + " %";
				Color? emcCol3Color = null;
				string emcCol4 = tempClimateInfo.EmcAct2Zone.HasValue ? tempClimateInfo.EmcAct2Zone.FormatNumber(1) + " %" : "";
				Color? emcCol4Color = null;
				if (tempClimateInfo.EntrySide != SollDirection.Unkown)
				{
					emcCol2Color = entrySideColor;
				}

				if (tempClimateInfo.EntrySide == SollDirection.First)
				{
					emcCol3Color = entrySideColor;
				}

				if (tempClimateInfo.EntrySide == SollDirection.Second && tempClimateInfo.EmcAct2Zone != null)
				{
					emcCol4Color = entrySideColor;
				}

				emcCell.Col1Text = emcCol1;
				emcCell.Col2Text = emcCol2;
				emcCell.Col3Text = emcCol3;
				emcCell.Col4Text = emcCol4;
				emcCell.Text2Color = emcCol2Color;
				emcCell.Text3Color = emcCol3Color;
				emcCell.Text4Color = emcCol4Color;
			}
		}
	}
}
