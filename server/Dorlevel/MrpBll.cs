/*
 * Runs material-requirements and balancing operations of a COM planning kernel for REST tasks and
 * returns their outcomes as JSON-ready result objects. Every public operation reads its input DTO
 * from the "dto" parameter and creates its own kernel object through Auth.NKernel for
 * Auth.NSirket. It copies the DTO onto kernel objects with ToCom, runs a kernel call, and reads
 * any result rows back by index into DTOs with ToJson. Exceptions become a JO001 result, and the
 * finally block always releases the COM objects. No state is kept between calls, so a Save
 * operation rebuilds the kernel's candidate list itself before applying the client's choices.
 */
using NetOpenX.Rest.Core;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using static NetOpenX.Rest.Core.Helper.ErrorHelper;
using NetOpenX50;
using NetOpenX.Rest.Core.Helper;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    /// <summary>
    /// Entity logic for JMrp. The generic CRUD entry points return FunctionNotImplemented, and the
    /// real work is done by the named planning, cost and balancing operations below.
    /// </summary>
    public class MrpBll : BaseBll<JMrp>, IBaseBll<JMrp>
    {
        /// <summary>
        /// Hands the task parameters to BaseBll, which supplies Params, Auth and UseTrans used by
        /// every operation here.
        /// </summary>
        public MrpBll(TaskParams prms) : base(prms)
        {
        }

        /// <summary>
        /// Listing is not offered for this entity: the result always carries
        /// ErrorCode.FunctionNotImplemented and null data, and the same holds for the other CRUD
        /// methods below.
        /// </summary>
        public TSelectData<JMrp> GetInternal()
        {
            return new TSelectData<JMrp>(ErrorCode.FunctionNotImplemented, null);
        }

        public TResult<JMrp> GetInternalById()
        {
            return new TResult<JMrp>(ErrorCode.FunctionNotImplemented, null);
        }

        public TResult<JMrp> PostInternal()
        {
            return new TResult<JMrp>(ErrorCode.FunctionNotImplemented, null);
        }

        public TResult<JMrp> PutInternal()
        {
            return new TResult<JMrp>(ErrorCode.FunctionNotImplemented, null);
        }

        public TResult<JMrp> PatchInternal()
        {
            return new TResult<JMrp>(ErrorCode.FunctionNotImplemented, null);
        }

        public TResult<string> DeleteInternal()
        {
            return new TResult<string>(ErrorCode.FunctionNotImplemented, null);
        }

        /// <summary>
        /// Runs the product material cost calculation for the filter in the DTO. Only a success
        /// flag comes back; the computed costs stay in the kernel and are not read back here.
        /// </summary>
        public TResult<bool> GenerateProductMaterialCosts()
        {
            GenerateProductMaterialCostsParam param = GetParam();
            UrunMalzemeMaliyet urun = null;
            try
            {                
                // The kernel returns a generic cost object for the requested cost type, and it is
                // cast to UrunMalzemeMaliyet. If the cast or the creation throws, the catch turns
                // it into a JO001 result.
                urun = (UrunMalzemeMaliyet)Auth.NKernel.yeniMaliyet(Auth.NSirket, TMaliyetTipi.UrunMalzemeMaliyeti);

                // When UseTrans is true, the cost object's TransactSupport is switched off;
                // otherwise the object's own setting is left unchanged.
                if (UseTrans)
                    urun.TransactSupport = false;               

                // All filter values, including the item, group, code fields, date range and
                // SQLWhereClause, are copied from the DTO exactly as given, with no checks or
                // defaults applied here.
                urun.StokKodu = param.ItemCode;
                urun.GrupKodu = param.GroupCode;
                urun.KOD1 = param.Code1;
                urun.KOD2 = param.Code2;
                urun.Kod3 = param.Code3;
                urun.Kod4 = param.Code4;
                urun.Kod5 = param.Code5;
                urun.SubelerDahil = param.IncludingBranches;
                urun.SQLWhereClause = param.SQLWhereClause;
                urun.BasTarih = param.StartDate;
                urun.BitTarih = param.EndDate;
                urun.SatIadeDonemORtFiyDegerlen = param.EvaluateSalesReturnsUsingThisPeriodAveragePrice;
                urun.SafhaAdedi = param.PhaseCount;
                
                // Calistir performs the calculation synchronously. Data = true is returned only if
                // it finishes without throwing.
                urun.Calistir();
                return new TResult<bool>()
                {
                    Data = true, 
                };
            }
            catch (Exception ex)
            {
                return new TResult<bool>(ErrorCode.JO001, ex);
            }
            finally
            {
                // Runs on both the success and the error path, so the cost object is released even
                // after a failed calculation.
                DisposeComObject(urun);
            }
        }

        /// <summary>
        /// Reads the "dto" entry of the task parameters as the cost calculation filter.
        /// </summary>
        private GenerateProductMaterialCostsParam GetParam()
        {
            return Params.Get("dto");
        }

        /// <summary>
        /// First step of requisition balancing: builds the candidate list for the given filter and
        /// returns every row, each with its Secim flag, so the client can choose which rows to
        /// balance.
        /// </summary>
        public TResult<List<RequisitionBalancingResult>> PrepareRequisitionBalancing()
        {
            List<RequisitionBalancingResult> jsonResultList = new List<RequisitionBalancingResult>();

            RequisitionBalancingPrm param = Params.Get("dto");
                                 
            Mrp mrp = null;
            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                // A fresh COM parameter object is filled from the DTO through ToCom by reference,
                // and the kernel reads its filter from it.
                TalepDengelemePrm prm = new TalepDengelemePrmClass();
                param.ToCom(ref prm);

                // Fills the Mrp object's internal candidate list. The loop below reads that list,
                // not the result collection used after saving.
                mrp.TalepDengelemeListesiHazirla(prm);

                // The count is read from the kernel on every pass. An empty candidate list
                // produces Data as an empty list rather than an error.
                for (int i = 0; i < mrp.TalepDengelemeListCount; i++)
                {
                    TalepDengelemeSonuc sonuc = mrp.get_TalepDengelemeListGetir(i);
                    RequisitionBalancingResult json = new RequisitionBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<RequisitionBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<RequisitionBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }

        /// <summary>
        /// Second step of requisition balancing: takes the same filter plus the client's rows with
        /// their Secim choices, rebuilds the list, marks the kernel rows, saves, and returns the
        /// saved result rows.
        /// </summary>
        public TResult<List<RequisitionBalancingResult>> SaveRequisitionBalancing()
        {
            List<RequisitionBalancingResult> jsonResultList = new List<RequisitionBalancingResult>();

            SaveRequisitionBalancingParam param = Params.Get("dto");

            Mrp mrp = null;
            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                TalepDengelemePrm prm = new TalepDengelemePrmClass();
                param.RequisitionBalancingParam.ToCom(ref prm);

                // The list has to be rebuilt on this new Mrp object because nothing survives from
                // the Prepare call. If the filter differs from the one used in Prepare, the
                // client's rows may not match and those kernel rows end up unselected.
                mrp.TalepDengelemeListesiHazirla(prm);                

                // The count is captured once, since the loop only changes selection flags and does
                // not add or remove rows.
                int count = mrp.TalepDengelemeListCount;
                for (int i = 0; i < count; i++)
                {
                    TalepDengelemeSonuc sonuc = mrp.get_TalepDengelemeListGetir(i);
                    PrepareRequisitionSelection(param.RequisitionBalancingResultList, sonuc);
                }

                // Saves the balancing for the rows marked by the loop above. The outcome is then
                // read from the separate result collection through TalepDengelemeSonucCount and
                // TalepDengelemeSonucGetir.
                mrp.TalepDengelemeKaydet();

                count = mrp.TalepDengelemeSonucCount();

                for (int i = 0; i < count; i++)
                {
                    TalepDengelemeSonuc sonuc = mrp.TalepDengelemeSonucGetir(i);
                    RequisitionBalancingResult json = new RequisitionBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }
              
                return new TResult<List<RequisitionBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<RequisitionBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }

        /// <summary>
        /// Sets one kernel row's Secim from the client's list by matching on SiparisNo, SipKont,
        /// SaticiKodu, StokKodu and TeslimTarihi. For example, a kernel row whose five keys equal a
        /// client row with Secim true is selected. A kernel row with no matching client row, or
        /// whose match has Secim null, is set to false. If several client rows match, only the
        /// first is used.
        /// </summary>
        private void PrepareRequisitionSelection(List<RequisitionBalancingResult> pRequisitionBalancingResultList, TalepDengelemeSonuc pSonuc)
        {
            RequisitionBalancingResult jsonResult = pRequisitionBalancingResultList.FirstOrDefault(x => x.SiparisNo == pSonuc.SiparisNo && x.SipKont == pSonuc.SipKont && x.SaticiKodu == pSonuc.SaticiKodu && x.StokKodu == pSonuc.StokKodu && x.TeslimTarihi == pSonuc.TeslimTarihi);
            
            if (jsonResult != null)            
                pSonuc.Secim = jsonResult.Secim.HasValue ? jsonResult.Secim.Value : false;            
            else            
                pSonuc.Secim = false;            
        }

        /// <summary>
        /// Balances every requisition that matches the filter in a single TalepleriDengele call,
        /// without a client selection step, and returns the kernel's result rows.
        /// </summary>
        public TResult<List<RequisitionBalancingResult>> BalanceAllRequisitions()
        {
            List<RequisitionBalancingResult> jsonResultList = new List<RequisitionBalancingResult>();

            RequisitionBalancingPrm param = Params.Get("dto");

            Mrp mrp = null;
            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                TalepDengelemePrm prm = new TalepDengelemePrmClass();
                param.ToCom(ref prm);

                mrp.TalepleriDengele(prm);

                // Results come from the result collection that TalepleriDengele fills. The
                // candidate list is never built here.
                int count = mrp.TalepDengelemeSonucCount();

                for (int i = 0; i < count; i++)
                {
                    TalepDengelemeSonuc sonuc = mrp.TalepDengelemeSonucGetir(i);
                    RequisitionBalancingResult json = new RequisitionBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<RequisitionBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<RequisitionBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }


        /// <summary>
        /// Creates the requirement plan through GereksinimPlanlamaOlustur using the DTO's settings,
        /// and returns only a success flag.
        /// </summary>
        public TResult<bool> GenerateRequirementPlan()
        {
            JMrpGereksinimPlanOlusturPrm p = GetGenerateRequirementPlanParam();

            Mrp mrp = null;

            // The parameter object is created before the try block. A failure while creating it
            // therefore leaves the method as an exception instead of a JO001 result.
            MrpGereksinimPlanOlusturPrm prm = new MrpGereksinimPlanOlusturPrmClass();

            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                p.ToCom(ref prm);

                mrp.GereksinimPlanlamaOlustur(prm);

                return new TResult<bool>()
                {
                    Data = true,
                };
            }
            catch (Exception ex)
            {
                return new TResult<bool>(ErrorCode.JO001, ex);
            }
            finally
            {
                // Both COM objects are released on every path, the parameter object first and then
                // the Mrp object.
                DisposeComObject(prm);
                DisposeComObject(mrp);
            }
        }

        private JMrpGereksinimPlanOlusturPrm GetGenerateRequirementPlanParam()
        {
            return Params.Get("dto");
        }

        /// <summary>
        /// Runs the MRP calculation through MGPCalistir. The DTO's settings are written directly
        /// onto the Mrp object, not onto a separate parameter object, and only a success flag is
        /// returned.
        /// </summary>
        public TResult<bool> MaterialRequirementsPlanning()
        {
            JMrp p = GetMaterialRequirementsPlanningParam();

            Mrp mrp = null;

            NetStrList prmList = new NetStrListClass();

            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                // ToCom takes the Mrp object itself by reference and copies the DTO's planning
                // fields onto it.
                p.ToCom(ref mrp);

                // The company list is passed only when the DTO supplies one; otherwise the Mrp
                // object keeps its own SirketListesi. prmList is created and released in either
                // case.
                if (p.SirketListesi.isAssigned())
                {
                    p.SirketListesi.ToCom(ref prmList);
                    mrp.SirketListesi = prmList;
                }

                // Runs the calculation synchronously. Data = true is returned only if it finishes
                // without throwing.
                mrp.MGPCalistir();

                return new TResult<bool>()
                {
                    Data = true,
                };
            }
            catch (Exception ex)
            {
                return new TResult<bool>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(prmList);
                DisposeComObject(mrp);
            }
        }

        private JMrp GetMaterialRequirementsPlanningParam()
        {
            return Params.Get("dto");
        }

        /// <summary>
        /// First step of production order balancing: builds the candidate list for the filter and
        /// returns every row, so the client can choose rows by setting Secim.
        /// </summary>
        public TResult<List<ProductionOrderBalancingResult>> PrepareProductionOrderBalancing()
        {
            List<ProductionOrderBalancingResult> jsonResultList = new List<ProductionOrderBalancingResult>();

            ProductionOrderBalancingPrm param = Params.Get("dto");

            Mrp mrp = null;
            try
            {

                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);
                IsEmriDengelemePrm prm = new IsEmriDengelemePrmClass();
                param.ToCom(ref prm);

                mrp.IsEmriDengelemeListesiHazirla(prm);
                
                // The count is re-read from the kernel on each pass. An empty list gives an empty
                // Data list.
                for (int i = 0; i < mrp.IsEmriDengelemeListCount; i++)
                {
                    IsEmriDengelemeSonuc sonuc = mrp.get_IsEmriDengelemeListGetir(i);
                    ProductionOrderBalancingResult json = new ProductionOrderBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<ProductionOrderBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<ProductionOrderBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }

        /// <summary>
        /// Second step of production order balancing: rebuilds the candidate list from the same
        /// filter, applies the client's Secim choices, saves, and returns the saved result rows.
        /// </summary>
        public TResult<List<ProductionOrderBalancingResult>> SaveProductionOrderBalancing()
        {

            List<ProductionOrderBalancingResult> jsonResultList = new List<ProductionOrderBalancingResult>();

            SaveProductionOrderBalancingParam param = Params.Get("dto");

            Mrp mrp = null;
            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                IsEmriDengelemePrm prm = new IsEmriDengelemePrmClass();
                param.ProductionOrderBalancingParam.ToCom(ref prm);

                // Rebuilt on this fresh Mrp object because no list is kept from the Prepare call.
                // The filter must match the one used there for the client's rows to line up.
                mrp.IsEmriDengelemeListesiHazirla(prm);
                
                int count = mrp.IsEmriDengelemeListCount;

                for (int i = 0; i < count; i++)
                {
                    IsEmriDengelemeSonuc sonuc = mrp.get_IsEmriDengelemeListGetir(i);
                    PrepareProdOrderSelection(param.ProductionOrderBalancingResultList, sonuc);
                }

                // Saves the balancing for the marked rows. The results are then read from the
                // IsEmriDengelemeSonuc collection, not from the candidate list.
                mrp.IsemriDengelemeKaydet();

                count = mrp.IsEmriDengelemeSonucCount();
                
                for (int i = 0; i < count; i++)
                {
                    IsEmriDengelemeSonuc sonuc = mrp.IsEmriDengelemeSonucGetir(i);
                    ProductionOrderBalancingResult json = new ProductionOrderBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<ProductionOrderBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<ProductionOrderBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }

        /// <summary>
        /// Matches a kernel row to a client row on only three keys: SiparisNo, StokKodu and
        /// TeslimTarihi. Kernel rows that share these three values all take the first matching
        /// client row's choice. No match, or Secim null, gives false.
        /// </summary>
        private void PrepareProdOrderSelection(List<ProductionOrderBalancingResult> pProductionOrderBalancingResultList, IsEmriDengelemeSonuc pSonuc)
        {
            ProductionOrderBalancingResult jsonResult = pProductionOrderBalancingResultList.FirstOrDefault(x => x.SiparisNo == pSonuc.SiparisNo && x.StokKodu == pSonuc.StokKodu && x.TeslimTarihi == pSonuc.TeslimTarihi);

            if (jsonResult != null)
                pSonuc.Secim = jsonResult.Secim.HasValue ? jsonResult.Secim.Value : false;
            else
                pSonuc.Secim = false;
        }

        /// <summary>
        /// Balances every production order that matches the filter in one IsEmirleriniDengele call,
        /// with no selection step, and returns the result rows.
        /// </summary>
        public TResult<List<ProductionOrderBalancingResult>> BalanceAllProductionOrders()
        {
            List<ProductionOrderBalancingResult> jsonResultList = new List<ProductionOrderBalancingResult>();

            ProductionOrderBalancingPrm param = Params.Get("dto");

            Mrp mrp = null;
            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                IsEmriDengelemePrm prm = new IsEmriDengelemePrmClass();
                param.ToCom(ref prm);


                mrp.IsEmirleriniDengele(prm);

                int count = mrp.IsEmriDengelemeSonucCount();

                for (int i = 0; i < count; i++)
                {
                    IsEmriDengelemeSonuc sonuc = mrp.IsEmriDengelemeSonucGetir(i);
                    ProductionOrderBalancingResult json = new ProductionOrderBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<ProductionOrderBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<ProductionOrderBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }

        /// <summary>
        /// First step of order balancing: builds the order candidate list for the filter and
        /// returns every row for the client to choose from.
        /// </summary>
        public TResult<List<OrderBalancingResult>> PrepareOrderBalancing()
        {
            List<OrderBalancingResult> jsonResultList = new List<OrderBalancingResult>();

            OrderBalancingPrm param = Params.Get("dto");

            Mrp mrp = null;
            try
            {

                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);
                SiparisDengelemePrm prm = new SiparisDengelemePrmClass();
                param.ToCom(ref prm);
                mrp.SiparisDengelemeListesiHazirla(prm);

                // The count is re-read on each pass. An empty list yields an empty Data list.
                for (int i = 0; i < mrp.SiparisDengelemeListCount; i++)
                {
                    SiparisDengelemeSonuc sonuc = mrp.get_SiparisDengelemeListGetir(i);
                    OrderBalancingResult json = new OrderBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<OrderBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<OrderBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }

        /// <summary>
        /// Second step of order balancing: rebuilds the list from the filter in the DTO, applies
        /// the client's Secim choices, saves, and returns the result rows.
        /// </summary>
        public TResult<List<OrderBalancingResult>> SaveOrderBalancing()
        {
            List<OrderBalancingResult> jsonResultList = new List<OrderBalancingResult>();

            SaveOrderBalancingParam param = Params.Get("dto");

            Mrp mrp = null;
            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);
                SiparisDengelemePrm prm = new SiparisDengelemePrmClass();
                param.OrderBalancingParam.ToCom(ref prm);

                // Rebuilt here because this call has its own Mrp object, so the candidate list
                // from the Prepare call is not available.
                mrp.SiparisDengelemeListesiHazirla(prm);

                int count = mrp.SiparisDengelemeListCount;

                for (int i = 0; i < count; i++)
                {
                    SiparisDengelemeSonuc sonuc = mrp.get_SiparisDengelemeListGetir(i);
                    PrepareOrderSelection(param.OrderBalancingResultList, sonuc);
                }

                // Saves the marked rows. The outcome is read from the SiparisDengelemeSonuc
                // collection afterwards.
                mrp.SiparisDengelemeKaydet();

                count = mrp.SiparisDengelemeSonucCount();

                for (int i = 0; i < count; i++)
                {
                    SiparisDengelemeSonuc sonuc = mrp.SiparisDengelemeSonucGetir(i);
                    OrderBalancingResult json = new OrderBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<OrderBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<OrderBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }

        }


        /// <summary>
        /// Uses the same five-key match as PrepareRequisitionSelection: SiparisNo, SipKont,
        /// SaticiKodu, StokKodu and TeslimTarihi. An unmatched row, or one whose match has Secim
        /// null, is set to false. The first match wins.
        /// </summary>
        private void PrepareOrderSelection(List<OrderBalancingResult> pOrderBalancingResultList, SiparisDengelemeSonuc pSonuc)
        {
            OrderBalancingResult jsonResult = pOrderBalancingResultList.FirstOrDefault(x => x.SiparisNo == pSonuc.SiparisNo && x.SipKont == pSonuc.SipKont && x.SaticiKodu == pSonuc.SaticiKodu && x.StokKodu == pSonuc.StokKodu && x.TeslimTarihi == pSonuc.TeslimTarihi);

            if (jsonResult != null)
                pSonuc.Secim = jsonResult.Secim.HasValue ? jsonResult.Secim.Value : false;
            else
                pSonuc.Secim = false;
        }

        /// <summary>
        /// Balances all orders that match the filter in one SiparisleriDengele call, skipping
        /// client selection, and returns the kernel's result rows.
        /// </summary>
        public TResult<List<OrderBalancingResult>> BalanceAllOrders()
        {
            List<OrderBalancingResult> jsonResultList = new List<OrderBalancingResult>();

            OrderBalancingPrm param = Params.Get("dto");

            Mrp mrp = null;
            try
            {
                mrp = Auth.NKernel.yeniMrp(Auth.NSirket);

                SiparisDengelemePrm prm = new SiparisDengelemePrmClass();
                param.ToCom(ref prm);

                mrp.SiparisleriDengele(prm);

                // The result collection is filled by SiparisleriDengele. With no matching orders
                // the count is zero and Data is an empty list.
                int count = mrp.SiparisDengelemeSonucCount();

                for (int i = 0; i < count; i++)
                {
                    SiparisDengelemeSonuc sonuc = mrp.SiparisDengelemeSonucGetir(i);
                    OrderBalancingResult json = new OrderBalancingResult();
                    json.ToJson(sonuc);
                    jsonResultList.Add(json);
                }

                return new TResult<List<OrderBalancingResult>>()
                {
                    Data = jsonResultList
                };
            }
            catch (Exception ex)
            {
                return new TResult<List<OrderBalancingResult>>(ErrorCode.JO001, ex);
            }
            finally
            {
                DisposeComObject(mrp);
            }
        }
    }
}
