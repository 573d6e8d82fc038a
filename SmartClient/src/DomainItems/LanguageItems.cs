/*
 * Holds every fixed screen text as a static readonly LanguageItem, each built from a Guid literal
 * and an English default, with one nested static class per screen. No method runs here. Each field
 * is created when its nested class is initialized, no later than the first access to one of that
 * class's fields. No field reads another, so the order of declaration has no effect. A malformed
 * Guid string makes new Guid throw FormatException, which surfaces as a
 * TypeInitializationException and leaves that whole nested class unusable, so every literal must
 * stay well formed.
 */
using System;

namespace SmartClient.DomainItems
{
    /// <summary>
    /// Every fixed text of the screens, grouped by screen. Each item pairs the Guid that keys its
    /// text in the language files and in the customer texts with its English default text.
    /// LanguageProvider.GetText gives the text in the current language.
    /// </summary>
    public static class LanguageItems
    {
        /// <summary>
        /// Texts of the About box.
        /// </summary>
        public static class About
        {
            /// <summary>
            /// The Guid literal is the lookup key, so it must stay as it is when the field is
            /// renamed or its English default reworded. A different Guid value would no longer
            /// match the texts kept under the old one.
            /// </summary>
            public static readonly LanguageItem Customer = new LanguageItem(new Guid("28404c0c-7b67-4040-bdea-fcb12d428bd6"), "Customer");
            public static readonly LanguageItem Info = new LanguageItem(new Guid("5d200793-c57c-4327-8922-26d17537e27b"), "Info");
            public static readonly LanguageItem Version = new LanguageItem(new Guid("a9f0c423-ab83-4f5b-a364-9c08b981f154"), "Version");
        }

        /// <summary>
        /// Page titles; a page that fails to open shows its title before Global.ShowFailed.
        /// </summary>
        public static class ActivityTitles
        {
            public static readonly LanguageItem AddPhoto = new LanguageItem(new Guid("6ea5ae3a-d328-481d-8ef4-2116862778fb"), "Add photo");
            public static readonly LanguageItem BlockAlarm = new LanguageItem(new Guid("c14d1078-6608-48ad-ad78-82e3f67e79be"), "Block alarms");
            public static readonly LanguageItem BlockStatus = new LanguageItem(new Guid("1dd9ffd6-3ee2-4373-8aed-f09052c0b95f"), "Block status");
            public static readonly LanguageItem ChangeNomFinalMoisture = new LanguageItem(new Guid("d65a9c02-ad2b-49de-8c11-63e0a76d0ee4"), "Change nominal FMC");
            public static readonly LanguageItem ChoosePlannedDrying = new LanguageItem(new Guid("eee21d23-0e9b-40aa-ac22-48e6d3bf3bcb"), "Choose planned drying");
            public static readonly LanguageItem DryingAssistantSetting = new LanguageItem(new Guid("842c0570-f991-4848-878d-746b601836dc"), "Drying assistant");
            /// <summary>
            /// Titles are kept apart from the screen classes below, so this title and
            /// KilnStatusScreen.Functiontest have the same English words but separate Guids, and
            /// each can be translated on its own.
            /// </summary>
            public static readonly LanguageItem FunctionTest = new LanguageItem(new Guid("cc30bd06-d42e-4055-b179-bc86b3c90b98"), "Function test");
            public static readonly LanguageItem KilnAlarm = new LanguageItem(new Guid("0218bfe9-40f9-4fac-9292-9b6097d731ad"), "Kiln alarms");
            public static readonly LanguageItem KilnStatus = new LanguageItem(new Guid("bfa25fff-3573-4cb4-8af6-368746398ce1"), "Kiln status");
            public static readonly LanguageItem KilnStatusChange = new LanguageItem(new Guid("e66355cb-fac6-43de-8579-9ead2be97dbc"), "Change kiln state");
            public static readonly LanguageItem KilnTrend = new LanguageItem(new Guid("ce7efc4a-1942-459f-b0aa-5e90e1dbc160"), "Kiln trend");
            public static readonly LanguageItem LogBook = new LanguageItem(new Guid("f6fd7858-7b21-4078-947f-b14f7a17c8e6"), "Log book");
            public static readonly LanguageItem Login = new LanguageItem(new Guid("28c6cd6a-4679-4f90-b56c-3cfa478af9fe"), "Login");
            public static readonly LanguageItem Options = new LanguageItem(new Guid("405b530e-b012-4511-9e7d-748c857ec300"), "Options");
            public static readonly LanguageItem Photos = new LanguageItem(new Guid("e2b17edd-14b2-4cb4-942b-a40020bd787e"), "Photos");
            public static readonly LanguageItem ShowPhoto = new LanguageItem(new Guid("119b8441-dcea-4096-84a0-b6704fc3cbcc"), "Show photo");
            public static readonly LanguageItem SystemAlarm = new LanguageItem(new Guid("6fc659c0-923b-46fd-b2e5-c2933a76d774"), "System alarms");
            public static readonly LanguageItem TrendPreset = new LanguageItem(new Guid("478e2a4f-5def-4b1c-a5a3-e21de27eca8a"), "Trend selection");
        }

        /// <summary>
        /// Texts of the page that sends a new photo.
        /// </summary>
        public static class AddPhotoScreen
        {
            /// <summary>
            /// Messages that only this page shows stay here. Outcomes that several pages share,
            /// such as Global.SaveFailed, live in Global under a single Guid.
            /// </summary>
            public static readonly LanguageItem FailedToSendPhoto = new LanguageItem(new Guid("621f7105-a6a2-4351-a02f-1009f1686660"), "Failed to send the photo");
            public static readonly LanguageItem SendingPhoto = new LanguageItem(new Guid("084d43af-b942-4f0d-83e1-cf8d42fa7317"), "Sending photo");
        }

