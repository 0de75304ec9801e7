using System;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Helper;

namespace NetOpenX.Rest.Core.Models.DTO
{
    /// <summary>
    /// The answer of a business call: the data, or the error's code and description.
    /// </summary>
    public class TResult<T>
    {
        public TResult()
        {
            IsSuccessful = true;
        }

        public TResult(T data, RequestParamManager qpm = null) : this()
        {
            Data = data;
        }

        /// <summary>
        /// A failed call; the exception is handed to ErrorHelper's list of caught errors.
        /// </summary>
        public TResult(ErrorHelper.ErrorCode code, Exception ex)
        {
            IsSuccessful = false;
            ErrorCode = ((int)code).ToString();
            ErrorDesc = ex != null ? ex.Message : code.Describe();
            if (ex != null)
                ErrorHelper.AddErrortoList(ex);
        }

        public bool IsSuccessful { get; set; }

        public T Data { get; set; }

        public string ErrorCode { get; set; }

        public string ErrorDesc { get; set; }
    }
}
