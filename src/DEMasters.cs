/*
 * Picks which master table MasterValidate's uniqueness check queries.
 */
namespace Bralerio.Shared.VMGold.Common
{
    public enum DEMasters
    {
        Catagory,
        Department,
        Designation,
        Goal
    }
}
