/*
 * Maps fixed key strings, each ending in "_v2_", to short display labels and returns the matching
 * label in parentheses after a leading space, or an empty string when the key is unknown. All
 * state is one static dictionary built once when the class is first used. The shown method only
 * reads it, so the table does not change between calls here.
 */
using System;
using System.Collections.Generic;

namespace NetOpenX.Rest.Service.HelpPage
{
    public static class FrindlyNameHelper
    {
        /// <summary>
        /// Keys are compared exactly and case-sensitively with the default string comparer. A key
        /// must include the trailing "_v2_" to match, so "Items_v2_" finds "Stok" but "Items" or
        /// "items_v2_" finds nothing. Values are returned exactly as stored.
        /// </summary>
        static IDictionary<string, string> actionTypeDictionary = new Dictionary<string, string>
        {
            {  "ExRates_v2_", "Kur" },
            {  "CheckAndPNotesMain_v2_", "CekSenetAna" },
            {  "ARPTransactions_v2_", "CariHareket" },
            {  "SafeDeposits_v2_", "Kasa" },
            {  "GLSlips_v2_", "FisAna" },
            {  "ItemSlips_v2_", "Fatura" },
            {  "ForExs_v2_", "Doviz" },
            {  "ProducerReceipt_v2_", "Mustahsil" },
            {  "Print_v2_", "Basim" },
            {  "GLAccounts_v2_", "MuPlan" },
            {  "EDocument_v2_", "EBelge" },
            {  "BatchInvoicing_v2_", "TopluFatura" },
            {  "ARPs_v2_", "Cari" },
            {  "ItemTransactions_v2_", "StokHareket" },
            {  "Queries_v2_", "NetRS" },
            {  "Items_v2_", "Stok" },
            {  "Project_v2_", "Proje" },
            {  "DynamicWarehsSlips_v2_", "DinamikDepo" },
            {  "StatementsHeader_v2_", "DekoMas" },
            {  "MixedReceiptsMain_v2_", "HizliTahsilatAna" },
            {  "CompaniesInfo_v2_", "Sirketler30" },
            {  "WorkFlow_v2_", "WFTObject" },
            {  "ContractsMain_v2_", "BaglantiAna" },
            {  "FinishedGoodsReceiptWChanges_v2_", "SerbestUSK" },
            {  "ProductionFlow_v2_", "UAK" },
            {  "FinishedGoodsReceipt_v2_", "Uretim" },
            {  "BOM_v2_", "IReceteAna" },
            {  "MaintenanceOrders_v2_", "BakimEmri" },
            {  "ProductionOrder_v2_", "IsEmri" },
            {  "QualityControls_v2_", "KaliteKontrol" },
            {  "PlanningRecord_v2_", "PlanlamaKayitlari" },
            {  "BankAccountTransaction_v2_", "BankaHesTraAna" },
            {  "BankRemittanceTransfer_v2_", "BankaHavaleEftVirman" },
            {  "ProcessControl_v2_", "ProsesKontrol" },
            {  "CheckAndPNoteStatements_v2_", "DekCekSen" },
            {  "ProductionOrderFromBOM_v2_", "RecetedenIsemri" },
            {  "Company_v2_", "Sirket" },
            {  "ProductMaterialCost_v2_", "UrunMalzemeMaliyet" },
            {  "Mrp_v2_", "Mrp" },
            {  "ItemCounting_v2_", "StokSayimGirisiAna" },
            {  "ItemCountingProcessing_v2_", "StokSayimIsleme" },
            {  "ARPsAging_v2_", "Yaslandirma" },
            {  "DemandOffer_v2_", "Talep-Teklif" },
            {  "Notification_v2_", "DorlevelBildirim" },
            {  "DocumentLocking_v2_", "BelgeKilitleme" },
            {  "FlexibleConfiguration_v2_", "EsnekYapilandirma" },
            {  "ManualSettlement_v2_", "OzelHesKapat" },
            {  "ForeignTradeExpenseStatement_v2_", "DisTicMasrafDekont" }
        };

        /// <summary>
        /// A null key makes ContainsKey throw ArgumentNullException instead of returning an empty
        /// string.
        /// </summary>
        public static string GetFriendlyName(string key)
        {
            if (actionTypeDictionary.ContainsKey(key))
            {
                // For example, "Items_v2_" gives " (Stok)". The leading space lets the result be
                // appended straight after an existing name.
                return String.Format(" ({0})", actionTypeDictionary[key]);
            }
            // An empty result leaves any text it is appended to unchanged when the key is unknown.
            return "";
        }
    }
}
