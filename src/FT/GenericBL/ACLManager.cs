/*
 * True when the session user's ACLIds holds the given right id.
 */
namespace FT.GenericBL
{
    public static class ACLManager
    {
        public static bool IsACLAllowed(int intACLId)
        {
            return SessionManager.GetLoggedinUser.ACLIds.Contains(intACLId);
        }
    }
}
