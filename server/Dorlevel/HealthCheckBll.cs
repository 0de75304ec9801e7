/*
 * Runs a health check that creates a NetOpenX kernel to read its version, then inspects the
 * globally collected list of unwanted exceptions. Each passing step appends a line to the shared
 * StringBuilder that HealthCheck returns. A failing step throws instead, so the caller gets an
 * exception rather than a message.
 */
using NetOpenX.Rest.Core.Helper;
using NetOpenX50;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using NetOpenX.Rest.Utils;

namespace NetOpenX.Rest.Dorlevel
{
	public class HealthCheckBll
	{
		private StringBuilder _HealthCheckResultMessage;

		public HealthCheckBll()
		{
			_HealthCheckResultMessage = new StringBuilder();
		}

		public string HealthCheck()
		{
			// KernelCheck runs first; if it throws, the error list is never checked.
			KernelCheck();
			GlobalErrorListCheck();
			return _HealthCheckResultMessage.ToString();
		}


		private void GlobalErrorListCheck()
		{
			List<UnWantedException> GlobalErrors = ErrorHelper.GetCatchedUnWantedExceptionList();
			if (GlobalErrors.Count == 0)
			{
				_HealthCheckResultMessage.AppendLine($"Genel hatalar listesi kontrol edildi. Hata sayısı: {GlobalErrors.Count}");
				return;
			}

			StringBuilder detail = new StringBuilder();
			foreach (UnWantedException item in GlobalErrors)
			{
				detail.AppendLine($"Genel hatalar listesinde \"{item.UnWantedExceptionType.Message}\" hatası tespit edilmiştir. Hata tarihi:{item.CatchedDate.ToString()}");
			}

			// All collected errors go into one exception message, with one detail line for each
			// error.
			throw new Exception($"{GlobalErrors.Count} adet genel hata tespit edilmiştir. Genel hata detayları : " + Environment.NewLine + detail.ToString());
		}

		private void KernelCheck()
		{
			Kernel curKernel = null;
			try
			{
				curKernel = new Kernel();
				string version = curKernel.Version;
				_HealthCheckResultMessage.AppendLine("NetOpenX Kernel oluşturuldu. Versiyon: " + version);
				return;
			}
			catch (Exception ex)
			{
				throw new Exception("NetOpenX Kernel oluşturma işleminde hata", ex);
			}
			finally
			{
				// curKernel stays null if the constructor threw, so cleanup runs only for a
				// created kernel. FreeDorlevelLibrary is called before the COM reference is
				// released.
				if (curKernel.isAssigned())
				{
					curKernel.FreeDorlevelLibrary();
					Marshal.ReleaseComObject(curKernel);
					curKernel = null;
				}
			}
		}
	}
}
