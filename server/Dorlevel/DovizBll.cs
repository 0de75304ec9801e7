/*
 * Reads a page of currency rows and their total in one batch and maps each row to ForExs. It
 * returns either that page or a DataReadError result carrying the exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NetOpenX.Rest.Core.DB;
using NetOpenX.Rest.Core.Helper;
using NetOpenX.Rest.Core.Models;
using NetOpenX.Rest.Core.Models.DTO;
using NetOpenX.Rest.Model.NetOpenX;
using NetOpenX.Rest.Utils;
using static NetOpenX.Rest.Dorlevel.Helpers.ModelExtentions;

namespace NetOpenX.Rest.Dorlevel
{
    /// <summary>
    /// Currencies, read from the currency table.
    /// </summary>
    public class DovizBll : BaseBll<ForExs>, IBaseBll<ForExs>
    {
        public DovizBll(TaskParams prms) : base(prms)
        {
        }

        public TSelectData<ForExs> GetInternal()
        {
            Conn conn = null;
            try
            {
                conn = GetConnection();
                // Generating fills LastCountQuery and LastQuery, which the next line reads, so
                // this call must come first.
                Query.GenerateSelectQuery(typeof(ForExs), "");
                // The count query goes first, so table 0 holds the total and table 1 holds the
                // page.
                DataSet ds = conn.ReadDataAsDS(Query.LastCountQuery + ";" + Query.LastQuery);
                int totalCount = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                List<ForExs> data = new List<ForExs>();
                // When the batch returns no second table, the page stays empty while the total is
                // still reported.
                if (ds.Tables.Count > 1)
                {
                    foreach (DataRow row in ds.Tables[1].Rows)
                    {
                        ForExs item = new ForExs();
                        item.ToJson(row);
                        data.Add(item);
                    }
                }
                return new TSelectData<ForExs>(data, Query.qpm, totalCount);
            }
            catch (Exception ex)
            {
                return new TSelectData<ForExs>(ErrorHelper.ErrorCode.DataReadError, ex);
            }
            finally
            {
                // conn stays null when GetConnection throws, hence the check before disposing.
                if (conn.isAssigned())
                    conn.Dispose();
            }
        }
    }
}
