/*
 * Hands out one manager object per business area, choosing a live or a demo implementation from
 * the IsDemo flag each time a property is read. Each of the sixteen interfaces has a live and a
 * demo Lazy built in the private constructor. No manager exists until its property is first read
 * in the matching mode, and after that the same instance comes back each time. Callers reach the
 * object through the static Instance, which calls Singleton<ManagerFactory>.GetInstance with a
 * delegate to the private constructor. IsDemo, IsLoggedIn and LoggedInUserName are plain settable
 * state on that object.
 */
using System;
using JetBrains.Annotations;






using SmartClient.BusinessLogic.Interfaces;

namespace SmartClient.BusinessLogic.Manager
{
    /// <summary>
    ///     Default IManagerFactory implementation.
    /// </summary>
    [UsedImplicitly]
    public class ManagerFactory : ISingleton, IManagerFactory
    {
        /// <summary>
        /// Fields come in pairs, a live and a demo Lazy for each of the sixteen manager interfaces.
        /// Both halves of a pair last as long as the factory, so once both modes have been used,
        /// both managers stay in memory.
        /// </summary>
        private readonly Lazy<IBlockManager> blockManager;
        private readonly Lazy<IChangeKBOSettingsManager> changeKBOSettingsManager;
        private readonly Lazy<IChargeInfoManager> chargeInfoManager;
        private readonly Lazy<IBlockManager> demoBlockManager;
        private readonly Lazy<IChangeKBOSettingsManager> demoChangeKBOSettingsManager;
        private readonly Lazy<IChargeInfoManager> demoChargeInfoManager;
        private readonly Lazy<IDryingAssistantManager> demoDryingAssistantManager;
        private readonly Lazy<IFunctionTestManager> demoFunctionTestManager;
        private readonly Lazy<IKilnAlarmInfoManager> demoKilnAlarmInfoManager;
        private readonly Lazy<IDocumentManager> demoDocumentManager;
        private readonly Lazy<IDocumentManager> documentManager;
        private readonly Lazy<IKilnManager> demoKilnManager;
        private readonly Lazy<IKilnStatusChangeManager> demoKilnStatusChangeManager;
        private readonly Lazy<IKilnStatusInfoManager> demoKilnStatusInfoManager;
        private readonly Lazy<ILanguageManager> demoLanguageManager;
        private readonly Lazy<ILogBookManager> demoLogBookManager;
        private readonly Lazy<ISessionManager> demoSessionManager;
        private readonly Lazy<ITrendManager> demoTrendManager;
        private readonly Lazy<IWoodMoistureInfoManager> demoWoodMoistureInfoManager;
        private readonly Lazy<IWoodTemperatureInfoManager> demoWoodTemperatureInfoManager;
        private readonly Lazy<IDryingAssistantManager> dryingAssistantManager;
        private readonly Lazy<IFunctionTestManager> functionTestManager;
        private readonly Lazy<IKilnAlarmInfoManager> kilnAlarmInfoManager;
        private readonly Lazy<IKilnManager> kilnManager;
        private readonly Lazy<IKilnStatusChangeManager> kilnStatusChangeManager;
        private readonly Lazy<IKilnStatusInfoManager> kilnStatusInfoManager;
        private readonly Lazy<ILanguageManager> languageManager;
        private readonly Lazy<ILogBookManager> logBookManager;
        private readonly Lazy<ISessionManager> sessionManager;
        private readonly Lazy<ITrendManager> trendManager;
        private readonly Lazy<IWoodMoistureInfoManager> woodMoistureInfoManager;
        private readonly Lazy<IWoodTemperatureInfoManager> woodTemperatureInfoManager;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static ManagerFactory Instance => Singleton<ManagerFactory>.GetInstance(() => new ManagerFactory());

