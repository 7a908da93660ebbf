/*
 * Static helpers that run a delegate inside try/catch (and optionally finally). Each helper that
 * catches builds an ExceptionDesc, passes it to WriteException, then hands the exception to the
 * caller's catch delegate, so it is swallowed unless that delegate rethrows. WriteException keeps
 * descriptions only while StoreExceptionInfos is true. Every read and write of the stored list
 * locks on that list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace Base
{
    /// <summary>
    /// One caught exception: its raw message, its stack trace (empty for some network labels), the
    /// time it was caught and the caller's context label.
    /// </summary>
    public class ExceptionDesc
    {
        public string InternalMessage;
        public string StackTrace;
        public DateTime MyDateTime;
        public string HighLevelMessage;

        public ExceptionDesc(string a_internalMessage, string a_stackTrace, DateTime a_dateTime, string a_highLevelMessage)
        {
            InternalMessage = a_internalMessage;
            StackTrace = a_stackTrace;
            MyDateTime = a_dateTime;
            HighLevelMessage = a_highLevelMessage;
        }
    }

    //this is a static class
    public static class ExceptionHandler
    {
        /// <summary>
        /// Shared by all helpers. Every access takes a lock on this list.
        /// </summary>
        private static List<ExceptionDesc> ms_exceptions = new List<ExceptionDesc>();

        /// <summary>
        /// False by default, so nothing is recorded until a caller turns it on.
        /// </summary>
        private static bool ms_storeExceptionInfos = false;

        public delegate void TRY();
        public delegate bool TRY_BOOL();
        public delegate object TRY_OBJECT();

        public delegate void CATCH(Exception a_x);
        public delegate void CATCH_FILE_NOT_FOUND_EXCEPTION(FileNotFoundException a_x);
        public delegate void CATCH_GAMER_PRIVILEGE_EXCEPTION(GamerPrivilegeException a_x);
        public delegate void FINALLY();

        static public void WriteException(ExceptionDesc a_exceptionDesc)
        {
            if (ExceptionHandler.StoreExceptionInfos == true)
            {
                lock (ms_exceptions)
                {
                    ms_exceptions.Add(a_exceptionDesc);
                }
            }
        }

        static public void TRY_CATCH(TRY a_try, CATCH a_catch, string a_highLevelMessage)
        {
            try
            {
                a_try();
            }
            catch (Exception ex)
            {
                // For these two labels, or this exact exception message, the stack trace is stored
                // as an empty string and only the label carries the context.
                if ((a_highLevelMessage == "Network.SendSome") || (ex.Message == "Network.SendSome twin exception") || (a_highLevelMessage == "Network.OnSessionConnected"))
                {
                    //high level message used only => stacktrace not usefull
                    ExceptionHandler.WriteException(new ExceptionDesc(ex.Message, "", DateTime.Now, a_highLevelMessage));
                }
                else
                {
                    ExceptionHandler.WriteException(new ExceptionDesc(ex.Message, ex.StackTrace, DateTime.Now, a_highLevelMessage));
                }
                // The catch delegate runs after recording. If it throws, that exception leaves
                // TRY_CATCH.
                a_catch(ex);
            }
        }

        static public void TRY_CATCH_FINALLY(TRY a_try, CATCH a_catch, FINALLY a_finally, string a_highLevelMessage)
        {
            try
            {
                try
                {
                    a_try();
                }
                catch (Exception ex)
                {
                    ExceptionHandler.WriteException(new ExceptionDesc(ex.Message, ex.StackTrace, DateTime.Now, a_highLevelMessage));
                    a_catch(ex);
                }
            }
            finally
            {
                // This runs after a normal finish, after a handled exception, and also when
                // a_catch itself throws.
                a_finally();
            }
        }

        /// <summary>
        /// Nothing is recorded here. An exception from a_try propagates once a_finally has run.
        /// </summary>
        static public void TRY_FINALLY(TRY a_try, FINALLY a_finally)
        {
            try
            {
                a_try();
            }
            finally
            {
                a_finally();
            }
        }

        static public object TRY_OBJECT_CATCH(TRY_OBJECT a_try, CATCH a_catch, string a_highLevelMessage)
        {
            try
            {
                return a_try();
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(new ExceptionDesc(ex.Message, ex.StackTrace, DateTime.Now, a_highLevelMessage));
                a_catch(ex);
                // A failure returns null, which cannot be told apart from a_try returning null
                // itself.
                return null;
            }
        }

        static public bool TRY_BOOL_CATCH(TRY_BOOL a_try, CATCH a_catch, string a_highLevelMessage)
        {
            try
            {
                return a_try();
            }
            catch (Exception ex)
            {
                ExceptionHandler.WriteException(new ExceptionDesc(ex.Message, ex.StackTrace, DateTime.Now, a_highLevelMessage));
                a_catch(ex);
                // A failure returns false, the same value a_try may return on success.
                return false;
            }
        }


        /// <summary>
        /// Only FileNotFoundException is caught and recorded. Other exceptions propagate
        /// unrecorded.
        /// </summary>
        static public void TRY_CATCH_FILE_NOT_FOUND_EXCEPTION(TRY a_try, CATCH_FILE_NOT_FOUND_EXCEPTION a_catch, string a_highLevelMessage)
        {
            try
            {
                a_try();
            }
            catch (FileNotFoundException ex)
            {
                ExceptionHandler.WriteException(new ExceptionDesc(ex.Message, ex.StackTrace, DateTime.Now, a_highLevelMessage));
                a_catch(ex);
            }
        }

        /// <summary>
        /// Only GamerPrivilegeException is caught and recorded. Other exceptions propagate
        /// unrecorded.
        /// </summary>
        static public void TRY_CATCH_GAMER_PRIVILEGE_EXCEPTION(TRY a_try, CATCH_GAMER_PRIVILEGE_EXCEPTION a_catch, string a_highLevelMessage)
        {
            try
            {
                a_try();
            }
            catch (GamerPrivilegeException ex)
            {
                ExceptionHandler.WriteException(new ExceptionDesc(ex.Message, ex.StackTrace, DateTime.Now, a_highLevelMessage));
                a_catch(ex);
            }
        }

        /// <summary>
        /// Turning this off stops new recording but keeps entries already stored.
        /// </summary>
        static public bool StoreExceptionInfos
        {
            get { return ms_storeExceptionInfos; }
            set { ms_storeExceptionInfos = value; }
        }

        /// <summary>
        /// Copies are made under the lock as new ExceptionDesc objects. Changes to the returned
        /// list or its items do not affect the stored ones.
        /// </summary>
        static public List<ExceptionDesc> CopyExceptionDescs()
        {
            List<ExceptionDesc> retList = new List<ExceptionDesc>();
            lock (ms_exceptions)
            {
                foreach (ExceptionDesc ex in ms_exceptions)
                {
                    retList.Add(new ExceptionDesc(ex.InternalMessage, ex.StackTrace, ex.MyDateTime, ex.HighLevelMessage));
                }
            }
            return retList;
        }

        static public int GetExceptionsNumber()
        {
            int ret = 0;
            lock (ms_exceptions)
            {
                ret = ms_exceptions.Count;
            }

            return ret;
        }

    }
}
