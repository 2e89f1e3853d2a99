// Stand-in for the platform's data objects as the field service functions pass them around (commands, filters,
// parameter set data, status): a data object of a type with a text content.
namespace Zentevik.EvvaVex.Stubs
{
    public class FieldServiceData : DataObject
    {
        public FieldServiceData(string type, string content = null) : base(type)
        {
            Content = content;
        }

        public string Content { get; }
    }
}
