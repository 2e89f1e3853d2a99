/*
 * Declares a callback carrying a session id and whether field service is active, and an interface
 * raising it.
 */
namespace Zentevik.EvvaVex.Public.Interfaces.Services.FSF.SessionManagement
{
    public delegate void FieldServiceStateChangedEventHandler(string sessionId, bool fieldServiceActive);

    public interface IFieldServiceStateChangedEvent
    {
        event FieldServiceStateChangedEventHandler FieldServiceStateChanged;
    }
}
