/*
 * Lets the user edit the nominal final moisture value of a kiln, prefilled from the value passed
 * in. At first only a Cancel button shows; the first text change inserts an OK button and marks a
 * pending change. OK, or the entry's Completed event, runs saveNewValue inside a progress dialog
 * that shows an alert with the exception message on failure and navigates back on success. While a
 * change is pending, the hardware back button is swallowed.
 */
using SmartClient.BusinessLogic;
using SmartClient.BusinessLogic.Manager;
using SmartClient.DomainItems;
using SmartClient.UI.Controls;
using System;
using Xamarin.Forms;

namespace SmartClient.UI.Pages
{
   public class ChangeNomFinalMoisturePage : PageBase
   {
      private readonly double currentValue;
      private readonly Kiln kilnToShow;

      private ToolbarItem cancelToolbarItem;
      /// <summary>
      /// True while showSelectedKiln runs; showOkToolbarItem does nothing while it is set.
      /// </summary>
      private bool showInProgress;
      /// <summary>
      /// Set when the OK button is first inserted and cleared after a successful save;
      /// OnBackButtonPressed reads it to block leaving the page.
      /// </summary>
      private bool changeMade;
      private Entry nomFinalMoistureEntry;
      private Label nomFinalMoistureLabel;
      private ToolbarItem okToolbarItem;

      public override bool AlignToolbarItems => true;

      public ChangeNomFinalMoisturePage(Kiln kilnToShow, double currentValue)
         : base(true)
      {
         this.kilnToShow = kilnToShow;
         this.currentValue = currentValue;
         createControls();

         this.CyclicRefreshActivity = tryShowSelectedKiln;
      }

      private void changeSetting()
      {
         // The callback that takes ex shows its message in an OK-only alert, and
         // navigateBackIfSuccessful receives the success flag.
         MainController.Instance.PlattformManager.ShowProgressDialog(this.GetLangText(LanguageItems.DryingAssistantSettingScreen.ChangingSettings),
                                                                     saveNewValue,
                                                                     null,
                                                                     ex => MBAlertDialog.ShowOkOnly(this, 
                                                                                                    this.GetLangText(LanguageItems.DryingAssistantSettingScreen.FailedToChangeSettings), 
                                                                                                    ex.Message),
                                                                     this.navigateBackIfSuccessful);
      }

      private void createControls()
      {
         StackLayout verticalLayout = new StackLayout { Orientation = StackOrientation.Vertical };

         this.nomFinalMoistureLabel = new Label
         {
            VerticalOptions = LayoutOptions.Center,
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
         };

         this.nomFinalMoistureEntry = new Entry
         {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Entry)),
            Keyboard = Keyboard.Numeric
         };
         nomFinalMoistureEntry.TextChanged += onNomFinalMoistureEntryTextChanged;
         nomFinalMoistureEntry.Completed += onNomFinalMoistureEntryCompleted;

         verticalLayout.Children.Add(nomFinalMoistureLabel);
         verticalLayout.Children.Add(nomFinalMoistureEntry);

         RootStackLayout.Children.Add(verticalLayout);

         this.okToolbarItem = new ToolbarItem()
         {
            Text = this.GetLangText(LanguageItems.Global.Ok),
            Order = ToolbarItemOrder.Primary
         };
         okToolbarItem.Clicked += onOkToolbarItemClicked;

         this.cancelToolbarItem = new ExtendedToolbarItem()
         {
            Text = this.GetLangText(LanguageItems.Global.Cancel),
            Order = ToolbarItemOrder.Primary,
            ShowLeftOnToolbar = true
         };
         cancelToolbarItem.Clicked += onCancelToolbarItemClicked;

         // Only Cancel is added here; OK is inserted at index 0, in front of Cancel, on the first
         // text change.
         this.ToolbarItems.Insert(0, cancelToolbarItem);
      }

      private void onNomFinalMoistureEntryCompleted(object sender, EventArgs e)
      {
         // Completed makes sure OK is shown, which sets changeMade if OK was missing, and then
         // saves at once without waiting for a tap.
         showOkToolbarItem();
         changeSetting();
      }

      private void navigateBackIfSuccessful(bool wasSuccessful)
      {
         if (wasSuccessful)
            NavigateBack();
      }

      private void hideKeyboard()
      {
         this.nomFinalMoistureEntry.Unfocus();
      }

      private void onAppearing()
      {
         if (this.FirstAppearance)
         {
            this.setLanguageTexts();
         }

         this.ExecuteCyclicRefreshActivity(true);
      }

      private void saveNewValue()
      {
         string nomFinalMoistureStr = this.nomFinalMoistureEntry.Text;
         // A null result means the text did not parse as a number.
         double? nomFinalMoisture = Helper.GetNumericValueFromText(nomFinalMoistureStr, 1);

         if (nomFinalMoisture.HasValue)
         {
            ManagerFactory.Instance.ChangeKBOSettingsManager.ChangeNomFinalMoisture(this.kilnToShow.Id, nomFinalMoisture.Value);
            // Clearing the flag lets the back button work again after the save.
            changeMade = false;
         }
         else
         {
            // Blank and unparsable text throw different messages: "" gives "Missing numeric
            // value.", while "abc" gives "Invalid numeric value: " followed by the text.
            if (string.IsNullOrWhiteSpace(nomFinalMoistureStr))
               throw new Exception("Missing numeric value.");

            throw new Exception("Invalid numeric value: " + Helper.VarToStr(nomFinalMoistureStr));
         }
      }

      private void setLanguageTexts()
      {
         SetLanguageText(nomFinalMoistureLabel, LanguageItems.KilnStatusScreen.NomEFKLabel, ModifyColonType.Colon);
      }

      private void showOkToolbarItem()
      {
         // Insertion happens only once, so later edits leave changeMade unchanged.
         if (!showInProgress && !this.ToolbarItems.Contains(okToolbarItem))
         {
            this.ToolbarItems.Insert(0, okToolbarItem);
            changeMade = true;
         }
      }

      private void showSelectedKiln()
      {
         this.showInProgress = true;

         try
         {
            ScreenHelper.RunOnUIThread(() =>
            {
               this.nomFinalMoistureEntry.Text = Helper.GetNumericText(this.currentValue, 1);
               this.nomFinalMoistureEntry.Focus();
               ShowRootControl();
            });
         }
         finally
         {
            this.showInProgress = false;
         }
      }

      private void tryShowSelectedKiln()
      {
         ScreenHelper.TryRefresh(this,
                                 showSelectedKiln,
                                 this.GetLangText(LanguageItems.Global.RefreshFailed),
                                 () => this.ExecuteCyclicRefreshActivity(true),
                                 true);
      }

      protected override string GetWindowTitle()
      {
         return GetLangText(LanguageItems.ActivityTitles.ChangeNomFinalMoisture);
      }

      protected override void OnAppearing()
      {
         base.OnAppearing();
         onAppearing();
      }

      protected override bool OnBackButtonPressed()
      {
         // Returning true marks the back press as handled, so the page stays open while a change
         // is pending; the base is called only when no change is pending.
         return changeMade || base.OnBackButtonPressed();
      }

      private void onCancelToolbarItemClicked(object sender, EventArgs e)
      {
         hideKeyboard();
         // Closes the modal page without saving; the returned task is not awaited.
         this.Navigation.PopModalAsync();
      }

      private void onNomFinalMoistureEntryTextChanged(object sender, TextChangedEventArgs e)
      {
         showOkToolbarItem();
      }

      private void onOkToolbarItemClicked(object sender, EventArgs e)
      {
         hideKeyboard();
         changeSetting();
      }
   }
}
