/*
 * Declares the public exception types, each derived from MipException and so from COMException.
 * Each constructor hands a fixed ResultCodes member to MipException. MipException stores that
 * member as HResult, which reads back as COMException.ErrorCode. When the message is null,
 * MipException uses the member's enum name as the message. The inner exception is passed to the
 * base constructor, so callers can catch either by type or by ErrorCode. Both constructor
 * arguments are optional, so a call such as new JobException() is valid.
 */
using System;
using Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework;

namespace Zentevik.EvvaVex.Public.Exceptions
{
    [Serializable]
    public class FailException : MipException
    {
        /// <summary>
        /// In the public form the code is fixed to ResultCodes.FailException, so the ErrorCode of
        /// an exception built this way always holds that value.
        /// </summary>
        public FailException(string message = null, Exception innerException = null) : base(message, ResultCodes.FailException, innerException) { }

        /// <summary>
        /// The internal form casts any int to ResultCodes without a range check and passes no inner
        /// exception. With a null message, Enum.ToString gives digits for an undefined value, so if
        /// 12345 names no member, Message is "12345".
        /// </summary>
        internal FailException(string message, int errorCode) : base(message, (ResultCodes)errorCode, null) { }
    }

    [Serializable]
    public class NotPresentException : MipException
    {
        /// <summary>
        /// Carries ResultCodes.NotPresentException as its ErrorCode. With no message, Message is
        /// that member's name.
        /// </summary>
        public NotPresentException(string message = null, Exception innerException = null) : base(message, ResultCodes.NotPresentException, innerException) { }
    }

    [Serializable]
    public class ApplyStylusSettingsException : MipException
    {
        /// <summary>
        /// ErrorCode becomes ResultCodes.ApplyStylusSettingsException. An inner exception, if one
        /// is given, stays reachable as InnerException.
        /// </summary>
        public ApplyStylusSettingsException(string message = null, Exception innerException = null) : base(message, ResultCodes.ApplyStylusSettingsException, innerException) { }
    }

    [Serializable]
    public class ChangeStylusObjectException : MipException
    {
        /// <summary>
        /// Maps to ResultCodes.ChangeStylusObjectException, so a handler can catch this type or
        /// compare ErrorCode against that code.
        /// </summary>
        public ChangeStylusObjectException(string message = null, Exception innerException = null) : base(message, ResultCodes.ChangeStylusObjectException, innerException) { }
    }

    [Serializable]
    public class DatabaseAccessException : MipException
    {
        /// <summary>
        /// HResult is set to ResultCodes.DatabaseAccessException after the COMException constructor
        /// runs, which replaces the base constructor's own HResult.
        /// </summary>
        public DatabaseAccessException(string message = null, Exception innerException = null) : base(message, ResultCodes.DatabaseAccessException, innerException) { }
    }

    [Serializable]
    public class DeleteStylusException : MipException
    {
        /// <summary>
        /// new DeleteStylusException() gets ResultCodes.DeleteStylusException as its ErrorCode, and
        /// that member's name as its Message.
        /// </summary>
        public DeleteStylusException(string message = null, Exception innerException = null) : base(message, ResultCodes.DeleteStylusException, innerException) { }
    }

    [Serializable]
    public class DuplicateCommentException : MipException
    {
        /// <summary>
        /// Uses ResultCodes.DuplicateCommentException as HResult, and takes the message and inner
        /// exception unchanged when they are supplied.
        /// </summary>
        public DuplicateCommentException(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateCommentException, innerException) { }
    }

    [Serializable]
    public class DuplicateIExaminationViewingStylusComponentCategoryException : MipException
    {
        /// <summary>
        /// The code is ResultCodes.DuplicateIExaminationViewingStylusComponentCategoryException. A
        /// null message falls back to that long member name.
        /// </summary>
        public DuplicateIExaminationViewingStylusComponentCategoryException(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIExaminationViewingStylusComponentCategoryException, innerException) { }
    }

