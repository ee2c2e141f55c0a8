#pragma warning disable 1591

namespace MelreNor.ApplicationDatabase {
    
    
}

#pragma warning restore 1591
