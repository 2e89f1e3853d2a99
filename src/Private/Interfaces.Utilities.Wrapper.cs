namespace Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper
{
    /// <summary>Marks a .NET object that stands for a COM object (a wrapper made by the Com2Dotnet framework).</summary>
    public interface IDotnetWrapper
    {
    }
}