        /// <summary>
        ///     Creates a new ManagerFactory instance.
        /// </summary>
        private ManagerFactory()
        {
            // Each Lazy only stores a delegate here, so building the factory constructs no
            // manager. A manager's constructor runs the first time its property is read while
            // IsDemo has the matching value. Adding a manager needs a field pair, a pair of Lazy
            // lines here and a property that branches on IsDemo.
            kilnManager = new Lazy<IKilnManager>(() => new KilnManager());
            demoKilnManager = new Lazy<IKilnManager>(() => new DemoKilnManager());
            blockManager = new Lazy<IBlockManager>(() => new BlockManager());
            demoBlockManager = new Lazy<IBlockManager>(() => new DemoBlockManager());
            languageManager = new Lazy<ILanguageManager>(() => new LanguageManger());
            demoLanguageManager = new Lazy<ILanguageManager>(() => new DemoLanguageManger());
            logBookManager = new Lazy<ILogBookManager>(() => new LogBookManager());
            demoLogBookManager = new Lazy<ILogBookManager>(() => new DemoLogBookManger());
            chargeInfoManager = new Lazy<IChargeInfoManager>(() => new ChargeInfoManager());
            demoChargeInfoManager = new Lazy<IChargeInfoManager>(() => new DemoChargeInfoManager());
            kilnStatusInfoManager = new Lazy<IKilnStatusInfoManager>(() => new KilnStatusInfoManager());
            demoKilnStatusInfoManager = new Lazy<IKilnStatusInfoManager>(() => new DemoKilnStatusInfoManager());
            kilnAlarmInfoManager = new Lazy<IKilnAlarmInfoManager>(() => new KilnAlarmInfoManager());
            demoKilnAlarmInfoManager = new Lazy<IKilnAlarmInfoManager>(() => new DemoKilnAlarmInfoManager());
            kilnStatusChangeManager = new Lazy<IKilnStatusChangeManager>(() => new KilnStatusChangeManager());
            demoKilnStatusChangeManager = new Lazy<IKilnStatusChangeManager>(() => new DemoKilnStatusChangeManager());
            sessionManager = new Lazy<ISessionManager>(() => new SessionManager());
            demoSessionManager = new Lazy<ISessionManager>(() => new DemoSessionManager());
            functionTestManager = new Lazy<IFunctionTestManager>(() => new FunctionTestManager());
            demoFunctionTestManager = new Lazy<IFunctionTestManager>(() => new DemoFunctionTestManager());
            dryingAssistantManager = new Lazy<IDryingAssistantManager>(() => new DryingAssistantManager());
            demoDryingAssistantManager = new Lazy<IDryingAssistantManager>(() => new DemoDryingAssistantManager());
            woodMoistureInfoManager = new Lazy<IWoodMoistureInfoManager>(() => new WoodMoistureInfoManager());
            demoWoodMoistureInfoManager = new Lazy<IWoodMoistureInfoManager>(() => new DemoWoodMoistureInfoManager());
            woodTemperatureInfoManager = new Lazy<IWoodTemperatureInfoManager>(() => new WoodTemperatureInfoManager());
            demoWoodTemperatureInfoManager = new Lazy<IWoodTemperatureInfoManager>(() => new DemoWoodTemperatureInfoManager());
            trendManager = new Lazy<ITrendManager>(() => new TrendManager());
            demoTrendManager = new Lazy<ITrendManager>(() => new DemoTrendManager());
            changeKBOSettingsManager = new Lazy<IChangeKBOSettingsManager>(() => new ChangeKBOSettingsManager());
            demoChangeKBOSettingsManager = new Lazy<IChangeKBOSettingsManager>(() => new DemoChangeKBOSettingsManager());
            documentManager = new Lazy<IDocumentManager>(() => new DocumentManager());
            demoDocumentManager = new Lazy<IDocumentManager>(() => new DemoDocumentsManager());
        }

        /// <summary>
        ///     DemoManager must not be used if IsDemo=false
        /// </summary>
        public void EnsureIsDemo()
        {
            // Reads the flag from the shared Instance rather than from this object. When IsDemo is
            // false it throws NotSupportedException, and otherwise it returns with no effect.
            if (!Instance.IsDemo)
                throw new NotSupportedException("DemoManager must not be used if IsDemo=false");
        }

        public void GenerateDemoCode()
        {

        }

        /// <summary>
        ///     Block manager.
        /// </summary>
        public IBlockManager BlockManager
        {
            get
            {
                // The flag is read on every access, not once, so the choice follows the current
                // IsDemo. Example: a read with IsDemo true builds a DemoBlockManager. After IsDemo
                // is set to false, the next read builds a BlockManager. After it is set back to
                // true, the first DemoBlockManager comes back, not a new one.
                if (IsDemo)
                {
                    return demoBlockManager.Value;
                }
                // Also reached while IsDemo still holds its default false, so a new factory serves
                // live managers until the flag is set.
                return blockManager.Value;
            }
        }

        /// <summary>
        ///     Change of KBO settings manager.
        /// </summary>
        public IChangeKBOSettingsManager ChangeKBOSettingsManager
        {
            get
            {
                // There is no fallback between the branches: in demo mode the live
                // ChangeKBOSettingsManager is never touched, even if it was created earlier.
                if (IsDemo)
                {
                    return demoChangeKBOSettingsManager.Value;
                }
                return changeKBOSettingsManager.Value;
            }
        }

        /// <summary>
        ///     Charge info manager.
        /// </summary>
        public IChargeInfoManager ChargeInfoManager
        {
            get
            {
                // A Lazy built with only a delegate uses ExecutionAndPublication mode, so
                // concurrent first reads still construct a single ChargeInfoManager. The IsDemo
                // read takes no lock, so a reader racing a change of the flag may get either
                // implementation.
                if (IsDemo)
                {
                    return demoChargeInfoManager.Value;
                }
                return chargeInfoManager.Value;
            }
        }

