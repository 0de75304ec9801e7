/*
 * Adds paging to a result: a list page, the request's limit and offset, and the unpaged row total.
 */
using System;
using System.Collections.Generic;
using NetOpenX.Rest.Core.BLL;
using NetOpenX.Rest.Core.Helper;

namespace NetOpenX.Rest.Core.Models.DTO
{
    /// <summary>
    /// A page of a list with the list's total count.
    /// </summary>
    public class TSelectData<T> : TResult<List<T>>
    {
        public TSelectData(List<T> data, RequestParamManager qpm, int totalCount) : base(data, qpm)
        {
            TotalCount = totalCount;
            Limit = qpm.Limit;
            Offset = qpm.Offset;
        }

        /// <summary>
        /// The error form leaves TotalCount and Offset at 0 and Limit null.
        /// </summary>
        public TSelectData(ErrorHelper.ErrorCode code, Exception ex) : base(code, ex)
        {
        }

        public int TotalCount { get; set; }

        public int? Limit { get; set; }

        public int Offset { get; set; }
    }
}
