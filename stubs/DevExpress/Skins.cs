// Stand-in for DevExpress.Skins and DevExpress.LookAndFeel: skin names are kept and handed on; nothing special is painted.
using System;
using System.Collections.Generic;

namespace DevExpress.Skins
{
	/// <summary>A registered skin, by name.</summary>
	public class SkinContainer
	{
		public SkinContainer(string name) { SkinName = name; }
		public string SkinName { get; private set; }
	}

	public class SkinContainerCollection : List<SkinContainer>
	{
		public SkinContainer this[string name] { get { return Find(s => s.SkinName == name); } }
	}

	/// <summary>The skins this stand-in knows: the two names the program itself sets.</summary>
	public class SkinManager
	{
		static readonly SkinManager defaultManager = new SkinManager();
		readonly SkinContainerCollection skins = new SkinContainerCollection { new SkinContainer("Blue"), new SkinContainer("Black") };

		public static SkinManager Default { get { return defaultManager; } }
		public SkinContainerCollection Skins { get { return skins; } }
	}
}

namespace DevExpress.LookAndFeel
{
	using DevExpress.Skins;

	/// <summary>The skin a control or the whole program uses; a change is reported through StyleChanged.</summary>
	public class UserLookAndFeel
	{
		static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel(null);
		readonly UserLookAndFeel parent;
		string skinName;

		public UserLookAndFeel(object owner) { parent = owner == null ? null : defaultLookAndFeel; }

		public static UserLookAndFeel Default { get { return defaultLookAndFeel; } }

		public event EventHandler StyleChanged;

		/// <summary>Own skin if set, else the default one's.</summary>
		public string SkinName
		{
			get { return skinName ?? (parent != null ? parent.SkinName : SkinManager.Default.Skins[0].SkinName); }
			set { skinName = value; if (StyleChanged != null) StyleChanged(this, EventArgs.Empty); }
		}

		public string ActiveSkinName { get { return SkinName; } }

		public void SetSkinStyle(string skinName) { SkinName = skinName; }
	}
}