        /// <summary>
        /// Texts of the page that changes a kiln's state.
        /// </summary>
        public static class ChangeKilnStatusScreen
        {
            public static readonly LanguageItem ChangeState = new LanguageItem(new Guid("1e7ef9b8-268d-4e72-8298-1aedf1583df9"), "Change state");
            /// <summary>
            /// The three dots are part of the default text, so they belong to each translation too.
            /// No code adds them.
            /// </summary>
            public static readonly LanguageItem ChangingKilnState = new LanguageItem(new Guid("bff8a8b3-d943-476a-8855-91d12bc6eb87"), "Changing kiln state...");
            public static readonly LanguageItem CurrentState = new LanguageItem(new Guid("a80f3108-fb2c-40f9-874e-e5800b09220a"), "Current state");
            public static readonly LanguageItem SelectUserGroupText = new LanguageItem(new Guid("5b98b4d1-9924-44e4-9028-76a9699200df"), "Select the user group for the function test");
        }

        /// <summary>
        /// Texts of the drying assistant page and of its measuring point settings.
        /// </summary>
        public static class DryingAssistantSettingScreen
        {
            /// <summary>
            /// These option captions run parallel to the DryingAssistantMpSetting members:
            /// TheWettestMP to TheMoistestMp, AllWithoutMaxAndMin to AllMpsWithoutMaxMin,
            /// AllWithOut2MaxAnd2Min to AllMpsWithout2Max2Min, and so on. The pairing is by name
            /// only; nothing in this class ties a caption to an enum value.
            /// </summary>
            public static readonly LanguageItem AllWithOut2MaxAnd2Min = new LanguageItem(new Guid("53352e7c-992b-4933-9345-14f0be63332e"), "All MPs without the 2 highest and 2 lowest");
            public static readonly LanguageItem AllWithout2Min = new LanguageItem(new Guid("05ef0901-06bd-41e4-a682-824650ee066a"), "All MPs without the 2 lowest");
            public static readonly LanguageItem AllWithoutMaxAnd2Min = new LanguageItem(new Guid("c8b94120-69fd-42b1-91ea-149fe72cc53d"), "All MPs without the highest and 2 lowest");
            public static readonly LanguageItem AllWithoutMaxAndMin = new LanguageItem(new Guid("9a01ef6a-51ca-45dd-8a80-951bb00d849d"), "All MPs without the highest and lowest");
            /// <summary>
            /// The message names both DCV and FMC. These are the TRF and EFK sides, which
            /// DryingAssistantSettings keeps in two separate custom measuring point arrays,
            /// DryingAssistantTRFCustomMPs and DryingAssistantEFKCustomMPs.
            /// </summary>
            public static readonly LanguageItem AtLeastOneMP = new LanguageItem(new Guid("f78ee40e-edf2-4e48-a82b-61bb52c6f4d0"), "Select at least one measuring point each for DCV and FMC.");
            public static readonly LanguageItem ChangingSettings = new LanguageItem(new Guid("f0559279-6db0-40bd-ae08-b3b70aaf515b"), "Changing settings...");
            public static readonly LanguageItem Custom = new LanguageItem(new Guid("8d1bd453-c7ff-4398-8fe4-160c5eee1fb3"), "Custom");
            /// <summary>
            /// The default ends in " =" after the abbreviation that Global.EFK also holds. Even so,
            /// this item has its own Guid and is translated separately from Global.EFK.
            /// </summary>
            public static readonly LanguageItem EFKEquals = new LanguageItem(new Guid("dff143eb-ef10-4fdc-b44e-4b2ae5bf3817"), "FMC =");
            public static readonly LanguageItem FailedToChangeSettings = new LanguageItem(new Guid("55bdd1e7-2404-4cfe-94ab-e7e72ec49f19"), "Failed to change the settings");
            /// <summary>
            /// Median and Median2 are distinct items with their own keys. Of the two, only Median2
            /// has a counterpart name among the DryingAssistantMpSetting members.
            /// </summary>
            public static readonly LanguageItem Median = new LanguageItem(new Guid("4c9f8342-fb10-4272-bb2f-41f6af986f95"), "Median");
            public static readonly LanguageItem Median2 = new LanguageItem(new Guid("74d06f73-354d-4432-b0cb-09caf2e3ef03"), "The 2 median MPs");
            public static readonly LanguageItem MpDriest = new LanguageItem(new Guid("e96694e0-d3a7-4898-a0b7-6bf4f0918943"), "Driest MP");
            public static readonly LanguageItem MpMoistest = new LanguageItem(new Guid("97babb0b-9c97-49fc-adce-ceb4c8007142"), "Wettest MP");
            /// <summary>
            /// Like EFKEquals, this adds " =" to the abbreviation held by Global.TRF, under a Guid
            /// of its own.
            /// </summary>
            public static readonly LanguageItem TRFEquals = new LanguageItem(new Guid("7bfb89bb-6278-4822-86a1-a7a4028307e4"), "DCV =");
            public static readonly LanguageItem The2WettestMPs = new LanguageItem(new Guid("27da26fc-8f8f-4af5-80f2-0e8fdd484666"), "The 2 wettest MPs");
            public static readonly LanguageItem The3WettestMPs = new LanguageItem(new Guid("8f3eb976-a405-46de-a73d-59d8502afd76"), "The 3 wettest MPs");
            public static readonly LanguageItem The4WettestMPs = new LanguageItem(new Guid("1fee6f17-bbcc-40f1-a009-91413ac6a843"), "The 4 wettest MPs");
            public static readonly LanguageItem TheWettestMP = new LanguageItem(new Guid("df9691e0-bc6a-4bf0-b3bc-e85baadf897e"), "The wettest MP");
            /// <summary>
            /// Caption for the on/off choice whose name matches
            /// DryingAssistantSettings.DryingAssistantEnabled, a bool that the XML form pairs with
            /// a DryingAssistantEnabledSpecified flag.
            /// </summary>
            public static readonly LanguageItem UseDryingAssistant = new LanguageItem(new Guid("266c386a-bcad-4b0a-b5cf-d55ec1a54951"), "Use drying assistant");
        }

