/*
 * Holds process-wide option flags and the string codes paired with them by name. Nothing here
 * links a code to its flag, so code elsewhere must set each property. Some codes keep a leading
 * zero that their property names drop.
 */
namespace MiraLio
{
    /// <summary>
    /// Global option switches and the command codes that toggle them.
    /// </summary>
    public static class StaticOptions
    {
        public const string OPT_42_CMD = "42";
        public const string OPT_1213_CMD = "1213";
        public const string OPT_421_CMD = "421";
        public const string OPT_422_CMD = "422";
        public const string OPT_423_CMD = "423";
        public const string OPT_905_CMD = "0905";
        public const string OPT_0617_CMD = "0617";
        public const string OPT_513_CMD = "0513";

        /// <summary>
        /// Every flag starts false and, being static, is shared by all callers without locking.
        /// </summary>
        public static bool Option1213 { get; set; }
        public static bool Option42 { get; set; }
        public static bool Option421 { get; set; }
        public static bool Option422 { get; set; }
        public static bool Option423 { get; set; }
        public static bool Option905 { get; set; }
        public static bool Option617 { get; set; }
        public static bool Option513 { get; set; }
    }
}
