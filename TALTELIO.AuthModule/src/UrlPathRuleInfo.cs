/*
 * A plain in-memory copy of one configured rule, used for per-request matching.
 */
namespace TALTELIO.AuthModule
{
    public class UrlPathRuleInfo
    {
        public string PathInfo { get; set; }
        public bool IsCheckSession { get; set; }
        public bool IsCheckAuthorization { get; set; }
        public bool IsReg { get; set; }
    }
}
