/*
 * Looks up a named SQL query in Data/MessagingSqlResources.xml, reading and parsing the file again
 * on every index access. Each node under root becomes a dictionary entry keyed by its name
 * attribute, with the node's value as the query. A missing file or invalid XML yields an empty
 * string.
 */
using System.Collections.Generic;
using System.IO;
using Tallalix.Foundation.Data;

namespace Tallalix.Foundation.Messaging
{
    /// <summary>
    /// This class encapsulates external stored queries within a XML file.
    /// </summary>
   public class SqlResources
   {
      public string this[string index]
      {
         get
         {
            if (File.Exists(Path.Combine("Data", "MessagingSqlResources.xml")))
            {
               XmlProvider provider = new XmlProvider(Path.Combine("Data", "MessagingSqlResources.xml"));
               if (provider.IsValidXml)
               {
                  List<XmlNodeTemplate> nodes = provider.ReadTagListWithAttributes("root", true);

                  Dictionary<string, string> queries = new Dictionary<string, string>();
                  foreach (XmlNodeTemplate node in nodes)
                  {
                     string query = node.Value;
                     string name = "";

                     foreach (XmlAttributeTemplate attribute in node.Attributes)
                     {
                        if (attribute.Name == "name")
                        {
                           name = attribute.Value;
                           // Only the first name attribute of a node is used.
                           break;
                        }
                     }
                     // Add throws on a duplicate name, including two nodes without a name
                     // attribute, since both get the empty key.
                     queries.Add(name, query);
                  }

                  // Throws KeyNotFoundException when no query has the requested name.
                  return queries[index];

               }
            }

            return "";
         }
      }

      /// <summary>
      /// Default constructor
      /// </summary>
      public SqlResources()
      {
      }
   }
}
