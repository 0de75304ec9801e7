using System;
using System.Collections.Generic;
using System.Linq;
using NetOpenX.Rest.Core.Interface;
using NetOpenX.Rest.Core.Models.Attributes;

namespace NetOpenX.Rest.Model.NetOpenX
{
    /// <summary>
    /// Serbest üretim sonu kaydı
    /// </summary>
    [JXCLassAttribute("TBLSERBESTUSK", "UretSon_FisNo")]
    public class FinishedGoodsReceiptWChanges : IModel
    {
        private Dictionary<int, FinishedGoodsReceiptWChangesLines> lines = new Dictionary<int, FinishedGoodsReceiptWChangesLines>();
        private readonly List<FinishedGoodsReceiptWChangesLines> matched = new List<FinishedGoodsReceiptWChangesLines>();

        public string UretSon_FisNo { get; set; }
        public int? IncKeyNo { get; set; }
        public DateTime? UretSon_Tarih { get; set; }
        /// <summary>
        /// Mamul kodu
        /// </summary>
        public string UretSon_Mamul { get; set; }
        public double? UretSon_Miktar { get; set; }
        public int? UretSon_Depo { get; set; }
        /// <summary>
        /// İş emri numarası
        /// </summary>
        public string UretSon_SipNo { get; set; }
        public string Aciklama { get; set; }
        /// <summary>
        /// Fiş numarası verilecek seri
        /// </summary>
        public string FisSeri { get; set; }
        public bool? AltRecKullan { get; set; }
        public int? AltRecNo { get; set; }
        public int? BAKIYE_DEPO { get; set; }
        public int? DepoOnceligi { get; set; }
        public string C_Yedek1 { get; set; }
        public string C_Yedek2 { get; set; }
        public byte? B_Yedek1 { get; set; }
        public byte? B_Yedek2 { get; set; }
        public DateTime? D_Yedek1 { get; set; }
        public DateTime? D_Yedek2 { get; set; }
        public double? F_Yedek1 { get; set; }
        public double? F_Yedek2 { get; set; }
        public int? I_Yedek1 { get; set; }
        public int? I_Yedek2 { get; set; }
        public string KayitYapanKul { get; set; }
        public DateTime? KayitTarihi { get; set; }
        public string DuzeltmeYapanKul { get; set; }
        public DateTime? DuzeltmeTarihi { get; set; }
        /// <summary>
        /// Üretilen fiş kayıtlara geçsin mi
        /// </summary>
        public bool? KayitlaraGecilsin { get; set; }
        public int? HataKodu { get; set; }
        public string HataMesaji { get; set; }
        public List<ItemSlipLineSeries> Seri { get; set; }
        public List<ShrinkageDetail> ShrinkageDetailList { get; set; }
        /// <summary>
        /// Mamul fire serileri
        /// </summary>
        public List<ItemSlipLineSeries> MamulFireSeri { get; set; }
        public List<FinishedGoodsReceiptWChangesLines> Kalem { get; set; }

        /// <summary>
        /// Builds the lookup of the request's lines: by IncKeyNo (lines without one are new) for a
        /// stored receipt, by position for a freshly produced one.
        /// </summary>
        public void LoadDic(bool byRecordKey)
        {
            lines = new Dictionary<int, FinishedGoodsReceiptWChangesLines>();
            matched.Clear();
            for (int i = 0; Kalem != null && i < Kalem.Count; i++)
            {
                if (!byRecordKey)
                    lines[i] = Kalem[i];
                else if (Kalem[i].IncKeyNo.HasValue)
                    lines[Kalem[i].IncKeyNo.Value] = Kalem[i];
            }
        }

        public bool ItemExists(int key)
        {
            return lines.ContainsKey(key);
        }

        /// <summary>
        /// The request's line of the key; it no longer counts as a new line.
        /// </summary>
        public FinishedGoodsReceiptWChangesLines GetItem(int key)
        {
            FinishedGoodsReceiptWChangesLines item = lines[key];
            matched.Add(item);
            return item;
        }

        /// <summary>
        /// The request's lines that matched no line of the receipt.
        /// </summary>
        public IEnumerable<FinishedGoodsReceiptWChangesLines> GetNewItems()
        {
            return (Kalem ?? new List<FinishedGoodsReceiptWChangesLines>()).Where(k => !matched.Contains(k)).ToList();
        }

        public bool ItemExistsInNewItems(string stokKodu, string yapKod)
        {
            return GetNewItems().Any(k => k.StokKodu == stokKodu && (k.YapKod ?? "") == (yapKod ?? ""));
        }
    }
}
