// Part of the engine stand-in: the company, whose records live in a SQLite database file opened
// through ADO.NET's "Mono.Data.Sqlite" provider. Each kind of record is a table named by the
// caller, with one column per public property (of a plain type) of the class that is kept there.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace NetOpenX50
{
    public class Sirket
    {
        public const string SaglayiciAdi = "Mono.Data.Sqlite";

        public Sirket(string veritabaniDosyasi, string kullaniciAdi)
        {
            VeritabaniDosyasi = veritabaniDosyasi;
            KullaniciAdi = kullaniciAdi;
        }

        public string VeritabaniDosyasi { get; private set; }

        public string KullaniciAdi { get; private set; }

        public string BaglantiCumlesi
        {
            get { return "Data Source=" + VeritabaniDosyasi + ";Version=3"; }
        }

        /// <summary>
        /// The tables of a company and the record kept in each.
        /// </summary>
        private static readonly Dictionary<string, Type> Tablolar = new Dictionary<string, Type>
        {
            { "TBLDOVIZ", typeof(Doviz) }, { "TBLCASABIT", typeof(CariKart) }, { "TBLCARISTOK", typeof(PlanlamaKayitlari) },
            { "TBLFATUIRS", typeof(FatUst) }, { "TBLSIPAMAS", typeof(FatUst) }, { "TBLSTHAR", typeof(FatKalem) }, { "TBLSIPATRA", typeof(FatKalem) },
            { "TBLSERITRA", typeof(SeriKaydi) }, { "TBLSTHAREK", typeof(KalemEki) }, { "TBLEIRSEK", typeof(EIrsEkBilgi) },
            { "TBLHALFATEK", typeof(HalFaturasiEkBilgiler) }, { "TBLHIZLITAHSILAT", typeof(HizliTahsilat) },
            { "TBLMCEK", typeof(CekSenet) }, { "TBLMSEN", typeof(CekSenet) }, { "TBLBCEK", typeof(CekSenet) }, { "TBLBSEN", typeof(CekSenet) },
            { "TBLDISTICMASDEK", typeof(DisTicMasrafDekont) }, { "TBLDISTICMASDEKKLM", typeof(DisTicMasrafDekontKalem) },
            { "TBLDISTICDAGBELGE", typeof(DisTicDekMasrafDagitimBelge) },
            { DinamikDepo.HareketTablosu, typeof(DepoHareket) }, { DinamikDepo.HucreTablosu, typeof(HucreHareketKalem) }, { DinamikDepo.SeriTablosu, typeof(HucreHareketSeri) },
            { EBelge.Tablo, typeof(EBelge) }, { EBelge.IstekTablosu, typeof(EBelgeIstek) },
            { EsnekYapilandirma.StokTablosu, typeof(EsnekYapStok) }, { EsnekYapilandirma.YapKodTablosu, typeof(EsnekYapKod) },
            { EsnekYapilandirma.DegerTablosu, typeof(EsnekYapOzellikDeger) }, { EsnekYapilandirma.OzellikTablosu, typeof(EsnekYapOzellik) },
            { "TBLURUNMALZEMEMALIYET", typeof(UrunMalzemeMaliyet) }, { "TBLMRPCALISMA", typeof(MrpCalisma) }, { "TBLMRPGEREKSINIMPLAN", typeof(MrpGereksinimPlanOlusturPrm) },
            { "TBLTALEPDENGELEME", typeof(TalepDengelemeSonuc) }, { "TBLISEMRIDENGELEME", typeof(IsEmriDengelemeSonuc) }, { "TBLSIPARISDENGELEME", typeof(SiparisDengelemeSonuc) },
            { "TBLCARIHAREKET", typeof(OzelHesKapatHareket) }, { "TBLOZELHESKAPAT", typeof(OzelHesKapatKapanan) },
            { "TBLISEMRI", typeof(IsEmri) }, { "TBLRECETE", typeof(RecetedenIsemriSecim) },
            { SerbestUSK.Tablo, typeof(SerbestUSK) }, { SerbestUSK.KalemTablo, typeof(SerbestUSKKalem) }, { SerbestUSK.SeriTablo, typeof(SerbestUSKSeri) },
            { SerbestUSK.FireTablo, typeof(SerbestUSKFireDetay) }, { "TBLSERBESTUSKISEMRI", typeof(SerbestUSKIsEmri) }, { "TBLSERBESTUSKRECETE", typeof(SerbestUSKRecete) }
        };

        /// <summary>
        /// Creates the company's tables, so that a new company holds them all, empty.
        /// </summary>
        internal void TablolariOlustur()
        {
            using (DbConnection baglanti = Baglan())
                foreach (KeyValuePair<string, Type> tablo in Tablolar)
                    TabloOlustur(baglanti, tablo.Key, tablo.Value);
        }

        /// <summary>
        /// Writes the record; when key columns are named, the record held under the same key (an
        /// empty key column matching an empty one) is replaced.
        /// </summary>
        public void Yaz(string tablo, object kayit, params string[] anahtarlar)
        {
            PropertyInfo[] kolonlar = Kolonlar(kayit.GetType());
            using (DbConnection baglanti = Baglan())
            using (DbTransaction islem = baglanti.BeginTransaction())
            {
                TabloOlustur(baglanti, tablo, kayit.GetType());
                if (anahtarlar.Length > 0)
                    Calistir(baglanti, "DELETE FROM " + tablo + " WHERE " + string.Join(" AND ", anahtarlar.Select((a, i) => a + " IS @p" + i)),
                        anahtarlar.Select(a => kayit.GetType().GetProperty(a).GetValue(kayit)).ToArray());
                Calistir(baglanti, "INSERT INTO " + tablo + " (" + string.Join(",", kolonlar.Select(k => k.Name)) + ") VALUES (" +
                    string.Join(",", kolonlar.Select((k, i) => "@p" + i)) + ")", kolonlar.Select(k => k.GetValue(kayit)).ToArray());
                islem.Commit();
            }
        }

        /// <summary>
        /// Reads the records of the table that meet the condition (all of them for an empty one);
        /// the condition names its values @p0, @p1, ...
        /// </summary>
        public List<T> Oku<T>(string tablo, string kosul, params object[] degerler) where T : new()
        {
            List<T> sonuc = new List<T>();
            using (DbConnection baglanti = Baglan())
            {
                TabloOlustur(baglanti, tablo, typeof(T));
                using (DbCommand komut = Komut(baglanti, "SELECT * FROM " + tablo + (string.IsNullOrEmpty(kosul) ? "" : " WHERE " + kosul), degerler))
                using (DbDataReader okuyucu = komut.ExecuteReader())
                {
                    while (okuyucu.Read())
                    {
                        T kayit = new T();
                        foreach (PropertyInfo kolon in Kolonlar(typeof(T)))
                        {
                            object deger = okuyucu[kolon.Name];
                            if (deger != DBNull.Value)
                                kolon.SetValue(kayit, Donustur(deger, kolon.PropertyType));
                        }
                        sonuc.Add(kayit);
                    }
                }
            }
            return sonuc;
        }

        /// <summary>
        /// Deletes the records of the table that meet the condition and returns how many there were.
        /// </summary>
        public int Sil<T>(string tablo, string kosul, params object[] degerler)
        {
            using (DbConnection baglanti = Baglan())
            {
                TabloOlustur(baglanti, tablo, typeof(T));
                return Calistir(baglanti, "DELETE FROM " + tablo + " WHERE " + kosul, degerler);
            }
        }

        private DbConnection Baglan()
        {
            DbConnection baglanti = DbProviderFactories.GetFactory(SaglayiciAdi).CreateConnection();
            baglanti.ConnectionString = BaglantiCumlesi;
            baglanti.Open();
            Calistir(baglanti, "PRAGMA busy_timeout=10000");
            return baglanti;
        }

        private static void TabloOlustur(DbConnection baglanti, string tablo, Type tip)
        {
            Calistir(baglanti, "CREATE TABLE IF NOT EXISTS " + tablo + " (" +
                string.Join(",", Kolonlar(tip).Select(k => k.Name + " " + KolonTipi(k.PropertyType))) + ")");
        }

        private static int Calistir(DbConnection baglanti, string sql, params object[] degerler)
        {
            using (DbCommand komut = Komut(baglanti, sql, degerler))
                return komut.ExecuteNonQuery();
        }

        private static DbCommand Komut(DbConnection baglanti, string sql, object[] degerler)
        {
            DbCommand komut = baglanti.CreateCommand();
            komut.CommandText = sql;
            for (int i = 0; i < degerler.Length; i++)
            {
                DbParameter parametre = komut.CreateParameter();
                parametre.ParameterName = "@p" + i;
                object deger = degerler[i];
                parametre.Value = deger == null ? DBNull.Value : deger is Enum ? Convert.ToInt32(deger) : deger;
                komut.Parameters.Add(parametre);
            }
            return komut;
        }

        private static PropertyInfo[] Kolonlar(Type tip)
        {
            return tip.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && KolonTipi(p.PropertyType) != null).ToArray();
        }

        private static string KolonTipi(Type tip)
        {
            tip = Nullable.GetUnderlyingType(tip) ?? tip;
            if (tip == typeof(string)) return "TEXT";
            if (tip == typeof(DateTime)) return "DATETIME";
            if (tip == typeof(double) || tip == typeof(float) || tip == typeof(decimal)) return "DOUBLE";
            if (tip.IsEnum || tip.IsPrimitive) return "INTEGER";
            return null;
        }

        private static object Donustur(object deger, Type hedef)
        {
            hedef = Nullable.GetUnderlyingType(hedef) ?? hedef;
            if (hedef.IsEnum) return Enum.ToObject(hedef, Convert.ToInt64(deger));
            return Convert.ChangeType(deger, hedef);
        }
    }

    /// <summary>
    /// A currency of the company (TBLDOVIZ).
    /// </summary>
    internal class Doviz
    {
        public int Sira { get; set; }
        public string ISIM { get; set; }
    }
}