        /// <summary>
        /// Section and row captions of the function test page.
        /// </summary>
        public static class FunctionTestScreen
        {
            /// <summary>
            /// Section captions such as Fans and Heating sit in this one flat class next to row
            /// captions such as FanSpeed and AirDirection1. Nothing in a field marks which kind it
            /// is.
            /// </summary>
            public static readonly LanguageItem AirDirection = new LanguageItem(new Guid("3ada8e5b-9274-4ff9-8b72-2dd52940ea69"), "Air direction");
            /// <summary>
            /// Direction 1 and Direction 2 parallel the First and Second members of the web access
            /// SollDirection enum by name. No code here maps one to the other.
            /// </summary>
            public static readonly LanguageItem AirDirection1 = new LanguageItem(new Guid("2b2963d3-ba2d-41ed-88ac-11a593572d2a"), "Direction 1");
            public static readonly LanguageItem AirDirection2 = new LanguageItem(new Guid("fdbc3ce1-8fc9-47c6-afb9-8d5096159f44"), "Direction 2");
            public static readonly LanguageItem AlarmLamp = new LanguageItem(new Guid("2bca224a-bd31-4c9a-b6bc-36b19ff7c290"), "Alarm lamp");
            public static readonly LanguageItem Dehumidification = new LanguageItem(new Guid("b8631a9b-a673-4086-b197-399f83512ddb"), "Dehumidification");
            public static readonly LanguageItem FanSpeed = new LanguageItem(new Guid("574fa861-3c38-41e7-b5d8-5a644d143440"), "Fan speed");
            public static readonly LanguageItem Fans = new LanguageItem(new Guid("1fd793ec-f41f-47c1-a48a-ffba5ca5d4c1"), "Fans");
            public static readonly LanguageItem GeneralFunctions = new LanguageItem(new Guid("a520dd22-ac93-425a-bc3d-5e02382861be"), "General functions");
            public static readonly LanguageItem HeatPump = new LanguageItem(new Guid("2308d479-4f47-45d9-9338-76da95b9c99e"), "Heat pump");
            public static readonly LanguageItem Heating = new LanguageItem(new Guid("fb63f94c-d977-4ffc-8b93-f4cf36737d61"), "Heating");
            public static readonly LanguageItem Humidification = new LanguageItem(new Guid("ea191ebf-69ff-4c4e-ae00-6f36e4809c92"), "Humidification");
            /// <summary>
            /// Humidification1, Humidification2 and HumidificationA each have their own key. The
            /// trailing digit or letter is plain text in the default, so a translation shows it
            /// only if it writes it in.
            /// </summary>
            public static readonly LanguageItem Humidification1 = new LanguageItem(new Guid("919c93a7-006a-49be-8446-1d23e8329f61"), "Humidification 1");
            public static readonly LanguageItem Humidification2 = new LanguageItem(new Guid("cec438c1-4265-4ef4-bb8c-aecbe1410060"), "Humidification 2");
            public static readonly LanguageItem HumidificationA = new LanguageItem(new Guid("55e99702-d54d-4697-9384-6482374da1b9"), "Humidification A");
            public static readonly LanguageItem SpecAlarm = new LanguageItem(new Guid("b8c25c39-1dce-4327-9c48-c51b2e37f4c1"), "Special alarm");
            public static readonly LanguageItem StartLamp = new LanguageItem(new Guid("5b748ea1-9109-4ba6-a4f5-5bf57958a238"), "Start lamp");
            public static readonly LanguageItem SteamBasin = new LanguageItem(new Guid("1abc9556-c50c-447e-ad73-5f0aa604354d"), "Steam basin");
            public static readonly LanguageItem ValvePosition = new LanguageItem(new Guid("684e7629-1a3b-4db6-a629-95e1c2205e04"), "Valve position");
            /// <summary>
            /// KilnStatusScreen.VentOpening has the same English default, "Flap opening", but a
            /// different Guid, so each screen can word it differently.
            /// </summary>
            public static readonly LanguageItem VentOpening = new LanguageItem(new Guid("cc1578cd-c320-4d48-ae10-6b99d36900c9"), "Flap opening");
        }

