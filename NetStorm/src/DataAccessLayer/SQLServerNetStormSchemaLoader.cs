/*
 * Declares an internal class that has no members.
 */
namespace NetStorm.DataAccessLayer
{
    class SQLServerNetStormSchemaLoader
    {
    }
}
