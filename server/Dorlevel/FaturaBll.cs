/*
 * Loads item slips of the document types in JTFaturaTip and returns them wrapped in result
 * objects, turning any exception into a GeneralException result. GetInternal lists slips from the
 * database: it runs a paged header query together with its count, then, for each header row, reads
 * optional e-waybill extras and runs a second query for the line rows. GetInternalById loads a
 * single slip by document number and customer code. It calls the 64-bit service helper when the
 * parameters ask for it, and otherwise reads header, lines and serials through NetOpenX COM
 * objects, releasing them in a finally block.
 */
using NetOpenX.Rest.Core;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.DB;
using NetOpenX.Rest.Core.Extention;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.Enums;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Utils;
using NetOpenX.Rest.Utils.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    public partial class FaturaBll : BaseBll<ItemSlips>, IBaseBll<ItemSlips>
    {
        public FaturaBll(TaskParams prms) : base(prms)
        {
        }

        /// <summary>
        /// Every listed type calls CheckUserAuths with the read right hkOku and a fixed number
        /// pair. Some pairs are shared: ftDepo and ftLokalDepo both use (1, 11), and ftKDVIC uses
        /// the same (1, 3) as ftToptanSatisIrsaliye. A type with no case here skips the call
        /// entirely.
        /// </summary>
        private void CheckUserAuthsFatura(JTFaturaTip tip)
        {
            switch (tip)
            {
                case JTFaturaTip.ftPerakendeSatisIade:
                    CheckUserAuths(1, 1, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftPerakendeAlisIade:
                    CheckUserAuths(1, 2, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftToptanSatisIrsaliye:
                    CheckUserAuths(1, 3, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftToptanAlisIrsaliye:
                    CheckUserAuths(1, 4, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftDepo:
                    CheckUserAuths(1, 11, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftLokalDepo:
                    CheckUserAuths(1, 11, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftPerakendeSatisIrsaliyeliIade:
                    CheckUserAuths(1, 7, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftPerakendeAlisIrsaliyeliIade:
                    CheckUserAuths(1, 8, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftSiparis:
                    CheckUserAuths(1, 12, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftIrsaliyeliHIZMETATISI:
                    CheckUserAuths(1, 75, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftDepoIKIRSALIYE:
                    CheckUserAuths(1, 3, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftDepoSIRSALIYE:
                    CheckUserAuths(1, 4, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftIrsaliyeliSatisIade:
                    CheckUserAuths(40, 1, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftIrsaliyeliAlisIade:
                    CheckUserAuths(40, 2, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftAmbarG:
                    CheckUserAuths(40, 3, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftAmbarC:
                    CheckUserAuths(40, 4, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftKDVIC:
                    CheckUserAuths(1, 3, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftKDVIcBilgisiz:
                    CheckUserAuths(1, 4, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftYeminliMaliMusvirFatura:
                    CheckUserAuths(48, 2, NetOpenX50.TNXHakTipi.hkOku);
                    break;
                case JTFaturaTip.ftMakbuz:
                    CheckUserAuths(48, 23, NetOpenX50.TNXHakTipi.hkOku);
                    break;
            }
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside the '...' literals of the filters
        /// built by hand below, so O'Neil becomes O''Neil. Null is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public TSelectData<ItemSlips> GetInternal()
        {
            JTFaturaTip? dto = Params.Get("dto");
            List<ItemSlips> data = new List<ItemSlips>();
            Conn conn = null;
            try
            {
                this.CheckUserAuthsFatura(dto.GetValueOrDefault());
                conn = GetConnection();
                QueryManager qm = Query.Copy();
                // Type-specific conditions are appended to the filter of qm, which comes from
                // Query.Copy(). The paging parameters returned at the end are still read from
                // Query.qpm.
                qm.qpm.FilterAppendCondition(getTipWhereConditions(dto));
                qm.GenerateSelectQuery(typeof(ItemSlipsHeader), dto.GetTableName(), true);

                // Depot and warehouse types match their line rows with a different filter shape,
                // chosen per header below.
                bool containDepot = dto.Contains("ftDepo", "ftLokalDepo", "ftAmbarG", "ftAmbarC");

                int totalCount = 0;
                // The count query and the page query go to the server in one batch separated by
                // ';'. Table 0 holds the total, and table 1, when present, holds the header rows.
                using (var ds = conn.ReadDataAsDS(qm.LastCountQuery + ";" + qm.LastQuery))
                {
                    totalCount = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                    if (ds.Tables.Count > 1)
                    {
                        var dtHeader = ds.Tables[1];
                        // One QueryManager is reset once and reused for every header, with its
                        // Filter overwritten on each pass.
                        QueryManager qms = Query.Copy();
                        qms.Reset();
                        ItemSlips iSlip = null;
                        foreach (DataRow row in dtHeader.Rows)
                        {
                            iSlip = new ItemSlips();
                            iSlip.FatUst = new ItemSlipsHeader();
                            iSlip.FatUst.ToJson(row);

                            iSlip.EIrsEkBilgi = new EWaybillInfo();
                            // The extra e-waybill row is looked up only when the header flag is
                            // true, and only its first row is used. Otherwise EIrsEkBilgi stays an
                            // empty object rather than null.
                            if (iSlip.FatUst.EIrsaliye == true)
                            {
                                using (var dtEIrsEk = conn.ReadDataAsDT(string.Format("SELECT * FROM TBLEIRSEK WHERE GIB_FATIRS_NO='{0}'", EscapeSql(iSlip.FatUst.GIB_FATIRS_NO))))
                                {
                                    if (dtEIrsEk.Rows.Count > 0)
                                        iSlip.EIrsEkBilgi.ToJson(dtEIrsEk.Rows[0]);
                                }
                            }

                            // For ordinary types, lines match on document number, the header's
                            // type value, and STra_ACIK equal to the header's CariKod.
                            if (!containDepot)
                            {
                                qms.qpm.Filter = string.Format("STra_FATIRSNO='{0}' AND STra_FTIRSIP='{1}' AND STra_ACIK='{2}'",
                                                                         EscapeSql(iSlip.FatUst.FATIRS_NO), iSlip.FatUst.Tip.GetValue(), EscapeSql(iSlip.FatUst.CariKod));
                            }
                            else
                            {
                                // For depot types the type set is '8','9' for ftDepo and
                                // ftLokalDepo and '' for the others. C_YEDEK6 is ='D' for
                                // ftLokalDepo, IS NULL for ftDepo and ='X' for ftAmbarG or
                                // ftAmbarC. Example: ftLokalDepo with number A1 gives
                                // STra_FATIRSNO='A1' AND STra_FTIRSIP IN ('8','9') AND C_YEDEK6
                                // ='D'.
                                qms.qpm.Filter = string.Format("STra_FATIRSNO='{0}' AND STra_FTIRSIP IN ({1}) AND C_YEDEK6 {2}",
                                                                         EscapeSql(iSlip.FatUst.FATIRS_NO),
                                                                        dto.Contains("ftLokalDepo", "ftDepo") ? "'8','9'" : "''",
                                                                        dto == JTFaturaTip.ftLokalDepo ? "='D'" : (dto == JTFaturaTip.ftDepo ? " IS NULL" : "='X'"));
                            }

                            // This runs one line query per header row. Kalems is always a list,
                            // empty when no line matches.
                            using (var dtm = conn.ReadDataAsDT(qms.GenerateSimpleQuery(typeof(ItemSlipLines), dto.GetSubTableName())))
                            {
                                iSlip.Kalems = new List<ItemSlipLines>();
                                if (dtm.Rows.Count > 0)
                                {
                                    ItemSlipLines iLine = null;
                                    foreach (DataRow rowm in dtm.Rows)
                                    {
                                        iLine = new ItemSlipLines();
                                        iLine.ToJson(rowm);
                                        // FillCurrency runs on each line before it is added.
                                        FillCurrency(iLine);
                                        iSlip.Kalems.Add(iLine);
                                    }
                                }
                            }

                            data.Add(iSlip);
                        }
                        
                    }
                }

                // If the batch returned only the count table, data is empty but totalCount is
                // still reported.
                return new TSelectData<ItemSlips>(data, Query.qpm, totalCount);
            }
            catch (Exception e)
            {
                return new TSelectData<ItemSlips>(ErrorHelper.ErrorCode.GeneralException, e);
            }
            finally
            {
                // conn is still null when the authorization check throws before GetConnection, so
                // the isAssigned check guards the Dispose call.
                if (conn.isAssigned())
                    conn.Dispose();
            }
        }

        public TResult<ItemSlips> GetInternalById()
        {
            ItemSlipsParam param = new ItemSlipsParam();
            var id = Params.Get("dto");
            // A "dto" value is used only when its runtime type is exactly ItemSlipsParam.
            // Otherwise the Id string is split on ';' and the parts are passed to SetParam.
            if (id != null && id.GetType() == typeof(ItemSlipsParam))
                param = id;
            else
                param.SetParam(Id.Split(';'));
            #region  64BitService
            // Every path in this branch returns, so the COM path below runs only when
            // Use64BitService is false.
            if (param.Use64BitService)
            {
                try
                {
                    CheckUserAuthsFatura(param.DocumentType);
                    // Builds a request shaped as {"FtIrSip": "<type number>","Ust":{"Cari":
                    // {"Kod": <code>},"FatIrs_No": <number>}}. The type goes in as a quoted
                    // string. JsonConvert.ToString quotes and escapes the code and number, so a
                    // code of C1 becomes "Kod": "C1".
                    StringBuilder jsonRequest = new StringBuilder();
                    jsonRequest.Append("{");
                    jsonRequest.Append("\"FtIrSip\": \"");
                    jsonRequest.Append((int)param.DocumentType);
                    jsonRequest.Append("\",");//end FtIrsSip
                    jsonRequest.Append("\"Ust\":");
                    jsonRequest.Append("{");
                    jsonRequest.Append("\"Cari\": {");
                    jsonRequest.Append("\"Kod\": ");
                    jsonRequest.Append(Newtonsoft.Json.JsonConvert.ToString(param.CustomerCode));
                    jsonRequest.Append("},"); //end Cari
                    jsonRequest.Append("\"FatIrs_No\": ");
                    jsonRequest.Append(Newtonsoft.Json.JsonConvert.ToString(param.DocumentNumber));
                    jsonRequest.Append("}");//end Ust
                    jsonRequest.Append("}"); // end Base Header

                    var webResponse = My64BitServiceHelper.GetItemSlips(Auth, jsonRequest.ToString());
                    // A failed response is turned into an exception that carries the error code
                    // and description, which the catch below converts into a GeneralException
                    // result.
                    if (webResponse.IsSuccess == true)
                    {
                        var fj = JSonSerializer<FaturaJson>.DeSerialize(webResponse.DataJson);
                        ItemSlips itemsSlipsData = new ItemSlips();
                        itemsSlipsData.FatUst = new ItemSlipsHeader();
                        itemsSlipsData.EIrsEkBilgi = new EWaybillInfo();
                        // The header, e-waybill, hal-expense and both line collections are created
                        // before FaturaJSonToItemSlipsData fills them. Tahsilats is assigned here
                        // only when TahsilatKalemAdedi is above zero.
                        itemsSlipsData.HalFaturaMasraflari = new FruitVegMarketBillInfo();
                        itemsSlipsData.Kalems = new List<ItemSlipLines>();
                        itemsSlipsData.YedekKalems = new List<ItemSlipLines>();
                        if (fj.FaturaInfo.TahsilatKalemAdedi > 0)
                            itemsSlipsData.Tahsilats = new List<MixedReceipts>();
                        FaturaJSonToItemSlipsData(itemsSlipsData, fj);
                        return new TResult<ItemSlips>(itemsSlipsData, Query.qpm);
                    }
                    else
                        throw new Exception(webResponse.ErrorCode + ": " + webResponse.ErrorDescription);


                }
                catch (Exception e)
                {
                    return new TResult<ItemSlips>(ErrorHelper.ErrorCode.GeneralException, e);
                }

            }
            #endregion
            ItemSlips itemSlips = new ItemSlips();
            NetOpenX50.Fatura iFat = null;

            NetOpenX50.FatUst iFatUst = null;
            NetOpenX50.FatKalem iFatKln = null;
            NetOpenX50.KalemSeri iFatKlnSeri = null;
            NetOpenX50.EIrsEkBilgi irsBilgi = null;
            NetOpenX50.HalFaturasiEkBilgiler halBilgi = null;

            try
            {
                CheckUserAuthsFatura(param.DocumentType);
                // The cast passes the numeric value of DocumentType on to the kernel's TFaturaTip.
                iFat = Auth.NKernel.yeniFatura(Auth.NSirket, (NetOpenX50.TFaturaTip)param.DocumentType);
                // When yeniFatura gives back no object, an empty ItemSlips is returned as a
                // success.
                if (iFat.isAssigned())
                {
                    // The header and lines are read first. Ust and the e-waybill header info are
                    // taken only after these reads.
                    iFat.OkuUst(param.DocumentNumber, param.CustomerCode);
                    iFat.OkuKalem();
                    iFatUst = iFat.Ust();
                    irsBilgi = iFat.EIrsUstBilgileriOku();

                    itemSlips.ToJson(iFat);
                    itemSlips.FatUst = new ItemSlipsHeader();
                    itemSlips.FatUst.ToJson(iFatUst);

                    itemSlips.EIrsEkBilgi = new EWaybillInfo();
                    if (itemSlips.FatUst.EIrsaliye == true)
                        itemSlips.EIrsEkBilgi.ToJson(irsBilgi);

                    itemSlips.HalFaturaMasraflari = new FruitVegMarketBillInfo();
                    // The hal-invoice extra data is read only when the header reports a type other
                    // than ehfNone. Otherwise HalFaturaMasraflari stays an empty object.
                    if (itemSlips.FatUst.HalFaturasi != JTHalFatTipi.ehfNone)
                    {
                        halBilgi = iFat.HalFaturasiEkBilgiOku();
                        itemSlips.HalFaturaMasraflari.ToJson(halBilgi);
                    }

                    itemSlips.Kalems = new List<ItemSlipLines>();
                    ItemSlipLines invLine = null;
                    for (int i = 0; i < iFat.KalemAdedi; i++)
                    {
                        invLine = new ItemSlipLines();
                        // The previous line's COM object is released before the next one is
                        // fetched, so at most one line object is held at a time. The last one is
                        // released in finally.
                        DisposeComObject(iFatKln);
                        iFatKln = null;
                        iFatKln = iFat.Kalem[i];
                        invLine.ToJson(iFatKln);

                        invLine.KalemSeri = new List<ItemSlipLineSeries>();
                        ItemSlipLineSeries invLineSer = null;
                        for (int j = 0; j < iFatKln.SeriSayisi; j++)
                        {
                            invLineSer = new ItemSlipLineSeries();
                            // Serial objects follow the same rule as line objects: the previous
                            // one is released before the next SeriOku call.
                            DisposeComObject(iFatKlnSeri);
                            iFatKlnSeri = null;
                            iFatKlnSeri = iFatKln.SeriOku(j);
                            invLineSer.ToJson(iFatKlnSeri);
                            invLine.KalemSeri.Add(invLineSer);
                        }
                        FillCurrency(invLine);
                        itemSlips.Kalems.Add(invLine);
                    }
                }
                return new TResult<ItemSlips>(itemSlips, Query.qpm);
            }
            catch (Exception e)
            {
                return new TResult<ItemSlips>(ErrorHelper.ErrorCode.GeneralException, e);
            }
            finally
            {
                // Each variable holds only the latest object it was given, so these calls release
                // whatever is still referenced, whether the method succeeded or failed.
                DisposeComObject(irsBilgi);
                DisposeComObject(iFatKlnSeri);
                DisposeComObject(iFatKln);
                DisposeComObject(iFatUst);
                DisposeComObject(iFat);
                DisposeComObject(halBilgi);
            }
        }
        /// <summary>
        /// Removes a single trailing comma: "a,b," becomes "a,b", "a,," becomes "a,", and an empty
        /// string comes back unchanged.
        /// </summary>
        private string RemoveLastCharIsComma(string pText)
        {
            int lastindis = pText.Length - 1;
            if (lastindis >= 0 && pText[lastindis].ToString() == ",")
                pText = pText.Substring(0, lastindis);

            return pText;
        }
        /// <summary>
        /// Does the same as the string overload, but edits the StringBuilder in place: only one
        /// trailing comma is removed, and an empty builder is left unchanged.
        /// </summary>
        private void RemoveLastCharIsComma(StringBuilder pSb)
        {
            int lastindis = pSb.Length - 1;
            if (lastindis >= 0 && pSb[lastindis].ToString() == ",")
                pSb.Remove(lastindis, 1);
        }
    }
}
