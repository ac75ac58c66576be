/*
 * Two database kinds with fixed numeric values: Access is 0 and SqlServer is 1.
 */
namespace OBMEVAN.ConfigManager
{
    public enum DataType
    {
        Access = 0,
        SqlServer = 1,
    }
}
