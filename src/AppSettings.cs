/*
 * Holds the import settings that the settings dialog reads and writes: whether rotation applies,
 * its axis, its angle in radians, and the family template name without extension. The defaults are
 * rotation on, about the Y axis, by 1.5π radians (270 degrees), with the Specialty Equipment
 * template.
 */
using System;
using System.Xml.Serialization;

namespace TelbeNix
{
    public class AppSettings
    {
        /// <summary>
        /// Enumeration of possible rotation axis codes
        /// </summary>
        public enum RotationType
        {
            /// <summary>
            /// These values equal the indexes of the dialog's rotation list, which casts between
            /// the two.
            /// </summary>
            XAxis = 0,
            YAxis = 1,
            ZAxis = 2
        }

        private bool m_enableRotation = true;
        private RotationType m_rotationType = RotationType.YAxis;
        private double m_rotationAngle = (Math.PI * 1.5d);
        private string m_templateFilename = "Specialty Equipment";

        public bool EnableRotation
        {
            get { return m_enableRotation; }
            set { m_enableRotation = value; }
        }

        public RotationType Rotation
        {
            get { return m_rotationType; }
            set { m_rotationType = value; }
        }

        public double RotationAngle
        {
            get { return m_rotationAngle; }
            set { m_rotationAngle = value; }
        }

        public string TemplateFilename
        {
            get { return m_templateFilename; }
            set { m_templateFilename = value; }
        }
    }
}
