namespace NortaRixShared
{
    /// Claves propias del launcher.
    public static class AppKeys
    {
        /// The key of system.dat.
        public const string MasterKey = "QuabeLia-system.dat-7f3c9e21b4d8";
    }
}
