/*
 * Declares component and task control in two styles. The synchronous interfaces pass a data set in
 * and return a result object from each lifecycle step. The Async variants pass only a data object
 * in and report each step's from state, to state and result through the notify interfaces. The
 * same split holds for tasks: stop, resume, suspend, execute and validate. Config interfaces give
 * a component's name, version, details and task types. States are ints throughout.
 */
using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.Services.ComponentControl
{
    /// <summary>
    /// Each lifecycle call takes an input data set with its Guid and returns a result object as the
    /// interface named by resriid.
    /// </summary>
    [Guid("a45fabe9-3d76-4d20-a0bf-1f322f40d859")]
    public interface IPMSComponentControl
    {
        void getComponentState(out int eCurrentState);
        void initialize(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
        void activate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
        void deactivate(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
        void shutdown(ref Guid riid, IntPtr pIDataSet, ref Guid resriid, out IntPtr ppIResult);
    }

    [Guid("e08ee105-784f-4ea5-88bb-8807a5b1af6f")]
    public interface IPMSComponentConfig
    {
        void getName(out string name);
        /// <summary>
        /// The version is an unsigned 64-bit value.
        /// </summary>
        void getVersion(out UInt64 version);
    }

    [Guid("84b253aa-40fe-4e60-8041-7a4bcea4a29d")]
    public interface IPMSComponentConfigEx
    {
        void getDetails(ref Guid riid, IntPtr details, ref Guid resriid, out IntPtr ppIResult);
    }

    /// <summary>
    /// getComponentState returns both the state being left and the target state, because an
    /// asynchronous transition may still be running.
    /// </summary>
    [Guid("014ab2ee-36a1-466b-aa7d-f7123673d640")]
    public interface IPMSComponentControlAsync
    {
        void getComponentState(out int eFromState, out int eToState);
        void initialize(ref Guid riid, IntPtr pIDataObject);
        void activate(ref Guid riid, IntPtr pIDataObject);
        void deactivate(ref Guid riid, IntPtr pIDataObject);
        void shutdown(ref Guid riid, IntPtr pIDataObject);
    }

    /// <summary>
    /// There is one callback for each IPMSComponentControlAsync step (initialize, activate,
    /// deactivate, shutdown), each with the from state, the to state and a result pointer.
    /// </summary>
    [Guid("0e6ebae1-b518-46db-9593-21d7d01b2c0e")]
    public interface IPMSComponentControlNotify
    {
        void initialized(int eFromState, int eToState, IntPtr pIResult);
        void activated(int eFromState, int eToState, IntPtr pIResult);
        void deactivated(int eFromState, int eToState, IntPtr pIResult);
        void shutdownCompleted(int eFromState, int eToState, IntPtr pIResult);
    }

    [Guid("8e62c6e6-37d7-4685-91d8-1afe434a455b")]
    public interface IPMSComponentControlNotifyEx
    {
        /// <summary>
        /// Reports a component exiting, with the same from state, to state and result shape as the
        /// other lifecycle callbacks.
        /// </summary>
        void componentExited(int eFromState, int eToState, IntPtr pIResult);
    }

    [Guid("6d1e5ae1-dc55-490f-8092-3b8fe9500175")]
    public interface IPMSTaskControl
    {
        void getTaskState(out int ptaskState);
        void stopTask(ref Guid riid, out IntPtr ppIResult);
        void resume(ref Guid riid, out IntPtr ppIResult);
        void suspend(ref Guid riid, out IntPtr ppIResult);
        /// <summary>
        /// The task, data set and context each come with their own Guid, and riid4 names the
        /// interface of the returned result.
        /// </summary>
        void executeTask(ref Guid riid1, IntPtr task, ref Guid riid2, IntPtr dataset, ref Guid riid3, IntPtr context, ref Guid riid4, out IntPtr ppIResult);
        void validateTask(ref Guid riid1, IntPtr task, ref Guid riid2, IntPtr dataset, ref Guid riid3, IntPtr context, ref Guid riid4, out IntPtr ppIResult);
    }

    [Guid("62dce8c9-0d63-42c0-ba3c-63348b450f1b")]
    public interface IPMSTaskConfig
    {
        void getTaskTypes(ref Guid resriid, out IntPtr ppIResult);
    }

    /// <summary>
    /// Same operations as IPMSTaskControl, but without returned results. Outcomes arrive through
    /// IPMSTaskControlNotify.
    /// </summary>
    [Guid("2859c69f-1dfc-45c0-a7b8-6456f42a9203")]
    public interface IPMSTaskControlAsync
    {
        void getTaskState(out int fromState, out int taskState);
        void stopTask();
        void resume();
        void suspend();
        void executeTask(ref Guid riid1, IntPtr task, ref Guid riid2, IntPtr dataset, ref Guid riid3, IntPtr context);
        void validateTask(ref Guid riid1, IntPtr task, ref Guid riid2, IntPtr dataset, ref Guid riid3, IntPtr context);
    }

    [Guid("aa45e245-45b2-40f0-bd64-25ea68994f39")]
    public interface IPMSTaskControlNotify
    {
        /// <summary>
        /// taskValidated and taskExecuted return the task and a result pointer, while the stop,
        /// suspend and resume callbacks carry only a from state and a to state.
        /// </summary>
        void taskValidated(IntPtr pITask, IntPtr pIResult);
        void taskExecuted(IntPtr pITask, IntPtr pIResult);
        void taskStopped(int eFromState, int eToState);
        void suspended(int eFromState, int eToState);
        void resumed(int eFromState, int eToState);
    }
}
