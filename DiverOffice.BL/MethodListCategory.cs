namespace DiverOffice.BL
{
    /// <summary>
    /// TD21 is 0xb (11). Micro15_Cera16 covers two logger families.
    /// </summary>
    public enum MethodListCategory
    {
        // The GUI's names of the lists: Empty is no method, User the pumping tests
        // (user methods), BothUsers and LS501 every method.
        Empty = None,
        User = NewTDEditor,
        UODSampleMethod = NewTDEditor,
        BothUsers = All,
        LS501 = All,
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
