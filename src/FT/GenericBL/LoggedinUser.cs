/*
 * The signed-in user kept in session; BasePage treats any Status but 1 as inactive, and ACLManager
 * checks ACLIds.
 */
using System.Collections.Generic;

namespace FT.GenericBL
{
    public class LoggedinUser
    {
        public string UserId = string.Empty;
        public string GroupId = string.Empty;
        public string XPlazaGroupId = string.Empty;
        public string UserMFExchangeId = string.Empty;
        public int Status = 1;
        public List<int> ACLIds = new List<int>();
        public UserInfo UserInfo = new UserInfo();
    }
}