        /// <summary>
        /// Texts that several pages share.
        /// </summary>
        public static class Global
        {
            /// <summary>
            /// Items here are used by more than one page. Rewording a default or a translation
            /// therefore changes every page that shows that item.
            /// </summary>
            public static readonly LanguageItem AcknowledgeAllAlarms = new LanguageItem(new Guid("dfaaca83-4621-4a0b-ba65-a2a0338b424e"), "Acknowledge all alarms");
            public static readonly LanguageItem AcknowledgingAlarms = new LanguageItem(new Guid("8b8f5943-ccab-489f-a660-103e1b4d2cd4"), "Acknowledging alarms...");
            public static readonly LanguageItem Cancel = new LanguageItem(new Guid("155ef7a0-794b-4169-884f-cfa1b3fc1658"), "Cancel");
            /// <summary>
            /// ChargeNumber, CustomerName, Dimension, OrderNumber, ProcessNumber, Volume, WoodKind
            /// and WoodThickness, like Note and FinalMoisture below, have names parallel to fields
            /// of the Drying entity (Charge, Customer, Dimension, Order, ProcessNumber, Volume,
            /// WoodKind, WoodThickness, Notes, FinalMoisture). This class makes no link between
            /// them.
            /// </summary>
            public static readonly LanguageItem ChargeNumber = new LanguageItem(new Guid("36d21f53-f7a1-4df0-834d-b027b48228e6"), "Charge number");
            public static readonly LanguageItem ChooseBlock = new LanguageItem(new Guid("32aca3a6-90f0-4855-aafb-5c3b44c40816"), "Choose block");
            public static readonly LanguageItem ChooseKiln = new LanguageItem(new Guid("ade17cac-945a-41fc-851f-3572e60e8757"), "Choose kiln");
            public static readonly LanguageItem CustomerName = new LanguageItem(new Guid("928d1139-0166-4fdb-a445-761c5b72a05e"), "Customer name");
            public static readonly LanguageItem Dimension = new LanguageItem(new Guid("a18f7566-80cb-4781-9544-a4e6ac7c5398"), "Dimension");
            /// <summary>
            /// The field keeps the name EFK, as DryingAssistantSettings does, while its English
            /// default is FMC. TRF below does the same with DCV.
            /// </summary>
            public static readonly LanguageItem EFK = new LanguageItem(new Guid("b856c397-9ef5-4a58-bd59-cc9048cbb684"), "FMC");
            public static readonly LanguageItem FailedToAcknowledgeAlarm = new LanguageItem(new Guid("b166050c-9dcf-4844-a740-bc9e23c98d9d"), "Failed to acknowledge the alarm");
            public static readonly LanguageItem FailedToChangeKilnState = new LanguageItem(new Guid("aa76c8c5-1c7f-4672-8e43-8283cc8fc5db"), "Failed to change the kiln state");
            public static readonly LanguageItem FailedToLogin = new LanguageItem(new Guid("c5592f6f-c554-4765-83cc-7e7f2c8e8cc8"), "Login failed");
            public static readonly LanguageItem FinalMoisture = new LanguageItem(new Guid("50a3bf99-f916-4b89-99f2-85f5f6f48f68"), "Final moisture");
            public static readonly LanguageItem Name = new LanguageItem(new Guid("897a890f-ec02-4dc6-bea0-8e95569663c0"), "Name");
            public static readonly LanguageItem NoAlarms = new LanguageItem(new Guid("6e40a004-7568-4751-b926-6b59c36129bf"), "No alarms");
            public static readonly LanguageItem Note = new LanguageItem(new Guid("e522c4f6-ee2c-48a1-9fb2-2548380f90be"), "Note");
            public static readonly LanguageItem Off = new LanguageItem(new Guid("35de4e5f-2041-46dd-8dd7-55bcd23ff459"), "Off");
            public static readonly LanguageItem Ok = new LanguageItem(new Guid("b34b2f1d-c696-414d-83c1-6fc1a7d08753"), "OK");
            public static readonly LanguageItem On = new LanguageItem(new Guid("8e7b9b69-5e9d-4913-8273-2039acd415e0"), "On");
            public static readonly LanguageItem OrderNumber = new LanguageItem(new Guid("3c46634c-5131-4638-b896-cb6ccb0c2707"), "Order number");
            public static readonly LanguageItem ProcessNumber = new LanguageItem(new Guid("37a0805c-7f37-4e7d-8020-1065544c9e53"), "Process number");
            public static readonly LanguageItem RefreshFailed = new LanguageItem(new Guid("8d716bd3-5600-4933-bac6-cea5bf0b6ecd"), "Refresh failed");
            public static readonly LanguageItem SaveFailed = new LanguageItem(new Guid("a25d4c11-f866-4096-a65a-ba82c5ffa72e"), "Save failed");
            public static readonly LanguageItem Saving = new LanguageItem(new Guid("164b21dc-b2fc-49e3-9fce-eecf734f3c35"), "Saving");
            public static readonly LanguageItem ShowAllAlarms = new LanguageItem(new Guid("6c5fe3a1-f9a6-408f-ab8a-435b5e52883e"), "Show all alarms");
            public static readonly LanguageItem ShowBlockAlarms = new LanguageItem(new Guid("2090798c-ffd8-44cd-a8d0-ab5a0cdf38c5"), "Show block alarms");
            public static readonly LanguageItem ShowFailed = new LanguageItem(new Guid("8656d388-0e02-4c6d-b238-59138e316cf9"), "Display failed");
            public static readonly LanguageItem Skip = new LanguageItem(new Guid("5eba1133-e496-4285-9191-f556d64c86b4"), "Skip");
            public static readonly LanguageItem TRF = new LanguageItem(new Guid("18a95c92-0b47-4775-911b-af5e7bb1651a"), "DCV");
            public static readonly LanguageItem User = new LanguageItem(new Guid("fa3323f3-0cb4-4818-b1df-1e4d3bc7fcc1"), "User");
            public static readonly LanguageItem Volume = new LanguageItem(new Guid("f4472f91-bed5-446c-a9f8-327fa48e7dd6"), "Volume");
            public static readonly LanguageItem WoodKind = new LanguageItem(new Guid("b9b0f77a-ac5a-4081-97f1-1b267cb453fe"), "Wood species");
            public static readonly LanguageItem WoodThickness = new LanguageItem(new Guid("32f428be-bc31-4307-9291-fa97afb631c0"), "Wood thickness");

