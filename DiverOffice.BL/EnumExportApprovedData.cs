/*
 * Approval choice for export: all, approved, unapproved, or NULL as 3.
 */
namespace DiverOffice.BL
{
    public enum EnumExportApprovedData
    {
        ALL = 0,
        Approved = 1,
        NULL = 3,
        Unapproved = 2
    }
}
