namespace MelreNor.ApplicationDatabase {
    public partial class KioskToraniDataSet {
    }
}
