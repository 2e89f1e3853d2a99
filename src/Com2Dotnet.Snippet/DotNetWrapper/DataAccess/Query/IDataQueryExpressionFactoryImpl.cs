/*
 * Builds query expressions by forwarding each IDataQueryExpressionFactory call to a native factory
 * object held as a plain Object. Every method follows one path: read the logging switch, log
 * entry, turn any managed expression or value arguments into raw interface pointers, call the
 * native method with those pointers and interface GUIDs, then wrap the returned pointer as a
 * managed IDataQueryExpression through PureDotnetWrapperFactory. Failures are caught, passed
 * through ComUtils.ParseException, logged on exit and rethrown only after the finally block has
 * released every raw pointer the call acquired. Apart from the wrapped object, the class keeps no
 * state between calls.
 */
using System;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.DataObject;
using Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

using DotNetType = Zentevik.EvvaVex.Public.Interfaces.DataAccess.Query.IDataQueryExpressionFactory;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.Query;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Snippet.DotNetWrapper.DataAccess.Query
{
    /// <summary>
    /// IDataQueryExpressionFactoryImpl wrapper A pure C# servant implementation that wraps a 
    /// native COM object passed in IDataQueryExpressionFactoryImpl()
    /// and forwards all calls to the COM object.
    ///
    /// Method tracing added.
    ///
    /// </summary>
    ///
    
    internal class IDataQueryExpressionFactoryImpl : IDataQueryExpressionFactory
    {
        
        /// <summary>
        /// Stores the object without checking its type. A wrong or null object shows up only on the
        /// first factory call, when the cast in IPMSDataQueryExpressionFactoryRef yields null and
        /// the native call fails with a NullReferenceException inside that method's try block.
        /// </summary>
        public IDataQueryExpressionFactoryImpl(Object passedObject)
        {
            comExternObject = passedObject;
        }

        /// <summary>
        /// The native factory that every method delegates to. Only the constructor sets it, so all
        /// calls on one instance reach the same native object.
        /// </summary>
        private Object comExternObject;


        #region IPMS COM interface access 

        /// <summary>
        /// Re-casts on every access with as, so it returns null instead of throwing when the stored
        /// object does not implement IPMSDataQueryExpressionFactory. Callers dereference it
        /// directly and rely on their catch block to turn that failure into a rethrown exception.
        /// </summary>
        private IPMSDataQueryExpressionFactory IPMSDataQueryExpressionFactoryRef
        {
            get {return comExternObject as IPMSDataQueryExpressionFactory;}
        }

        #endregion 


        /// <summary>
        /// As an explicit interface implementation, this method is reachable only through an
        /// IDataQueryExpressionFactory reference. It passes tag and subquery to the native contains
        /// call and returns a managed wrapper around the expression that call produces.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Contains(uint tag, IDataQueryExpression subquery)
        {
            IDataQueryExpression returnValue = null;
            Exception exception = null;
            // Both pointers start at IntPtr.Zero, so the finally block can hand them to Release
            // even when the call fails before they are filled.
            IntPtr subqueryIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;

            // The setting is read once, before the try, so the entry and exit logging for one call
            // use the same setting even if it changes during the call.
            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Contains");
                    
                }
                // Fills subqueryIn with a raw pointer for subquery under the expression interface
                // GUID. This method owns that pointer and releases it in finally.
                ComUtils.returnPureAsRequestedCOMInterface(subquery, ComUtils.IPMSDataQueryExpressionGuid, ref subqueryIn);
                // In an unchecked context the int cast keeps the bit pattern, so a tag of
                // 4294967295 reaches native code as -1 and 7 stays 7. Each pointer argument is
                // preceded by the GUID it was obtained under, and the last GUID goes with the out
                // result.
                IPMSDataQueryExpressionFactoryRef.contains((int)tag, ref ComUtils.IPMSDataQueryExpressionGuid, subqueryIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                // The wrapper is built while returnValueIPMS is still held, because the raw
                // pointer is released in finally only after this line. The as cast yields null if
                // the wrapper made for that class name is not an IDataQueryExpression.
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                // The exception is stored here instead of thrown, so that logging and pointer
                // release in finally run first. What is later thrown is whatever ParseException
                // returns, which need not be ex itself.
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                // Logs the stored exception, which is null on success, so a single exit entry
                // records either outcome.
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Contains", exception);
                // These calls run on both success and failure. A pointer that was never filled
                // still holds IntPtr.Zero when it reaches Release.
                ComUtils.Release(subqueryIn);
                ComUtils.Release(returnValueIPMS);
            }
            // Throwing after finally means the caller sees the exception only after every raw
            // pointer of this call has been released.
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// The wildcard string goes straight to native code with no conversion step of its own, so
        /// the result pointer is the only resource this method releases.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Matches(uint tag, string wildcard)
        {
            IDataQueryExpression returnValue = null;
            Exception exception = null;
            IntPtr returnValueIPMS = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Matches");
                    
                }
                
                // A null or empty wildcard is passed on unchanged. How such a value is treated is
                // left to the native matches method.
                IPMSDataQueryExpressionFactoryRef.matches((int)tag, wildcard, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Matches", exception);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Unlike Contains, the argument here is an attribute value. It is converted under the
        /// attribute value GUID, while the result is still requested under the expression GUID.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.GreaterEqual(uint tag, IDataAttributeValue val)
        {
            IDataQueryExpression returnValue = null;
            IntPtr valIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;
            Exception exception = null;
            

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.GreaterEqual");
                    
                }
                // valIn is obtained under IPMSDataAttributeValueGuid, which is the same GUID
                // passed just before it in the native call below.
                ComUtils.returnPureAsRequestedCOMInterface(val, ComUtils.IPMSDataAttributeValueGuid, ref valIn);
                // The first GUID describes valIn and the last describes returnValueIPMS. Keep each
                // GUID next to the pointer it belongs to if the argument list changes.
                IPMSDataQueryExpressionFactoryRef.greaterEqual((int)tag, ref ComUtils.IPMSDataAttributeValueGuid, valIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.GreaterEqual", exception);
                ComUtils.Release(valIn);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Same flow as GreaterEqual. It differs only in calling the native greater method, and it
        /// releases valIn and the result pointer in the same way.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Greater(uint tag, IDataAttributeValue val)
        {
            IDataQueryExpression returnValue = null;
            IntPtr valIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;
            Exception exception = null;
            

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Greater");
                    
                }
                ComUtils.returnPureAsRequestedCOMInterface(val, ComUtils.IPMSDataAttributeValueGuid, ref valIn);
                IPMSDataQueryExpressionFactoryRef.greater((int)tag, ref ComUtils.IPMSDataAttributeValueGuid, valIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Greater", exception);
                ComUtils.Release(valIn);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Same flow as GreaterEqual, but it calls native lessEqual. The value pointer and the
        /// result pointer are both released in finally whatever the outcome.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.LessEqual(uint tag, IDataAttributeValue val)
        {
            IDataQueryExpression returnValue = null;
            Exception exception = null;
            IntPtr valIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.LessEqual");
                    
                }
                ComUtils.returnPureAsRequestedCOMInterface(val, ComUtils.IPMSDataAttributeValueGuid, ref valIn);
                IPMSDataQueryExpressionFactoryRef.lessEqual((int)tag, ref ComUtils.IPMSDataAttributeValueGuid, valIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.LessEqual", exception);
                ComUtils.Release(valIn);
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Same flow as GreaterEqual, but it calls native less. The tag is cast to int in the same
        /// unchecked way, and the value is converted under the attribute value GUID.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Less(uint tag, IDataAttributeValue val)
        {
            IDataQueryExpression returnValue = null;
            Exception exception = null;
            IntPtr valIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Less");
                    
                }
                ComUtils.returnPureAsRequestedCOMInterface(val, ComUtils.IPMSDataAttributeValueGuid, ref valIn);
                IPMSDataQueryExpressionFactoryRef.less((int)tag, ref ComUtils.IPMSDataAttributeValueGuid, valIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Less", exception);
                ComUtils.Release(valIn);
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Being an explicit interface member with its own parameters, this Equals neither
        /// overrides nor hides object.Equals. It builds an equality expression from a tag and a
        /// value through native equals.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Equals(uint tag, IDataAttributeValue val)
        {
            IDataQueryExpression returnValue = null;
            IntPtr valIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;
            Exception exception = null;
            

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Equals");
                    
                }
                ComUtils.returnPureAsRequestedCOMInterface(val, ComUtils.IPMSDataAttributeValueGuid, ref valIn);
                IPMSDataQueryExpressionFactoryRef.equals((int)tag, ref ComUtils.IPMSDataAttributeValueGuid, valIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Equals", exception);
                ComUtils.Release(valIn);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Takes only a tag, so no argument pointer is acquired and only the returned expression
        /// pointer needs releasing.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Exists(uint tag)
        {
            IDataQueryExpression returnValue = null;
            Exception exception = null;
            IntPtr returnValueIPMS = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Exists");
                    
                }
                
                // Only the tag and the result GUID cross to native code. For example, a tag of 12
                // arrives as the int 12.
                IPMSDataQueryExpressionFactoryRef.exists((int)tag, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Exists", exception);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Turns the expression to be negated back into a raw pointer under the expression GUID and
        /// passes it to native not. The result comes back as a new wrapper, and the input
        /// expression is left as it was.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Not(IDataQueryExpression expression)
        {
            IDataQueryExpression returnValue = null;
            Exception exception = null;
            IntPtr expressionIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Not");
                    
                }
                // expressionIn is owned by this call and released in finally, including when
                // native not fails.
                ComUtils.returnPureAsRequestedCOMInterface(expression, ComUtils.IPMSDataQueryExpressionGuid, ref expressionIn);
                IPMSDataQueryExpressionFactoryRef.not(ref ComUtils.IPMSDataQueryExpressionGuid, expressionIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Not", exception);
                ComUtils.Release(expressionIn);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Both operands are converted before the native call. If the second conversion fails, the
        /// first pointer is still released in finally, because each variable starts at IntPtr.Zero
        /// and is filled on its own.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.Or(IDataQueryExpression firstExpression, IDataQueryExpression secondExpression)
        {
            IDataQueryExpression returnValue = null;
            IntPtr firstExpressionIn = IntPtr.Zero;
            IntPtr secondExpressionIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;
            Exception exception = null;
            

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Or");
                    
                }
                ComUtils.returnPureAsRequestedCOMInterface(firstExpression, ComUtils.IPMSDataQueryExpressionGuid, ref firstExpressionIn);
                // The operand order is kept: firstExpression and secondExpression reach native or
                // in the same positions they were given.
                ComUtils.returnPureAsRequestedCOMInterface(secondExpression, ComUtils.IPMSDataQueryExpressionGuid, ref secondExpressionIn);
                IPMSDataQueryExpressionFactoryRef.or(ref ComUtils.IPMSDataQueryExpressionGuid, firstExpressionIn, ref ComUtils.IPMSDataQueryExpressionGuid, secondExpressionIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.Or", exception);
                ComUtils.Release(firstExpressionIn);
                ComUtils.Release(secondExpressionIn);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Same flow as Or, but it calls native and. Both operand pointers and the result pointer
        /// are released in finally.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.And(IDataQueryExpression firstExpression, IDataQueryExpression secondExpression)
        {
            IDataQueryExpression returnValue = null;
            IntPtr firstExpressionIn = IntPtr.Zero;
            IntPtr secondExpressionIn = IntPtr.Zero;
            IntPtr returnValueIPMS = IntPtr.Zero;
            Exception exception = null;
            

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.And");
                    
                }
                ComUtils.returnPureAsRequestedCOMInterface(firstExpression, ComUtils.IPMSDataQueryExpressionGuid, ref firstExpressionIn);
                ComUtils.returnPureAsRequestedCOMInterface(secondExpression, ComUtils.IPMSDataQueryExpressionGuid, ref secondExpressionIn);
                // Three GUIDs are passed: one before each operand pointer and a last one for the
                // result. All three are the expression GUID, because both inputs and the output
                // are expressions.
                IPMSDataQueryExpressionFactoryRef.and(ref ComUtils.IPMSDataQueryExpressionGuid, firstExpressionIn, ref ComUtils.IPMSDataQueryExpressionGuid, secondExpressionIn, ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.And", exception);
                ComUtils.Release(firstExpressionIn);
                ComUtils.Release(secondExpressionIn);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    
        /// <summary>
        /// Takes no arguments. Native alwaysTrue receives only the GUID for the result interface,
        /// and the returned pointer is wrapped like every other result.
        /// </summary>
        IDataQueryExpression IDataQueryExpressionFactory.AlwaysTrue()
        {
            IDataQueryExpression returnValue = null;
            Exception exception = null;
            IntPtr returnValueIPMS = IntPtr.Zero;

            bool entryExitLogging = ComUtils.EntryExitLogging("IDataQueryExpressionFactory");
            try
            {
                if (entryExitLogging)
                {
                    ComUtils.LogEntry(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.AlwaysTrue");
                    
                }
                
                IPMSDataQueryExpressionFactoryRef.alwaysTrue(ref ComUtils.IPMSDataQueryExpressionGuid, out returnValueIPMS);
                returnValue = PureDotnetWrapperFactory.GetPureDotnetWrapperFor(returnValueIPMS, "CPMSDataQueryExpression") as IDataQueryExpression;
                
            }
            catch (Exception ex)
            {
                exception = ComUtils.ParseException(ex);
            }
            finally
            {
                if (entryExitLogging) ComUtils.LogExit(GetType().Assembly.FullName, GetType().Name, "IDataQueryExpressionFactory.AlwaysTrue", exception);
                
                ComUtils.Release(returnValueIPMS);
            }
            if (exception != null)
                throw exception;
            return returnValue;

        }
        
        
    }
}
