using System;
using DevExpress.Utils;
using Galtarix.Eclipse.Toolkit;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using DevExpress.Utils.Drawing;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Represents a color using ARGB
    /// </summary>
    [TypeConverter(typeof(EclipseColorConverter))]
    public class EclipseColor :
        ISerialize,
        ICloneable
    {
        private Color m_Color;
        private int m_ColorARGB;
        private DevExColors m_DevExColors;

        /// <summary>
        /// The DevExColors value of a colour that takes no theme entry and keeps its own Color.
        /// </summary>
        public const DevExColors Skin = DevExColors.None;

        /// <summary>
        /// Gets or sets the Color
        /// </summary>
        [XmlIgnore]
        public Color Color
        {
            get
            {
                return this.m_Color;
            }

            set
            {
                this.m_Color = value;
                this.m_ColorARGB = this.m_Color.ToArgb();
                // An explicit color detaches the setting from the theme.
                this.m_DevExColors = DevExColors.None;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ColorARGB
        {
            get
            {
                // The cached ARGB value is refreshed from m_Color on each read so it matches the
                // current color.
                this.m_ColorARGB = this.m_Color.ToArgb();
                return this.m_ColorARGB;
            }

            // Unlike the Color setter, this leaves DevExColors unchanged, so a deserialized theme
            // link is kept.
            set
            {
                this.m_ColorARGB = value;
                this.m_Color = Color.FromArgb(this.m_ColorARGB);
            }
        }

        /// <summary>
        /// Gets or sets the DevExColors. If set to a value other than None, the color will be set to the value found in the DevExTheme.
        /// </summary>
        [Browsable(true)]
        public DevExColors DevExColors
        {
            get
            {
                // Every read re-fetches the color from the current theme, so the cached color
                // follows theme changes. With no theme manager or theme, the last cached color
                // stays.
                if (this.m_DevExColors != DevExColors.None && ThemesManager.GetInstance() != null && ThemesManager.GetInstance().CurrentTheme != null)
                {
                    this.m_Color = ThemesManager.GetInstance().CurrentTheme.GetColor(this.m_DevExColors);
                }

                return this.m_DevExColors;
            }

            set
            {
                this.m_DevExColors = value;

                if (this.m_DevExColors != DevExColors.None && ThemesManager.GetInstance() != null && ThemesManager.GetInstance().CurrentTheme != null)
                {
                    this.m_Color = ThemesManager.GetInstance().CurrentTheme.GetColor(this.m_DevExColors);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the EclipseColor.
        /// </summary>
        public EclipseColor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the EclipseColor.
        /// </summary>
        /// <param name="color">The color to use</param>
        public EclipseColor(Color color)
        {
            this.Color = color;
            // The Color setter has already reset this to None.
            this.DevExColors = DevExColors.None;
        }

        /// <summary>
        /// Initializes a new instance of the EclipseColor.
        /// </summary>
        /// <param name="devExColors">The DevExColors to use as the color value.</param>
        public EclipseColor(DevExColors devExColors)
        {
            this.DevExColors = devExColors;
        }
        
        /// <summary>
        /// Initializes a new instance of the EclipseColor.
        /// </summary>
        /// <param name="color">The color to use</param>
        /// <param name="devExColors">The DevExColors to use as the color value.</param>
        public EclipseColor(Color color, DevExColors devExColors)
        {
            // Color must be assigned first, because its setter resets DevExColors to None; the
            // reverse order would drop the theme color.
            this.Color = color;
            this.DevExColors = devExColors;
        }

        /// <summary>
        /// Gets the current Class Version
        /// </summary>
        public int ClassVersion
        {
            // Deserialize does not branch on the version, so every version is read the same way.
            get { return 1; }
        }

        /// <summary>
        /// Serializes the EclipseColor using the Eclipse serialization mechanism.
        /// </summary>
        /// <param name="serializer">Serializer object to use</param>
        public void Serialize(Serializer serializer)
        {
            // The cached field is written directly, without going through the ColorARGB getter.
            serializer.Write("ColorARGB", this.m_ColorARGB);
            serializer.Write("DevExColors", this.m_DevExColors);
        }        

        /// <summary>
        /// Deserializes the EclipseColor using the Eclipse serialization mechanism.
        /// </summary>
        /// <param name="deserializer">Deserializer object to use</param>
        /// <param name="classVersion">The class version to use.</param>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // ColorARGB is restored before DevExColors so that, when a theme color is named and a
            // theme is loaded, the theme's color replaces the stored ARGB value.
            this.ColorARGB = deserializer.Read<int>("ColorARGB");
            this.DevExColors = deserializer.Read<DevExColors>("DevExColors");
        }

        /// <summary>
        /// Creates a shallow clone of the EclipseColor.
        /// </summary>
        /// <returns>Returns a shallow clone of the EclipseColor.</returns>
        public object Clone()
        {
            // All fields are value types, so the shallow copy shares no state with the original.
            return this.MemberwiseClone();
        }
    }
}
