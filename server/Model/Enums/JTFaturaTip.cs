namespace NetOpenX.Rest.Model.Enums
{
    /// <summary>
    /// Document type of invoices, waybills and orders. The number is the engine's document type
    /// number and the FtIrSip code of the 64-bit companion service.
    /// </summary>
    public enum JTFaturaTip
    {
        ftPerakendeSatisIade = 1,
        ftPerakendeAlisIade = 2,
        ftToptanSatisIrsaliye = 3,
        ftToptanAlisIrsaliye = 4,
        ftDepo = 5,
        ftLokalDepo = 6,
        ftPerakendeSatisIrsaliyeliIade = 7,
        ftPerakendeAlisIrsaliyeliIade = 8,
        ftSiparis = 9,
        ftIrsaliyeliHIZMETATISI = 10,
        ftDepoIKIRSALIYE = 11,
        ftDepoSIRSALIYE = 12,
        ftIrsaliyeliSatisIade = 13,
        ftIrsaliyeliAlisIade = 14,
        ftAmbarG = 15,
        ftAmbarC = 16,
        ftKDVIC = 17,
        ftKDVIcBilgisiz = 18,
        ftYeminliMaliMusvirFatura = 19,
        ftMakbuz = 20
    }

    public static class JTFaturaTipExtensions
    {
        /// <summary>
        /// Header table of the type: orders in TBLSIPAMAS, every other document in TBLFATUIRS.
        /// </summary>
        public static string GetTableName(this JTFaturaTip? tip)
        {
            return tip == JTFaturaTip.ftSiparis ? "TBLSIPAMAS" : "TBLFATUIRS";
        }

        /// <summary>
        /// Line table of the type: order lines in TBLSIPATRA, every other line in TBLSTHAR.
        /// </summary>
        public static string GetSubTableName(this JTFaturaTip? tip)
        {
            return tip == JTFaturaTip.ftSiparis ? "TBLSIPATRA" : "TBLSTHAR";
        }

        /// <summary>
        /// The type code that lines carry in STra_FTIRSIP: the type's number as text, "" for null.
        /// </summary>
        public static string GetValue(this JTFaturaTip? tip)
        {
            return tip.HasValue ? ((int)tip.Value).ToString() : "";
        }
    }
}
