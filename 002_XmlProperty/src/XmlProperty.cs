using System;
using System.IO;
using System.Xml;
using NUnit.Framework;

namespace XmlProperty {
    public sealed class XmlProperty {

        /// <summary>
        ///
        ///    &lt;property&gt;
        ///        +---section1
        ///        |       +---parameter1: value1 (string)
        ///        |       +---parameter2: value2 (int)
        ///        |       +---parameter3: value3 (bool)
        ///        +---section2
        ///        |       :
        ///        +---section3
        ///                :
        ///
        /// </summary>
        private XmlDocument property = new XmlDocument();

        /// <summary>
        /// Constructor
        /// </summary>
        public XmlProperty() {
            // A new XmlDocument has no root element, so this always creates the "property" root.
            // Every XPath here starts at "/property/", and AddElement appends to DocumentElement,
            // so both rely on this root.
            XmlNode root = property.DocumentElement;
            if (root == null) {
                root = property.CreateElement("property");
                property.AppendChild(root);
            }
        }

        /// <summary>
        /// Read property from XML file
        /// </summary>
        /// <param name="fileName">File name</param>
        public void Read(string fileName) {
            // Replaces the whole in-memory document with the file's contents. The file's root must
            // be named "property" for the getters to find anything.
            property.Load(fileName);
        }

        /// <summary>
        /// Write property into XML file
        /// </summary>
        /// <param name="fileName">File name</param>
        public void Write(string fileName) {
            // Saves the full document, including the empty "property" root when nothing has been
            // set.
            property.Save(fileName);
        }

        /// <summary>
        /// Get Boolean value of parameter from property
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Value of parameter</returns>
        public bool GetBool(string sectionName, string parameterName, bool defaultValue) {
            // The section and parameter names are joined straight into an XPath expression. They
            // must be valid XML element names that need no escaping. Only the first matching
            // element is used.
            XmlNode parameter = property.SelectSingleNode("/property/"+sectionName+"/"+parameterName);
            if (parameter == null) {
                return defaultValue;
            }
            // Convert.ToBoolean accepts "True" or "False" in any letter case, which matches what
            // SetBool writes. Any other text throws a FormatException instead of returning the
            // default.
            return Convert.ToBoolean(parameter.InnerText);
        }

        /// <summary>
        /// Get string value of parameter from property
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Value of parameter</returns>
        public string GetString(string sectionName, string parameterName, string defaultValue) {
            // The default is returned only when the element is missing. An element that exists but
            // is empty yields an empty string.
            XmlNode parameter = property.SelectSingleNode("/property/"+sectionName+"/"+parameterName);
            if (parameter == null) {
                return defaultValue;
            }
            return parameter.InnerText;
        }

        /// <summary>
        /// Get integer value of parameter from property
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="defaultValue">Default value</param>
        /// <returns>Value of parameter</returns>
        public int GetInt(string sectionName, string parameterName, int defaultValue) {
            XmlNode parameter = property.SelectSingleNode("/property/"+sectionName+"/"+parameterName);
            if (parameter == null) {
                return defaultValue;
            }
            // Throws a FormatException for non-numeric text and an OverflowException for values
            // outside the Int32 range. The default is not used in those cases.
            return Convert.ToInt32(parameter.InnerText);
        }

        /// <summary>
        /// Set Boolean value to property
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="input">Value to be set</param>
        public void SetBool(string sectionName, string parameterName, bool input) {
            AddElement(sectionName, parameterName, input);
        }

        /// <summary>
        /// Set string value to property
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="input">Value to be set</param>
        public void SetString(string sectionName, string parameterName, string input) {
            AddElement(sectionName, parameterName, input);
        }

        /// <summary>
        /// Set integer value to property
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="input">Value to be set</param>
        public void SetInt(string sectionName, string parameterName, int input) {
            AddElement(sectionName, parameterName, input);
        }

        /// <summary>
        /// Add element node to the property document
        /// </summary>
        /// <param name="sectionName">Section name</param>
        /// <param name="parameterName">Parameter name</param>
        /// <param name="input">Value to be set</param>
        private void AddElement(string sectionName, string parameterName, object input) {
            // The value is stored as input.ToString(), so the typed getters must parse the same
            // text back. For example, true is stored as "True" and 2 as "2".
            XmlNode propertyElement = property.DocumentElement;
            XmlNode section = property.SelectSingleNode("/property/"+sectionName);
            if (section == null) {
                section = property.CreateElement(sectionName);
            }
            // Appending a node that is already in the tree moves it. An existing section is
            // therefore moved to the end of the root on every set, while a new one is attached
            // here.
            propertyElement.AppendChild(section);
            XmlNode parameter = section.SelectSingleNode(parameterName);
            if (parameter == null) {
                // Create the parameter element
                parameter = property.CreateElement(parameterName);
            }
            parameter.InnerText = input.ToString();
            // This attaches a new parameter, or moves an existing one to the end of its section.
            // Either way, one element per name is kept, so a later set overwrites an earlier one.
            section.AppendChild(parameter);
        }

    }

} // namespace XmlProperty
