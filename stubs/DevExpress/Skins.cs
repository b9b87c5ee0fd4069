// Stand-in for DevExpress.Skins and DevExpress.LookAndFeel: skins are names with the system colours and plain element images; nothing special is painted.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.Skins
{
	public interface ISkinProvider
	{
		string SkinName { get; }
	}

	public static class CommonColors
	{
		public const string Control = "Control";
		public const string ControlText = "ControlText";
		public const string DisabledText = "DisabledText";
	}

	public enum SkinProductId { Common, Ribbon }

	/// <summary>Named colours of a skin: the system colours of the same name.</summary>
	public class SkinColors
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>(StringComparer.OrdinalIgnoreCase)
		{
			{ CommonColors.Control, SystemColors.Control },
			{ CommonColors.ControlText, SystemColors.ControlText },
			{ CommonColors.DisabledText, SystemColors.GrayText },
			{ "WindowText", SystemColors.WindowText },
			{ "Window", SystemColors.Window },
			{ RibbonSkins.OptColorEditorBackground, SystemColors.Window },
		};

		public bool Contains(string name) { return colors.ContainsKey(name); }

		public Color this[string name] { get { Color c; return colors.TryGetValue(name, out c) ? c : Color.Empty; } }
	}

	public class SkinPaddingEdges
	{
		public int Left { get; set; }
		public int Right { get; set; }
	}

	public class SkinBuilderElementInfo
	{
		public bool UseSolidColors { get; set; } = true;
	}

	/// <summary>An element's image: a strip of equal frames, one under another.</summary>
	public class SkinImage
	{
		const int Frames = 5, FrameSize = 60;
		readonly Bitmap image = new Bitmap(FrameSize, Frames * FrameSize);

		public Image Image { get { return image; } }

		/// <summary>The frames cut out of the image.</summary>
		public ImageCollection GetImages()
		{
			ImageCollection c = new ImageCollection();
			for (int i = 0; i < Frames; i++) c.Images.Add(image.Clone(new Rectangle(0, i * FrameSize, FrameSize, FrameSize), image.PixelFormat));
			return c;
		}
	}

	public class SkinElement
	{
		public SkinImage Image { get; } = new SkinImage();
		public SkinBuilderElementInfo ActualInfo { get; } = new SkinBuilderElementInfo();
	}

	/// <summary>Colours and elements of one skin part.</summary>
	public class Skin
	{
		readonly Dictionary<string, SkinElement> elements = new Dictionary<string, SkinElement>();

		public SkinColors Colors { get; } = new SkinColors();

		public SkinElement this[string name]
		{
			get
			{
				SkinElement e;
				if (!elements.TryGetValue(name, out e)) elements[name] = e = new SkinElement();
				return e;
			}
		}
	}

	/// <summary>A registered skin, by name, with its common and ribbon parts.</summary>
	public class SkinContainer
	{
		public SkinContainer(string name) { SkinName = name; }
		public string SkinName { get; private set; }
		public Skin CommonSkin { get; } = new Skin();
		internal Skin RibbonSkin { get; } = new Skin();
	}

	public class SkinContainerCollection : List<SkinContainer>
	{
		public SkinContainer this[string name] { get { return Find(s => string.Equals(s.SkinName, name, StringComparison.OrdinalIgnoreCase)); } }
	}

	/// <summary>The skins this stand-in knows: the names the program itself sets or offers.</summary>
	public class SkinManager
	{
		static readonly SkinManager defaultManager = new SkinManager();
		readonly SkinContainerCollection skins = new SkinContainerCollection { new SkinContainer("DevExpress Style"), new SkinContainer("DevExpress Dark Style"), new SkinContainer("Blue"), new SkinContainer("Black") };

		public static SkinManager Default { get { return defaultManager; } }
		public SkinContainerCollection Skins { get { return skins; } }

		/// <summary>The name if such a skin exists, else the first skin's.</summary>
		public string GetValidSkinName(string name) { return skins[name] != null ? skins[name].SkinName : skins[0].SkinName; }

		internal SkinContainer GetSkin(ISkinProvider provider) { return skins[provider == null ? null : provider.SkinName] ?? skins[0]; }

		public static SkinElement GetSkinElement(SkinProductId product, ISkinProvider provider, string elementName)
		{
			SkinContainer c = Default.GetSkin(provider);
			return (product == SkinProductId.Ribbon ? c.RibbonSkin : c.CommonSkin)[elementName];
		}
	}

	public static class CommonSkins
	{
		public static Skin GetSkin(ISkinProvider provider) { return SkinManager.Default.GetSkin(provider).CommonSkin; }
	}

	public static class RibbonSkins
	{
		public const string OptColorEditorBackground = "EditorBackground";

		public static Skin GetSkin(ISkinProvider provider) { return SkinManager.Default.GetSkin(provider).RibbonSkin; }
	}
}

namespace DevExpress.LookAndFeel
{
	using DevExpress.Skins;

	/// <summary>The skin a control or the whole program uses; a change is reported through StyleChanged.</summary>
	public class UserLookAndFeel : ISkinProvider
	{
		static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel(null);
		readonly UserLookAndFeel parent;
		string skinName;

		public UserLookAndFeel(object owner) { parent = owner == null ? null : defaultLookAndFeel; }

		public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }

		/// <summary>Own skin if set, else the default one's.</summary>
		public string SkinName
		{
			get { return skinName ?? (parent != null ? parent.SkinName : SkinManager.Default.Skins[0].SkinName); }
			set { skinName = value; }
		}

		public string ActiveSkinName { get { return SkinName; } }

		public UserLookAndFeel ActiveLookAndFeel { get { return skinName == null && parent != null ? parent : this; } }

		public void SetSkinStyle(string skinName) { SkinName = skinName; }
	}

	/// <summary>A component that holds the look and feel the program's controls use by default.</summary>
	public class DefaultLookAndFeel : Component
	{
		public DefaultLookAndFeel() { }
		public DefaultLookAndFeel(IContainer container) { if (container != null) container.Add(this); }
		public UserLookAndFeel LookAndFeel { get { return UserLookAndFeel.Default; } }
	}

	public static class LookAndFeelHelper
	{
		/// <summary>Controls here paint nothing from the skin, so there is nothing to repaint.</summary>
		public static void ForceDefaultLookAndFeelChanged() { }
	}
}
