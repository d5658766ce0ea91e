/*
 * Reads, edits and writes XML held either in a file or in an in-memory string buffer. Each read
 * method takes the shared forward-only reader from the start of the data, scans it, then closes
 * it: a file is reopened by the next call, and a buffer is reopened at once so the next call
 * starts from the beginning again. The value-changing methods load and save the whole file through
 * XmlDocument and never use the reader. The write methods stream through a writer that OpenFile
 * must create first and CloseFile must flush. A static builder turns a template list into an
 * XmlDocument, recursing for nested elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Tallalix.Foundation.Data
{
	public class XmlProvider
	{
		#region Constructors

		/// <summary>
		/// The path is relative to the working directory. Like every constructor taking a file
		/// name, nothing is opened here.
		/// </summary>
		public XmlProvider ()
			: this ("../TempXmlFile.xml", OpenMode.ForCreating)
		{
		}

		public XmlProvider (string fileName)
			: this (fileName, OpenMode.ForReading)
		{
		}

		StringBuilder _xmlBuffer = new StringBuilder ();

		/// <summary>
		/// Only stores the mode and path. The read methods open and close the file themselves. The
		/// write methods need OpenFile to have been called in a writing mode, because only that
		/// creates the writer.
		/// </summary>
		public XmlProvider (string fileName, OpenMode mode)
		{
			_openMode = mode;
			_fileName = fileName;
		}

		/// <summary>
		/// Only ForReading opens a reader here, so a buffer can be read straight away. The Remove
		/// calls run on the freshly initialised, empty builder.
		/// </summary>
		public XmlProvider (string xmlBuffer, BufferMode mode)
		{
			_hasBuffer = true;
			switch (mode)
			{
				case BufferMode.ForReading:
					_openMode = OpenMode.ForReading;
					_xmlBuffer.Remove (0, _xmlBuffer.Length);
					_xmlBuffer.Append (xmlBuffer);
					OpenBuffer ();
					break;
				case BufferMode.ForCreating:
					_openMode = OpenMode.ForCreating;
					_xmlBuffer.Remove (0, _xmlBuffer.Length);
					_xmlBuffer.Append (xmlBuffer);
					break;
				case BufferMode.ForWriting:
					_openMode = OpenMode.ForWriting;
					_xmlBuffer.Remove (0, _xmlBuffer.Length);
					_xmlBuffer.Append (xmlBuffer);
					break;
			}
		}

		#endregion

		#region Properties

		public string FileName
		{ get { return _fileName; } set { _fileName = value; } }

		public OpenMode OpenMode
		{ get { return _openMode; } set { _openMode = value; } }

		/// <summary>
		/// This is the live builder, not a copy. An edit to it is seen only when OpenBuffer next
		/// builds a reader, which each read method does as it finishes.
		/// </summary>
		public StringBuilder XmlBuffer
		{ get { return _xmlBuffer; } }

		#endregion

		#region Public code

		/// <summary>
		/// For a file, the path is parsed from scratch and the reader is not used. For a buffer,
		/// the shared reader is consumed. Any parse or IO exception yields false.
		/// </summary>
		public bool IsValidXml
		{ get {
				if (!_hasBuffer)
				{
					XmlDocument xmlDoc = new XmlDocument ();
					// With no resolver, external DTDs and entities are not fetched while the file
					// is parsed.
					xmlDoc.XmlResolver = null;
					try
					{
						xmlDoc.Load (FileName);	// validate the Xml
					}
					catch (Exception ex)
					{
						return false;
					}
					return true;
				}
				else
				{
					XmlDocument xmlDoc = new XmlDocument ();
					try
					{
						// Reads the shared buffer reader to its end, so the buffer is rewound
						// afterwards, by closing it and opening it again, as the read methods do.
						xmlDoc.Load (_reader);	// validate the Xml
					}
					catch (Exception ex)
					{
						return false;
					}
					finally { CloseBuffer (); OpenBuffer (); }
					return true;
				}
			}
		}

		/// <summary>
		/// Exceptions from reading pass to the caller, but only after the file is closed or the
		/// buffer is rewound.
		/// </summary>
		public bool CheckTagExist (string node)
		{
			if (!_hasBuffer) OpenFile ();
			bool found = false;
			try
			{
				while (_reader.Read ())
				{
					// Name is the qualified name, so a prefixed tag needs its prefix. End tags
					// have the same Name, and the scan stops at the first hit of either kind.
					if (_reader.Name == node)
					{
						found = true;
						break;
					}
				}
			}
			finally
			{
				if (!_hasBuffer) CloseFile ();
				else { CloseBuffer (); OpenBuffer (); }
			}
			return found;
		}

		public string ReadAttribute (string node, string attribute)
		{
			return ReadAttribute ("", node, attribute);
		}

		/// <summary>
		/// The search starts after rootNode only when IsNullOrTrimmedEmpty is false for it.
		/// Otherwise it runs from the start of the data.
		/// </summary>
		public string ReadAttribute (string rootNode, string node, string attribute)
		{
			if (!_hasBuffer) OpenFile ();
			string nodeValue = "";
			try
			{
				if (!rootNode.IsNullOrTrimmedEmpty ())
					_reader.ReadToFollowing (rootNode);
				_reader.ReadToFollowing (node);
				// GetAttribute gives null when the node lacks the attribute. The initial ""
				// survives only if something above throws.
				nodeValue = _reader.GetAttribute (attribute);
			}
			catch (Exception ex) { }
			finally
			{
				if (!_hasBuffer) CloseFile ();
				else { CloseBuffer(); OpenBuffer(); }
			}
			return nodeValue;
		}


		public string ReadTag (string node)
		{
			return ReadTag ("", node);
		}

		/// <summary>
		/// Returns the text of the first node after the optional rootNode, for example "80" for
		/// &lt;port&gt;80&lt;/port&gt;.
		/// </summary>
		public string ReadTag (string rootNode, string node)
		{
			if (!_hasBuffer) OpenFile ();
			string nodeValue = "";
			try
			{
				if (!rootNode.IsNullOrTrimmedEmpty ())
					_reader.ReadToFollowing (rootNode);
				_reader.ReadToFollowing (node);
				// An empty element such as <port/> has no content, so "" is kept.
				if (!_reader.IsEmptyElement)
					nodeValue = _reader.ReadString ();
			}
			catch (Exception ex) { }
			finally
			{
				if (!_hasBuffer) CloseFile ();
				else { CloseBuffer(); OpenBuffer(); }
			}
			return nodeValue;
		}

		/// <summary>
		/// Collects the text of every node inside the first rootNode element, in document order.
		/// </summary>
		public List<string> ReadTagList (string rootNode, string node)
		{
			if (!_hasBuffer) OpenFile ();
			List<string> nodeValues = new List<string> ();
			try
			{
				_reader.ReadToFollowing (rootNode);
				// ReadSubtree throws when the reader is not on an element, for example when
				// rootNode was not found. The catch then leaves the list empty.
				XmlReader subReader = _reader.ReadSubtree ();
				string nodeValue = "";
				while (subReader.ReadToFollowing (node))
				{
					// The value is read through the outer reader, which sits on the same node as
					// subReader. A node that is an empty element adds "".
					nodeValue = _reader.IsEmptyElement ? "" : _reader.ReadString ();
					nodeValues.Add (nodeValue);
				}
			}
			catch (Exception ex) { }
			if (!_hasBuffer) CloseFile ();
			else { CloseBuffer(); OpenBuffer(); }
			return nodeValues;
		}

		/// <summary>
		/// Finds every element named node whose "name" attribute equals the attribute argument, and
		/// lists the targetNode elements under it that carry attributes, with all their attributes
		/// and trimmed text.
		/// </summary>
		public List<XmlNodeTemplate> ReadTagListWithAttributes (string rootNode, string node, string attribute, string targetNode, bool skipFirstElement)
		{
			if (!_hasBuffer) OpenFile ();
			List<XmlNodeTemplate> list = new List<XmlNodeTemplate> ();
			try
			{
				_reader.ReadToFollowing (rootNode);
				// The scan continues to the end of the data and is not limited to rootNode's own
				// subtree.
				while (_reader.Read())
				{
					// The attribute argument is compared against the value of the "name"
					// attribute, not used as an attribute name.
					if (_reader.Name.Trim () == node &&
						_reader.AttributeCount > 0 &&
						_reader.GetAttribute ("name") == attribute)
					{
						XmlReader subReader = _reader.ReadSubtree ();
						// The subtree reader's first Read lands on the matched element itself.
						// Skipping it keeps that element from being listed when targetNode equals
						// node.
						if (skipFirstElement)
							subReader.Read ();
						while (subReader.Read ())
						{
							if (subReader.Name.Trim () == targetNode && subReader.AttributeCount > 0)
							{
								XmlNodeTemplate nodeTemplate = new XmlNodeTemplate ();
								nodeTemplate.Name = subReader.Name.Trim ();
								if (subReader.HasAttributes)
								{
									try
									{
										if (subReader.AttributeCount > 0)
										{
											while (subReader.MoveToNextAttribute ())
											{
												XmlAttributeTemplate attTemplate = new XmlAttributeTemplate ();
												attTemplate.Name = subReader.Name.Trim ();
												attTemplate.Value = subReader.Value.Trim ();
												nodeTemplate.Attributes.Add (attTemplate);
											}
										}
									}
									catch (Exception ex) { }
								}
								nodeTemplate.Value = subReader.ReadString ().Trim ();
								list.Add (nodeTemplate);
							}
						}
						// Closing the subtree reader leaves the outer reader on the matched
						// element's end tag, so the outer loop resumes after that element.
						subReader.Close ();
					}
				}
			}
			catch (Exception ex) { }
			if (!_hasBuffer) CloseFile ();
			else { CloseBuffer(); OpenBuffer(); }
			return list;
		}

		/// <summary>
		/// Lists the named nodes under the first node element, with attributes and trimmed text,
		/// including ones without attributes.
		/// </summary>
		public List<XmlNodeTemplate> ReadTagListWithAttributes (string node, bool skipFirstElement)
		{
			if (!_hasBuffer) OpenFile ();
			List<XmlNodeTemplate> list = new List<XmlNodeTemplate> ();
			try
			{
				_reader.ReadToFollowing (node);
				XmlReader subReader = _reader.ReadSubtree ();
				if (skipFirstElement)
					subReader.Read ();
				while (subReader.Read ())
				{
					string subNode = subReader.Name;
					// Text nodes have an empty Name, and the wrapper's own start and end tags
					// carry node's name, so both are left out.
					if (!subNode.IsNullOrTrimmedEmpty() && subNode.Trim () != node)
					{
						XmlNodeTemplate subNodeTemplate = new XmlNodeTemplate ();
						subNodeTemplate.Name = subNode.Trim ();
						if (subReader.HasAttributes)
						{
							try
							{
								if (subReader.AttributeCount > 0)
								{
									while (subReader.MoveToNextAttribute ())
									{
										XmlAttributeTemplate attTemplate = new XmlAttributeTemplate ();
										attTemplate.Name = subReader.Name.Trim ();
										attTemplate.Value = subReader.Value.Trim ();
										subNodeTemplate.Attributes.Add (attTemplate);
									}
								}
							}
							catch (Exception ex) { }
						}
						subNodeTemplate.Value = subReader.ReadString ().Trim();
						list.Add (subNodeTemplate);
					}
				}
				subReader.Close ();
			}
			catch (Exception ex) { }
			if (!_hasBuffer) CloseFile ();
			else { CloseBuffer(); OpenBuffer(); }
			return list;
		}

		public List<string> ReadTagList (string rootNode, string node, string attribute)
		{
			return ReadAttributeList (rootNode, node, attribute);
		}

		/// <summary>
		/// Nodes inside rootNode that have no attributes at all add nothing.
		/// </summary>
		public List<string> ReadAttributeList (string rootNode, string node, string attribute)
		{
			if (!_hasBuffer) OpenFile ();
			List<string> attributeValues = new List<string> ();
			try
			{
				_reader.ReadToFollowing (rootNode);
				XmlReader subReader = _reader.ReadSubtree ();
				string attributeValue = "";
				while (subReader.ReadToFollowing (node))
				{
					if (subReader.HasAttributes) {
						try
						{
							// A node that has other attributes but not this one adds null, so the
							// list can hold nulls.
							attributeValue = subReader.GetAttribute (attribute);
							attributeValues.Add (attributeValue);
						}
						catch (Exception ex) { }
					}
				}
			}
			catch (Exception ex) { }
			if (!_hasBuffer) CloseFile ();
			else { CloseBuffer(); OpenBuffer(); }
			return attributeValues;
		}

		/// <summary>
		/// Returns "" when no matching node or subNode is found.
		/// </summary>
		public string ReadAttributedTree (string node, string attribute, string attributeValue, string subNode)
		{
			if (!_hasBuffer) OpenFile ();
			string thisNode = "";
			string subNodeTag = "", subNodeCloseTag = "", subNodeValue = "";
			bool found = false;
			try
			{
				_reader.ReadToFollowing (node);
				if (_reader.GetAttribute (attribute) == attributeValue)
				{
					thisNode = _reader.ReadInnerXml ();
					// The inner XML is cut between the first open tag and the first close tag of
					// subNode; the open tag may carry attributes. For inner "<a>x</a>" with subNode
					// "a" this gives "x".
					subNodeTag = "<" + Regex.Escape (subNode) + @"(\s[^>]*)?>";
					subNodeCloseTag = "</" + Regex.Escape (subNode) + ">";
					// Group 1 is the optional attribute part of the open tag and group 2 is the
					// content. For inner `<b k="v">7</b>` and subNode "b", group 1 is ` k="v"` and
					// the result is "7". A failed match gives "". The lazy `.*?` stops at the
					// first close tag, and Singleline lets the content span lines.
					subNodeValue = Regex.Match (thisNode, subNodeTag + "(.*?)" + subNodeCloseTag, RegexOptions.Singleline).Groups[2].Value;
					found = true;
				}
			}
			catch (Exception ex) { }
			try
			{
				// The first match is tested only on the element that ReadToFollowing reached.
				// Otherwise every later node of the same name is scanned for the attribute value,
				// and the scan stops at the first hit.
				if (!found)
				{
					while (_reader.Read ())
					{
						if (_reader.Name == node && _reader.GetAttribute (attribute) == attributeValue)
						{
							thisNode = _reader.ReadInnerXml ();
							subNodeTag = "<" + Regex.Escape (subNode) + @"(\s[^>]*)?>";
							subNodeCloseTag = "</" + Regex.Escape (subNode) + ">";
							subNodeValue = Regex.Match (thisNode, subNodeTag + "(.*?)" + subNodeCloseTag, RegexOptions.Singleline).Groups[2].Value;
							break;
						}
					}
				}
			}
			catch (Exception ex) { }
			if (!_hasBuffer) CloseFile ();
			else { CloseBuffer(); OpenBuffer(); }
			return subNodeValue;
		}

		/// <summary>
		/// Exceptions from reading reach the caller after the file is closed or the buffer is
		/// rewound.
		/// </summary>
		public bool CheckAttributeExist (string node, string attribute, string attributeValue)
		{
			if (!_hasBuffer) OpenFile ();
			bool found = false;
			try
			{
				// Every node of the given name is compared, the first one included.
				while (_reader.ReadToFollowing (node))
				{
					if (_reader.GetAttribute (attribute) == attributeValue)
					{
						found = true;
						break;
					}
				}
			}
			finally
			{
				if (!_hasBuffer) CloseFile ();
				else { CloseBuffer(); OpenBuffer(); }
			}
			return found;
		}

		/// <summary>
		/// Edits the file on disk directly, whatever the open mode or buffer. Every child of the
		/// root with this name is changed, not only the first.
		/// </summary>
		public void ChangeValueInFirstLevel (string node, string value)
		{
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load (FileName);
			XmlNodeList nodes = xmlDoc.ChildNodes;
			// Document-level children include the declaration and the root element. Only those
			// with children are walked, so this reaches the root's direct children. Setting
			// InnerText replaces all their content: <cfg><port>80</port></cfg> with ("port",
			// "8080") becomes <cfg><port>8080</port></cfg>.
			foreach (XmlNode firstNode in nodes)
				if (firstNode.HasChildNodes)
				{
					foreach (XmlNode secondNode in firstNode.ChildNodes)
						if (secondNode.Name == node)
							secondNode.InnerText = value;
				}
			xmlDoc.Save (FileName);
		}

		/// <summary>
		/// Same as the first-level change, one level deeper: the children of the root's children
		/// are matched and replaced.
		/// </summary>
		public void ChangeValueInSecondLevel (string node, string value)
		{
			XmlDocument xmlDoc = new XmlDocument ();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load (FileName);
			XmlNodeList nodes = xmlDoc.ChildNodes;
			foreach (XmlNode firstNode in nodes)
				if (firstNode.HasChildNodes)
				{
					foreach (XmlNode secondNode in firstNode.ChildNodes)
					{
						if (secondNode.HasChildNodes)
						{
							foreach (XmlNode thirdNode in secondNode.ChildNodes)
							{
								if (thirdNode.Name == node)
									thirdNode.InnerText = value;
							}
						}
					}
		}
			xmlDoc.Save (FileName);
		}

		/// <summary>
		/// The write methods expect the order OpenFile, WriteDocumentInfo, WriteRootNode, tags,
		/// CloseRootNode, CloseFile. Document conformance on the writer allows only one root
		/// element.
		/// </summary>
		public void WriteDocumentInfo ()
		{
			// Writes a declaration carrying standalone="no".
			_writer.WriteStartDocument (false);
		}

		public void WriteDocumentInfo (bool standAlone)
		{
			_writer.WriteStartDocument (standAlone);
		}

		public void WriteRootNode (string root)
		{
			_writer.WriteStartElement (root);
		}

		public void CloseRootNode ()
		{
			_writer.WriteEndElement ();
		}

		public void WriteTag (string node, string value)
		{
			_writer.WriteStartElement (node);
			// WriteValue escapes markup characters in the text.
			_writer.WriteValue (value);
			_writer.WriteEndElement ();
		}

		public void WriteAttributedTag (string node, string value, string attribute, string attributeValue)
		{
			_writer.WriteStartElement (node);
			_writer.WriteAttributeString (attribute, attributeValue);
			_writer.WriteValue (value);
			_writer.WriteEndElement ();
		}

		/// <summary>
		/// ForWriting and ForCreating both close the writer, which flushes its output to the file.
		/// </summary>
		public void CloseFile ()
		{
			switch (_openMode)
			{
				case OpenMode.ForReading:
					_reader.Close ();
					break;
				case OpenMode.ForWriting:
					_writer.Close ();
					break;
				case OpenMode.ForCreating:
					_writer.Close ();
					break;
			}
		}

		/// <summary>
		/// Fragment conformance lets the reader accept more than one top-level element.
		/// XmlWriter.Create creates the file or overwrites an existing one, and the two writing
		/// modes behave the same here.
		/// </summary>
		public void OpenFile ()
		{
			switch (_openMode)
			{
				case OpenMode.ForReading:
					_readerSettings = new XmlReaderSettings ();
					_readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
					_readerSettings.IgnoreWhitespace = true;
					_readerSettings.IgnoreComments = true;
					_reader = XmlReader.Create (_fileName, _readerSettings);
					break;
				case OpenMode.ForWriting:
					_writerSettings = new XmlWriterSettings ();
					_writerSettings.ConformanceLevel = ConformanceLevel.Document;
					_writer = XmlWriter.Create (_fileName, _writerSettings);
					break;
				case OpenMode.ForCreating:
					_writerSettings = new XmlWriterSettings ();
					_writerSettings.ConformanceLevel = ConformanceLevel.Document;
					_writer = XmlWriter.Create (_fileName, _writerSettings);
					break;
			}
		}

		public void OpenBuffer ()
		{
			switch (_openMode)
			{
				case OpenMode.ForReading:
					_readerSettings = new XmlReaderSettings ();
					_readerSettings.ConformanceLevel = ConformanceLevel.Fragment;
					_readerSettings.IgnoreWhitespace = true;
					_readerSettings.IgnoreComments = true;
					// ToString takes the buffer's text at this moment, so the reader does not see
					// later edits until it is rebuilt.
					TextReader reader = new StringReader (_xmlBuffer.ToString ());
					_reader = XmlReader.Create (reader, _readerSettings);
					break;
				case OpenMode.ForWriting:
					// A buffer opened for writing creates no writer.
					break;
			}
		}

		/// <summary>
		/// In ForCreating and any other mode, a reader left from an earlier open is closed if
		/// present.
		/// </summary>
		public void CloseBuffer ()
		{
			switch (_openMode)
			{
				case OpenMode.ForReading:
					_reader.Close ();
					break;
				// OpenBuffer opens nothing in the other modes, so there may be nothing to close.
				case OpenMode.ForWriting:
					if (_writer != null) _writer.Close ();
					break;
				default:
					if (_reader != null) _reader.Close ();
					break;
			}
		}
		#endregion

		#region Static code

		/// <summary>
		/// Opens nothing: IsValidXml parses the file on its own.
		/// </summary>
		public static bool FileHasValidXml (string fileName)
		{
			XmlProvider xmlProvider = new XmlProvider (fileName);
			return xmlProvider.IsValidXml;
		}

		/// <summary>
		/// Builds the whole document in memory first and then writes it to fileName.
		/// </summary>
		public static void CreateDocumentFromList (string fileName, XmlDocumentTemplate tree)
		{
			XmlDocument doc = _CreateDocumentFromList (null, null, tree);
			doc.Save (fileName);
		}

		public static void DisplayDocumentFromList (XmlDocumentTemplate tree)
		{
			XmlDocument doc = _CreateDocumentFromList (null, null, tree);
			doc.Save (Console.Out);
		}

		/// <summary>
		/// A top-level call passes null and gets a new document. A recursive call passes the
		/// document and the element that the nested templates must be appended to.
		/// </summary>
		static XmlDocument _CreateDocumentFromList (XmlDocument doc, XmlElement subNode, XmlDocumentTemplate tree)
		{
			bool hasSubNodeObject = false;
			if (doc == null)
			{
				doc = new XmlDocument ();
			}
			else hasSubNodeObject = true;

			bool hasDocumentInfo = false;

			XmlElement rootNode = null;
			XmlElement currentNode = null;
			XmlElement currentElement = null;
			XmlElement currentInsertNode = null;
			XmlAttribute currentAttribute = null;

			foreach (XmlNodeTemplate nodeTemplate in tree)
			{
				switch (nodeTemplate.Type)
				{
					case XmlNodeTemplateType.DocumentInfo:
						if (!hasDocumentInfo)
						{
							// Name carries the version and Value the encoding, for example ("",
							// "") gives version "1.0" and encoding "utf-8". Later DocumentInfo
							// entries are ignored.
							string version = nodeTemplate.Name.IsNullOrTrimmedEmpty () ? "1.0" : nodeTemplate.Name;
							string encoding = nodeTemplate.Value.IsNullOrTrimmedEmpty () ? "utf-8" : nodeTemplate.Value;
							XmlDeclaration xmlDec = doc.CreateXmlDeclaration (version, encoding, null);
							currentInsertNode = doc.DocumentElement;
							// With no root yet, DocumentElement is null and InsertBefore appends,
							// so the declaration ends up first either way.
							doc.InsertBefore (xmlDec, currentInsertNode);
							hasDocumentInfo = true;
						}
						break;
					case XmlNodeTemplateType.RootNode:
						rootNode = doc.CreateElement (nodeTemplate.Name);
						if (nodeTemplate.HasAttribute)
						{
							if (nodeTemplate.HasAttributeList)
							{
								foreach (XmlAttributeTemplate attributeTemplate in nodeTemplate.Attributes)
								{
									currentAttribute = doc.CreateAttribute (attributeTemplate.Name);
									currentAttribute.InnerText = attributeTemplate.Value;
									rootNode.Attributes.Append (currentAttribute);
								}
							}
							else
							{
								currentAttribute = doc.CreateAttribute (nodeTemplate.AttributeName);
								currentAttribute.InnerText = nodeTemplate.AttributeValue;
								rootNode.Attributes.Append (currentAttribute);
							}
						}
						currentInsertNode = doc.DocumentElement;
						doc.InsertBefore (rootNode, currentInsertNode);
						break;
					case XmlNodeTemplateType.Node:
						// A Node goes inside the previous Node while that one is still empty, and
						// goes back under the root once the previous Node has children. RootNode
						// r, Node a, Element x, Node b puts x in a and b in r. RootNode r, Node a,
						// Node b puts b in a.
						if (currentNode != null)
						{
							if (!currentNode.HasChildNodes)
								currentInsertNode = currentNode;
							else currentInsertNode = null;
						}
						currentNode = doc.CreateElement (nodeTemplate.Name);
						if (nodeTemplate.HasAttribute)
						{
							if (nodeTemplate.HasAttributeList)
							{
								foreach (XmlAttributeTemplate attributeTemplate in nodeTemplate.Attributes)
								{
									currentAttribute = doc.CreateAttribute (attributeTemplate.Name);
									currentAttribute.InnerText = attributeTemplate.Value;
									currentNode.Attributes.Append (currentAttribute);
								}
							}
							else
							{
								currentAttribute = doc.CreateAttribute (nodeTemplate.AttributeName);
								currentAttribute.InnerText = nodeTemplate.AttributeValue;
								currentNode.Attributes.Append (currentAttribute);
							}
						}
						// In a nested call every Node goes into the passed element. A Node with no
						// root and no insert target is left unattached.
						if (hasSubNodeObject)
						{
							subNode.AppendChild (currentNode);
						}
						else if (rootNode != null && currentInsertNode == null)
						{
							rootNode.AppendChild (currentNode);
						}
						else if (currentInsertNode != null)
						{
							currentInsertNode.AppendChild (currentNode);
						}
						break;
					case XmlNodeTemplateType.Element:
						currentElement = doc.CreateElement (nodeTemplate.Name);
						if (nodeTemplate.HasAttribute)
						{
							if (nodeTemplate.HasAttributeList)
							{
								foreach (XmlAttributeTemplate attributeTemplate in nodeTemplate.Attributes)
								{
									currentAttribute = doc.CreateAttribute (attributeTemplate.Name);
									currentAttribute.InnerText = attributeTemplate.Value;
									currentElement.Attributes.Append (currentAttribute);
								}
							}
							else
							{
								currentAttribute = doc.CreateAttribute (nodeTemplate.AttributeName);
								currentAttribute.InnerText = nodeTemplate.AttributeValue;
								currentElement.Attributes.Append (currentAttribute);
							}
						}
						// The text comes before any child elements that the recursion below adds.
						currentElement.AppendChild (doc.CreateTextNode (nodeTemplate.Value));
						if (nodeTemplate.HasChildNodes)
						{
							// The recursion returns the same document, with the child templates
							// appended to currentElement.
							doc = _CreateDocumentFromList (doc, currentElement, nodeTemplate.ChildNodes);
						}
						// An Element attaches to the enclosing element in a nested call, otherwise
						// to the latest Node, otherwise to the root.
						if (hasSubNodeObject)
						{
							subNode.AppendChild (currentElement);
						}
						else if (currentNode != null)
						{
							currentNode.AppendChild (currentElement);
						}
						else rootNode.AppendChild (currentElement);
						break;
				}
			}
			return doc;
		}

		#endregion

		#region Private members

		/// <summary>
		/// Set only by the buffer constructor. It decides whether the read methods open and close
		/// the file or rewind the buffer reader.
		/// </summary>
		bool _hasBuffer;
		OpenMode _openMode;
		string _fileName;
		XmlReaderSettings _readerSettings;
		XmlWriterSettings _writerSettings;
		/// <summary>
		/// A single reader shared by all read methods, so calls must not overlap.
		/// </summary>
		XmlReader _reader;
		XmlWriter _writer;

		#endregion
	}
}
