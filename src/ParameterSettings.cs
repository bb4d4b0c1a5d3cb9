/*
 * Data holder for one parameter entry from the settings: a name, a kind, a label and a string
 * value.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TelbeNix
{
    class ParameterSettings
    {
        /// <summary>
        /// FamilyCreator.addParameters maps Internal entries to built-in parameters by Name
        /// (vendor, description, itemNumber, url). Text entries become shared text parameters named
        /// by Label.
        /// </summary>
        public enum Type
        {
            Internal = 0,
            Text
        }

        private string m_name;
        private Type m_type;
        private string m_label;
        private string m_value;

        #region Properties

        public string Name
        {
            set { m_name = value; }
            get { return m_name; }
        }

        public Type ParameterType
        {
            set { m_type = value; }
            get { return m_type; }
        }

        public string Label
        {
            set { m_label = value; }
            get { return m_label; }
        }

        public string Value
        {
            set { m_value = value; }
            get { return m_value; }
        }

        #endregion

        #region Constructors

        public ParameterSettings(string name, Type type, string label, string value)
        {
            m_name = name;
            m_type = type;
            m_label = label;
            m_value = value;
        }

        #endregion
    }
}
