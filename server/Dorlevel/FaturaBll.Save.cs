/*
 * Saves and deletes item slips by one of two routes, chosen by a Use64BitService flag. One route
 * sends hand-built JSON strings to My64BitServiceHelper. The other drives NetOpenX50 COM objects
 * step by step. On the COM route, posting fills the header, lines and receipts, records the
 * document, sets Id to "type;number;customer code" and returns the result of GetInternalById.
 * Deletion takes its keys from a "dto" parameter or by splitting Id, then either posts a small
 * JSON object or reads and deletes the document through COM. Put and Patch only return an update
 * error. COM handles are released in finally blocks.
 */
using NetOpenX.Rest.Model;
using NetOpenX.Rest.Utils;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Extention;
using NetOpenX.Rest.Model.NetOpenX;
using Newtonsoft.Json;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    public partial class FaturaBll : BaseBll<ItemSlips>, IBaseBll<ItemSlips>
    {
        /// <summary>
        /// Writes the "Tahsilats" key only when the list is assigned and non-empty; otherwise
        /// nothing is appended and the key is absent. The leading comma relies on an earlier
        /// property already being in the object, which GetGnlFatJson provides by writing FtIrSip
        /// first.
        /// </summary>
        private void GetGnlFatJsonTahsilats(StringBuilder gnlFatJson, ItemSlips pData)
        {
            if (pData.Tahsilats.isAssigned() && pData.Tahsilats.Count > 0)
            {
                gnlFatJson.Append(",\"Tahsilats\":");
                gnlFatJson.Append(Utils.Json.JSonSerializer<List<MixedReceipts>>.Serialize(pData.Tahsilats));
            }
        }
        /// <summary>
        /// The builder is shared by every helper called here, so the order of these calls is the
        /// order of keys in the JSON. FtIrSip is written with no trailing comma, so each later
        /// section has to open with its own comma, as GetGnlFatJsonTahsilats does.
        /// </summary>
        private void GetGnlFatJson(StringBuilder gnlFatJson, ItemSlips pData)
        {

            gnlFatJson.Append("{");
            gnlFatJson.Append("\"CariKod\": ");
            // JsonConvert.ToString emits the value as a quoted, escaped JSON string, so quotes or
            // backslashes in the code cannot break the object.
            gnlFatJson.Append(JsonConvert.ToString(pData.FatUst.CariKod) + ",");
            gnlFatJson.Append("\"FatirsNo\": ");
            gnlFatJson.Append(JsonConvert.ToString(pData.FatUst.FATIRS_NO) + ",");
            gnlFatJson.Append("\"FtIrSip\": \"");
            // FaturaTip, when assigned, takes precedence over the header's Tip. Its integer value
            // is written as a quoted string; for example, an enum value of 1 gives "FtIrSip": "1".
            gnlFatJson.Append(((int)(pData.FaturaTip.isAssigned() ? pData.FaturaTip.Value : pData.FatUst.Tip.Value)).ToString() + "\"");

            GetGnlFatJsonUst(gnlFatJson, pData);
            GetGnlFatJsonFatuek(gnlFatJson, pData);
            GetGnlFatJsonKalem(gnlFatJson, pData);
            GetGnlFatJsonTahsilats(gnlFatJson, pData);

            gnlFatJson.Append("}");
        }
        /// <summary>
        /// Takes the 64-bit route when Data.Use64BitService is set and returns from inside it; the
        /// COM code below runs only otherwise.
        /// </summary>
        public TResult<ItemSlips> PostInternal()
        {
            if (this.Data.Use64BitService)
            {
                try
                {
                    StringBuilder gnlFatJson = new StringBuilder();
                    GetGnlFatJson(gnlFatJson, this.Data);
                    StringBuilder paramFatJson = new StringBuilder();
                    GetFaturaNoxSaveJSon(paramFatJson, this.Data);

                    // gnlFatJson carries the document itself, and paramFatJson carries the save
                    // parameters built by GetFaturaNoxSaveJSon.
                    var jsonResult = NetOpenX.Rest.Core.Helper.My64BitServiceHelper.SaveItemSlips(this.Auth, gnlFatJson.ToString(), paramFatJson.ToString());
                    if (jsonResult.IsSuccess)
                    {
                        var result = NetOpenX.Rest.Utils.Json.JSonSerializer<NetOpenX.Rest.Core.Helper.FaturaJson>.DeSerialize(jsonResult.DataJson);
                        // Every sub-object and list is created empty before mapping, so
                        // FaturaJSonToItemSlipsData receives a fully initialised target. On this
                        // route Id is not set and GetInternalById is not called.
                        var data = new NetOpenX.Rest.Model.NetOpenX.ItemSlips();
                        data.FatUst = new ItemSlipsHeader();
                        data.EIrsEkBilgi = new EWaybillInfo();
                        data.HalFaturaMasraflari = new FruitVegMarketBillInfo();
                        data.Kalems = new List<ItemSlipLines>();
                        data.YedekKalems = new List<ItemSlipLines>();
                        data.Tahsilats = new List<MixedReceipts>();

                        FaturaJSonToItemSlipsData(data, result);

                        return new TResult<ItemSlips>(data, Query.qpm);
                    }
                    else
                    {
                        // The failure is thrown so that the catch below wraps it in the same
                        // DorlevelInsertItemError result as any other exception.
                        throw new Exception(jsonResult.ErrorCode + ": " + jsonResult.ErrorDescription);
                    }
                }
                catch (Exception ex)
                {
                    return new TResult<ItemSlips>(ErrorHelper.ErrorCode.DorlevelInsertItemError, ex);
                }
            }

            // These handles are declared outside the try so that the finally block can release
            // whichever ones were created, even if a step fails part way.
            NetOpenX50.Fatura fat = null;
            NetOpenX50.FatUst fatUst = null;
            NetOpenX50.FatKalem fatKalem = null;
            NetOpenX50.HizliTahsilat jTahsilat = null;
            NetOpenX50.EIrsEkBilgi jEIrsEkBilgi = null;
            NetOpenX50.HalFaturasiEkBilgiler jHalFat = null;
            try
            {
                fat = Auth.NKernel.yeniFatura(Auth.NSirket, (NetOpenX50.TFaturaTip)(Data.FaturaTip.isAssigned() ? Data.FaturaTip : Data.FatUst.Tip).Value);

                if (this.UseTrans)
                {
                    fat.TransactSupport = false;
                }

                fatUst = fat.Ust();

                // The ten KDV header values are copied only when FAT_ALTM2 is -1 and every one of
                // them is supplied. If a single value is missing, none of them are copied.
                if (Data.FatUst.FAT_ALTM2 == -1 &&
                    Data.FatUst.KDV1O.HasValue &&
                    Data.FatUst.KDV1T.HasValue &&
                    Data.FatUst.KDV2O.HasValue &&
                    Data.FatUst.KDV2T.HasValue &&
                    Data.FatUst.KDV3O.HasValue &&
                    Data.FatUst.KDV3T.HasValue &&
                    Data.FatUst.KDV4O.HasValue &&
                    Data.FatUst.KDV4T.HasValue &&
                    Data.FatUst.KDV5O.HasValue &&
                    Data.FatUst.KDV5T.HasValue)
                {
                    fatUst.KDV1O = Data.FatUst.KDV1O.Value;
                    fatUst.KDV1T = Data.FatUst.KDV1T.Value;
                    fatUst.KDV2O = Data.FatUst.KDV2O.Value;
                    fatUst.KDV2T = Data.FatUst.KDV2T.Value;
                    fatUst.KDV3O = Data.FatUst.KDV3O.Value;
                    fatUst.KDV3T = Data.FatUst.KDV3T.Value;
                    fatUst.KDV4O = Data.FatUst.KDV4O.Value;
                    fatUst.KDV4T = Data.FatUst.KDV4T.Value;
                    fatUst.KDV5O = Data.FatUst.KDV5O.Value;
                    fatUst.KDV5T = Data.FatUst.KDV5T.Value;
                }

                // This is set before Data.ToCom runs, so any value that ToCom writes to the same
                // property takes effect instead.
                fat.EPostaGonderilsin = false;
                Data.ToCom(ref fat);

                if (Data.FatUst.isAssigned())
                {
                    Data.FatUst.ToCom(ref fatUst);

                    // KasayaIslenmesin is applied only when it was supplied and the header type is
                    // PerakendeSatisFisi; for other types it is ignored.
                    if (Data.KasayaIslenmesin.HasValue && Data.FatUst.TIPI == Model.Enums.JTFaturaTipi.PerakendeSatisFisi)
                    {
                        fat.KasayaIslenmesin = Data.KasayaIslenmesin.Value;
                    }

                    // A number is generated only when none came in and a series was given.
                    // EfaturaCarisiMi is read from fatUst after FatUst.ToCom has filled it.
                    // YeniEfaturaNumara is used only when that flag is set and the type is ftSFat
                    // or ftAFat.
                    if (Data.FatUst.FATIRS_NO.isNotAssigned() && Data.Seri.isAssigned())
                    {
                        if (fatUst.EfaturaCarisiMi && EnumExtensions.Contains(fat.FaturaTip, new string[] { "ftSFat", "ftAFat" }))
                        {
                            fatUst.FATIRS_NO = fat.YeniEfaturaNumara(Data.Seri);
                        }
                        else
                        {
                            fatUst.FATIRS_NO = fat.YeniNumara(Data.Seri);
                        }
                    }

                    // The comparison with true means that a null EIrsaliye skips this block in the
                    // same way as false.
                    if (Data.FatUst.EIrsaliye == true && Data.EIrsEkBilgi.isAssigned())
                    {
                        jEIrsEkBilgi = fat.EIrsUstBilgileriOku();
                        Data.EIrsEkBilgi.ToCom(ref jEIrsEkBilgi);
                    }
                    
                    if (Data.HalFaturaMasraflari.isAssigned())
                    {
                        jHalFat = fat.HalFaturasiEkYeni();
                        Data.HalFaturaMasraflari.ToCom(ref jHalFat);
                    }
                }

                // Before each new line object is created, the previous one is released, so at most
                // one line handle is held at a time. The last one is released in finally.
                if (Data.Kalems.isAssigned())
                {
                    foreach (var kalem in Data.Kalems)
                    {
                        DisposeComObject(fatKalem);
                        fatKalem = null;
                        fatKalem = fat.kalemYeni(kalem.StokKodu);
                        kalem.ToCom(ref fatKalem);

                        // Serial entries are added only when SeriTakibi is exactly "E". Missing
                        // quantities are sent as 0. A missing SonKulTar becomes DateTime.MinValue,
                        // whose ToOADate is 0.
                        if (kalem.SeriTakibi.isAssigned() && kalem.SeriTakibi == "E" && kalem.KalemSeri.isAssigned())
                        {
                            foreach (var kalemSeri in kalem.KalemSeri)
                            {
                                fatKalem.SeriEkle(kalemSeri.Seri1, kalemSeri.Seri2, kalemSeri.Aciklama1, kalemSeri.Aciklama2, kalemSeri.Miktar.GetValueOrDefault(0), kalemSeri.Miktar2.GetValueOrDefault(0), kalemSeri.Seri3, kalemSeri.Seri4, kalemSeri.ACIKLAMA3, kalemSeri.Aciklama4, kalemSeri.SonKulTar.GetValueOrDefault(DateTime.MinValue).ToOADate());
                            }
                        }

                        if (kalem.SatirBaziAciks.isAssigned())
                        {
                            // SatirBaziAciks[0..9] go to line-level slots 1..10, at most ten; e.g.
                            // 3 entries fill slots 1..3 and 11 or more entries fill 1..10 with the
                            // rest ignored.
                            for (int i = 1; i < ((kalem.SatirBaziAciks.Count > 10) ? 11 : kalem.SatirBaziAciks.Count + 1); i++)
                            {
                                fatKalem.set_SatirBaziAcik(i, kalem.SatirBaziAciks[i - 1]);
                            }
                        }

                        // Each Asorti entry is applied to the current line after kalem.ToCom has
                        // filled it.
                        if (kalem.Asorti.HasItems())
                        {
                            foreach (var asorti in kalem.Asorti)
                            {
                                fatKalem.AsortiKalemIsle(asorti.AsortiKod, asorti.AozDegerKod, asorti.SetMiktar, asorti.Fiyat);
                            }
                        }

                        // KoliStok is read from the COM line after ToCom and StokKodu have set it
                        // up, so it reflects this line's stock.
                        if (fatKalem.KoliStok)
                        {
                            fatKalem.KarmaKoliIsle();
                        }

                        // HesaplamalariYap runs before KosulMalFazIsle for this line.
                        // KosulluHesapla is then set false on the whole document, so it stays
                        // false for every later line and for kayitYeni.
                        if (kalem.KosulMalFazlasiIsle)
                        {
                            fat.HesaplamalariYap();
                            fatKalem.KosulMalFazIsle();
                            fat.KosulluHesapla = false;
                        }
                    }
                }

                // Receipts follow the same pattern as lines: the previous handle is released
                // before the next one is created, and the last one is released in finally.
                if (Data.Tahsilats.isAssigned())
                {
                    foreach (var tahsilat in Data.Tahsilats)
                    {
                        DisposeComObject(jTahsilat);
                        jTahsilat = null;
                        jTahsilat = fat.tahsilatYeni();
                        tahsilat.ToCom(ref jTahsilat);
                    }
                }

                // If kayitYeni throws, Id is left as it was and the catch returns
                // DorlevelInsertItemError.
                fat.kayitYeni();

                // The Id is built as "type;document number;customer code", the same layout
                // DeleteInternal splits on ';' when no dto is given. The type is the one the
                // document was created with, FaturaTip before the header's Tip. The number is read
                // back from fatUst so a number generated by YeniNumara or YeniEfaturaNumara is used.
                this.Id = (Data.FaturaTip.isAssigned() ? Data.FaturaTip : Data.FatUst.Tip).ToString() + ";" + fatUst.FATIRS_NO + ";" + fatUst.CariKod;

                // GetInternalById runs with the Id just set, so the caller receives the result of
                // that lookup rather than the submitted Data.
                return GetInternalById();
            }
            catch (Exception ex)
            {
                return new TResult<ItemSlips>(ErrorHelper.ErrorCode.DorlevelInsertItemError, ex);
            }
            finally
            {
                // This runs on success and on failure alike. Handles that were never created are
                // still null here.
                this.DisposeComObject(jTahsilat);
                this.DisposeComObject(fatKalem);
                this.DisposeComObject(fatUst);
                this.DisposeComObject(fat);
                this.DisposeComObject(jEIrsEkBilgi);
                this.DisposeComObject(jHalFat);
            }
        }
        /// <summary>
        /// Updates are not carried out; both Put and Patch return DorlevelUpdateItemError with no
        /// exception attached.
        /// </summary>
        public TResult<ItemSlips> PutInternal()
        {
            return new TResult<ItemSlips>(ErrorHelper.ErrorCode.DorlevelUpdateItemError, null);
        }

        public TResult<ItemSlips> PatchInternal()
        {
            return new TResult<ItemSlips>(ErrorHelper.ErrorCode.DorlevelUpdateItemError, null);
        }
        /// <summary>
        /// The document type, number and customer code in fatParam come from a dto or from Id, and
        /// they also decide which route is used.
        /// </summary>
        public TResult<string> DeleteInternal()
        {
            var fatParam = new NetOpenX.Rest.Model.Custom.ItemSlipsParam();

            var dto = this.Params.Get("dto");

            // The dto is used only when its runtime type is exactly ItemSlipsParam; a derived type
            // falls back to Id. For example, an Id of the form "type;A0001;C001", as written by
            // PostInternal, is split into three parts for SetParam.
            if (dto != null && dto.GetType() == typeof(NetOpenX.Rest.Model.Custom.ItemSlipsParam))
            {
                fatParam = dto;
            }
            else
            {
                fatParam.SetParam(this.Id.Split(';'));
            }

            // Use64BitService is read from fatParam here, not from Data as it is in PostInternal.
            if(fatParam.Use64BitService)
            {
                try
                {
                    var gnlFat = new StringBuilder();
                    // This produces, for example, {"FtIrSip": "1","Ust":{"Cari": {"Kod":
                    // "C001"},"FatIrs_No": "A0001"}}. The customer code is nested under Ust.Cari,
                    // unlike the flat CariKod used when saving.
                    gnlFat.Append("{");
                    gnlFat.Append("\"FtIrSip\": \"");
                    gnlFat.Append(((int)fatParam.DocumentType).ToString());
                    gnlFat.Append("\",");
                    gnlFat.Append("\"Ust\":");
                    gnlFat.Append("{");
                    gnlFat.Append("\"Cari\": {");
                    gnlFat.Append("\"Kod\": ");
                    gnlFat.Append(JsonConvert.ToString(fatParam.CustomerCode));
                    gnlFat.Append("},");
                    gnlFat.Append("\"FatIrs_No\": ");
                    gnlFat.Append(JsonConvert.ToString(fatParam.DocumentNumber));
                    gnlFat.Append("}");
                    gnlFat.Append("}");

                    var jsonResult = NetOpenX.Rest.Core.Helper.My64BitServiceHelper.DeleteItemSlips(this.Auth, gnlFat.ToString());
                    
                    if(jsonResult.IsSuccess)
                    {
                        // Success is reported with an empty string as Data.
                        return new TResult<string>() { Data = "", IsSuccessful = true };
                    }else
                    {
                        throw new Exception(jsonResult.ErrorCode + ": " + jsonResult.ErrorDescription);
                    }
                }
                catch (Exception ex)
                {
                    return new TResult<string>(ErrorHelper.ErrorCode.DorlevelDeleteItemError, ex);
                }
            }

            NetOpenX50.Fatura fat = null;

            try
            {
                // The same DocumentType is cast to the COM type enum, so it must hold a value that
                // TFaturaTip defines.
                fat = this.Auth.NKernel.yeniFatura(this.Auth.NSirket, (NetOpenX50.TFaturaTip)fatParam.DocumentType);

                if (this.UseTrans)
                {
                    fat.TransactSupport = false;
                }

                if (fat.isAssigned())
                {
                    // The header is loaded by number and customer code, and then its lines, before
                    // kayitSil deletes the loaded document.
                    fat.OkuUst(fatParam.DocumentNumber, fatParam.CustomerCode);
                    fat.OkuKalem();
                    fat.kayitSil();
                }

                return new TResult<string>() { Data = "", IsSuccessful = true };

            }
            catch (Exception ex)
            {
                return new TResult<string>(ErrorHelper.ErrorCode.DorlevelDeleteItemError, ex);
            }
            finally
            {
                // Only the document handle is held on this route, and it is released on both
                // success and error.
                this.DisposeComObject(fat);
            }
        }
    }
}
