/*
 * Gives read-only access to the description of one data attribute by forwarding each property of
 * the public IDataAttributeDefinition interface. The calls go to the IPMSDataAttributeDefinition
 * view of an object stored at construction. Scalar properties read an out value and return it,
 * with Tag converted from Int32 to uint. NestedObjectTypeDefinitions instead receives a raw
 * interface pointer, wraps it as an IList with PureDotnetWrapperFactory and releases the pointer.
 * Every getter checks once whether entry/exit logging is on for "IDataAttributeDefinition", logs
 * around the call, converts any exception with ComUtils.ParseException and throws it only after
 * finally has logged it.
 */
using System;
using System.Collections;

using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.InformationModels;


namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.InformationModels
{
    # region Class - IDataAttributeDefinitionImpl

    /// <summary>
    /// This interface allow access to an Attribute Definition. An Attribute Definition
    /// describes the characteristics of a DataAttribute (e.g. its multiplicity,
    /// representation type, ...).
    ///
    /// [PMS_INTERFACE]
    /// [IDL_NAME: IPMSDataAttributeDefinition]
    /// </summary>
    internal class IDataAttributeDefinitionImpl : Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition
    {
        /// <summary>
        /// The object passed to the constructor, kept as is; unlike the value wrappers, this class
        /// has no base class holding it.
        /// </summary>
        private object comExternObject;

        /// <summary>
        /// Cast with as on each access and not cached. A stored object of another type gives null,
        /// so the first call on it throws NullReferenceException inside the try and is converted by
        /// ParseException.
        /// </summary>
        private IPMSDataAttributeDefinition IPMSDataAttributeDefinitionRef
        {
            get
            {
                return this.comExternObject as IPMSDataAttributeDefinition;
            }
        }

        #region Constructors

        public IDataAttributeDefinitionImpl(object passedObject)
        {
            // Stored without a null or type check; a wrong object only shows up when a property is
            // read.
            this.comExternObject = passedObject;
        }

        #endregion
        
        #region IDataAttributeDefinition Members

        uint Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition.Tag
        { 
            get 
            {
                Exception myException = null;
                // getTag writes an Int32, so the value is held signed here and converted on
                // return.
                System.Int32 outValue = 0;
                
                // Read once at the start of the getter and used for both the entry and the exit
                // log, so the two always match within one call.
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataAttributeDefinition");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.Tag");

                    #endregion

                    // Runs inside the try, so a failure here still reaches LogExit before being
                    // rethrown.
                    this.IPMSDataAttributeDefinitionRef.getTag(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.Tag", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    // Thrown only after finally, so the exit log already records this exception.
                    throw myException;
                }
                
                // In C#'s default unchecked context the cast keeps the bits: -1 from getTag is
                // returned as 4294967295, while 5 stays 5.
                return (uint)outValue;
            }
        }


        string Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition.Name
        { 
            get 
            {
                Exception myException = null;
                // Initialised so it is definitely assigned at the return. When getName fails, the
                // stored exception is thrown and this start value is never returned.
                System.String outValue = "";
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataAttributeDefinition");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.Name");

                    #endregion

                    // Whatever string getName writes is returned unchanged; nothing here trims or
                    // checks it.
                    this.IPMSDataAttributeDefinitionRef.getName(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.Name", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }
        }


        /// <summary>
        /// The representation code from getPMSRepresentation, returned as a raw int without mapping
        /// to any enumeration.
        /// </summary>
        int Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition.Representation
        { 
            get
            {
                Exception myException = null;
                System.Int32 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataAttributeDefinition");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.Representation");

                    #endregion

                    this.IPMSDataAttributeDefinitionRef.getPMSRepresentation(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.Representation", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }
        }


        /// <summary>
        /// A separate code from getDICOMRepresentation, also returned as a raw int. It is read
        /// independently of Representation, so the two are not checked against each other here.
        /// </summary>
        int Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition.DICOMRepresentation
        { 
            get
            {
                Exception myException = null;
                System.Int32 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataAttributeDefinition");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.DICOMRepresentation");

                    #endregion

                    this.IPMSDataAttributeDefinitionRef.getDICOMRepresentation(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.DICOMRepresentation", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }
        }


        /// <summary>
        /// Lower bound of the multiplicity as getMinMultiplicity reports it; no relation to
        /// MaxMultiplicity is enforced on this side.
        /// </summary>
        int Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition.MinMultiplicity
        { 
            get 
            {
                Exception myException = null;
                System.Int32 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataAttributeDefinition");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.MinMultiplicity");

                    #endregion

                    this.IPMSDataAttributeDefinitionRef.getMinMultiplicity(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.MinMultiplicity", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }
        }


        /// <summary>
        /// Upper bound as getMaxMultiplicity reports it, returned unchanged whatever its sign.
        /// </summary>
        int Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition.MaxMultiplicity
        { 
            get 
            {
                Exception myException = null;
                System.Int32 outValue = 0;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataAttributeDefinition");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.MaxMultiplicity");

                    #endregion

                    this.IPMSDataAttributeDefinitionRef.getMaxMultiplicity(out outValue);
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.MaxMultiplicity", myException);

                    #endregion
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                return outValue;
            }
        }


        /// <summary>
        /// Returns the nested object type definitions as an IList built from a COM pointer, not as
        /// values copied out of the call.
        /// </summary>
        System.Collections.IList Zentevik.EvvaVex.Public.Interfaces.DataAccess.InformationModels.IDataAttributeDefinition.NestedObjectTypeDefinitions
        { 
            get 
            {
                Exception myException = null;
                System.Collections.IList outList = null;
                // Starts as IntPtr.Zero, so the Release in finally has a defined argument even
                // when the call fails before assigning it.
                IntPtr iUnknownPtr = IntPtr.Zero;
                
                bool entryExitLogging = ComUtils.EntryExitLogging("IDataAttributeDefinition");

                try
                {
                    #region Debugger Entry Trace
                    
                    if (entryExitLogging)
                        ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.NestedObjectTypeDefinitions");

                    #endregion

                    // The ordered-collection GUID from ComUtils is passed with the request. The
                    // result arrives as a raw IntPtr, which is given back with Release in finally.
                    this.IPMSDataAttributeDefinitionRef.getNestedObjectTypeDefinitions(ref ComUtils.IPMSOrderedCollectionGuid, out iUnknownPtr);
                    // PureDotnetWrapperFactory builds a .NET wrapper for the pointer under the
                    // class name "CPMSOrderedCollection"; the as cast leaves outList null if that
                    // wrapper is not an IList.
                    outList = Framework.PureDotnetWrapperFactory.GetPureDotnetWrapperFor(iUnknownPtr, "CPMSOrderedCollection") as IList;
                }
                catch (Exception ex)
                {
                    #region Throw Exception back

                    // Covers failures of both the COM call and the wrapper factory, since both run
                    // inside the same try.
                    myException = ComUtils.ParseException(ex);

                    #endregion
                }
                finally
                {
                    #region Exit Debug trace
                        
                    // Logged before Release, so the exit trace is written even if releasing the
                    // pointer throws.
                    if (entryExitLogging)
                        ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataAttributeDefinition.NestedObjectTypeDefinitions", myException);

                    #endregion

                    // Runs on every path, after the wrapper has been built from the pointer and
                    // after LogExit, so this method keeps no hold on the pointer it received.
                    ComUtils.Release(iUnknownPtr);
                }
                
                //Rethrow outside
                if (myException != null)
                {
                    throw myException;
                }
                
                // On success this is the wrapped collection, or null when the wrapper was not an
                // IList.
                return outList;
            }
        }

        #endregion
    }

    #endregion
}
