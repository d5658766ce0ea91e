/*
 * Holds one node of an XML template: its type, name, value and child nodes, plus attributes in one
 * of two forms, a single name-value pair or a list of attribute templates. The Has properties
 * report which attribute form is set and whether there are children.
 */
using System;
using System.Collections.Generic;


namespace Tallalix.Foundation.Data
{
    public class XmlNodeTemplate
    {
        #region Contructor

        public XmlNodeTemplate()
        {
            Attributes = new List<XmlAttributeTemplate>();
            ChildNodes = new XmlDocumentTemplate();
        }

        public XmlNodeTemplate(XmlNodeTemplateType type, string nodeName, string value)
        {
            Attributes = new List<XmlAttributeTemplate>();
            ChildNodes = new XmlDocumentTemplate();

            this.Type = type;
            this.Name = nodeName;
            this.Value = value;
        }
        /// <summary>
        /// Sets the single-attribute form and leaves Attributes empty, so HasOnlySingleAttribute
        /// holds unless IsNullOrTrimmedEmpty is true for the name.
        /// </summary>
        public XmlNodeTemplate(XmlNodeTemplateType type, string nodeName, string value, string attribute, string attributeValue)
        {
            Attributes = new List<XmlAttributeTemplate>();
            ChildNodes = new XmlDocumentTemplate();

            this.Type = type;
            this.Name = nodeName;
            this.Value = value;
            this.AttributeName = attribute;
            this.AttributeValue = attributeValue;
        }
        /// <summary>
        /// The passed list replaces the empty one made above and is held by reference. If it is
        /// null, HasAttributeList fails on Count, and so does HasAttribute when the name is blank.
        /// </summary>
        public XmlNodeTemplate(XmlNodeTemplateType type, string nodeName, string value, List<XmlAttributeTemplate> attributes)
        {
            Attributes = new List<XmlAttributeTemplate>();
            ChildNodes = new XmlDocumentTemplate();

            this.Type = type;
            this.Name = nodeName;
            this.Value = value;
            this.Attributes = attributes;
        }

        #endregion

        #region Properties

        public XmlNodeTemplateType Type { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public string AttributeName { get; set; }
        public string AttributeValue { get; set; }

        /// <summary>
        /// Container for attributes
        /// </summary>
        public List<XmlAttributeTemplate> Attributes { get; private set; }

        /// <summary>
        /// Container for child nodes
        /// </summary>
        public XmlDocumentTemplate ChildNodes { get; private set; }

        public Boolean HasChildNodes
        {
            get
            {
                if (ChildNodes != null && ChildNodes.Count > 0)
                    return true;

                return false;
            }
        }

        public Boolean HasAttribute
        {
            get
            {
                // Either form counts: a name for which IsNullOrTrimmedEmpty is false, or at least
                // one list entry.
                if (!AttributeName.IsNullOrTrimmedEmpty() || Attributes.Count > 0)
                    return true;

                else
                    return false;
            }
        }

        /// <summary>
        /// False when both forms are set, even if the name is filled, because the list must be null
        /// or empty.
        /// </summary>
        public Boolean HasOnlySingleAttribute
        {
            get
            {
                if (!AttributeName.IsNullOrTrimmedEmpty())
                {
                    if (Attributes == null || Attributes.Count == 0)
                        return true;
                }
                return false;
            }
        }

        public Boolean HasAttributeList
        {
            get
            {
                if (Attributes.Count > 0)
                    return true;

                return false;
            }
        }
        #endregion
    }
}