        /// <summary>
        ///     Documents manager.
        /// </summary>
        public IDocumentManager DocumentManager
        {
            get
            {
                // If a manager constructor throws, a Lazy in this mode caches the exception and
                // rethrows it on every later Value read. A failed DocumentManager or
                // DemoDocumentsManager creation is therefore not retried for the life of the
                // factory.
                if (IsDemo)
                {
                    return demoDocumentManager.Value;
                }
                return documentManager.Value;
            }
        }


        /// <summary>
        ///     Drying assistant manager.
        /// </summary>
        public IDryingAssistantManager DryingAssistantManager
        {
            get
            {
                // Only the interface type is returned, so a caller can tell which drying assistant
                // it holds only by reading IsDemo.
                if (IsDemo)
                {
                    return demoDryingAssistantManager.Value;
                }
                return dryingAssistantManager.Value;
            }
        }

        /// <summary>
        /// Function test manager.
        /// </summary>
        public IFunctionTestManager FunctionTestManager
        {
            get {
                if (IsDemo)
                {
                    return demoFunctionTestManager.Value;
                }
                return functionTestManager.Value; }
        }

        /// <summary>
        ///     If true then a demo should be executed.
        /// </summary>
        public bool IsDemo { get; set; }

        /// <summary>
        ///     If true the user is logged in.
        /// </summary>
        public bool IsLoggedIn { get; set; }

        /// <summary>
        ///     Kiln alarm info manager.
        /// </summary>
        public IKilnAlarmInfoManager KilnAlarmInfoManager
        {
            get
            {
                if (IsDemo)
                {
                    return demoKilnAlarmInfoManager.Value;
                }
                return kilnAlarmInfoManager.Value;
            }
        }


        /// <summary>
        ///     Kiln manager.
        /// </summary>
        public IKilnManager KilnManager
        {
            get
            {
                if (IsDemo)
                {
                    // Every manager here is built with a parameterless constructor, so none of
                    // them receive the factory or each other through construction.
                    return demoKilnManager.Value;
                }
                return kilnManager.Value;
            }
        }

        /// <summary>
        ///     Gets or sets a reference to the kiln status change manager.
        /// </summary>
        public IKilnStatusChangeManager KilnStatusChangeManager
        {
            get
            {
                if (IsDemo)
                {
                    return demoKilnStatusChangeManager.Value;
                }
                return kilnStatusChangeManager.Value;
            }
        }

        /// <summary>
        ///     Kiln status info manager.
        /// </summary>
        public IKilnStatusInfoManager KilnStatusInfoManager
        {
            get
            {
                if (IsDemo)
                {
                    return demoKilnStatusInfoManager.Value;
                }
                return kilnStatusInfoManager.Value;
            }
        }

        /// <summary>
        ///     Language manager.
        /// </summary>
        public ILanguageManager LanguageManager
        {
            get
            {
                if (IsDemo)
                {
                    return demoLanguageManager.Value;
                }
                return languageManager.Value;
            }
        }

        /// <summary>
        ///     Logbook manager.
        /// </summary>
        public ILogBookManager LogBookManager
        {
            get
            {
                if (IsDemo)
                {
                    return demoLogBookManager.Value;
                }
                return logBookManager.Value;
            }
        }

        /// <summary>
        ///     Name of the login user.
        /// </summary>
        public string LoggedInUserName { get; set; }

        /// <summary>
        /// Session manager.
        /// </summary>
        public ISessionManager SessionManager
        {
            get
            {
                // The live and demo session managers are separate objects, so state kept in one is
                // not seen through this property after IsDemo changes. A caller that keeps an
                // earlier reference keeps talking to the previous object.
                if (IsDemo)
                {
                    return demoSessionManager.Value;
                }
                return sessionManager.Value;
            }
        }


        /// <summary>
        ///     Trend manager.
        /// </summary>
        public ITrendManager TrendManager
        {
            get
            {
                if (IsDemo)
                {
                    return demoTrendManager.Value;
                }
                return trendManager.Value;
            }
        }

        /// <summary>
        ///     Wood moisture info manager.
        /// </summary>
        public IWoodMoistureInfoManager WoodMoistureInfoManager
        {
            get
            {
                if (IsDemo)
                {
                    return demoWoodMoistureInfoManager.Value;
                }
                return woodMoistureInfoManager.Value;
            }
        }

        /// <summary>
        ///     Wood temperature info manager.
        /// </summary>
        public IWoodTemperatureInfoManager WoodTemperatureInfoManager
        {
            get
            {
                // Like the other properties, this returns a cached instance rather than a new one,
                // so any state the manager keeps lasts across reads of this property.
                if (IsDemo)
                {
                    return demoWoodTemperatureInfoManager.Value;
                }
                return woodTemperatureInfoManager.Value;
            }
        }
    }
}
