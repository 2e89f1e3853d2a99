/*
 * Declares a callback that passes a psiName string and a finished flag.
 */
namespace Zentevik.EvvaVex.Public.Interfaces.Services.FSF
{
    public delegate void ParameterFunctionProxyChangedEventHandler(string psiName, bool finished);
}
