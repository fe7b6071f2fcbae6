namespace Bralerio.Shared.VMGold
{
    public static class DBSettings
    {
        public const string DBObjectOwner = "dbo";

        // One database holds the common masters and the application's procedures.
        public static string CommonDBName(string dbInUse)
        {
            return dbInUse;
        }

        public static string AppDBName(string dbInUse)
        {
            return dbInUse;
        }
    }
}
