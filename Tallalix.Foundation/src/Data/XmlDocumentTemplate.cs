using System.Collections.Generic;

namespace Tallalix.Foundation.Data
{
    /// <summary>
    /// A list of node templates, the whole document or the child nodes of one node.
    /// </summary>
    public class XmlDocumentTemplate : List<XmlNodeTemplate>
    {
    }
}