            /// <summary>
            /// Texts of the kiln state changes.
            /// </summary>
            public static class NextKilnStates
            {
                /// <summary>
                /// These eleven items match the eleven KilnStateChangeRequest members by name, with
                /// ContinueAtPhase where the enum has StartContinueAt. A new request kind needs a
                /// new item with a new Guid here to get a text of its own.
                /// </summary>
                public static readonly LanguageItem ContinueAtPhase = new LanguageItem(new Guid("2826a164-740b-4f08-acb0-4a86cae2d453"), "Continue at phase");
                public static readonly LanguageItem FunctionTestStart = new LanguageItem(new Guid("7c8cecfb-c6cb-4ac7-b936-bd9352c911ca"), "Start function test");
                public static readonly LanguageItem FunctionTestStop = new LanguageItem(new Guid("a89a802d-68ec-4916-bc98-f9d7aa5a2fb6"), "Stop function test");
                /// <summary>
                /// These defaults name the action, such as "Start unloading" or "Kiln unloaded".
                /// The members with the same names under KilnStates name the resulting state, such
                /// as "Being unloaded" or "Unloaded". So the same field name holds a different text
                /// in each class.
                /// </summary>
                public static readonly LanguageItem LogisticKilnDoingEmpty = new LanguageItem(new Guid("ea4e89fb-9fc8-4022-90a2-e4fd299a8046"), "Start unloading");
                public static readonly LanguageItem LogisticKilnDoingFill = new LanguageItem(new Guid("1cc60025-eaf9-425a-9be1-46b1d47fc19a"), "Start loading");
                public static readonly LanguageItem LogisticKilnEmpty = new LanguageItem(new Guid("3bf67adc-9f7f-41a1-b3c3-52ab1ef59d51"), "Kiln unloaded");
                public static readonly LanguageItem LogisticKilnFill = new LanguageItem(new Guid("15bac5f3-9a0d-46e2-9342-1869d2efaf30"), "Kiln loaded");
                public static readonly LanguageItem StartContinue = new LanguageItem(new Guid("71e54052-f5d5-46a2-9c05-c68fa8f92567"), "Continue drying");
                public static readonly LanguageItem StartNew = new LanguageItem(new Guid("69e30712-c05c-4a5d-b9f7-cb67c79dac30"), "Start new drying");
                public static readonly LanguageItem StopBreak = new LanguageItem(new Guid("77711c99-8cd0-4b6f-971f-4aaf4c30fb83"), "Interrupt drying");
                public static readonly LanguageItem StopFinish = new LanguageItem(new Guid("7f498f6a-467c-4488-9f47-210fe76a5186"), "Finish drying");
            }

            /// <summary>
            /// Texts of the kiln states.
            /// </summary>
            public static class KilnStates
            {
                /// <summary>
                /// Names follow the members of clsEnumsDryingStatusMainNetPC, with NoStatus where
                /// that enum has None. Because the class is nested in Global, each item is reached
                /// as LanguageItems.Global.KilnStates followed by the field name.
                /// </summary>
                public static readonly LanguageItem DeAcidification = new LanguageItem(new Guid("97710da4-7cd4-403b-9a27-516cdff7012a"), "Deacidification");
                public static readonly LanguageItem LogisticKilnDoingEmpty = new LanguageItem(new Guid("60c11aff-5ef1-4575-b733-9440da0c931d"), "Being unloaded");
                public static readonly LanguageItem LogisticKilnDoingFill = new LanguageItem(new Guid("9896d145-11d3-41de-84db-92cc167b9e8e"), "Being loaded");
                public static readonly LanguageItem LogisticKilnEmpty = new LanguageItem(new Guid("5f27292d-830b-4d7c-985d-6fc46a825850"), "Unloaded");
                public static readonly LanguageItem LogisticKilnFill = new LanguageItem(new Guid("a263b728-57f1-44d7-8547-48b6fedce15b"), "Loaded");
                public static readonly LanguageItem NoStatus = new LanguageItem(new Guid("1b2af68b-41a3-44ae-98ba-fa29b0e4205a"), "No status");
                public static readonly LanguageItem StartedContinue = new LanguageItem(new Guid("423d9eb4-1ea5-4056-ada5-7c0137dd2262"), "Started (continued)");
                public static readonly LanguageItem StartedNew = new LanguageItem(new Guid("700013cf-8bb6-461c-81eb-62c9ad8930d9"), "Started (new)");
                public static readonly LanguageItem Steaming = new LanguageItem(new Guid("4f733f1a-f779-4d89-aba9-2299f2e70a84"), "Steaming");
                public static readonly LanguageItem StoppedBreak = new LanguageItem(new Guid("5173e73d-b132-486e-a300-3996fde05d11"), "Stopped (break)");
                public static readonly LanguageItem StoppedDigInput = new LanguageItem(new Guid("a5e4e7c0-dad8-4061-9a11-8ac04c7c4c44"), "Stopped (digital input)");
                /// <summary>
                /// The default reads "Finished" rather than following the "Stopped (...)" pattern
                /// of its neighbours. A default is free text and need not echo the member name.
                /// </summary>
                public static readonly LanguageItem StoppedFinish = new LanguageItem(new Guid("93f9bdb2-0c88-43bb-b98d-c7de4506a24e"), "Finished");
                public static readonly LanguageItem StoppedSoftware = new LanguageItem(new Guid("3a42c2fa-ab0b-42ce-bd16-87272ae36a2f"), "Stopped (software)");
                public static readonly LanguageItem StoppedWithFailure = new LanguageItem(new Guid("45c926c2-3f40-4bb4-a324-c9486095b6e4"), "Stopped (failure)");
                public static readonly LanguageItem Waiting = new LanguageItem(new Guid("bb949772-a6bb-479e-88d4-7510191ad213"), "Waiting");
            }
        }

        /// <summary>
        /// Captions of the times in an alarm row.
        /// </summary>
        public static class KilnAlarmTableAdapter
        {
            /// <summary>
            /// These three captions go with the Alarm dates AcknowlededDate, ActivationDate and
            /// DeactivationDate. Each of those dates has a Specified flag, and a false flag means
            /// the element was absent in the XML, leaving the DateTime at its default.
            /// </summary>
            public static readonly LanguageItem AcknowledgementTime = new LanguageItem(new Guid("f380f61c-8c21-4ad5-9905-588eb3562a27"), "Acknowledged");
            public static readonly LanguageItem ActivationTime = new LanguageItem(new Guid("84d40869-3dbf-4e4a-9859-8d07b5c3af0c"), "Activated");
            public static readonly LanguageItem DeactivationTime = new LanguageItem(new Guid("c4f571de-d4e8-42f3-a355-26bc5d378677"), "Deactivated");
        }

