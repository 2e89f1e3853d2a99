/*
 * Exposes an object's typed attribute arrays through the COM-style IPMSDataAttributeReadAccess
 * interface by casting the wrapped object to IDataAttributeReadAccess on each call and copying one
 * of its array properties into a caller-supplied buffer. Every getter has the same shape: zero
 * both out counts, optionally log entry, fetch the array, copy at most nrOfElements items, and
 * report the number copied and the number available. Any exception is caught, passed through
 * ComUtils.ParseException, logged on exit when logging is on, and then rethrown. getBulkData and
 * getDataObject hand back one interface pointer per element for the requested riid, while the
 * other getters copy strings or numbers with Array.Copy. The class keeps no state besides the
 * wrapped object, so the getters can be called in any order and any number of times.
 */
using System;

using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet
{
  namespace ComWrapper.DataAccess.DataObject
  {
    /// <summary>
    ///  read interface of attributes providing a Bulk Data Attribute
    /// </summary>
    class IPMSDataAttributeReadAccessImpl : Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess
    {
      /// <summary>
      /// Stores the object without checking it, so a null object or one that lacks the interface is
      /// accepted here and only shows up as an exception once a getter runs.
      /// </summary>
      public IPMSDataAttributeReadAccessImpl(object passedObject)
      {
        pureInnerObject = passedObject;
      }

      /// <summary>
      /// The wrapped object, assigned only by the constructor and read by every getter, both
      /// through the cast below and directly when the failure message is built.
      /// </summary>
      object pureInnerObject;
      /// <summary>
      /// Uses an as-cast on every access, so it yields null instead of throwing when the wrapped
      /// object does not implement the interface; each getter reads it twice, once for the null
      /// test and once to fetch the array.
      /// </summary>
      private Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess IDataAttributeReadAccessRef
      {
        get
        {
          return pureInnerObject as Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataAttributeReadAccess;
        }
      }

      #region IPMSDataAttributeReadAccess Members

      /// <summary>
      /// Fills ppIBulkData with up to nrOfElements interface pointers, one per element of the
      /// wrapped object's BulkData array, each obtained for the interface given by riid. It then
      /// reports how many were written and how many exist, so a caller can size a second call from
      /// the first one.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getBulkData(int nrOfElements, ref Guid riid, IntPtr[] ppIBulkData, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        // Both counts are set before the try block so that every path leaves them defined, and the
        // compiler needs them assigned before the normal return after the try.
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        // The logging switch is read once and held, so entry and exit logging for this call follow
        // the same decision.
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getBulkData");
          }

          // Runs before the null checks and before the copy, so its effect on ppIBulkData also
          // applies on every failure path below.
          Framework.ComUtils.ZeroIntPtrArray(ppIBulkData);
          if (IDataAttributeReadAccessRef != null)
          {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.Bulk.IBulkData[] bulkArray = null;

            bulkArray = IDataAttributeReadAccessRef.BulkData;

            // A null array means the attribute has no bulk data and raises NotPresentException,
            // whereas an empty array is not an error and returns with both counts at zero.
            if (bulkArray == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // Caps the copy at whichever is smaller. For example, nrOfElements 5 with 8 elements
            // copies 5 and reports 5 and 8, while nrOfElements 10 with 3 elements copies 3 and
            // reports 3 and 3.
            int nrToCopy = Math.Min(nrOfElements, bulkArray.Length);

            for (int iCnt = 0; iCnt < nrToCopy; iCnt++)
            {
              // iPtr starts at IntPtr.Zero, so the slot is stored as zero if the helper leaves the
              // ref argument unchanged.
              IntPtr iPtr = IntPtr.Zero;
              Framework.ComUtils.returnPureAsRequestedCOMInterface(bulkArray[iCnt], riid, ref iPtr);
              // ppIBulkData must hold at least nrToCopy slots; a shorter array makes the indexer
              // throw IndexOutOfRangeException, which the catch below handles, and slots already
              // written keep their pointers.
              ppIBulkData[iCnt] = iPtr;
            }
            pActualPMSNrElements = nrToCopy;
            // pMaxPMSNrElements is the full length even when fewer were copied, which tells the
            // caller that the buffer was too small.
            pMaxPMSNrElements = bulkArray.Length;
          }
          else
          {
            // Reached when the wrapped object lacks the interface. If the wrapped object is null,
            // GetType itself throws NullReferenceException instead, and that is caught the same
            // way.
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          // Every exception from the body, including the NotPresentException and FailException
          // thrown above, is converted by ParseException, and the converted object is the one that
          // gets logged and rethrown.
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            // Exit logging sits in finally and receives the converted exception, or null on
            // success, so each logged entry is paired with an exit record.
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getBulkData", currentException);
          }
        }
        // Rethrowing only after the finally block ensures that the exit log is written before the
        // exception reaches the COM caller.
        if (currentException != null) throw currentException;

      }

      /// <summary>
      /// Works like getBulkData but reads the DataObject array and writes one pointer per
      /// IDataObject into ppIDataObject, with the same capping and count rules.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getDataObject(int nrOfElements, ref Guid riid, IntPtr[] ppIDataObject, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getDataObject");
          }

          // As in getBulkData, this runs ahead of every check, so its effect on ppIDataObject
          // holds on the failure paths too.
          Framework.ComUtils.ZeroIntPtrArray(ppIDataObject);
          if (IDataAttributeReadAccessRef != null)
          {
            Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject.IDataObject[] attrArray = null;

            attrArray = IDataAttributeReadAccessRef.DataObject;

            // A null DataObject array raises NotPresentException, while an empty array returns
            // with both counts at zero.
            if (attrArray == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // Example: nrOfElements 2 with 6 data objects writes two pointers and reports 2 and 6.
            int nrToCopy = Math.Min(nrOfElements, attrArray.Length);

            for (int iCnt = 0; iCnt < nrToCopy; iCnt++)
            {
              IntPtr iPtr = IntPtr.Zero;
              // Each element is converted separately for riid, so every slot written holds a
              // pointer for the same requested interface.
              Framework.ComUtils.returnPureAsRequestedCOMInterface(attrArray[iCnt], riid, ref iPtr);
              ppIDataObject[iCnt] = iPtr;
            }
            pActualPMSNrElements = nrToCopy;
            pMaxPMSNrElements = attrArray.Length;
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getDataObject", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// Copies the DataROID strings into pBuffer. No interface conversion takes place and no riid
      /// is taken, and pBuffer is not cleared first, so slots past the copied range keep whatever
      /// the caller put there.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getDataROID(int nrOfElements, string[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getDataROID");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            string[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.DataROID;

            if (readAccessData == null)
            {
              // Only a null array is reported as not present; an empty array gives nrToCopy 0 and
              // counts of 0 and 0.
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            // When pBuffer is null nothing is copied and both counts stay zero, even if data
            // exists, and no exception is raised.
            if (pBuffer != null)
            {
              // Array.Copy throws ArgumentException when pBuffer has fewer than nrToCopy slots,
              // and ArgumentOutOfRangeException when nrOfElements is negative; both are caught
              // below.
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              // Both counts are set only after the copy succeeds, so a copy that throws leaves
              // them at zero.
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getDataROID", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// Same flow as getDataROID but reads the String property; the string references are copied
      /// into pBuffer, and slots beyond nrToCopy are left untouched.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getString(int nrOfElements, string[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getString");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            string[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.String;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // Example: nrOfElements 4 with 2 strings copies 2 and reports 2 and 2.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            // A null pBuffer skips the copy and leaves both counts at zero.
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getString", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// Copies the Double array into pBuffer; the element type matches on both sides, so the
      /// values are copied unchanged.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getDouble(int nrOfElements, double[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getDouble");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            double[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.Double;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // Example: nrOfElements 3 with 7 values copies the first 3 and reports 3 and 7.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getDouble", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// The float getter reads the Single property; float and Single are the same 32-bit type, so
      /// Array.Copy needs no conversion.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getFloat(int nrOfElements, float[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getFloat");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            float[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.Single;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // As in the other value getters, pMaxPMSNrElements reports the full Single array
            // length even when pBuffer received fewer values.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getFloat", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// The hyper getter maps to the 64-bit Int64 property, so here hyper means a 64-bit signed
      /// value.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getHyper(int nrOfElements, Int64[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getHyper");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            Int64[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.Int64;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // Example: nrOfElements 0 copies nothing but still reports the full length as the
            // maximum, which lets a caller ask for the size without receiving any data.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getHyper", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// The unsigned-long getter reads the 32-bit UInt32 property, so long here means 32 bits, not
      /// the 64 bits of Int64 used by getHyper.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getUnsignedLong(int nrOfElements, uint[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getUnsignedLong");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            UInt32[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.UInt32;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // As in every getter, nrOfElements only caps the copy and never grows it past the
            // UInt32 array length.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getUnsignedLong", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// The long getter reads the 32-bit signed Int32 property, so long and hyper differ in width:
      /// 32 bits here against 64 bits in getHyper.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getLong(int nrOfElements, int[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getLong");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            Int32[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.Int32;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // Example: nrOfElements 1 with 4 values copies only the first value and reports 1 and
            // 4.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getLong", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// The unsigned-short getter reads the 16-bit UInt16 property; the buffer is ushort, which is
      /// the same type, so values pass through unchanged.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getUnsignedShort(int nrOfElements, ushort[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getUnsignedShort");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            UInt16[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.UInt16;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // The same capping applies as elsewhere: nrToCopy is the smaller of the request and
            // the UInt16 array length.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getUnsignedShort", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// The short getter reads the 16-bit signed Int16 property and copies it unchanged into the
      /// short buffer.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getShort(int nrOfElements, short[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getShort");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            Int16[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.Int16;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // As in the other value getters, nrToCopy never exceeds the Int16 array length,
            // however large nrOfElements is.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getShort", currentException);
          }
        }
        if (currentException != null) throw currentException;
      }

      /// <summary>
      /// The byte getter copies the Byte array; like the other value getters, it does not clear
      /// pBuffer and keeps slots past the copied count as the caller left them.
      /// </summary>
      void Ipms.DataAccess.DataObject.IPMSDataAttributeReadAccess.getByte(int nrOfElements, byte[] pBuffer, out int pActualPMSNrElements, out int pMaxPMSNrElements)
      {
        pActualPMSNrElements = 0;
        pMaxPMSNrElements = 0;

        Exception currentException = null;
        bool doLogging = Framework.ComUtils.EntryExitLogging("IPMSDataAttributeReadAccess");
        try
        {
          if (doLogging)
          {
            Framework.ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getByte");
          }

          if (IDataAttributeReadAccessRef != null)
          {
            Byte[] readAccessData = null;
            readAccessData = IDataAttributeReadAccessRef.Byte;

            if (readAccessData == null)
            {
              throw new Zentevik.EvvaVex.Public.Exceptions.NotPresentException();
            }

            // Example: nrOfElements 16 with 10 bytes copies all 10 and reports 10 and 10.
            int nrToCopy = Math.Min(nrOfElements, readAccessData.Length);
            if (pBuffer != null)
            {
              Array.Copy(readAccessData, pBuffer, nrToCopy);
              pActualPMSNrElements = nrToCopy;
              pMaxPMSNrElements = readAccessData.Length;
            }
          }
          else
          {
            throw new Zentevik.EvvaVex.Public.Exceptions.FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataAttributeReadAccessRef or IPMSDataAttributeReadAccessRef");
          }
        }
        catch (Exception E)
        {
          currentException = Framework.ComUtils.ParseException(E);
        }
        finally
        {
          if (doLogging)
          {
            Framework.ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataAttributeReadAccess.getByte", currentException);
          }
        }
        // As in every getter, the converted exception is rethrown only after exit logging has run,
        // and the out counts keep the values they held when the failure occurred.
        if (currentException != null) throw currentException;
      }

      #endregion
    }
  }
}
