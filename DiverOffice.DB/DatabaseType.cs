/*
 * Names three database kinds as enum values: EXPRESS, SSCE and NULL.
 */
namespace DiverOffice.DB
{
    public enum DatabaseType { EXPRESS, SSCE, NULL }
}