        /// <summary>
        /// Section, row and button captions of the kiln status page and its section helpers.
        /// </summary>
        public static class KilnStatusScreen
        {
            public static readonly LanguageItem Act = new LanguageItem(new Guid("90fa1528-3447-4895-89e2-7af53a211d7b"), "Act.");
            /// <summary>
            /// Avg., Max. and Min. carry the unit °C and a colon in their defaults, so a
            /// translation shows them only if it keeps them. The degree sign is non-ASCII, so the
            /// source must be saved and read in the same encoding.
            /// </summary>
            public static readonly LanguageItem Avg = new LanguageItem(new Guid("67408c60-8830-4cbc-b4db-d7228255c809"), "Avg. [°C]:");
            public static readonly LanguageItem ChangeKilnState = new LanguageItem(new Guid("29615204-651e-49f4-8f18-93f5106d4c77"), "Change kiln state");
            public static readonly LanguageItem ChargeInfoHeader = new LanguageItem(new Guid("0b51f3e3-eec6-4f5a-b4de-dcfbd464de8d"), "Charge information");
            public static readonly LanguageItem DB = new LanguageItem(new Guid("eae7ff12-f8da-4fdd-b5c2-89c3bc2e107c"), "DB");
            /// <summary>
            /// "DCV [%]:" and, below, "FMC [%]:" add a unit and a colon to the abbreviations held
            /// by Global.TRF and Global.EFK. They use their own Guids, so the two can be translated
            /// apart.
            /// </summary>
            public static readonly LanguageItem DCV = new LanguageItem(new Guid("5d1ec24e-dcc5-46c0-be57-9f23eb30908e"), "DCV [%]:");
            public static readonly LanguageItem Deactivated = new LanguageItem(new Guid("6319aa20-14d2-4009-830b-fd02fb68be9a"), "deactivated");
            public static readonly LanguageItem DehumidificationHeader = new LanguageItem(new Guid("9c8193c2-9c52-45ae-8fbc-a2987c025b5c"), "Dehumidification");
            public static readonly LanguageItem Drying = new LanguageItem(new Guid("bd90ab0f-e66c-434e-978f-23218db96a01"), "Drying time");
            public static readonly LanguageItem DryingProgramLabel = new LanguageItem(new Guid("6390bd3b-5c87-4824-88b2-7b80b595cba0"), "Drying program");
            public static readonly LanguageItem EMC = new LanguageItem(new Guid("03882422-fef8-4c61-ae65-d21196a792c0"), "EMC");
            public static readonly LanguageItem ElEnergyLabel = new LanguageItem(new Guid("24292547-5fcb-4b59-8948-80ccec398cf5"), "Electrical energy");
            public static readonly LanguageItem ElPowerLabel = new LanguageItem(new Guid("02973fa1-eaa0-4372-9371-a2676bcb54ea"), "Electrical power");
            public static readonly LanguageItem FMC = new LanguageItem(new Guid("5d83c2fd-8981-4142-8b6b-8d9713edcb8f"), "FMC [%]:");
            /// <summary>
            /// FinishedOn and RemainingTime parallel the two DryingTimeForecastShowType members,
            /// FinishedDate and RemainingTime. That choice is stored by number in
            /// Options.DryingTimeForecastShowType, so 0 goes with FinishedOn and 1 with
            /// RemainingTime.
            /// </summary>
            public static readonly LanguageItem FinishedOn = new LanguageItem(new Guid("a44f51a1-6f87-4a5f-8b1e-54e8fc0ee20b"), "Finished on");
            public static readonly LanguageItem Functiontest = new LanguageItem(new Guid("a8abdfae-5470-47a2-abb0-10d1ffd092f5"), "Function test");
            public static readonly LanguageItem Graphic = new LanguageItem(new Guid("f1611a45-041b-47d9-88d4-5089ccbf420a"), "chart");
            /// <summary>
            /// Heating and HeatingHeader share the English default but have separate Guids, so a
            /// row caption and a section header can differ once translated. StatusHeader and
            /// StatusLabel are paired the same way, and Label has the default "Name", as
            /// Global.Name does, under a key of its own.
            /// </summary>
            public static readonly LanguageItem Heating = new LanguageItem(new Guid("f179da20-fef8-4e7f-aa5e-d98eeb4180e6"), "Heating");
            public static readonly LanguageItem HeatingHeader = new LanguageItem(new Guid("1124af2e-b2cd-4f86-a57a-998d0e5bf873"), "Heating");
            public static readonly LanguageItem Label = new LanguageItem(new Guid("23a08099-5482-46a2-9e35-b948e68cfbf5"), "Name");
            public static readonly LanguageItem MP = new LanguageItem(new Guid("fb0ba418-5ac3-44b6-a907-6761ad61425c"), "MP");
            public static readonly LanguageItem Max = new LanguageItem(new Guid("60293242-e7aa-4333-826c-3f1bcee0405e"), "Max. [°C]:");
            public static readonly LanguageItem Min = new LanguageItem(new Guid("678fdb1a-b314-4680-afa4-b4e7337c511f"), "Min. [°C]:");
            public static readonly LanguageItem Nom = new LanguageItem(new Guid("3817e2fe-3b0b-48dc-998a-4c0e72acdba8"), "Nom.");
            public static readonly LanguageItem NomEFKLabel = new LanguageItem(new Guid("349fbedb-4b33-41ff-a29b-9eb8ecf2b372"), "Nominal FMC");
            public static readonly LanguageItem PhaseLabel = new LanguageItem(new Guid("d1f64479-345b-4d1e-807e-564c044b8dec"), "Phase");
            public static readonly LanguageItem RemainingTime = new LanguageItem(new Guid("03842ef1-c1d6-4337-839a-84e57bd56dbe"), "Remaining time");
            public static readonly LanguageItem ShowDryingAssistant = new LanguageItem(new Guid("5aa67e00-eebf-4713-b644-34a6d85ca6c1"), "Show drying assistant");
            public static readonly LanguageItem ShowKilnAlarms = new LanguageItem(new Guid("32645e21-7b86-430b-afd0-7e84b072d0f5"), "Show kiln alarms");
            public static readonly LanguageItem ShowKilnTrend = new LanguageItem(new Guid("eecb8300-57d1-4d2e-8184-f2efefdc1634"), "Show kiln trend");
            public static readonly LanguageItem ShowLogBookEntries = new LanguageItem(new Guid("7118d6ce-4fee-4e42-aaad-281edf7b2228"), "Show log book entries");
            public static readonly LanguageItem ShowPhotos = new LanguageItem(new Guid("4f951555-35a1-4e41-8f19-c2b31d5c6105"), "Show photos");
            public static readonly LanguageItem StatusHeader = new LanguageItem(new Guid("c3318db8-37a5-4e60-b83a-f7daeb2f14f6"), "Status");
            public static readonly LanguageItem StatusLabel = new LanguageItem(new Guid("37184f3e-12c9-467e-8186-679d216d07ef"), "Status");
            public static readonly LanguageItem TF = new LanguageItem(new Guid("739cbb91-d09b-48d3-9e30-0a025ea6cdef"), "Flow temp.");
            public static readonly LanguageItem Table = new LanguageItem(new Guid("a0e1dbda-187b-494e-8269-5b00f2d0bc11"), "table");
            public static readonly LanguageItem TempClimateHeader = new LanguageItem(new Guid("7b4f29c0-1c21-43fe-9244-283ac2735ea9"), "Temperature/climate");
            public static readonly LanguageItem ThEnergyLabel = new LanguageItem(new Guid("c314f4db-9cb1-4051-8d16-977e379ae6b1"), "Thermal energy");
            /// <summary>
            /// The default holds the named token {NUMBER}. It is not a composite format index, so
            /// passing this text to string.Format would throw FormatException, and the token has to
            /// be replaced as plain text. Each translation must keep the token exactly for that
            /// replacement to find it.
            /// </summary>
            public static readonly LanguageItem ThNumber = new LanguageItem(new Guid("81a8ee67-672c-4437-84ed-7b3558b339b2"), "Sensor {NUMBER}");
            public static readonly LanguageItem ThPowerLabel = new LanguageItem(new Guid("25523d72-d62b-41d4-971f-b5f7fdb6898e"), "Thermal power");
            public static readonly LanguageItem Value = new LanguageItem(new Guid("c9f8db38-0056-4c53-ab4b-761043c9d674"), "Value");
            public static readonly LanguageItem VentOpening = new LanguageItem(new Guid("a61515c4-37df-4470-a991-551236f4913b"), "Flap opening");
            /// <summary>
            /// The name ends in Prefix, and the default has no trailing space or colon. The two
            /// items after it, like Graphic, Table and Deactivated, have lowercase defaults, so
            /// each translation decides its own casing.
            /// </summary>
            public static readonly LanguageItem WoodInfoHeaderPrefix = new LanguageItem(new Guid("cefea253-555e-4f34-a3e5-7d3dc5cb6d4d"), "Wood information");
            public static readonly LanguageItem WoodInfoMoistureHeader = new LanguageItem(new Guid("8a1eaae8-060c-4eb8-8014-ece14f280387"), "moisture");
            public static readonly LanguageItem WoodInfoTempHeader = new LanguageItem(new Guid("4da1f0e9-1a3e-4f5d-ac55-ffbbdb17100c"), "temperature");
            /// <summary>
            /// The fields up to WoodInfoTempHeader run in alphabetical order, and the
            /// humidification items follow after them. Placement has no effect, since each field is
            /// used by name and initialized without reading the others.
            /// </summary>
            public static readonly LanguageItem HumidificationHeader = new LanguageItem(new Guid("cb982844-2769-466a-a4de-37062dca030d"), "Humidification");
            public static readonly LanguageItem SteamWaterCons = new LanguageItem(new Guid("21a624f9-cd23-4285-b4e9-f2f531f29521"), "Steam/water consumption");
            /// <summary>
            /// Two items cover one total, one in hours and one in percent. The unit lives only in
            /// the default text, in square brackets.
            /// </summary>
            public static readonly LanguageItem HumSumHours = new LanguageItem(new Guid("fae97dcc-297a-4152-8319-c373b3ccd59a"), "Humidification total [h]");
            public static readonly LanguageItem HumSumPercent = new LanguageItem(new Guid("3e57406e-3a4d-4070-a891-0ae466b2f6e5"), "Humidification total [%]");
        }

