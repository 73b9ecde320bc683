/*
 * Per-user settings; MFConString is the connection string that the MF pages query with.
 */
namespace FT.GenericBL
{
    public class UserInfo
    {
        public string MFConString = string.Empty;
    }
}
