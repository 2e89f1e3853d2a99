/*
 * Declares a factory that builds an object from a single string.
 */
namespace Zentevik.EvvaVex.Private.Interfaces.Utilities
{
    public interface IFactory
    {
        object CreateInstance(string ucl);
    }
}
