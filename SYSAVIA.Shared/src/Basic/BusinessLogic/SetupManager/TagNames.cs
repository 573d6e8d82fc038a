/*
 * Holds the fixed text names of tags that setup-handling code reads and writes. It pairs with
 * AttributeNames, which names the keys used on those tags.
 */
namespace SYSAVIA.Shared.Basic.BusinessLogic.SetupManager {
    public static class TagNames {
        /// <summary>
        /// BIT and CALC_VARIABLE are const and are compiled into callers. The readonly fields below
        /// are read at run time.
        /// </summary>
        public const string BIT = "bit";
        public const string CALC_VARIABLE = "calcvariable";


        public static readonly string ClientHeader = "clientHeader";
        public static readonly string MainVariable = "mainVariable";
        public static readonly string MainVariables = "mainVariables";
        public static readonly string Output = "output";
        public static readonly string PlcVersion = "plcVersion";
        public static readonly string Structure = "structure";
        public static readonly string Structures = "structures";
        public static readonly string SystemHeader = "systemHeader";
        public static readonly string TemplateVersion = "templateVersion";
        public static readonly string Variable = "variable";
        public static readonly string VariableDefinitions = "variableDefinitions";
        public static readonly string VariableOutput = "variableOutput";
        public static readonly string Versioning = "versioning";
    }
}