        /// <summary>
        /// Texts of the log book list.
        /// </summary>
        public static class LogBookEntriesPage
        {
            public static readonly LanguageItem NewEntry = new LanguageItem(new Guid("3130fe2c-d85e-44ca-b2cc-5a913fe21ab8"), "New entry");
            /// <summary>
            /// The empty-list text of the log book, the counterpart of Global.NoAlarms and
            /// PhotosPage.NoPhotos, each with its own Guid.
            /// </summary>
            public static readonly LanguageItem NoEntries = new LanguageItem(new Guid("168553fa-dccd-4e11-8ba4-256e132e3c4f"), "No entries");
        }

        /// <summary>
        /// Texts of the page that adds or changes a log book entry.
        /// </summary>
        public static class LogBookEntryPage
        {
            /// <summary>
            /// A full sentence ending in a period, unlike the captions around it. Only the text is
            /// kept here; the check for an empty short text is not made in this class.
            /// </summary>
            public static readonly LanguageItem EmptyShortTextError = new LanguageItem(new Guid("7d30f46d-97aa-4e72-b5b0-affdcb68cb5e"), "Please enter a short text.");
            public static readonly LanguageItem Priority = new LanguageItem(new Guid("ce00d944-a048-4ac2-ad5f-79d494b19b43"), "Priority");
            public static readonly LanguageItem ShortText = new LanguageItem(new Guid("29851496-28ea-4703-a6f9-ced6102aa93c"), "Short text");
            public static readonly LanguageItem State = new LanguageItem(new Guid("6b6c4961-b34a-495b-a91e-6a7c91780217"), "State");
            public static readonly LanguageItem Text = new LanguageItem(new Guid("89374678-d52f-4f88-bb16-301008fe196e"), "Text");
            public static readonly LanguageItem Type = new LanguageItem(new Guid("60b3d789-95f7-44c2-a183-984eaceffd9a"), "Type");
        }

