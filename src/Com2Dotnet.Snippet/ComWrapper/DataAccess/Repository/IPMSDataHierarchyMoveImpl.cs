/*
 * Bridges the COM method moveObjects to IDataHierarchyMove.MoveObjects on a wrapped .NET object,
 * moving an ordered collection of objects under a persistent parent. Unlike the void adapters, it
 * reports failure as an integer result rather than by throwing. Exceptions are converted by
 * ComUtils.ParseException and logged on exit, and their COMException ErrorCode is returned;
 * success returns 0. The output collection is converted to the COM interface requested by riid3
 * both on success and when MoveObjects throws OutAlreadyPresentException.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Repository;
using Zentevik.EvvaVex.Public.Exceptions;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Repository;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.ComWrapper.DataAccess.Repository
{
    internal class IPMSDataHierarchyMoveImpl : IPMSDataHierarchyMove
    {
        private object pureInnerObject;

        public IPMSDataHierarchyMoveImpl(object passedObject)
        {
            pureInnerObject = passedObject;
        }

        private IDataHierarchyMove IDataHierarchyMoveRef => pureInnerObject as IDataHierarchyMove;

        int IPMSDataHierarchyMove.moveObjects(ref Guid riid1, IntPtr pIPersistentParentObject, ref Guid riid2, IntPtr pIOrderedCollectionIn, ref Guid riid3, out IntPtr pIOrderedCollectionOut)
        {
            // The out pointer starts as IntPtr.Zero, so failure paths that never reach
            // returnPureAsRequestedCOMInterface leave the caller a null pointer.
            pIOrderedCollectionOut = IntPtr.Zero;
            int retval = (int)ResultCodes.FailException;
            object resultPMSOrderedCollection = null;
            Exception lastException = null;
            bool entryExitLogFlag = ComUtils.EntryExitLogging("IPMSDataHierarchyMove");
            try
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IPMSDataHierarchyMove.moveObjects");
                }
                // Only riid1 and riid2 are checked up front; riid3 is instead handed to
                // returnPureAsRequestedCOMInterface when the output is converted.
                ComUtils.CheckGUIDAndThrowException(riid1, ComUtils.IPMSPersistentDataObjectGuid);
                ComUtils.CheckGUIDAndThrowException(riid2, ComUtils.IPMSOrderedCollectionGuid);
                object pstIPersistentParentObject = null;
                pstIPersistentParentObject = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIPersistentParentObject, "CPMSPersistentDataObject");
                object pstIOrderedCollectionIn = null;
                pstIOrderedCollectionIn = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(pIOrderedCollectionIn, "CPMSOrderedCollection");

                if (this.IDataHierarchyMoveRef != null)
                {
                    System.Collections.IList pstIOrderedCollectionOut2 = null;
                    try
                    {
                        this.IDataHierarchyMoveRef.MoveObjects(pstIPersistentParentObject as IPersistentDataObject, pstIOrderedCollectionIn as IList, out pstIOrderedCollectionOut2);
                    }
                    catch (OutAlreadyPresentException)
                    {
                        // OutAlreadyPresentException still comes with an output list, so it is
                        // converted for the caller before the exception is rethrown, and the COM
                        // side receives both the collection and the error code.
                        resultPMSOrderedCollection = pstIOrderedCollectionOut2;
                        ComUtils.returnPureAsRequestedCOMInterface(resultPMSOrderedCollection, riid3, ref pIOrderedCollectionOut);
                        throw;
                    }
                    resultPMSOrderedCollection = pstIOrderedCollectionOut2;
                }
                else
                {
                    throw new FailException(pureInnerObject.GetType().FullName + " does not support interfaces IDataHierarchyMoveRef");
                }
                ComUtils.returnPureAsRequestedCOMInterface(resultPMSOrderedCollection, riid3, ref pIOrderedCollectionOut);

                // Reached only when no exception occurred, marking success with 0.
                retval = 0;
            }
            catch (Exception ex)
            {
                lastException = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogFlag)
                {
                    ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IPMSDataHierarchyMove.moveObjects", lastException);
                }
            }

            if (lastException != null)
            {
                // The cast relies on ParseException having produced a COMException; its ErrorCode
                // becomes the return value, so a failing call yields an HRESULT instead of
                // throwing.
                retval = ((COMException)lastException).ErrorCode;
            }

            return retval;
        }
    }
}
