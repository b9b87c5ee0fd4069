/*
 * Holds the layout state of the viewer UI so it can be saved, restored and copied: working mode,
 * state slot, ribbon, single-image viewer, batch-thumbnail viewer and indexing panel.
 * EclipseViewerState owns one instance of each of the four sub-state classes and exposes extra
 * properties that read and write through them, most notably a single image-viewer choice derived
 * from the visibility and compact flags of two sub-states. Serialization writes named entries that
 * Deserialize reads back under the same keys, replacing the sub-state objects. Clone gives a deep
 * copy by cloning each sub-state, and the event argument classes carry mode, state, tab and viewer
 * changes to subscribers.
 */
using Galtarix.Eclipse.Toolkit;
using System;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Aggregate state for one viewer; every sub-state field starts with a fresh instance so the
    /// pass-through properties work on a newly constructed object without null checks.
    /// </summary>
    public class EclipseViewerState : ISerialize, ICloneable
    {
        #region variables

        private EclipseWorkingMode m_WorkingMode = EclipseWorkingMode.Normal;
        private EclipseWorkingModeStateID m_WorkingModeStateID = EclipseWorkingModeStateID.Current;
        /// <summary>
        /// Not written by Serialize nor read by Deserialize, so after a load it keeps whatever
        /// value the instance already had (BatchThumbnail for a new one); MemberwiseClone in Clone
        /// does copy it.
        /// </summary>
        private EclipseViewerID m_ViewerID = EclipseViewerID.BatchThumbnail;
        /// <summary>
        /// Shared by reference with SelectedTab below, so a tab set through either path is visible
        /// through both.
        /// </summary>
        private RibbonState m_RibbonState = new RibbonState();
        private SingleImageViewerState m_SingleImageViewerState = new SingleImageViewerState();
        private BatchThumbnailViewerState m_BatchThumbnailViewerState = new BatchThumbnailViewerState();
        private IndexingPanelState m_IndexingPanelState = new IndexingPanelState();
        #endregion
        #region properties

        public EclipseWorkingMode WorkingMode
        {
            get
            {
                return m_WorkingMode;
            }
            set
            {
                m_WorkingMode = value;
            }
        }

        public EclipseWorkingModeStateID WorkingModeStateID
        {
            get
            {
                return m_WorkingModeStateID;
            }
            set
            {
                m_WorkingModeStateID = value;
            }
        }

        /// <summary>
        /// The setter replaces the reference outright; assigning null makes SelectedTab,
        /// SelectedImageViewer and Compact throw NullReferenceException when next used.
        /// </summary>
        public RibbonState RibbonState
        {
            get
            {
                return m_RibbonState;
            }
            set
            {
                m_RibbonState = value;
            }
        }

        public BatchThumbnailViewerState BatchThumbnailViewerState
        {
            get
            {
                return m_BatchThumbnailViewerState;
            }
            set
            {
                m_BatchThumbnailViewerState = value;
            }
        }

        public SingleImageViewerState SingleImageViewerState
        {
            get
            {
                return m_SingleImageViewerState;
            }
            set
            {
                m_SingleImageViewerState = value;
            }
        }

        public IndexingPanelState IndexingPanelState
        {
            get
            {
                return m_IndexingPanelState;
            }
            set
            {
                m_IndexingPanelState = value;
            }
        }
        #endregion
        #region extended properties

        public EclipseViewerID ViewerID
        {
            get
            {
                return m_ViewerID;
            }
            set
            {
                m_ViewerID = value;
            }
        }
        /// <summary>
        /// Pure pass-through to RibbonState with no storage of its own, so it always reflects the
        /// currently assigned RibbonState object.
        /// </summary>
        public EclipseRibbonTabID SelectedTab
        {
            get
            {
                return RibbonState.SelectedTab;
            }
            set
            {
                RibbonState.SelectedTab = value;
            }
        }
        public EclipseImageViewerID SelectedImageViewer
        {
            get
            {
                // Checks run in priority order: a visible single-image viewer wins even if the
                // batch viewer is also visible. A new instance has both Visible flags true, so it
                // reports SingleImage; both hidden falls to the last branch and reports
                // CompactBatchThumbnail.
                if (SingleImageViewerState.Visible)
                    return EclipseImageViewerID.SingleImage;
                else if (BatchThumbnailViewerState.Visible && !BatchThumbnailViewerState.Compact)
                    return EclipseImageViewerID.BatchThumbnail;
                else
                    return EclipseImageViewerID.CompactBatchThumbnail;
            }
            set
            {
                // Each branch keeps the single-image and batch viewers mutually exclusive in
                // visibility, so a value written here is what the getter returns afterwards for
                // the three named IDs.
                switch (value)
                {
                    case EclipseImageViewerID.BatchThumbnail:
                        SingleImageViewerState.Visible = false;
                        BatchThumbnailViewerState.Visible = true;
                        BatchThumbnailViewerState.Compact = false;
                        break;
                    case EclipseImageViewerID.CompactBatchThumbnail:
                        SingleImageViewerState.Visible = false;
                        BatchThumbnailViewerState.Visible = true;
                        BatchThumbnailViewerState.Compact = true;
                        break;
                    // Compact is left untouched here, so a later switch to the batch viewer
                    // through the default case restores whichever compact setting was last in
                    // force.
                    case EclipseImageViewerID.SingleImage:
                        SingleImageViewerState.Visible = true;
                        BatchThumbnailViewerState.Visible = false;
                        break;
                    // Any other ID shows the batch viewer without touching Compact; the getter
                    // then reports BatchThumbnail or CompactBatchThumbnail depending on the
                    // existing flag, not on the value passed in.
                    default:
                        SingleImageViewerState.Visible = false;
                        BatchThumbnailViewerState.Visible = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Changes only the compact flag, not visibility; while the single-image viewer is visible
        /// SelectedImageViewer still returns SingleImage whatever this holds.
        /// </summary>
        public bool Compact
        {
            get
            {
                return BatchThumbnailViewerState.Compact;
            }
            set
            {
                BatchThumbnailViewerState.Compact = value;
            }
        }

        #endregion
        #region ISerialize implementation
        /// <summary>
        /// Constant 1; the Deserialize methods in this file receive classVersion but do not branch
        /// on it.
        /// </summary>
        public int ClassVersion
        {
            get { return 1; }
        }
        /// <summary>
        /// Key strings here must match those read in Deserialize exactly; sub-states are handed to
        /// the serializer as objects, which presumably invokes their own Serialize methods.
        /// </summary>
        public virtual void Serialize(Serializer serializer)
        {
            serializer.Write("WorkingMode", WorkingMode);
            serializer.Write("WorkingModeStateID", WorkingModeStateID);
            serializer.Write("RibbonState", RibbonState);
            serializer.Write("SingleImageViewerState", SingleImageViewerState);
            serializer.Write("BatchThumbnailViewerState", BatchThumbnailViewerState);
            serializer.Write("IndexingPanelState", IndexingPanelState);
        }
        /// <summary>
        /// Enum fields are assigned directly, while the sub-states go through their property
        /// setters, replacing the default instances created at construction.
        /// </summary>
        public virtual void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_WorkingMode = deserializer.Read<EclipseWorkingMode>("WorkingMode");
            m_WorkingModeStateID = deserializer.Read<EclipseWorkingModeStateID>("WorkingModeStateID");
            RibbonState = deserializer.Read<RibbonState>("RibbonState");
            SingleImageViewerState = deserializer.Read<SingleImageViewerState>("SingleImageViewerState");
            BatchThumbnailViewerState = deserializer.Read<BatchThumbnailViewerState>("BatchThumbnailViewerState");
            IndexingPanelState = deserializer.Read<IndexingPanelState>("IndexingPanelState");
        }
        #endregion
        #region ICloneable implementation

        public Object Clone()
        {
            // MemberwiseClone copies the enum fields, including m_ViewerID, but the four sub-state
            // references would still point at the original's objects; the lines that follow
            // replace them so editing the clone cannot change the original.
            EclipseViewerState clone = (EclipseViewerState)MemberwiseClone();
            // The `as` casts succeed because each sub-state's Clone returns a MemberwiseClone of
            // its own type.
            clone.BatchThumbnailViewerState = BatchThumbnailViewerState.Clone() as BatchThumbnailViewerState;
            clone.RibbonState = RibbonState.Clone() as RibbonState;
            clone.IndexingPanelState = IndexingPanelState.Clone() as IndexingPanelState;
            clone.SingleImageViewerState = SingleImageViewerState.Clone() as SingleImageViewerState;
            return clone;
        }
        #endregion
    }

    /// <summary>
    /// Batch-thumbnail viewer flags: visible by default, not focused and not compact.
    /// </summary>
    public class BatchThumbnailViewerState : ISerialize, ICloneable
    {
        #region variables
        private bool m_Visible = true;
        private bool m_Focused;
        private bool m_Compact;
        #endregion

        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }
        public bool Focused
        {
            get
            {
                return m_Focused;
            }
            set
            {
                m_Focused = value;
            }
        }
        public bool Compact
        {
            get
            {
                return m_Compact;
            }
            set
            {
                m_Compact = value;
            }
        }

        #region ISerialize implementation
        public int ClassVersion
        {
            get { return 1; }
        }
        /// <summary>
        /// Writes in the same order and under the same keys that Deserialize reads.
        /// </summary>
        public virtual void Serialize(Serializer serializer)
        {
            serializer.Write("Visible", m_Visible);
            serializer.Write("Focused", m_Focused);
            serializer.Write("Compact", m_Compact);
        }
        public virtual void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_Visible = deserializer.Read<bool>("Visible");
            m_Focused = deserializer.Read<bool>("Focused");
            m_Compact = deserializer.Read<bool>("Compact");
        }
        #endregion

        #region ICloneable implementation

        public Object Clone()
        {
            // A shallow copy is a full copy here because every field is a bool.
            return MemberwiseClone();
        }

        #endregion
    }

    /// <summary>
    /// Single-image viewer flags, visible by default; note that this default and the batch viewer's
    /// default are both true.
    /// </summary>
    public class SingleImageViewerState : ISerialize, ICloneable
    {
        #region variables
        private bool m_Visible = true;
        private bool m_Focused;
        #endregion

        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }
        public bool Focused
        {
            get
            {
                return m_Focused;
            }
            set
            {
                m_Focused = value;
            }
        }

        #region ISerialize implementation
        public int ClassVersion
        {
            get { return 1; }
        }
        public virtual void Serialize(Serializer serializer)
        {
            serializer.Write("Visible", m_Visible);
            serializer.Write("Focused", m_Focused);
        }
        public virtual void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_Visible = deserializer.Read<bool>("Visible");
            m_Focused = deserializer.Read<bool>("Focused");
        }
        #endregion

        #region ICloneable implementation

        /// <summary>
        /// Shallow copy is enough since both fields are value types.
        /// </summary>
        public Object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }

    /// <summary>
    /// Ribbon visibility and selected tab, starting visible on tabHome.
    /// </summary>
    public class RibbonState : ISerialize, ICloneable
    {
        #region variables
        private bool m_Visible = true;
        private EclipseRibbonTabID m_SelectedTab = EclipseRibbonTabID.tabHome;
        #endregion

        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }
        public EclipseRibbonTabID SelectedTab
        {
            get
            {
                return m_SelectedTab;
            }
            set
            {
                m_SelectedTab = value;
            }
        }

        #region ISerialize implementation
        public int ClassVersion
        {
            get { return 1; }
        }
        public virtual void Serialize(Serializer serializer)
        {
            serializer.Write("Visible", m_Visible);
            // The key is "RibbonTabID" although the field is the selected tab; changing this
            // string means data written earlier can no longer be read by Deserialize under the new
            // key.
            serializer.Write("RibbonTabID", m_SelectedTab);
        }
        public virtual void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_Visible = deserializer.Read<bool>("Visible");
            m_SelectedTab = deserializer.Read<EclipseRibbonTabID>("RibbonTabID");
        }
        #endregion

        #region ICloneable implementation

        /// <summary>
        /// All fields are value types, so MemberwiseClone yields an independent copy.
        /// </summary>
        public Object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }

    /// <summary>
    /// Indexing panel flags plus its width in whatever unit the UI uses; visible by default.
    /// </summary>
    public class IndexingPanelState : ISerialize, ICloneable
    {
        #region variables
        private bool m_Visible = true;
        private bool m_Focused;
        /// <summary>
        /// The default width comes from a string resource parsed at construction; Convert.ToInt32
        /// throws FormatException if the resource is not a whole number and returns 0 if it is
        /// null. MemberwiseClone does not rerun this initializer.
        /// </summary>
        private int m_Width = Convert.ToInt32(Properties.Resources.LeftPanelsWidth);
        #endregion

        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }
        public bool Focused
        {
            get
            {
                return m_Focused;
            }
            set
            {
                m_Focused = value;
            }
        }
        public int Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        #region ISerialize implementation
        public int ClassVersion
        {
            get { return 1; }
        }
        public virtual void Serialize(Serializer serializer)
        {
            serializer.Write("Visible", m_Visible);
            serializer.Write("Focused", m_Focused);
            serializer.Write("Width", m_Width);
        }
        public virtual void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_Visible = deserializer.Read<bool>("Visible");
            m_Focused = deserializer.Read<bool>("Focused");
            // Width is restored as stored, without any range check against the resource default.
            m_Width = deserializer.Read<int>("Width");
        }
        #endregion

        #region ICloneable implementation

        public Object Clone()
        {
            // Shallow copy suffices because the fields are bools and an int.
            return MemberwiseClone();
        }

        #endregion
    }

    #region event argument class types

    /// <summary>
    /// Arg pass to subscribers when the working mode is changed.
    /// </summary>
    public class EclipseWorkingModeChangedEventArgs : EventArgs
    {
        public EclipseWorkingMode WorkingMode;
        /// <summary>
        /// The dictionary is stored by reference, so subscribers see and can change the same
        /// EclipseViewerState instances the raiser holds.
        /// </summary>
        public System.Collections.Generic.Dictionary<EclipseWorkingModeStateID, EclipseViewerState> WorkingModeStates;
        public EclipseWorkingModeChangedEventArgs(EclipseWorkingMode workingMode, System.Collections.Generic.Dictionary<EclipseWorkingModeStateID, EclipseViewerState> workingModeStates)
        {
            WorkingModeStates = workingModeStates;
            WorkingMode = workingMode;
        }
    }

    /// <summary>
    /// Arg pass to subscribers when the working state is changed.
    /// </summary>
    public class EclipseWorkingModeStateChangedEventArgs : EventArgs
    {
        public EclipseWorkingModeStateID WorkingModeStateID;
        /// <summary>
        /// Also passed by reference; the viewer states reached through it are not cloned by this
        /// constructor.
        /// </summary>
        public System.Collections.Generic.Dictionary<EclipseViewerID, EclipseViewerState> Viewers;

        public EclipseWorkingModeStateChangedEventArgs(EclipseWorkingModeStateID workingModeStateID, System.Collections.Generic.Dictionary<EclipseViewerID, EclipseViewerState> viewers)
        {
            WorkingModeStateID = workingModeStateID;
            Viewers = viewers;
        }
    } //end of EclipseWorkingModeStateChangedEventArgs

    /// <summary>
    /// Arg pass to subscribers when the ribbon tab is changed.
    /// </summary>
    public class EclipseRibbonTabChangedEventArgs : EventArgs
    {
        public EclipseRibbonTabID RibbonTabID;
        /// <summary>
        /// Carried alongside the new tab so handlers can act on the transition, for example to save
        /// state for the tab being left.
        /// </summary>
        public EclipseRibbonTabID PrevRibbonTabID;
        public EclipseRibbonTabChangedEventArgs(EclipseRibbonTabID ribbonTabID, EclipseRibbonTabID prevRibbonTabID)
        {
            RibbonTabID = ribbonTabID;
            PrevRibbonTabID = prevRibbonTabID;
        }
    } //end of EclipseRibbonTabChangedEventArgs

    /// <summary>
    /// Arg pass to subscribers when the image viewer is changed.
    /// </summary>
    public class EclipseImageViewerChangedEventArgs : EventArgs
    {
        public EclipseImageViewerID ImageViewerID;
        /// <summary>
        /// Fields are public and writable, so any subscriber may alter them before later
        /// subscribers read them.
        /// </summary>
        public bool EnableThumbnailMode;
        public bool IsRequiredFocus;
        /// <summary>
        /// Image viewer changed event arg.
        /// </summary>
        public EclipseImageViewerChangedEventArgs(EclipseImageViewerID imageViewerID, bool enableThumbnailMode, bool isRequiredFocus)
        {
            ImageViewerID = imageViewerID;
            EnableThumbnailMode = enableThumbnailMode;
            IsRequiredFocus = isRequiredFocus;
        }
    } //end of EclipseImageViewerChangedEventArgs

    #endregion
}
