/*
 * Exposes e-document operations of the NetOpenX engine: creating an e-document record from a DTO,
 * viewing, sending, querying, accepting or rejecting documents or their items, refreshing customer
 * data and creating e-archive cancellation invoices. Most action methods read their parameters
 * from the "dto" entry of Params, open an EBelge for the requested type, make one or a few engine
 * calls, and wrap the engine's return value in a successful TResult. IsSuccessful there only means
 * that no exception was thrown; the engine's own outcome is in Data.
 */
using NetOpenX.Rest.Core;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.Custom;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX50;
using System;
using NetOpenX.Rest.Utils;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
	/// <summary>
	/// Wraps the engine's e-document object. Each action creates a new EBelge for the requested
	/// type and releases it in finally. Engine errors come back as DorlevelException results and
	/// are not rethrown.
	/// </summary>
	public class EBelgeBll : BaseBll<EDocument>, IBaseBll<EDocument>
	{
		public EBelgeBll(TaskParams prms) : base(prms) { }

		public TSelectData<EDocument> GetInternal()
		{
			throw new NotImplementedException();
		}

		public TResult<EDocument> GetInternalById()
		{
			throw new NotImplementedException();
		}

		public TResult<EDocument> PostInternal()
		{
			EBelge eBelge = null;
			try
			{
				// Tip is read with .Value, so a request without it throws and comes back as an
				// error result.
				eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, Data.Tip.Value);
				Data.ToCom(ref eBelge);
				// kayitYeni runs after ToCom so the record is created from the copied fields. The
				// DTO is then filled from the engine object, so values the engine sets during
				// creation appear in the response.
				eBelge.kayitYeni();
				EDocument eDocument = new EDocument();
				eDocument.ToJson(eBelge);
				return new TResult<EDocument>(eDocument, Query.qpm);
			}
			catch (Exception ex)
			{
				return new TResult<EDocument>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelge);
			}

		}

		public TResult<EDocument> PutInternal()
		{
			throw new NotImplementedException();
		}

		public TResult<EDocument> PatchInternal()
		{
			throw new NotImplementedException();
		}

		public TResult<string> DeleteInternal()
		{
			throw new NotImplementedException();
		}

		public TResult<string> ShowEDocument()
		{
			// Params.Get sits outside the try block, so a failure while reading the parameters is
			// not turned into an error result.
			EDocumentShowParam eDocumentDalParam = Params.Get("dto");
			EBelge eBelge = null;
			try
			{
				eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, eDocumentDalParam.EDocumentType);
				// The engine's string result is returned as Data unchanged.
				string b64Ret = eBelge.EBelgeGoruntuleme(eDocumentDalParam.GIBDocumentNumber, eDocumentDalParam.HtmlPath, eDocumentDalParam.DocumentBoxType, eDocumentDalParam.EnvelopeId);
				return new TResult<string> { IsSuccessful = true, Data = b64Ret };
			}
			catch (Exception ex)
			{
				return new TResult<string>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelge);
			}
		}

		public TResult<bool> SendEDocument()
		{
			EDocumentSendParam eDocumentSendParam = Params.Get("dto");
			EBelge eBelge = null;
			try
			{
				eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, eDocumentSendParam.EDocumentType);
				// Ihracat is set before EBelgeGonderme so the send runs with the export flag from
				// the request.
				eBelge.Ihracat = eDocumentSendParam.IsExport;
				// b is the engine's return from the send. A false value still comes back with
				// IsSuccessful set to true.
				bool b = eBelge.EBelgeGonderme(eDocumentSendParam.DocumentNumber, eDocumentSendParam.CustomerCode, eDocumentSendParam.DocumentType);
				return new TResult<bool> { IsSuccessful = true, Data = b };
			}
			catch (Exception ex)
			{
				return new TResult<bool>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelge); 
			}
		}

		public TResult<string> CheckEDocument()
		{
			EDocumentCheckParam eDocumentCheckParam = Params.Get("dto");
			EBelge eBelge = null;
			try
			{
				eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, eDocumentCheckParam.EDocumentType);
				eBelge.EBelgeSorgula(eDocumentCheckParam.StartDate, eDocumentCheckParam.EndDate, eDocumentCheckParam.DocumentBoxType, eDocumentCheckParam.AllBranches);
				
				// The query's outcome is not carried into the result; on success Data is always an
				// empty string.
				return new TResult<string> { IsSuccessful = true, Data = "" };
			}
			catch (Exception ex)
			{
				return new TResult<string>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelge);
			}
		}

		//EBelgeCariGuncelle
		public TResult<bool> EDocCurrentUpdate()
		{
			EBelge eBelge = null;
			try
			{ 
				 // The type is fixed to e-invoice and no request parameters are read.
				 eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, TEBelgeTip.ebtEFatura);
				 eBelge.EBelgeCariGuncelle();
 
	
				return new TResult<bool> { IsSuccessful = true, Data = true };
			}
			catch (Exception ex)
			{
				return new TResult<bool>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelge);
			}
		}

		//EArchiveCancellationInvoice

		public TResult<bool> EArchiveCancellationInvoice()
		{
			EBelge eBelge = null;
			EArchiveCancelInvoiceParam eArchiveCancelInvoice = Params.Get("dto");
			try
			{
				 eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, TEBelgeTip.ebtEArsiv);
				 // IptalFaturasiOlustur takes no arguments, so the document number reaches the
				 // engine only through BelgeNo, which must be set first.
				 eBelge.BelgeNo = eArchiveCancelInvoice.DocumentNumber;
				 eBelge.IptalFaturasiOlustur();
 
	
				return new TResult<bool> { IsSuccessful = true, Data = true };
			}
			catch (Exception ex)
			{
				return new TResult<bool>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelge);
			}
		}

		public TResult<string> EDocumentItemResponse()
		{ 
			EDocumentItemResponseParam eDocumentResponse = Params.Get("dto");
			EBelge eBelge = null;
			EBelgeYanitKalem eBelgeYanitKalem = null;
			try
			{
				eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, eDocumentResponse.EDocumentType);
				// Each item response gets its own EBelgeYanitKalem from the EBelge before
				// EBelgeKalemKabul runs. The previous wrapper is released before the next is
				// created, and the last one in finally. With no item responses, acceptance is
				// called with none added.
				if (eDocumentResponse.ItemResponses.isAssigned())
				{
					foreach (var item in eDocumentResponse.ItemResponses)
					{
						DisposeComObject(eBelgeYanitKalem);
						eBelgeYanitKalem = null;
						eBelgeYanitKalem = eBelge.EBelgeYanitKalemYeni();
						item.ToCom(ref eBelgeYanitKalem);
					}
				}
				string b = eBelge.EBelgeKalemKabul(eDocumentResponse.GIBDocumentNumber);
				return new TResult<string> { IsSuccessful = true, Data = b };
			}
			catch (Exception ex)
			{
				return new TResult<string>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelgeYanitKalem);
				DisposeComObject(eBelge);
			}
		}

		public TResult<string> EDocumentResponse()
		{ 
			EDocumentResponseParam eDocumentResponse = Params.Get("dto");
			EBelge eBelge = null;
			try
			{
				eBelge = Auth.NKernel.yeniEBelge(Auth.NSirket, eDocumentResponse.EDocumentType);
				 // ResponseType is passed to the engine as given, and the engine's string result
				 // is returned as Data.
				 string b = eBelge.EBelgeKabulRet(eDocumentResponse.GIBDocumentNumber, eDocumentResponse.ResponseType);
				return new TResult<string> { IsSuccessful = true, Data = b };
			}
			catch (Exception ex)
			{
				return new TResult<string>(ErrorHelper.ErrorCode.DorlevelException, ex);
			}
			finally
			{
				DisposeComObject(eBelge);
			}
		}
	}
}
