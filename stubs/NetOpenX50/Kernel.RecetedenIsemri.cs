// Part of the engine stand-in (see Kernel.cs): production orders from a recipe. The selection list
// is the recipe lines the company database holds (TBLRECETE) for the product of the work order
// (TBLISEMRI); creating the orders keeps a work order for each selected line. The engine's own
// recipe explosion is not rebuilt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOpenX50
{
    public partial class Kernel
    {
        public RecetedenIsemri yeniRecetedenIsemri(Sirket sirket)
        {
            return new RecetedenIsemri(sirket);
        }
    }

    /// <summary>
    /// A work order: the product it makes and the order it was opened under.
    /// </summary>
    public class IsEmri
    {
        public string IsEmriNo { get; set; }
        public string StokKodu { get; set; }
        public string YapKod { get; set; }
        public string UstIsEmriNo { get; set; }
    }

    /// <summary>
    /// A recipe line: the product (MamulKodu, MamulYapKod) and the item it needs (StokKodu, YapKod).
    /// </summary>
    public class RecetedenIsemriSecim
    {
        public int Id { get; set; }
        public string StokKodu { get; set; }
        public string YapKod { get; set; }
        public string MamulKodu { get; set; }
        public string MamulYapKod { get; set; }
        public bool Secim { get; set; }
    }

    public class RecetedenIsemriSecimList
    {
        internal List<RecetedenIsemriSecim> Kalemler = new List<RecetedenIsemriSecim>();

        public int Count
        {
            get { return Kalemler.Count; }
        }

        public RecetedenIsemriSecim Get(int index)
        {
            return Kalemler[index];
        }
    }

    public class RecetedenIsemri
    {
        private readonly Sirket sirket;

        internal RecetedenIsemri(Sirket sirket)
        {
            this.sirket = sirket;
            IsemriSecimList = new RecetedenIsemriSecimList();
        }

        public string IsEmriNo { get; set; }
        public int AltReceteNo { get; set; }
        public bool ReceteSakla { get; set; }
        public int UstIsEmriId { get; set; }
        public string UstIsEmriNo { get; set; }
        public string RevNo { get; set; }
        public RecetedenIsemriSecimList IsemriSecimList { get; private set; }

        public void IsemriSecimListHazirla()
        {
            IsEmri isEmri = sirket.Oku<IsEmri>("TBLISEMRI", "IsEmriNo=@p0", IsEmriNo).FirstOrDefault();
            if (isEmri == null)
                throw new InvalidOperationException("İş emri bulunamadı: " + IsEmriNo);
            IsemriSecimList.Kalemler = sirket.Oku<RecetedenIsemriSecim>("TBLRECETE", "MamulKodu=@p0", isEmri.StokKodu);
        }

        public void IsemriSecimListtenIsemirleriniOlustur()
        {
            foreach (RecetedenIsemriSecim secim in IsemriSecimList.Kalemler.Where(x => x.Secim))
                sirket.Yaz("TBLISEMRI", new IsEmri { IsEmriNo = IsEmriNo + "-" + secim.Id, StokKodu = secim.StokKodu, YapKod = secim.YapKod, UstIsEmriNo = IsEmriNo }, "IsEmriNo");
        }
    }
}
