namespace Skyhook.Xml.Serialize
{
    /// <summary>
    /// Creates the object for a child node from the node's "type" attribute.
    /// </summary>
    public interface IFactory
    {
        object Create(string type);
    }
}
