/*
 * Checks how XmlProvider reads, changes and writes XML, using one sample document loaded either
 * from a file or from a string buffer. AssertReads runs the same lookups on both sources, covering
 * tags, attributes, lists across several parents, attribute-filtered subtrees and existence
 * checks. Other tests change values in a saved file, write a document through a sequence of writer
 * calls, build one from a tree of XmlNodeTemplate entries, and reject broken files. Results are
 * read back with XmlDocument to check what actually reached the disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Tallalix.Foundation.Data;
using Xunit;

namespace Tallalix.Foundation.Tests
{
    public class XmlProviderTests
    {
        /// <summary>
        /// Below config the sample holds settings with a name and two keyed items, groups with two
        /// named groups of entries, and a tree whose type attribute selects a label.
        /// </summary>
        private const string Document = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<config version=\"2\">\n"
            + "  <settings>\n    <name>Tallalix</name>\n    <item key=\"a\">1</item>\n    <item key=\"b\">2</item>\n  </settings>\n"
            + "  <groups>\n    <group name=\"first\">\n      <entry id=\"x\">X</entry>\n      <entry id=\"y\">Y</entry>\n    </group>\n"
            + "    <group name=\"second\">\n      <entry id=\"z\">Z</entry>\n    </group>\n  </groups>\n"
            + "  <tree type=\"t1\"><label>Hello</label></tree>\n</config>\n";

        /// <summary>
        /// Shared by the file and buffer tests, so both sources must give identical answers.
        /// </summary>
        private static void AssertReads(XmlProvider provider)
        {
            Assert.True(provider.IsValidXml);
            // A single tag name finds the element at any depth, since name sits inside settings.
            Assert.Equal("Tallalix", provider.ReadTag("name"));
            // With a parent and a child name, the first matching child is returned, which is the X
            // entry of the first group.
            Assert.Equal("X", provider.ReadTag("groups", "entry"));
            Assert.Equal("2", provider.ReadAttribute("config", "version"));
            Assert.Equal("first", provider.ReadAttribute("groups", "group", "name"));
            // List calls return every match in document order. The three-argument ReadTagList
            // returns the id attribute of each entry across both groups.
            Assert.Equal(new[] { "1", "2" }, provider.ReadTagList("settings", "item"));
            Assert.Equal(new[] { "a", "b" }, provider.ReadAttributeList("settings", "item", "key"));
            Assert.Equal(new[] { "x", "y", "z" }, provider.ReadTagList("groups", "entry", "id"));

            // The third argument selects the group whose attribute value is second, so only its
            // single entry Z comes back.
            XmlNodeTemplate entry = Assert.Single(provider.ReadTagListWithAttributes("groups", "group", "second", "entry", false));
            Assert.Equal("Z", entry.Value);
            Assert.Equal("z", entry.Attributes.Single(a => a.Name == "id").Value);

            // All children of settings come back in order, name before the two items. The third
            // node's first attribute is key b.
            List<XmlNodeTemplate> settings = provider.ReadTagListWithAttributes("settings", true);
            Assert.Equal(new[] { "name", "item", "item" }, settings.Select(n => n.Name));
            Assert.Equal(new[] { "Tallalix", "1", "2" }, settings.Select(n => n.Value));
            Assert.Equal("b", settings[2].Attributes[0].Value);

            // Finds the tree element whose type is t1 and returns the text of its label child.
            Assert.Equal("Hello", provider.ReadAttributedTree("tree", "type", "t1", "label"));
            Assert.True(provider.CheckTagExist("group"));
            Assert.False(provider.CheckTagExist("missing"));
            Assert.True(provider.CheckAttributeExist("group", "name", "first"));
            Assert.True(provider.CheckAttributeExist("group", "name", "second"));
            // Only elements with the given tag name are inspected, so groups gives false even
            // though the group elements inside it carry a name attribute.
            Assert.False(provider.CheckAttributeExist("groups", "name", "second"));
        }

        [Fact]
        public void ReadsFromAFileAndFromABuffer()
        {
            using (TestFolder folder = new TestFolder())
            {
                string file = folder.File("config.xml");
                File.WriteAllText(file, Document);
                AssertReads(new XmlProvider(file));
            }
            // ForReading treats the string as XML content, not as a file name.
            AssertReads(new XmlProvider(Document, BufferMode.ForReading));
        }

        [Fact]
        public void ReadsEmptyElementsAndAttributedTreesByName()
        {
            XmlProvider provider = new XmlProvider("<root><list><v>a</v><v/></list><tree type=\"t0\"><label>no</label></tree>"
                + "<other type=\"t2\"><label>wrong</label></other><tree type=\"t2\"><label lang=\"de\">Hallo</label></tree></root>", BufferMode.ForReading);
            // An empty element appears in the list as an empty string, so list positions stay
            // aligned with the elements.
            Assert.Equal(new[] { "a", "" }, provider.ReadTagList("list", "v"));
            // Both the tag name and the attribute value must match, so the earlier tree with t0
            // and the other element with t2 are passed over.
            Assert.Equal("Hallo", provider.ReadAttributedTree("tree", "type", "t2", "label"));

            // A buffer opened for creating can be closed without anything being written.
            new XmlProvider("<root/>", BufferMode.ForCreating).CloseBuffer();
        }

        [Fact]
        public void ChangesValuesOnTheFirstAndSecondLevel()
        {
            using (TestFolder folder = new TestFolder())
            {
                string file = folder.File("config.xml");
                File.WriteAllText(file, Document);
                XmlProvider provider = new XmlProvider(file);

                // Setting the first-level tree replaces its whole content, so the label child is
                // gone. The change is saved to the file that is read back below.
                provider.ChangeValueInFirstLevel("tree", "replaced");
                // The second-level change applies to every matching item, so both of them become
                // 3.
                provider.ChangeValueInSecondLevel("item", "3");

                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                Assert.Equal("replaced", doc.SelectSingleNode("/config/tree").InnerText);
                Assert.Equal("3;3", string.Join(";", doc.SelectNodes("/config/settings/item").Cast<XmlNode>().Select(n => n.InnerText)));
                // Entries sit one level deeper and keep their value.
                Assert.Equal("X", doc.SelectSingleNode("/config/groups/group/entry").InnerText);
            }
        }

        [Fact]
        public void WritesADocumentThroughTheWriterCalls()
        {
            using (TestFolder folder = new TestFolder())
            {
                string file = folder.File("written.xml");
                // The writer calls follow the document structure: open, declaration, root, tags,
                // then closing the root and the file. The file is read back only after CloseFile.
                XmlProvider writer = new XmlProvider(file, OpenMode.ForCreating);
                writer.OpenFile();
                writer.WriteDocumentInfo(true);
                writer.WriteRootNode("root");
                writer.WriteTag("name", "value");
                writer.WriteAttributedTag("item", "text", "key", "k1");
                writer.CloseRootNode();
                writer.CloseFile();

                XmlProvider reader = new XmlProvider(file);
                Assert.Equal("value", reader.ReadTag("name"));
                Assert.Equal("k1", reader.ReadAttribute("item", "key"));
                Assert.Equal("text", reader.ReadTag("item"));
            }
        }

        [Fact]
        public void CreatesADocumentFromTemplates()
        {
            XmlDocumentTemplate tree = new XmlDocumentTemplate();
            // The DocumentInfo entry becomes the XML declaration with version 1.0.
            tree.Add(new XmlNodeTemplate(XmlNodeTemplateType.DocumentInfo, "", ""));
            tree.Add(new XmlNodeTemplate(XmlNodeTemplateType.RootNode, "library", null,
                new List<XmlAttributeTemplate> { new XmlAttributeTemplate { Name = "owner", Value = "me" } }));
            // A Node entry opens an element that holds the entries added after it, which is why
            // title ends up inside book.
            tree.Add(new XmlNodeTemplate(XmlNodeTemplateType.Node, "book", null, "id", "1"));
            XmlNodeTemplate title = new XmlNodeTemplate(XmlNodeTemplateType.Element, "title", "Faust");
            // ChildNodes nest inside their parent, giving mixed content: the text Faust followed
            // by the part element.
            title.ChildNodes.Add(new XmlNodeTemplate(XmlNodeTemplateType.Element, "part", "One"));
            tree.Add(title);

            using (TestFolder folder = new TestFolder())
            {
                string file = folder.File("created.xml");
                XmlProvider.CreateDocumentFromList(file, tree);

                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                Assert.Equal("1.0", ((XmlDeclaration)doc.FirstChild).Version);
                Assert.Equal("me", doc.DocumentElement.GetAttribute("owner"));
                Assert.Equal("1", ((XmlElement)doc.SelectSingleNode("/library/book")).GetAttribute("id"));
                Assert.Equal("One", doc.SelectSingleNode("/library/book/title/part").InnerText);
                // text() selects only the direct text of title and not the nested part.
                Assert.Equal("Faust", doc.SelectSingleNode("/library/book/title/text()").Value);
            }

            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Writes the same tree as XML text to the console, where it is captured and
                // searched.
                XmlProvider.DisplayDocumentFromList(tree);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("<part>One</part>", output.ToString());
        }

        [Fact]
        public void BrokenFileIsNoValidXml()
        {
            using (TestFolder folder = new TestFolder())
            {
                string file = folder.File("broken.xml");
                File.WriteAllText(file, "<root><open></root>");
                // A malformed file and a missing file both give false rather than throwing.
                Assert.False(XmlProvider.FileHasValidXml(file));
                Assert.False(XmlProvider.FileHasValidXml(folder.File("missing.xml")));
            }
        }
    }
}
