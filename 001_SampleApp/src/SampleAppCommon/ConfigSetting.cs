using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SampleAppCommon
{
    /// <summary>
    /// A node of an XML configuration: its attributes, its value (the attribute 'value') and its named children.
    /// </summary>
    public class ConfigSetting
    {
        /// <summary>
        /// Edits made through this wrapper change the underlying XElement in place, so every
        /// wrapper of the same node sees them.
        /// </summary>
        private readonly XElement node;

        public ConfigSetting(XElement node)
        {
            this.node = node;
        }

        /// <summary>
        /// Gets the first node on a path of child names separated by '/'; missing nodes are created.
        /// </summary>
        /// <param name="path">Path of child names</param>
        public ConfigSetting this[string path]
        {
            // Never returns null. Missing nodes on the path are created, so reading a path can
            // change the XML. An empty path returns this node.
            get
            {
                var current = node;
                foreach (var name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var child = current.Element(name);
                    if (child == null)
                    {
                        child = new XElement(name);
                        current.Add(child);
                    }
                    current = child;
                }
                return new ConfigSetting(current);
            }
        }

        /// <summary>
        /// Gets the children with a name, or the nodes at the end of a path of names separated by '/'.
        /// </summary>
        /// <param name="path">Name or path of names</param>
        public IList<ConfigSetting> GetNamedChildren(string path)
        {
            // Each step expands every node from the previous step. For example, "A/B" returns all
            // B children of all A children. A missing step gives an empty list, and nothing is
            // created.
            IEnumerable<XElement> nodes = new[] { node };
            foreach (var name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                nodes = nodes.Elements(name);
            return nodes.Select(e => new ConfigSetting(e)).ToList();
        }

        /// <summary>
        /// Gets the number of children with a name.
        /// </summary>
        public int GetNamedChildrenCount(string name)
        {
            return GetNamedChildren(name).Count;
        }

        /// <summary>
        /// Gets an attribute, "" if it does not exist.
        /// </summary>
        public string GetAttribute(string name)
        {
            return (string)node.Attribute(name) ?? "";
        }

        public void SetAttribute(string name, string value)
        {
            node.SetAttributeValue(name, value);
        }

        /// <summary>
        /// Adds a child node.
        /// </summary>
        public ConfigSetting AddChild(string name)
        {
            var child = new XElement(name);
            node.Add(child);
            return new ConfigSetting(child);
        }

        /// <summary>
        /// Gets or sets the value of the node, "" if it has none.
        /// </summary>
        public string Value
        {
            get { return GetAttribute("value"); }
            set { SetAttribute("value", value); }
        }

        /// <summary>
        /// Gets or sets the value as an integer, 0 if it is not one.
        /// </summary>
        public int intValue
        {
            get
            {
                int result;
                // Parsed with the invariant culture. Text that is not an integer, and a missing
                // value, both read as 0.
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets or sets the value as a boolean, false if it is not one.
        /// </summary>
        public bool boolValue
        {
            get
            {
                bool result;
                // Accepts "true" or "false" in any letter case; anything else reads as false.
                return bool.TryParse(Value, out result) && result;
            }
            set { Value = value.ToString(); }
        }

        /// <summary>
        /// Gets or sets the value as a decimal number, 0 if it is not one.
        /// </summary>
        public decimal decimalValue
        {
            get
            {
                decimal result;
                // NumberStyles.Number allows thousands separators but no exponent. For example,
                // "1,234.5" reads as 1234.5.
                return decimal.TryParse(Value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0m;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }
    }
}
