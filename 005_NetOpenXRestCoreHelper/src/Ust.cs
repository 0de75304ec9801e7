namespace NetOpenX.Rest.Core.Helper
{
    /// <summary>
    /// Header of a document in the companion service's JSON.
    /// </summary>
    public class Ust
    {
        public CariJson Cari { get; set; }
        public string FatIrs_No { get; set; }
    }
}
