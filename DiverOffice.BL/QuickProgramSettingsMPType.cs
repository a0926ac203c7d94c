/*
 * Three choices, File, Manual and NoChange, numbered 0 to 2.
 */
namespace DiverOffice.BL
{
    public enum QuickProgramSettingsMPType
    {
        File = 0,
        Manual = 1,
        NoChange = 2
    }
}
