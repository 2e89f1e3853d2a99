namespace Zentevik.EvvaVex.Public.Interfaces.Viewing.DataSelection
{
    /// <summary>A selection of data (its COM form sets one by a data query, which .NET objects refuse).</summary>
    public interface IDataSelection
    {
    }
}
