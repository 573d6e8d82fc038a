/*
 * Shows the kiln status for one block picked in a chooser. Each refresh fills the chooser once,
 * fetches the block's kiln status entries and the kiln list, and turns each entry into a list item
 * with a formatted multi-line info text and log book flags. Refreshes go through the cyclic
 * refresh activity set in the constructor: one starts when the page appears, and another when a
 * block is chosen while no refresh is running. Selecting a list item opens that kiln's status, and
 * the optional alarm button opens the alarms of the selected block.
 */
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using SmartClient.UI.ItemTemplates;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
   public class BlockStatusPage : PageBase
   {
      /// <summary>
      /// Always created, but wired and added to the layout only when the server meets the minimum
      /// version; its language text is still set on first appearance.
      /// </summary>
      private Button blockAlarmButton;
      private Chooser<Block> blockChooser;
      /// <summary>
      /// Set after the first fill so later refreshes do not fill the chooser again.
      /// </summary>
      private bool blockChooserFilled;
      private ListView kilnsListView;

      public BlockStatusPage()
         : base(false)
      {
         createControls();
         // Every refresh, whether on appearing, after a chooser change or from the retry callback,
         // goes through tryShowSelectedBlock.
         this.CyclicRefreshActivity = tryShowSelectedBlock;
      }

      private void createControls()
      {
         StackLayout layout;
         this.CreateChooser<Block>(LanguageItems.Global.ChooseBlock, onBlockChooserEntryChosen, out layout, out blockChooser);
         RootStackLayout.Children.Add(layout);

         this.blockAlarmButton = new Button();
         if (ManagerFactory.Instance.SessionManager.ServerHasMinimumVersion(9, 4, 0, 0))
         {
            blockAlarmButton.Clicked += onBlockAlarmButtonClicked;
            RootStackLayout.Children.Add(blockAlarmButton);
         }

         this.kilnsListView = new ListView
         {
            ItemsSource = new List<BlockListViewItem>(),
            HasUnevenRows = true,
            ItemTemplate = new DataTemplate(typeof(BlockListViewItemTemplate))
         };
         kilnsListView.ItemSelected += onKilnsListViewItemSelected;
         RootStackLayout.Children.Add(kilnsListView);
      }

      /// <summary>
      /// Builds the item text as spans in this order: the status with an optional program and
      /// phase, a line break that is always added, the guidance and final humidity values, then an
      /// optional temperature line and an optional EMC line for climate zone 1. Labels use the
      /// micro font and values use the small font.
      /// </summary>
      private FormattedString getInfoText(KilnStatusInfo statusInfoEntry)
      {
         double smallFontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
         double mediumFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

         FormattedString result = new FormattedString();
         result.Spans.Add(new Span { Text = Helper.GetTextToDryingStatusMainNetPC(statusInfoEntry.StatusMainNetPC), FontSize = mediumFontSize });

         if (statusInfoEntry.DryingProgram != null)
         {
            result.Spans.Add(new Span { Text = ", " + statusInfoEntry.DryingProgram, FontSize = mediumFontSize });

            if (statusInfoEntry.DryingPhase != null)
               result.Spans.Add(new Span { Text = " (" + statusInfoEntry.DryingPhase + ")", FontSize = mediumFontSize });
         }

         result.Spans.Add(new Span { Text = Environment.NewLine });

         if (statusInfoEntry.DryingGuidanceValue != null)
         {
            result.Spans.Add(new Span { Text = LanguageProvider.Instance.GetText(LanguageItems.Global.TRF) + "=", FontSize = smallFontSize });
            result.Spans.Add(new Span { Text = statusInfoEntry.DryingGuidanceValue + " %", FontSize = mediumFontSize });
         }

         if (statusInfoEntry.FinalHumidityControlValue != null)
         {
            result.Spans.Add(new Span { Text = ", " + LanguageProvider.Instance.GetText(LanguageItems.Global.EFK) + "=", FontSize = smallFontSize });
            result.Spans.Add(new Span { Text = statusInfoEntry.FinalHumidityControlValue + " %", FontSize = mediumFontSize });
         }

         string sollLabelText = Helper.GetLangText(LanguageItems.KilnStatusScreen.Nom);

         // Colours depend on the EntrySide of zone 1. Any known side turns nominal values red, and
         // First or Second also turns the matching actual value red. For example, EntrySide First
         // gives a red nominal and a red actual 1, while actual 2 keeps the default colour; with
         // no zone 1, all values keep the default colour.
         Color colorForNomValue = statusInfoEntry.TempClimateZone1 != null && statusInfoEntry.TempClimateZone1.EntrySide != SollDirection.Unkown
                                     ? Color.Red
                                     : ScreenHelper.DefaultLabelTextColor;

         Color colorForAct1Value = statusInfoEntry.TempClimateZone1 != null && statusInfoEntry.TempClimateZone1.EntrySide == SollDirection.First
                                     ? Color.Red
                                     : ScreenHelper.DefaultLabelTextColor;

         Color colorForAct2Value = statusInfoEntry.TempClimateZone1 != null && statusInfoEntry.TempClimateZone1.EntrySide == SollDirection.Second
                                     ? Color.Red
                                     : ScreenHelper.DefaultLabelTextColor;

         if (statusInfoEntry.TempClimateZone1 != null)
         {
            // The temperature line appears only when a nominal value exists; actual values without
            // a nominal value are not shown.
            if (statusInfoEntry.TempClimateZone1.TempNomZone.HasValue)
            {
               result.Spans.Add(new Span { Text = Environment.NewLine });

               result.Spans.Add(new Span { Text = string.Format("{0} {1}: {2}=", Helper.GetLangText(LanguageItems.KilnStatusScreen.DB), statusInfoEntry.TempClimateZone1.Caption, sollLabelText), FontSize = smallFontSize });
               result.Spans.Add(new Span { Text = Helper.FormatNumber(statusInfoEntry.TempClimateZone1.TempNomZone, 1) + " °C", FontSize = mediumFontSize, ForegroundColor = colorForNomValue });

               if (statusInfoEntry.TempClimateZone1.TempAct1Zone.HasValue || statusInfoEntry.TempClimateZone1.TempAct2Zone.HasValue)
               {
                  if (statusInfoEntry.TempClimateZone1.TempAct1Zone.HasValue)
                  {
                     result.Spans.Add(new Span { Text = string.Format(", {0}=", statusInfoEntry.TempClimateZone1.TempAct1ZoneText), FontSize = smallFontSize });
                     result.Spans.Add(new Span { Text = Helper.FormatNumber(statusInfoEntry.TempClimateZone1.TempAct1Zone, 1) + " °C", FontSize = mediumFontSize, ForegroundColor = colorForAct1Value });
                  }

                  if (statusInfoEntry.TempClimateZone1.TempAct2Zone.HasValue)
                  {
                     result.Spans.Add(new Span { Text = string.Format(", {0}=", statusInfoEntry.TempClimateZone1.TempAct2ZoneText), FontSize = smallFontSize });
                     result.Spans.Add(new Span { Text = Helper.FormatNumber(statusInfoEntry.TempClimateZone1.TempAct2Zone, 1) + " °C", FontSize = mediumFontSize, ForegroundColor = colorForAct2Value });
                  }
               }
            }
         }

         if (statusInfoEntry.TempClimateZone1 != null)
         {
            // Same layout as the temperature line but with percent units; the actual-value labels
            // reuse the zone's temperature label texts.
            if (statusInfoEntry.TempClimateZone1.EmcNomZone.HasValue)
            {
               result.Spans.Add(new Span { Text = Environment.NewLine });

               result.Spans.Add(new Span { Text = string.Format("{0} {1}: {2}=", Helper.GetLangText(LanguageItems.KilnStatusScreen.EMC), statusInfoEntry.TempClimateZone1.Caption, sollLabelText), FontSize = smallFontSize });
               result.Spans.Add(new Span { Text = Helper.FormatNumber(statusInfoEntry.TempClimateZone1.EmcNomZone, 1) + " %", FontSize = mediumFontSize, ForegroundColor = colorForNomValue });

               if (statusInfoEntry.TempClimateZone1.EmcAct1Zone.HasValue || statusInfoEntry.TempClimateZone1.EmcAct2Zone.HasValue)
               {
                  if (statusInfoEntry.TempClimateZone1.EmcAct1Zone.HasValue)
                  {
                     result.Spans.Add(new Span { Text = string.Format(", {0}=", statusInfoEntry.TempClimateZone1.TempAct1ZoneText), FontSize = smallFontSize });
                     result.Spans.Add(new Span { Text = Helper.FormatNumber(statusInfoEntry.TempClimateZone1.EmcAct1Zone, 1) + " %", FontSize = mediumFontSize, ForegroundColor = colorForAct1Value });
                  }

                  if (statusInfoEntry.TempClimateZone1.EmcAct2Zone.HasValue)
                  {
                     result.Spans.Add(new Span { Text = string.Format(", {0}=", statusInfoEntry.TempClimateZone1.TempAct2ZoneText), FontSize = smallFontSize });
                     result.Spans.Add(new Span { Text = Helper.FormatNumber(statusInfoEntry.TempClimateZone1.EmcAct2Zone, 1) + " %", FontSize = mediumFontSize, ForegroundColor = colorForAct2Value });
                  }
               }
            }
         }

         return result;
      }

      private void onAppearing()
      {
         // Language texts are set only on the first appearance, while the refresh runs on every
         // appearance.
         if (this.FirstAppearance)
            setLanguageTexts();

         this.ExecuteCyclicRefreshActivity(true);
      }

      private void setLanguageTexts()
      {
         SetLanguageText(blockAlarmButton, LanguageItems.Global.ShowBlockAlarms);
      }

      private void showSelectedBlock()
      {
         List<BlockListViewItem> listSource;

         // The chooser is filled lazily, on the first refresh rather than in the constructor.
         if (!blockChooserFilled)
         {
            FillBlockChooser(blockChooser);
            blockChooserFilled = true;
         }

         Block block = this.blockChooser.SelectedItem;

         // With no block selected, an empty list replaces the items and clears the view.
         if (block == null)
            listSource = new List<BlockListViewItem>();
         else
         {
            // The stopwatch covers only the two fetches below, so the logged time leaves out the
            // per-kiln log book queries and the text building.
            Stopwatch watch = new Stopwatch();
            watch.Start();

            List<KilnStatusInfo> infos = ManagerFactory.Instance.KilnStatusInfoManager.GetKilnStatus(block);
            var kilns = ManagerFactory.Instance.KilnManager.GetKilns().ToList();
            watch.Stop();
            // Open log book entries whose type carries this language id are counted as alarm
            // infos.
            Guid infoLangId = new Guid("3F343A2F-4E8A-4086-980E-4B3F0C1962FA");

            listSource = infos.Select(info =>
            {
               bool areAllEntriesAlarmInfos = false;

               if (info.HasOpenLogBookEntries)
               {
                  // The kiln is matched by comparing its name to the status alias, ignoring case;
                  // with no match the flag stays false.
                  var kiln = kilns.FirstOrDefault(k => k.Name.Equals(info.KilnAlias, StringComparison.OrdinalIgnoreCase));

                  if (kiln != null)
                  {
                     var openLogBookEntries = ManagerFactory.Instance.LogBookManager.GetOpenLogBookEntries(kiln.Id);
                     int entryAlarmInfoCount = openLogBookEntries.Where(entry => entry.Type != null && entry.Type.LanguageId.Equals(infoLangId)).Count();

                     // True when every open entry is an alarm info. With 3 open entries, 3 matches
                     // give true and 2 matches give false; an empty list gives true because 0
                     // equals 0.
                     areAllEntriesAlarmInfos = openLogBookEntries.Count == entryAlarmInfoCount;
                  }
               }

               return new BlockListViewItem(info.StatusMainNetPC, info.KilnAlias, info.HasOpenLogBookEntries, areAllEntriesAlarmInfos, getInfoText(info));
            }).ToList();

            SettingsManager.Instance.LogNow(LogEntryType.Info, $"Getting block info took {watch.Elapsed.TotalSeconds:F1} s");
         }

         // Only the assignment and revealing the root control run on the UI thread; the list is
         // built beforehand.
         ScreenHelper.RunOnUIThread(() =>
         {
            this.kilnsListView.ItemsSource = listSource;
            ShowRootControl();
         });
      }

      private void tryShowSelectedBlock()
      {
         // TryRefresh receives the work, the refresh-failed text, and a callback that runs the
         // cyclic refresh again.
         ScreenHelper.TryRefresh(this,
                                 showSelectedBlock,
                                 this.GetLangText(LanguageItems.Global.RefreshFailed),
                                 () => this.ExecuteCyclicRefreshActivity(true));
      }

      protected override string GetWindowTitle()
      {
         return GetLangText(LanguageItems.ActivityTitles.BlockStatus);
      }

      protected override void OnAppearing()
      {
         base.OnAppearing();
         onAppearing();
      }

      private void onBlockAlarmButtonClicked(object sender, EventArgs e)
      {
         MainController.Instance.ShowBlockAlarms(this, blockChooser.SelectedItem);
      }

      private void onBlockChooserEntryChosen(object sender, EventArgs e)
      {
         // A choice made while a refresh is running does not start a second, overlapping load.
         if (!CyclicRefreshActivityInProgress)
            ExecuteCyclicRefreshActivity();
      }

      private void onKilnsListViewItemSelected(object sender, SelectedItemChangedEventArgs e)
      {
         // The cast gives null for other item types or a cleared selection, and nothing opens
         // then.
         BlockListViewItem item = e.SelectedItem as BlockListViewItem;

         if (item != null)
            MainController.Instance.ShowKilnStatus(this, item.KilnName);
      }
   }
}
