/*
 * Builds a ribbon whose manager, key tip manager and input handler are replaced by the custom
 * classes below. Pressing the Apps key opens the ribbon customization menu, centred on the active
 * link or the selected page. In minimized or one-group popups the active link is read through
 * reflection instead. The bar manager gives BarCheckAndDropDownButton links a split-button
 * view-info whose image depends on checked state. The auto-options sub item shows image 3 while
 * barcode index flags are set. Static items receive no key tips.
 */
using System.Drawing;
using DevExpress.XtraBars. Ribbon;
using DevExpress.XtraBars;


using DevExpress.XtraBars. Ribbon.ViewInfo;
using DevExpress.XtraBars.ViewInfo;
using System.Reflection;
using DevExpress.XtraBars. Ribbon.Handler;
using DevExpress.XtraBars. Ribbon.Helpers;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.MainForm;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.MainForm
{
    public class MyRibbonControl : RibbonControl {
        #region IMPORTANT! CreateBarManager
        /// <summary>
        /// This override is the only place MyRibbonBarManager is created, and that manager in turn
        /// creates the custom view-infos and MySelectionInfo.
        /// </summary>
        protected override RibbonBarManager CreateBarManager() {
            return new MyRibbonBarManager(this);
        }
        protected override RibbonKeyTipManager CreateKeyTipManager() {
            return new MyRibbonKeyTipManager(this);
        }
        public void ShowRibbonCustomizationMenu(Point shownPosition, BarItemLink link) {
            // Shows the menu at screen coordinates; link may be null when no item is active.
            CustomizationPopupMenu.Show(shownPosition.X, shownPosition.Y, true, link);
        }
        protected override DevExpress.XtraBars.Ribbon.Handler.BaseHandler CreateHandler() {
            return new MyRibbonHandler(this);
        }
        #endregion
    }
    public class MyRibbonHandler : RibbonHandler {
        public MyRibbonHandler(RibbonControl ribbon) : base(ribbon) {

        }
        public override void OnKeyDown(KeyEventArgs e) {
            // Keys.Apps is the keyboard's context-menu key.
            if(e.KeyCode == Keys.Apps) {
                Point pos = new Point();
                if(ActiveLink != null) {
                    // The menu is centred on the link, e.g. bounds X=100 and Width=40 give X=120.
                    pos.X = ActiveLink.ScreenBounds.X + ActiveLink.ScreenBounds.Width / 2;
                    pos.Y = ActiveLink.ScreenBounds.Y + ActiveLink.ScreenBounds.Height / 2;
                }
                else if(Ribbon.SelectedPage != null) {
                    pos.X = Ribbon.SelectedPage.PageInfo.Bounds.X + Ribbon.SelectedPage.PageInfo.Bounds.Width / 2;
                    pos.Y = Ribbon.SelectedPage.PageInfo.Bounds.Y + Ribbon.SelectedPage.PageInfo.Bounds.Height / 2;
                }
                (Ribbon as MyRibbonControl).ShowRibbonCustomizationMenu(pos, ActiveLink);
            }
            // Base handling still runs after the menu is shown.
            base.OnKeyDown(e);
        }
    }
	public class MySelectionInfo : RibbonSelectionInfo
	{
		public MySelectionInfo(RibbonBarManager manager) :base(manager){

		}
		public override bool ProcessKeyDown(KeyEventArgs e) {
			if(e.KeyCode == Keys.Apps) {
				// The private "handler" field is read by name; if the lookup fails, the key is
				// left to base processing.
				FieldInfo manager = typeof(RibbonControl).GetField("handler", BindingFlags.Instance | BindingFlags.NonPublic);
				if(manager != null) {
					// These popup controls have their own handler, which holds the active link
					// instead of the ribbon's handler.
					if(ActiveBarControl.Control is RibbonMinimizedControl || ActiveBarControl.Control is RibbonOneGroupControl){
                        // The as cast yields null for any other handler type, and then no menu is
                        // shown.
                        RibbonHandler handler = manager.GetValue(ActiveBarControl.Control) as RibbonMinimizedHandler;
                        PropertyInfo pi = typeof(RibbonHandler).GetProperty("ActiveLink", BindingFlags.NonPublic | BindingFlags.Instance);

                        if (handler != null) {
                            BarItemLink activeLink = pi.GetValue(handler, null) as BarItemLink;
                            if (activeLink != null) {
                                Point pos = new Point();
                                pos.X = activeLink.ScreenBounds.X + activeLink.ScreenBounds.Width / 2;
                                pos.Y = activeLink.ScreenBounds.Y + activeLink.ScreenBounds.Height / 2;
                                (Ribbon as MyRibbonControl).ShowRibbonCustomizationMenu(pos, activeLink);
                            }
                        }
					}
				}
			}
			// Base processing runs whether or not a menu was shown.
			return base.ProcessKeyDown(e);
		}
	}

    public class MyRibbonBarManager : RibbonBarManager {
        public MyRibbonBarManager(RibbonControl ribbon) : base(ribbon) {

        }
        protected override RibbonItemViewInfo CreateItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item)
		{
			if (item is BarButtonItemLink)
			{
				BarButtonItemLink link = item as BarButtonItemLink;
				if (link.Item is BarCheckAndDropDownButton)
				{
					// The view-info is chosen by the item's type, not by the link's type.
					return new RibbonCheckAndDropDownButtonLinkViewInfo(viewInfo, item);
				}
			}
            if (item is BarSubItemLink)
            {
                BarSubItemLink link = item as BarSubItemLink;
				// The Tag type test comes before the unboxing cast, so items with other tags never
				// throw.
				if (link.Item.Tag is EclipseRibbonItemID && EclipseRibbonItemID.ssib_AutoOptions == (EclipseRibbonItemID)link.Item.Tag) 
				{
					return new MyRibbonDropDownItemViewInfo(viewInfo, item);
				}
            }
			

            return base.CreateItemViewInfo(viewInfo, item);
        }

        protected override BarSelectionInfo CreateSelectionInfo()
        {
            // Supplies the selection info that handles the Apps key inside popups.
            return new MySelectionInfo(this);
        }
    }

