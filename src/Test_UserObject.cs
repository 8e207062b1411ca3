namespace Ixvotor.User.Program {
    /// <summary>
    /// InitValue is 0, so an uninitialized ReadType holds InitValue.
    /// </summary>
    public enum ReadType
    {
        InitValue = 0
    }
    public enum TestVersion 
    {
        /// <summary>
        /// Explicit values 0 through 6 stay fixed even if members are reordered.
        /// </summary>
        Board_1K_FT = 0,
        Board_1K_CP = 1,
        Board_2K_FT = 2,
        Board_2K_CP = 3,
        Board_Ppmu_CP = 4,
        Board_Ppmu_FT = 5,
        KM_2=6,
    }
}    
