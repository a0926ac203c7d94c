namespace DiverOffice.BL
{
    public class ImportLocationSettings
    {
    }
}