public class RibbonCheckAndDropDownButtonLinkViewInfo : RibbonSplitButtonItemViewInfo
	{
		public RibbonCheckAndDropDownButtonLinkViewInfo(DevExpress.XtraBars.Ribbon.ViewInfo.BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item)
		{}

		protected override int CalcImageIndex(DevExpress.Utils.Drawing.ObjectState state)
		{
			// Image slots: 0 normal, 1 exactly Hot, 2 any Pressed (overrides Hot), plus 3 when
			// checked; pressed and checked gives 5.
			int imageIndex = 0;
			if (state == DevExpress.Utils.Drawing.ObjectState.Hot) 
				imageIndex = 1;
			if ((state & DevExpress.Utils.Drawing.ObjectState.Pressed) != 0) 
				imageIndex = 2;
			if (Item.IsChecked)
				imageIndex += 3;
			return imageIndex;
		}

		public override DevExpress.Skins.SkinElementInfo GetItemInfo()
		{
			// Uses the large-button skin element, but its bounds cover only the push-button part
			// of the split button.
			DevExpress.Skins.SkinElementInfo info = new DevExpress.Skins.SkinElementInfo(DevExpress.Skins.RibbonSkins.GetSkin(ViewInfo.Provider)[DevExpress.Skins.RibbonSkins.SkinLargeButton]);
			info.Bounds = PushButtonBounds;
			info.State = CalcState();
			info.ImageIndex = CalcImageIndex(info.State);
			return info;
		}
	}

    public class MyRibbonDropDownItemViewInfo : RibbonDropDownItemViewInfo {
        public MyRibbonDropDownItemViewInfo(BaseRibbonViewInfo viewInfo, IRibbonItem item) : base(viewInfo, item) {
        }

        protected override DevExpress.Utils.Drawing.ObjectState CalcState() {
            DevExpress.Utils.Drawing.ObjectState state = base.CalcState();
            return state;
        }

        protected override int CalcImageIndex(DevExpress.Utils.Drawing.ObjectState state) {
			
            BarSubItemLink link = Item as BarSubItemLink;
			if (link != null && link.Item.Tag is EclipseRibbonItemID && EclipseRibbonItemID.ssib_AutoOptions == (EclipseRibbonItemID)link.Item.Tag) 
			{
				// Each link in the chain is null-checked, so 3 is returned only when barcode flags
				// exist and are not None.
				if(MainForm.Instance !=null && MainForm.Instance.EclipseScanManager !=null
					&& MainForm.Instance.EclipseScanManager.EScanSettingsManager !=null
					&& MainForm.Instance.EclipseScanManager.EScanSettingsManager.IndexFieldsBarcodeTypeFlags !=null
					&& MainForm.Instance.EclipseScanManager.EScanSettingsManager.IndexFieldsBarcodeTypeFlags.Value!=BarcodeTypeFlags.None)
					return 3;
			}
			// Every other case keeps the default image.
			return base.CalcImageIndex(state);
        }
	}

	public class MyRibbonKeyTipManager : RibbonKeyTipManager {
		public MyRibbonKeyTipManager(RibbonControl ribbon) : base(ribbon){}
		protected override void AddItem(RibbonItemViewInfo itemInfo) {
			// Static items are never added, so they receive no key tip.
			if(!(itemInfo is RibbonStaticItemViewInfo))
				base.AddItem(itemInfo);
		}
	}

}
