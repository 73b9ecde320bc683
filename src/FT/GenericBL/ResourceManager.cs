namespace FT.GenericBL
{
    public static class ResourceManager
    {
        // The site has one culture: its names are the ones the columns carry.
        public static string GetCultureSpecificNames(string strName)
        {
            return strName;
        }
    }
}
