/*
 * Reads licence information for a key through a new Kernel COM object created for this call only.
 * The finally block frees the kernel library and releases the COM object on both success and
 * failure.
 */
using System;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Utils;
using NetOpenX50;
using System.Runtime.InteropServices;

namespace NetOpenX.Rest.Dorlevel
{
    public class PublicBll
    {
        public TResult<string> GetLicInfo(string KeyInfo)
        {
            Kernel nk = null;
            try
            {
                nk = new KernelClass();

                var data = nk.GetLicInfo(KeyInfo);
                return new TResult<string>() { IsSuccessful = true, Data = data };
            }
            catch (Exception exp)
            {
                return new TResult<string>(ErrorHelper.ErrorCode.NETOPENCOMERROR, exp);
            }
            finally
            {
                // The check lets the cleanup run only when the kernel was created, for example not
                // when the KernelClass constructor threw.
                if(nk.isAssigned())
                {
                    nk.FreeDorlevelLibrary();
                    Marshal.ReleaseComObject(nk);
                    nk = null;
                }
            }
        }
    }
}
