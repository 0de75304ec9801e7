/*
 * Wraps a flexible-configuration COM object from the kernel to add, define properties for, delete
 * and read item configuration codes. Every public method creates its own object through
 * Auth.NKernel.yeniEsnekYapilandirma for the current company and frees it in its finally block, so
 * nothing is shared between calls. The add, define and read paths follow the same order:
 * optionally set IleriKisit from the DTO filter, call StoklariGetir, mark Secim per item, then
 * call Hazirla before doing any work. Input arrives as a "dto" entry in Params, and any exception
 * becomes a TResult carrying NETOPENCOMERROR.
 */
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Utils;
using System;
using System.Collections.Generic;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;


namespace NetOpenX.Rest.Dorlevel
{
    public class EsnekYapilandirmaBll : BaseBll<FlexibleConfiguration>, IBaseBll<FlexibleConfiguration>
    {
        public EsnekYapilandirmaBll(TaskParams prms) : base(prms)
        {

        }

        /// <summary>
        /// Creates one configuration code per inner list of ConfigurationList, each filled with its
        /// property code and value pairs, and saves them all in one YapKodKaydet call. It then
        /// returns every loaded item with its configuration codes and their property values.
        /// </summary>
        public TResult<FlexibleConfiguration> AddFlexibleConfigurations()
        {
            var dto = (FlexibleConfigurationAddParam)Params.Get("dto");
            var esnyap = Auth.NKernel.yeniEsnekYapilandirma(Auth.NSirket);
            try
            {
                // The filter is only assigned when the DTO supplies one; otherwise IleriKisit
                // keeps the value the new COM object starts with.
                if (dto.AdvancedFilter.isAssigned())
                {
                    esnyap.IleriKisit = dto.AdvancedFilter;
                }

                esnyap.StoklariGetir();
                int ysCnt = esnyap.StokListCount();
                for (int j = 0; j < ysCnt; j++)
                {
                    var ys = esnyap.StokListItem(j);
                    // An empty ItemCodeList leaves every Secim untouched. Otherwise each item is
                    // selected exactly when its code is in the list: with the list ["A"] and items
                    // A and B, A gets true and B gets false.
                    if (dto.ItemCodeList.Count > 0)
                    {
                        ys.Secim = dto.ItemCodeList.Contains(ys.StokKodu);
                    }
                }
                // Hazirla runs only after the selection pass, so the Secim flags set above are in
                // place when it runs.
                esnyap.Hazirla();

                foreach (var item in dto.ConfigurationList)
                {
                    // Each YapKodYeni call creates one new code, so three inner lists in
                    // ConfigurationList produce three codes.
                    var ss = esnyap.YapKodYeni();
                    foreach (var conf in item)
                    {
                        ss.OzellikDegerEkle(conf.OzKod, conf.OzDeger);
                    }
                }
                // This single save, after the loop, persists every code created above.
                esnyap.YapKodKaydet();

                FlexibleConfiguration result = new FlexibleConfiguration();
                result.FlexibleConfigItemList = new List<FlexibleConfigItem>();
                // The item count is read again after the save instead of reusing the earlier
                // value, so the response is built from the object's state after YapKodKaydet.
                ysCnt = esnyap.StokListCount();
                for (int j = 0; j < ysCnt; j++)
                {
                    var ys = esnyap.StokListItem(j);
                    FlexibleConfigItem conf = new FlexibleConfigItem();
                    conf.FlexibleConfigCodeList = new List<FlexibleConfigCode>();
                    // Item fields are copied first, and the nested code lists are filled after it.
                    // The same three-level walk (item, configuration code, property value) appears
                    // in GetFlexibleConfigurations.
                    conf.ToJson(ys);
                    result.FlexibleConfigItemList.Add(conf);
                    var ykCnt = ys.YapKodListCount;
                    for (int i = 0; i < ykCnt; i++)
                    {
                        var ss = ys.YapKodListItem(i);
                        FlexibleConfigCode yk = new FlexibleConfigCode();
                        yk.FlexibleConfigurationPropertyList = new List<FlexibleConfigurationProperty>();
                        yk.ToJson(ss);
                        conf.FlexibleConfigCodeList.Add(yk);
                        var odCnt = ss.OzellikDegerListCount;
                        for (int k = 0; k < odCnt; k++)
                        {
                            var yo = ss.OzellikDegerListItem(k);
                            FlexibleConfigurationProperty property = new FlexibleConfigurationProperty();
                            property.ToJson(yo);
                            yk.FlexibleConfigurationPropertyList.Add(property);
                        }
                    }
                }

                return new TResult<FlexibleConfiguration>()
                {
                    Data = result
                };
            }
            catch (Exception exp)
            {
                // COM failures and invalid input alike land here, because the whole body is inside
                // the try.
                return new TResult<FlexibleConfiguration>(ErrorHelper.ErrorCode.NETOPENCOMERROR, exp);
            }
            finally
            {
                // Runs on both success and failure, so the COM object is freed even when an error
                // result is returned.
                DisposeComObject(esnyap);
            }
        }

