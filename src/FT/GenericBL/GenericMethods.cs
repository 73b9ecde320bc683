/*
 * Joins client id and group id with a hyphen, e.g. INV001 and G1 give INV001-G1.
 */
namespace FT.GenericBL
{
    public static class GenericMethods
    {
        public static string GetCombinedClientIdGroupId(string strClientId, string strGroupId)
        {
            return strClientId + "-" + strGroupId;
        }
    }
}
