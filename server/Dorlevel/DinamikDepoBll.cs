/*
 * Builds and posts a dynamic warehouse slip in the NetOpenX engine from a request DTO, then reads
 * the posted slip back into a DTO for the response. PostInternal creates the engine slip, copies
 * header fields onto it and lets the engine prepare its lines. It then matches the request's cell
 * lines to those lines by stock code, posts the slip, and walks its lines and cell movements to
 * build the result. Each COM wrapper is released before its variable is reassigned, and the last
 * ones in finally.
 */
using NetOpenX.Rest.Core;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NetOpenX.Rest.Utils;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
	public class DinamikDepoBll : BaseBll<DynamicWarehsSlips>, IBaseBll<DynamicWarehsSlips>
	{
		public DinamikDepoBll(TaskParams prms) : base(prms)
		{
		}

		public TSelectData<DynamicWarehsSlips> GetInternal()
		{
			throw new NotImplementedException();
		}

		public TResult<DynamicWarehsSlips> GetInternalById()
		{
			throw new NotImplementedException();
		}

		public TResult<DynamicWarehsSlips> PostInternal()
		{
			DinamikDepo dinamikDepo = null;
			DepoHareket depoHareket = null;
			HucreHareketKalem hucreHareket = null;
			try
			{
				// HareketTipi and BelgeTipi are read with .Value, so a request missing either one
				// throws here and is returned as a DorlevelException result.
				dinamikDepo = Auth.NKernel.yeniDinamikDepo(Auth.NSirket, Data.HareketTipi.Value, Data.BelgeTipi.Value);
				Data.ToCom(ref dinamikDepo);
				// KalemleriHazirla runs after the header copy and before the loop, which reads
				// HareketAdedi and get_Hareket from the slip it prepares.
				dinamikDepo.KalemleriHazirla();
				if (Data.Harekets.isAssigned())
				{
					// Cell lines from all request lines are pooled into one list. A cell line can
					// therefore serve any engine line with the same stock code, and the NetMiktar
					// left after one line carries over to later lines.
					List<DynWarehsSlipCellLines> pickables = Data.Harekets.SelectMany(x => x.HucreHareketKalems).ToList();
					for (int i = 0; i < dinamikDepo.HareketAdedi; i++)
					{
						DisposeComObject(depoHareket);
						depoHareket = null;
						depoHareket = dinamikDepo.get_Hareket(i);
						// miktar is the amount of this engine line not yet covered by cell
						// movements.
						double miktar = depoHareket.Miktar;
						List<DynWarehsSlipCellLines> hucreHareketKalemList = pickables.Where(x => x.StokKodu == depoHareket.StokKodu).ToList();
						foreach (var item in hucreHareketKalemList)
						{
							// Cells whose NetMiktar is zero, negative or null are skipped, and
							// once the line amount reaches zero no further cell movements are
							// created for it.
							if (item.NetMiktar > 0 && miktar > 0)
							{
								DisposeComObject(hucreHareket);
								hucreHareket = null;
								hucreHareket = depoHareket.YeniHucreHareketKalem(item.HucreKodu);
								item.ToCom(ref hucreHareket);
								
								if (item.SeriList.isAssigned())
								{
									foreach (var seri in item.SeriList)
									{
										hucreHareket.SeriEkle(seri.Seri1, seri.Seri2, seri.Aciklama1, seri.Aciklama2, seri.Miktar ?? 0);
									}
								}

								// For a line of 10 and cells of 6 and 8: the first takes
								// min(10,6)=6, leaving miktar 4 and NetMiktar 0; the second takes
								// min(4,8)=4, leaving miktar 0 and NetMiktar 4 for later lines.
								double pickingQuantity = Math.Min(miktar, item.NetMiktar ?? 0);
								miktar = miktar - pickingQuantity;
								item.NetMiktar = item.NetMiktar - pickingQuantity;
							}
						}
					}
				}
				// Posting happens before the read-back, so the response reflects the engine's
				// state after HareketleriIsle.
				dinamikDepo.HareketleriIsle();
				DynamicWarehsSlips dynamicWarehsSlip = new DynamicWarehsSlips();
				dynamicWarehsSlip.Harekets = new List<DynWarehsSlipLines>();
				dynamicWarehsSlip.ToJson(dinamikDepo);

				for (int i = 0; i < dinamikDepo.HareketAdedi; i++)
				{
					DynWarehsSlipLines dynamicWarehsSlipLine = new DynWarehsSlipLines();
					dynamicWarehsSlipLine.HucreHareketKalems = new List<DynWarehsSlipCellLines>();
					DisposeComObject(depoHareket);
					depoHareket = null;
					depoHareket = dinamikDepo.get_Hareket(i);
					dynamicWarehsSlipLine.ToJson(depoHareket);
					dynamicWarehsSlip.Harekets.Add(dynamicWarehsSlipLine);
					for (int j = 0; j < depoHareket.HucreHareketAdedi; j++)
					{
						DynWarehsSlipCellLines hucreHareketKalem = new DynWarehsSlipCellLines();
						DisposeComObject(hucreHareket);
						hucreHareket = null;
						hucreHareket = depoHareket.get_HucreHareketKalem(j);
						hucreHareketKalem.ToJson(hucreHareket);
						dynamicWarehsSlipLine.HucreHareketKalems.Add(hucreHareketKalem);
					}
				}
				

				return new TResult<DynamicWarehsSlips>(dynamicWarehsSlip, Query.qpm);
			}
			catch (Exception ex)
			{
				// Any exception from the engine or the mapping becomes an error result, and
				// finally still releases the COM objects.
				return new TResult<DynamicWarehsSlips>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				// Objects from earlier loop iterations were released before each reassignment;
				// these release the ones last assigned.
				DisposeComObject(hucreHareket);
				DisposeComObject(depoHareket);
				DisposeComObject(dinamikDepo);
			}
		}

		public TResult<DynamicWarehsSlips> PutInternal()
		{
			throw new NotImplementedException();
		}

		public TResult<DynamicWarehsSlips> PatchInternal()
		{
			throw new NotImplementedException();
		}

		public TResult<string> DeleteInternal()
		{
			throw new NotImplementedException();
		}
	}
}
