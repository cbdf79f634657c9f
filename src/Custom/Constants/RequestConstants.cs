/*
 * Defines string codes as compile-time constants; KatiRequestContants derives from Requestants, so
 * the two shared codes can also be read through the derived name, as in
 * KatiRequestContants._GETCHIPS.
 */
namespace Custom.Constants
{
    internal class Requestants
    {
        public const string _GETCHIPS = "getchips";
        public const string _HTBT = "HTBT";

    }
    internal class KatiRequestContants : Requestants
    {
        public const string _JOIN = "JN";
        public const string _BETFLAG = "BR";
        public const string _BETCALL = "BC";
        public const string _CALL = "CALL";
        public const string _TIMER = "TM";
        public const string _TABLEINFO = "TIR";
        /// <summary>
        /// These four values are lower-case, unlike the codes around them, and string equality in
        /// C# is case-sensitive by default, so the exact case has to be kept.
        /// </summary>
        public const string _BETTYPE = "bt";
        public const string _BETAMOUNT = "ba";
        public const string _BETBY = "bb";
        public const string _INPLAYER = "ip";
        public const string _ADJUSTMENTFLAG = "af";
        public const string _LISTTABLES = "LTS";
        public const string _LISTTABLE = "LT";
        public const string _INPLAYERSLIST = "IPL";
        public const string _OUTPLAYERSLIST = "OPL";
        public const string _CHIPS = "CP";
        public const string _TABLECONNECTION = "TC";
        public const string _TABLEINFO_REQ_FINAL = "TRF";
        public const string _USER_PRESENCE = "UP";
        public const string _AM_I_ELIGIBLE_FOR_TABLECONNECTION = "AET";
    }
}