        /// <summary>
        /// Creates one new property definition per entry in PropertyList and saves them together.
        /// The call returns true only if no step threw.
        /// </summary>
        public TResult<bool> DefineFlexibleConfigurationProperties()
        {
            var dto = (FlexibleConfigurationDefinePropertiesParam)Params.Get("dto");
            var esnyap = Auth.NKernel.yeniEsnekYapilandirma(Auth.NSirket);
            try
            {
                if (dto.AdvancedFilter.isAssigned())
                {
                    esnyap.IleriKisit = dto.AdvancedFilter;
                }
                esnyap.StoklariGetir();
                int ysCnt = esnyap.StokListCount();
                for (int j = 0; j < ysCnt; j++)
                {
                    var ys = esnyap.StokListItem(j);
                    if (dto.ItemCodeList.Count > 0)
                    {
                        ys.Secim = dto.ItemCodeList.Contains(ys.StokKodu);
                    }
                }

                esnyap.Hazirla();

                foreach (var item in dto.PropertyList)
                {
                    var es = esnyap.OzellikYeni();
                    // ToCom copies the DTO entry's values into the new COM property object.
                    // Because es is passed by ref, ToCom may also replace that reference.
                    item.ToCom(ref es);
                }
                esnyap.OzellikKaydet();
                return new TResult<bool>()
                {
                    Data = true
                };
            }
            catch (Exception exp)
            {
                return new TResult<bool>(ErrorHelper.ErrorCode.NETOPENCOMERROR, exp);
            }
            finally
            {
                DisposeComObject(esnyap);
            }
        }

        /// <summary>
        /// The "dto" parameter here is the configuration code string itself, not a DTO object.
        /// </summary>
        public TResult<bool> DeleteFlexibleConfiguration()
        {
            string configNo = (string)Params.Get("dto");
            var esnyap = Auth.NKernel.yeniEsnekYapilandirma(Auth.NSirket);
            try
            {
                // Doubling single quotes keeps the code inside the filter literal, so O'K becomes
                // YAPKOD = 'O''K'. A null code produces YAPKOD = ''.
                esnyap.IleriKisit = $"YAPKOD = '{configNo?.Replace("'", "''")}'";
                esnyap.StoklariGetir();
                esnyap.Hazirla();
                // The item load and Hazirla above happen first, with the filter set to this code,
                // before the delete is called.
                esnyap.YapKodSil(configNo);
                return new TResult<bool>()
                {
                    Data = true
                };
            }

            catch (Exception exp)
            {
                return new TResult<bool>(ErrorHelper.ErrorCode.NETOPENCOMERROR, exp);
            }
            finally
            {
                DisposeComObject(esnyap);
            }
        }

        /// <summary>
        /// A read-only path: it selects and prepares items like the add path but creates and saves
        /// nothing. It returns each item with its configuration codes and their property values.
        /// </summary>
        public TResult<FlexibleConfiguration> GetFlexibleConfigurations()
        {
            var dto = (FlexibleConfigurationGetParam)Params.Get("dto");
            FlexibleConfiguration result = new FlexibleConfiguration();
            result.FlexibleConfigItemList = new List<FlexibleConfigItem>();
            var esnyap = Auth.NKernel.yeniEsnekYapilandirma(Auth.NSirket);
            try
            {
                if (dto.AdvancedFilter.isAssigned())
                {
                    esnyap.IleriKisit = dto.AdvancedFilter;
                }
                esnyap.StoklariGetir();
                // Top-level data is copied right after StoklariGetir, before the selection pass
                // and Hazirla run.
                result.ToJson(esnyap);

                int ysCnt = esnyap.StokListCount();
                for (int j = 0; j < ysCnt; j++)
                {
                    var ys = esnyap.StokListItem(j);
                    if (dto.ItemCodeList.Count > 0)
                    {
                        ys.Secim = dto.ItemCodeList.Contains(ys.StokKodu);
                    }
                }
                esnyap.Hazirla();
                // The count is read again after Hazirla instead of reusing the first value, and
                // the output loop is bounded by this second count.
                ysCnt = esnyap.StokListCount();


                for (int j = 0; j < ysCnt; j++)
                {
                    var ys = esnyap.StokListItem(j);
                    FlexibleConfigItem conf = new FlexibleConfigItem();
                    conf.FlexibleConfigCodeList = new List<FlexibleConfigCode>();
                    conf.ToJson(ys);
                    result.FlexibleConfigItemList.Add(conf);
                    var ykCnt = ys.YapKodListCount;
                    for (int i = 0; i < ykCnt; i++)
                    {
                        var ss = ys.YapKodListItem(i);
                        FlexibleConfigCode yk = new FlexibleConfigCode();
                        yk.FlexibleConfigurationPropertyList = new List<FlexibleConfigurationProperty>();
                        yk.ToJson(ss);
                        conf.FlexibleConfigCodeList.Add(yk);
                        var odCnt = ss.OzellikDegerListCount;
                        for (int k = 0; k < odCnt; k++)
                        {
                            var yo = ss.OzellikDegerListItem(k);
                            FlexibleConfigurationProperty property = new FlexibleConfigurationProperty();
                            property.ToJson(yo);
                            yk.FlexibleConfigurationPropertyList.Add(property);
                        }
                    }
                }

                return new TResult<FlexibleConfiguration>()
                {
                    Data = result
                };
            }
            catch (Exception exp)
            {
                return new TResult<FlexibleConfiguration>(ErrorHelper.ErrorCode.NETOPENCOMERROR, exp);
            }
            finally
            {
                DisposeComObject(esnyap);
            }

        }
    }
}
