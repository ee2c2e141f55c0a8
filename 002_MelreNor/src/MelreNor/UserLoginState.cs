namespace MelreNor
{
    /// <summary>
    /// Values are explicit so each keeps its number if members are reordered or new ones inserted.
    /// </summary>
    public enum UserLoginState
    {
        /// <summary>
        /// Login password is correct 
        /// </summary>
        Success=0,
        /// <summary>
        /// Login password is correct but Database connaction error
        /// </summary>
        ConnactionError=1,
        /// <summary>
        /// Login is incorrrect
        /// </summary>
        InValid=2,
        /// <summary>
        /// user is logedin but the returned XML has an error
        /// </summary>
        UnknownRespone=3,
        /// <summary>
        /// Locked
        /// </summary>
        Lock=4
    }
}
