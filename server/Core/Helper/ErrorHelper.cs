using NetOpenX.Rest.Core.Models.OAuth;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetOpenX.Rest.Core.Helper
{
    /// <summary>
    /// Static store of caught exceptions plus a fixed list of message fragments that mark an error
    /// as serious; entries are only ever added, never removed.
    /// </summary>
    public static class ErrorHelper
    {
        /// <summary>
        /// Created lazily by ErrorList; read it through that property, never directly, or it may
        /// still be null.
        /// </summary>
        private static List<UnWantedException> fErrorList;
        public static List<UnWantedException> ErrorList
        {
            get
            {
                if (fErrorList == null)
                {
                    lock (lockMe)
                    {
                        // Second null check inside the lock so two threads racing past the outer
                        // check create only one list.
                        if (fErrorList == null)
                            fErrorList = new List<UnWantedException>();
                    }
                }
                return fErrorList;
            }
        }
        private static object lockMe = new object();
        /// <summary>
        /// Entries here set only Message, so matching in GetCatchedUnWantedExceptionList happens
        /// through the message search on the exception chain.
        /// </summary>
        private static List<UnWantedExceptionType> fUnWantedExceptionCheckList = new List<UnWantedExceptionType>()
        {
            new UnWantedExceptionType(){Message="Not enough storage"},
            new UnWantedExceptionType(){Message="Not enough memory"},
            new UnWantedExceptionType(){Message="Catastrophic failure"}
        };
        /// <summary>
        /// Wraps the exception with the local time it was recorded and appends it under the lock,
        /// since requests record errors from several threads; a null exception is stored as given.
        /// </summary>
        public static void AddErrortoList(Exception ex)
        {
            UnWantedException error = new UnWantedException();
            error.CatchedException = ex;
            error.CatchedDate = DateTime.Now;
            lock (lockMe)
                ErrorList.Add(error);
        }
        /// <summary>
        /// Returns a new list of stored entries that match a check-list entry, tagging each match
        /// with the first entry that fits; entries with no match are left out. The entries are
        /// copied under the lock first, so errors recorded meanwhile do not break the walk.
        /// </summary>
        public static List<UnWantedException> GetCatchedUnWantedExceptionList()
        {
            List<UnWantedException> CatchedUnWantedExceptionList = new List<UnWantedException>();
            UnWantedException[] errors;
            lock (lockMe)
                errors = ErrorList.ToArray();
            foreach (UnWantedException tmpError in errors)
            {
                // FirstOrDefault stops at the first match, so check-list order decides which type
                // gets attached when several match.
                UnWantedExceptionType UnWantedExceptionType = fUnWantedExceptionCheckList.FirstOrDefault(y => (y.ExceptionType != null && y.ExceptionType == tmpError.GetType()) || AnyContainsMessageOnStack(tmpError.CatchedException, y.Message));

                if (UnWantedExceptionType != null)
                {
                    tmpError.UnWantedExceptionType = UnWantedExceptionType;
                    CatchedUnWantedExceptionList.Add(tmpError);
                }
            }
            return CatchedUnWantedExceptionList;
        }

        /// <summary>
        /// Case-insensitive substring search on the message, walking InnerException links until a
        /// match or the end of the chain.
        /// </summary>
        private static bool AnyContainsMessageOnStack(Exception catchedException, string message)
        {
            // Comparing after ToUpper on both sides makes "not enough memory" match "Not enough
            // memory".
            if (catchedException.Message.ToUpper().Contains(message.ToUpper()))
                return true;
            else if (catchedException.InnerException != null)
            {
                return AnyContainsMessageOnStack(catchedException.InnerException, message);
            }
            return false;
        }

        /// <summary>
        /// Values with no case here, such as ErrorCode.Exception, fall through to the default text.
        /// </summary>
        public static string Describe(this ErrorCode code)
        {
            switch (code)
            {
                case ErrorCode.EmptyData: return "Data is empty.";
                case ErrorCode.NotImplemented: return "Not Implemented."; 
                case ErrorCode.AddedToTransactionList: return "Added Transaction List.";
                default: return "UnDefined Error.";
            }
        }
        public enum ErrorCode
        {
            /// <summary>
            /// Numbers are explicit, so renumbering changes the value seen by anything that stores
            /// or compares the raw code.
            /// </summary>
            AddedToTransactionList = 50, EmptyData = 101, Exception = 102, NotImplemented = 103,
            DataReadError = 104, DorlevelDeleteItemError = 105, DorlevelError = 106, DorlevelException = 107,
            DorlevelInsertItemError = 108, DorlevelUpdateItemError = 109, Dorlevel_ForeignTradeExpenseStatement_Kayit_Hata = 110,
            ExceptionThrown = 111, FunctionNotImplemented = 112, GeneralException = 113, Index_Dongu_Prg_Fonksiyonu = 114,
            JO001 = 115, Kayit_Silme_Hata = 116, NETOPENCOMERROR = 117, UnexpectedServerError = 118, Unknown = 119
        }
    }
}
