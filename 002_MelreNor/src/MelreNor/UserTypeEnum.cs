using System.Linq;

namespace MelreNor
{
    /// <summary>
    /// Modes of User login
    /// </summary>
    public enum UserTypeEnum
    {
        /// <summary>
        /// Unlimite logins
        /// </summary>
        Free,
        /// <summary>
        /// logins with limits from local DataBase
        /// </summary>
        Local,
        /// <summary>
        /// at nedarim plus db
        /// </summary>
        NedarimPlus,
        /// <summary>
        /// at kesher db
        /// </summary>
        Kesher
    }
}
