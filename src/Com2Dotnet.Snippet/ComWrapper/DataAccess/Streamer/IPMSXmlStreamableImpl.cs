/*
 * Lets COM callers obtain an inner IXmlStreamable object's XML as a COM sequential stream.
 * toXmlStream gets a .NET Stream from the inner object and wraps it in
 * StreamToByteOutputStreamConverter. It then hands the wrapper back through
 * ComUtils.returnPureAsRequestedCOMInterface as the interface named by riid1, with the usual
 * entry/exit logging and deferred rethrow.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Streamer;
using Zentevik.EvvaVex.Private.Base.Utilities.IO;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Streamer;
namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Streamer
{
	internal class IPMSXmlStreamableImpl : IPMSXmlStreamable
	{
		private object pureInnerObject;

		public IPMSXmlStreamableImpl(object passedObject)
		{
			pureInnerObject = passedObject;
		}

		private IXmlStreamable IXmlStreamableRef => pureInnerObject as IXmlStreamable;

		void IPMSXmlStreamable.toXmlStream(ref Guid riid1, out System.IntPtr ppIPMSSequentialStream)
		{
			// Starts as a null pointer so the caller gets IntPtr.Zero when the call fails.
			ppIPMSSequentialStream = System.IntPtr.Zero;
			Exception ex = null;
			var logging = ComUtils.EntryExitLogging("IPMSXmlStreamable");
			try
			{
				if (logging)
				{
					ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSXmlStreamable.toXmlStream");
				}
				object sequentialStream = null;
				if (IXmlStreamableRef != null)
				{
					Stream xmlStream = IXmlStreamableRef.ToXmlStream();
					sequentialStream = new StreamToByteOutputStreamConverter(xmlStream);
				}
				else
				{
					throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IXmlStreamableRef");
				}
				// Runs only after the converter exists, since the else branch throws before
				// reaching it.
				ComUtils.returnPureAsRequestedCOMInterface(sequentialStream, riid1, ref ppIPMSSequentialStream);
			}
			catch (Exception e)
			{
				ex = ComUtils.ParseException(e);
			}
			finally
			{
				if (logging)
				{
					ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSXmlStreamable.toXmlStream", ex);
				}
			}
			if (ex != null)
			{
				throw ex;
			}
		}
	}
}
