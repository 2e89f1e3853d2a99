/*
 * Exposes a wrapped COM object's data-dictionary identity and its dictionary through the .NET
 * IGetDataDictionary interface. Every getter follows the same shape. It reads the logging switch,
 * calls the COM interface inside a try, and converts any failure with ComUtils.ParseException. It
 * writes the exit log in finally and only then rethrows the converted exception. The three
 * identity properties each make their own full getDataDictionaryId call and keep one of its three
 * out values, so reading all three costs three COM calls. Dictionary receives a raw interface
 * pointer and wraps it with PureDotnetWrapperFactory. It then passes the pointer to
 * ComUtils.Release whether or not the wrap succeeded.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.InformationModels
{
	internal class IGetDataDictionaryImpl : IGetDataDictionary
	{
		private object comExternObject;

		/// <summary>
		/// The cast runs on every access. If the object does not implement IPMSGetDataDictionary,
		/// this yields null, and the call inside the try throws a NullReferenceException, which
		/// goes through ParseException like any other failure.
		/// </summary>
		private IPMSGetDataDictionary IPMSGetDataDictionaryRef => comExternObject as IPMSGetDataDictionary;

	    public IGetDataDictionaryImpl(object passedObject)
        {
            comExternObject = passedObject;
        }

		string IGetDataDictionary.DataDictionaryIdVersion
		{
            get
            {

                // The COM call fills all three out slots, so all three locals are declared even
                // though this getter returns only the version.
                string strVersion = "";
                string strIssuer = "";
                string strModality = "";
                Exception ex = null;
                // The switch is read once per call, so the entry and exit logs are either both
                // written or both skipped.
                bool entryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdVersion");
                    // On success, strVersion holds the value from the COM object; the empty-string
                    // defaults matter only on paths that throw.
                    this.IPMSGetDataDictionaryRef.getDataDictionaryId(out strVersion, out strIssuer, out strModality);
                }
                catch (Exception ee)
                {
                    // The exception is stored rather than thrown so that finally can pass it to
                    // LogExit before it leaves the getter.
                    ex = ComUtils.ParseException(ee);
                }
                finally
                {
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdVersion", ex);
                }
                // What is thrown is whatever ParseException returned, not necessarily the original
                // exception object.
                if (ex != null)
                    throw ex;
                return strVersion;  
            }
        }

		string IGetDataDictionary.DataDictionaryIdIssuer
		{
            get
            {
                Exception ex = null;
                string strVersion = "";
                string strIssuer = "";
                string strModality = "";
                bool entryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdIssuer");
                    // This is the same identity call as DataDictionaryIdVersion; only the issuer
                    // slot is returned.
                    this.IPMSGetDataDictionaryRef.getDataDictionaryId(out strVersion, out strIssuer, out strModality);
                }
                catch (Exception ee)
                {
                    ex = ComUtils.ParseException(ee);
                }
                finally
                {
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdIssuer", ex);
                }
                if (ex != null)
                    throw ex;
                return strIssuer;  
            }
        }

		string IGetDataDictionary.DataDictionaryIdModality
		{
            get
            {
                Exception ex = null;
                string strVersion = "";
                string strIssuer = "";
                string strModality = "";
                bool entryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdModality");
                    // This is the same identity call again; only the modality slot is returned.
                    this.IPMSGetDataDictionaryRef.getDataDictionaryId(out strVersion, out strIssuer, out strModality);
                }
                catch (Exception ee)
                {
                    ex = ComUtils.ParseException(ee);
                }
                finally
                {
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.DataDictionaryIdModality", ex);
                }
                if (ex != null)
                    throw ex;
                return strModality;  
            }
        }

		IDataDictionary IGetDataDictionary.Dictionary
		{
            get
            {
                Exception ex = null;
                IDataDictionary iDataDictionary = null;
                // The pointer starts at IntPtr.Zero, so if getDictionary throws before assigning
                // it, finally passes zero to Release.
                IntPtr pUnkDataDictionary = IntPtr.Zero;

                bool entryExitLogging = ComUtils.EntryExitLogging("IGetDataDictionary");
                try
                {
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.Dictionary");

                    // The interface is requested by its GUID, and the resulting pointer comes back
                    // through the ref argument.
                    this.IPMSGetDataDictionaryRef.getDictionary(ref ComUtils.IPMSDataDictionaryGuid, ref pUnkDataDictionary);
                    // The pointer is wrapped as a "CPMSDataDictionary". If the wrapper is not an
                    // IDataDictionary, the `as` cast gives null and the getter returns null
                    // without an error.
                    iDataDictionary = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pUnkDataDictionary, "CPMSDataDictionary") as IDataDictionary;
                }
                catch (Exception ee)
                {
                    ex = ComUtils.ParseException(ee);
                }
                finally
                {
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IGetDataDictionary.Dictionary", ex);
                    // Release runs on both the success and failure paths, after the wrapper has
                    // already been built from the pointer.
                    ComUtils.Release(pUnkDataDictionary);
                }
                if (ex != null)
                    throw ex;
                return iDataDictionary;  
            }
        }
	}
}