    [Serializable]
    public class DuplicateIObjectViewingStylusComponentException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.DuplicateIObjectViewingStylusComponentException, set through
        /// MipException on every construction.
        /// </summary>
        public DuplicateIObjectViewingStylusComponentException(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIObjectViewingStylusComponentException, innerException) { }
    }

    [Serializable]
    public class DuplicateIOperationActivityStyleComponentType : MipException
    {
        /// <summary>
        /// The type name has no Exception suffix, but it still derives from MipException, with
        /// ResultCodes.DuplicateIOperationActivityStyleComponentType as its code.
        /// </summary>
        public DuplicateIOperationActivityStyleComponentType(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIOperationActivityStyleComponentType, innerException) { }
    }

    [Serializable]
    public class DuplicateIOperationViewingStylusComponentAction : MipException
    {
        /// <summary>
        /// This type also lacks the suffix. Its code is
        /// ResultCodes.DuplicateIOperationViewingStylusComponentAction, and it is caught as a
        /// COMException too.
        /// </summary>
        public DuplicateIOperationViewingStylusComponentAction(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIOperationViewingStylusComponentAction, innerException) { }
    }

    [Serializable]
    public class DuplicateIPointViewingStylusComponentType : MipException
    {
        /// <summary>
        /// The type name has no Exception suffix. ErrorCode is
        /// ResultCodes.DuplicateIPointViewingStylusComponentType.
        /// </summary>
        public DuplicateIPointViewingStylusComponentType(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIPointViewingStylusComponentType, innerException) { }
    }

    [Serializable]
    public class DuplicateIPreferenceException : MipException
    {
        /// <summary>
        /// Carries ResultCodes.DuplicateIPreferenceException. With both arguments omitted, only the
        /// code and its name are set.
        /// </summary>
        public DuplicateIPreferenceException(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIPreferenceException, innerException) { }
    }

    [Serializable]
    public class DuplicateIRootSettingException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.DuplicateIRootSettingException, and a supplied message replaces
        /// the default name.
        /// </summary>
        public DuplicateIRootSettingException(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIRootSettingException, innerException) { }
    }

    [Serializable]
    public class DuplicateIStylus : MipException
    {
        /// <summary>
        /// The type is named without a suffix, and its code is ResultCodes.DuplicateIStylus. Catch
        /// it by this exact type name.
        /// </summary>
        public DuplicateIStylus(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIStylus, innerException) { }
    }

    [Serializable]
    public class DuplicateIStylusPlugInAction : MipException
    {
        /// <summary>
        /// The type name has no Exception suffix. It carries
        /// ResultCodes.DuplicateIStylusPlugInAction as its HResult.
        /// </summary>
        public DuplicateIStylusPlugInAction(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIStylusPlugInAction, innerException) { }
    }

    [Serializable]
    public class DuplicateIStylusViewingStylusComponentType : MipException
    {
        /// <summary>
        /// The code is ResultCodes.DuplicateIStylusViewingStylusComponentType, and this type also
        /// lacks the Exception suffix.
        /// </summary>
        public DuplicateIStylusViewingStylusComponentType(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIStylusViewingStylusComponentType, innerException) { }
    }

    [Serializable]
    public class DuplicateIViewingStylus : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.DuplicateIViewingStylus. The type name has no suffix.
        /// </summary>
        public DuplicateIViewingStylus(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIViewingStylus, innerException) { }
    }

    [Serializable]
    public class DuplicateIViewingStylusComponent : MipException
    {
        /// <summary>
        /// Carries ResultCodes.DuplicateIViewingStylusComponent. As with the other classes here, a
        /// null message becomes the member's name.
        /// </summary>
        public DuplicateIViewingStylusComponent(string message = null, Exception innerException = null) : base(message, ResultCodes.DuplicateIViewingStylusComponent, innerException) { }
    }

    [Serializable]
    public class FlushingException : MipException
    {
        /// <summary>
        /// Uses ResultCodes.FlushingException, and any inner exception is kept as InnerException
        /// for callers to inspect.
        /// </summary>
        public FlushingException(string message = null, Exception innerException = null) : base(message, ResultCodes.FlushingException, innerException) { }
    }

    [Serializable]
    public class GetStylusException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.GetStylusException. new GetStylusException() has Message
        /// "GetStylusException" when that member has that name.
        /// </summary>
        public GetStylusException(string message = null, Exception innerException = null) : base(message, ResultCodes.GetStylusException, innerException) { }
    }

    [Serializable]
    public class GetStylusSettingsException : MipException
    {
        /// <summary>
        /// Maps to ResultCodes.GetStylusSettingsException, and it can be caught as MipException
        /// together with its siblings.
        /// </summary>
        public GetStylusSettingsException(string message = null, Exception innerException = null) : base(message, ResultCodes.GetStylusSettingsException, innerException) { }
    }

    [Serializable]
    public class InProtectedException : MipException
    {
        /// <summary>
        /// Carries ResultCodes.InProtectedException as its HResult.
        /// </summary>
        public InProtectedException(string message = null, Exception innerException = null) : base(message, ResultCodes.InProtectedException, innerException) { }
    }

    [Serializable]
    public class InfrastructureException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.InfrastructureException. Wrapping a lower-level exception as
        /// innerException keeps that exception's type visible.
        /// </summary>
        public InfrastructureException(string message = null, Exception innerException = null) : base(message, ResultCodes.InfrastructureException, innerException) { }
    }

    [Serializable]
    public class InvalidCommentException : MipException
    {
        /// <summary>
        /// Uses ResultCodes.InvalidCommentException, and a null message yields that member's name.
        /// </summary>
        public InvalidCommentException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidCommentException, innerException) { }
    }

    [Serializable]
    public class InvalidIExaminationViewingStylusComponentCategoryException : MipException
    {
        /// <summary>
        /// The code is ResultCodes.InvalidIExaminationViewingStylusComponentCategoryException, set
        /// as HResult after the base constructor runs.
        /// </summary>
        public InvalidIExaminationViewingStylusComponentCategoryException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIExaminationViewingStylusComponentCategoryException, innerException) { }
    }

    [Serializable]
    public class InvalidIObjectViewingStylusComponentException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.InvalidIObjectViewingStylusComponentException.
        /// </summary>
        public InvalidIObjectViewingStylusComponentException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIObjectViewingStylusComponentException, innerException) { }
    }

    [Serializable]
    public class InvalidIOperationActivityStyleComponentTypeException : MipException
    {
        /// <summary>
        /// Carries ResultCodes.InvalidIOperationActivityStyleComponentTypeException, and catch
        /// blocks can match this type or the code.
        /// </summary>
        public InvalidIOperationActivityStyleComponentTypeException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIOperationActivityStyleComponentTypeException, innerException) { }
    }

    [Serializable]
    public class InvalidIOperationViewingStylusComponentActionException : MipException
    {
        /// <summary>
        /// Maps to ResultCodes.InvalidIOperationViewingStylusComponentActionException as its
        /// ErrorCode.
        /// </summary>
        public InvalidIOperationViewingStylusComponentActionException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIOperationViewingStylusComponentActionException, innerException) { }
    }

    [Serializable]
    public class InvalidIPointViewingStylusComponentTypeException : MipException
    {
        /// <summary>
        /// The code is ResultCodes.InvalidIPointViewingStylusComponentTypeException, and both
        /// constructor arguments are optional.
        /// </summary>
        public InvalidIPointViewingStylusComponentTypeException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIPointViewingStylusComponentTypeException, innerException) { }
    }

    [Serializable]
    public class InvalidIPreferenceException : MipException
    {
        /// <summary>
        /// Uses ResultCodes.InvalidIPreferenceException as HResult.
        /// </summary>
        public InvalidIPreferenceException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIPreferenceException, innerException) { }
    }

    [Serializable]
    public class InvalidIRootSettingException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.InvalidIRootSettingException, and a given message is kept as it
        /// is.
        /// </summary>
        public InvalidIRootSettingException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIRootSettingException, innerException) { }
    }

    [Serializable]
    public class InvalidIStylusException : MipException
    {
        /// <summary>
        /// Carries ResultCodes.InvalidIStylusException. With no message, Message is that member's
        /// name.
        /// </summary>
        public InvalidIStylusException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIStylusException, innerException) { }
    }

    [Serializable]
    public class InvalidIStylusPlugInActionException : MipException
    {
        /// <summary>
        /// Maps to ResultCodes.InvalidIStylusPlugInActionException.
        /// </summary>
        public InvalidIStylusPlugInActionException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIStylusPlugInActionException, innerException) { }
    }

    [Serializable]
    public class InvalidIStylusViewingStylusComponentTypeException : MipException
    {
        /// <summary>
        /// The code is ResultCodes.InvalidIStylusViewingStylusComponentTypeException, and it can be
        /// caught through COMException like its siblings.
        /// </summary>
        public InvalidIStylusViewingStylusComponentTypeException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIStylusViewingStylusComponentTypeException, innerException) { }
    }

    [Serializable]
    public class InvalidIViewingStylusComponentException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.InvalidIViewingStylusComponentException.
        /// </summary>
        public InvalidIViewingStylusComponentException(string message = null, Exception innerException = null) : base(message, ResultCodes.InvalidIViewingStylusComponentException, innerException) { }
    }

    [Serializable]
    public class JobException : MipException
    {
        /// <summary>
        /// Uses ResultCodes.JobException, so new JobException() carries that code and the code's
        /// name as its message.
        /// </summary>
        public JobException(string message = null, Exception innerException = null) : base(message, ResultCodes.JobException, innerException) { }
    }

    [Serializable]
    public class LoggingMghWriteFailureException : MipException
    {
        /// <summary>
        /// Carries ResultCodes.LoggingMghWriteFailureException as its HResult.
        /// </summary>
        public LoggingMghWriteFailureException(string message = null, Exception innerException = null) : base(message, ResultCodes.LoggingMghWriteFailureException, innerException) { }
    }

    [Serializable]
    public class OutAlreadyPresentException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.OutAlreadyPresentException, and the inner exception is passed
        /// through to COMException.
        /// </summary>
        public OutAlreadyPresentException(string message = null, Exception innerException = null) : base(message, ResultCodes.OutAlreadyPresentException, innerException) { }
    }

    [Serializable]
    public class PerformOperationStyleException : MipException
    {
        /// <summary>
        /// Maps to ResultCodes.PerformOperationStyleException.
        /// </summary>
        public PerformOperationStyleException(string message = null, Exception innerException = null) : base(message, ResultCodes.PerformOperationStyleException, innerException) { }
    }

    [Serializable]
    public class PerformPlugInActionException : MipException
    {
        /// <summary>
        /// The code is ResultCodes.PerformPlugInActionException, and a supplied message overrides
        /// the default name.
        /// </summary>
        public PerformPlugInActionException(string message = null, Exception innerException = null) : base(message, ResultCodes.PerformPlugInActionException, innerException) { }
    }

    [Serializable]
    public class PerformViewingStylusException : MipException
    {
        /// <summary>
        /// Uses ResultCodes.PerformViewingStylusException as its ErrorCode.
        /// </summary>
        public PerformViewingStylusException(string message = null, Exception innerException = null) : base(message, ResultCodes.PerformViewingStylusException, innerException) { }
    }

    [Serializable]
    public class PerformerLoadFailureException : MipException
    {
        /// <summary>
        /// Carries ResultCodes.PerformerLoadFailureException, so an inner exception can carry the
        /// cause of the failed load.
        /// </summary>
        public PerformerLoadFailureException(string message = null, Exception innerException = null) : base(message, ResultCodes.PerformerLoadFailureException, innerException) { }
    }

    [Serializable]
    public class PersistChangedComponentsException : MipException
    {
        /// <summary>
        /// ErrorCode is ResultCodes.PersistChangedComponentsException.
        /// </summary>
        public PersistChangedComponentsException(string message = null, Exception innerException = null) : base(message, ResultCodes.PersistChangedComponentsException, innerException) { }
    }

    [Serializable]
    public class PersistencySaveFailedException : MipException
    {
        /// <summary>
        /// Maps to ResultCodes.PersistencySaveFailedException, set as HResult on construction.
        /// </summary>
        public PersistencySaveFailedException(string message = null, Exception innerException = null) : base(message, ResultCodes.PersistencySaveFailedException, innerException) { }
    }

    [Serializable]
    public class UnknowIStylusViewingStylusComponentTypeException : MipException
    {
        /// <summary>
        /// The type name and the code are spelled with "Unknow" exactly as here, and the code is
        /// ResultCodes.UnknowIStylusViewingStylusComponentTypeException.
        /// </summary>
        public UnknowIStylusViewingStylusComponentTypeException(string message = null, Exception innerException = null) : base(message, ResultCodes.UnknowIStylusViewingStylusComponentTypeException, innerException) { }
    }
}