        /// <summary>
        /// Texts of the login page.
        /// </summary>
        public static class LoginScreen
        {
            public static readonly LanguageItem Certificate = new LanguageItem(new Guid("e4460afd-6511-4699-b309-fc2e48ac62ed"), "Certificate");
            public static readonly LanguageItem Connecting = new LanguageItem(new Guid("717034e6-3cce-4342-ac09-6ba505ccd36f"), "Connecting...");
            public static readonly LanguageItem Password = new LanguageItem(new Guid("26c51f6e-36ad-40cb-ac6e-16cfe390b313"), "Password");
            /// <summary>
            /// ServerName and UserName label values whose names parallel Options.Server and
            /// Options.AutoLoginUserName. Password parallels Options.AutoLoginPassword.
            /// </summary>
            public static readonly LanguageItem ServerName = new LanguageItem(new Guid("b47ae753-758e-4ebb-9bd1-8e9353c3b0b7"), "Server");
            public static readonly LanguageItem UserName = new LanguageItem(new Guid("ea1dfbf7-183c-44ca-a1b1-389c0f35baef"), "User name");
        }

        /// <summary>
        /// Captions of the options page.
        /// </summary>
        public static class OptionsScreen
        {
            /// <summary>
            /// The units in square brackets live only in these captions. The Options properties
            /// they label by name (ConnectionTimeout, RefreshIntervall, SystemAlarmsIntervall,
            /// TrendDuration) are plain ints, so a stored 30 reads as 30 s for the timeout, 30 min
            /// for the system alarm interval and 30 h for the trend duration.
            /// </summary>
            public static readonly LanguageItem ConnectionTimeout = new LanguageItem(new Guid("3aacb2f1-bede-4b42-a1e0-eddbf291c763"), "Connection timeout [s]");
            /// <summary>
            /// DemoVersion and Language label choices whose names parallel Options.IsDemo and
            /// Options.LanguageIsoCode.
            /// </summary>
            public static readonly LanguageItem DemoVersion = new LanguageItem(new Guid("0e2a6b51-6b8a-4955-a7ba-95c0864c4a04"), "Demo version");
            public static readonly LanguageItem Language = new LanguageItem(new Guid("61b2fe15-4f2d-49fc-981e-54bf84ffed29"), "Language");
            public static readonly LanguageItem RefreshInterval = new LanguageItem(new Guid("d8051e7c-5884-4508-8a9f-26bc5ecc192e"), "Refresh interval [s]");
            public static readonly LanguageItem SystemAlarmsInterval = new LanguageItem(new Guid("95e717cb-17a2-4219-8164-05e774a50ca6"), "System alarm interval [min]");
            public static readonly LanguageItem TrendDuration = new LanguageItem(new Guid("98739397-5b52-4399-ab17-3ce6a3a41302"), "Trend duration [h]");
        }

        /// <summary>
        /// Texts of the photo pages.
        /// </summary>
        public static class PhotosPage
        {
            /// <summary>
            /// The four size items are declared in alphabetical order (Large, Maximum, Medium,
            /// Small), not by size. Any list built from them sets its own order.
            /// </summary>
            public static readonly LanguageItem ChoosePhotoSize = new LanguageItem(new Guid("cc3c25c7-8d91-4b44-b7d3-f1d6bd14713e"), "Choose photo size");
            public static readonly LanguageItem LargeQuality = new LanguageItem(new Guid("d63c1087-c964-4c72-8cb9-268a7cd56ad5"), "Large");
            public static readonly LanguageItem MaximumQuality = new LanguageItem(new Guid("3aeadab7-5f47-4e26-bf50-797f2d73315b"), "Maximum");
            public static readonly LanguageItem MediumQuality = new LanguageItem(new Guid("5fe62c85-e1c3-44e4-bea0-4655e9758e28"), "Medium");
            public static readonly LanguageItem NoPhotos = new LanguageItem(new Guid("7c6af187-7dcb-4425-9743-6b75a0aa8284"), "No photos");
            public static readonly LanguageItem PickPhoto = new LanguageItem(new Guid("611806c5-745a-469b-9eee-305f9faac235"), "Pick photo");
            public static readonly LanguageItem SmallQuality = new LanguageItem(new Guid("bc06f9eb-c701-45c8-a741-6ae9bb8e62a8"), "Small");
            public static readonly LanguageItem TakePhoto = new LanguageItem(new Guid("7d8de21d-cbbd-43af-b103-238e45476808"), "Take photo");
        }

        /// <summary>
        /// Texts of the planned drying selection.
        /// </summary>
        public static class PlannedDryingSelectionScreen
        {
            /// <summary>
            /// Shares its name with the All members of AlarmState and DryingAssistantMpSetting, but
            /// it is a text item, not an enum value.
            /// </summary>
            public static readonly LanguageItem All = new LanguageItem(new Guid("659357f5-3051-4e9a-ab29-ad72ff7de989"), "All");
        }

        /// <summary>
        /// Texts of the trend table.
        /// </summary>
        public static class TrendTableScreen
        {
            public static readonly LanguageItem More = new LanguageItem(new Guid("6f4cdd47-b971-45cc-baf6-10c6dcf4f263"), "More");
            /// <summary>
            /// The field is named TimeStamp while its default is "Time". Code refers to the field
            /// and the screen shows the text, so either can change without the other, as long as
            /// the Guid stays.
            /// </summary>
            public static readonly LanguageItem TimeStamp = new LanguageItem(new Guid("47ada4cd-ba29-4ac1-a003-c258d34930bd"), "Time");
        }
    }
}
