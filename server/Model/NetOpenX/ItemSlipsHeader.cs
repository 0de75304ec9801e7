using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;
using NetOpenX.Rest.Model.Enums;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Header of an invoice, waybill or order (a row of its header table).
    /// </summary>
    [JXCLassAttribute("TBLFATUIRS", "Tip,FATIRS_NO,CariKod")]
    public class ItemSlipsHeader : IModel
    {
        public JTFaturaTip? Tip { get; set; }
        public string FATIRS_NO { get; set; }
        public string CariKod { get; set; }
        public JTFaturaTipi? TIPI { get; set; }
        public bool? EIrsaliye { get; set; }
        /// <summary>
        /// Number of the e-document at the revenue administration.
        /// </summary>
        public string GIB_FATIRS_NO { get; set; }
        public JTHalFatTipi? HalFaturasi { get; set; }
        /// <summary>
        /// -1: the KDV pairs below are given by the caller.
        /// </summary>
        public double? FAT_ALTM2 { get; set; }
        [JXNoCom]
        public double? KDV1O { get; set; }
        [JXNoCom]
        public double? KDV1T { get; set; }
        [JXNoCom]
        public double? KDV2O { get; set; }
        [JXNoCom]
        public double? KDV2T { get; set; }
        [JXNoCom]
        public double? KDV3O { get; set; }
        [JXNoCom]
        public double? KDV3T { get; set; }
        [JXNoCom]
        public double? KDV4O { get; set; }
        [JXNoCom]
        public double? KDV4T { get; set; }
        [JXNoCom]
        public double? KDV5O { get; set; }
        [JXNoCom]
        public double? KDV5T { get; set; }
        /// <summary>
        /// Header notes.
        /// </summary>
        public string Acik1 { get; set; }
        public string Acik2 { get; set; }
        public string Acik3 { get; set; }
    }
}
