namespace DiverOffice.BL
{
    /// <summary>
    /// TD21 is 0xb (11). Micro15_Cera16 covers two logger families.
    /// </summary>
    public enum MethodListCategory
    {
        All = 0,
        Average = 7,
        CTD17 = 8,
        DXT19 = 9,
        Fixed = 6,
        Micro15_Cera16 = 3,
        NewTDEditor = 1,
        None = 12,
        NotTD = 5,
        OldTD = 4,
        TD14_15_16 = 2,
        TD19 = 10,
        TD21 = 0xb
    }
}
