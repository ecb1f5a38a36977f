/*
 * Builds relationship target names for the parts of a presentation package, one class for each
 * kind of part. Each class is built through a static Create factory and has a CreateName(obj,
 * typeCount) method. Parts that occur once return a fixed file name and ignore both arguments.
 * Slides are numbered from typeCount. Masters, layouts, themes and theme overrides ask a
 * SaveManager for the name of the object passed in, then add a prefix or a fixed relative folder
 * in front, so the target matches the name that manager gives the object.
 */
using static Talretec.Filter.Drawing.Relationships;
using Talretec.Model.Drawing;
using Talretec.Model.Presentation;
using Talretec.Type;

namespace Talretec.Filter.Presentation
{
    /// <summary>
    /// There is one presentation-properties part, so its name is fixed and neither obj nor
    /// typeCount is used.
    /// </summary>
    internal sealed class PresPropsTargetCreator : TargetCreator
    {
        private PresPropsTargetCreator()
        { }

        #region Creator
        public static PresPropsTargetCreator Create()
        {
            return new PresPropsTargetCreator();
        }
        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            return "presProps.xml";
        }
        # endregion // instance method
    }

    /// <summary>
    /// Same pattern as PresPropsTargetCreator, for the single table styles part.
    /// </summary>
    internal sealed class TableStylesTargetCreator : TargetCreator
    {
        private TableStylesTargetCreator()
        { }

        #region Creator
        public static TableStylesTargetCreator Create()
        {
            return new TableStylesTargetCreator();
        }
        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            return "tableStyles.xml";
        }
        # endregion // instance method
    }

    /// <summary>
    /// Same pattern again, for the single view properties part.
    /// </summary>
    internal sealed class ViewPropsTargetCreator : TargetCreator
    {
        private ViewPropsTargetCreator()
        { }

        #region Creator
        public static ViewPropsTargetCreator Create()
        {
            return new ViewPropsTargetCreator();
        }
        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            return "viewProps.xml";
        }
        # endregion // instance method
    }

    internal sealed class SlideTargetCreator : TargetCreator
    {
        private SlideTargetCreator() { }

        #region Creator
        public static SlideTargetCreator Create()
        {
            return new SlideTargetCreator();
        }
        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            // One is added to typeCount, so typeCount 0 gives "slides/slide1.xml" and typeCount 2
            // gives "slides/slide3.xml". The path is relative to the part that holds the
            // relationship.
            return "slides/" + "slide" + (typeCount + 1).ToString() + ".xml";
        }
        # endregion // instance method
    }

    internal sealed class SlideMasterTargetCreator : TargetCreator
    {
        private readonly SaveManager<SlideMaster> slideMasterSaveManager;

        private readonly string prefix;

        #region property
        private SaveManager<SlideMaster> SlideMasterSaveManager
        {
            get { return slideMasterSaveManager; }
        }

        private string Prefix
        {
            get { return prefix; }
        }
        #endregion // property

        private SlideMasterTargetCreator(SaveManager<SlideMaster> manager, string prefix)
        {
            // Both values are checked once here, so CreateName can use them without null tests. An
            // empty prefix is allowed and produces the bare name.
            Debug.AssertThrow(null != manager, eErrorCode.ArgumentNull);
            Debug.AssertThrow(null != prefix, eErrorCode.ArgumentNull);

            this.slideMasterSaveManager = manager;
            this.prefix = prefix;
        }

        #region Creator
        public static SlideMasterTargetCreator Create(SaveManager<SlideMaster> manager, string prefix)
        {
            return new SlideMasterTargetCreator(manager, prefix);
        }

        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            // obj is cast with as, so anything that is not a SlideMaster reaches GetName as null.
            // For example, with prefix "slideMasters/" and a manager name "slideMaster1.xml", the
            // result is "slideMasters/slideMaster1.xml".
            return Prefix + SlideMasterSaveManager.GetName(obj as SlideMaster);
        }
        # endregion // instance method
    }

    internal sealed class SlideLayoutTargetCreator : TargetCreator
    {
        private readonly SaveManager<Layout> slideLayoutSaveManager;

        #region property
        private SaveManager<Layout> SlideLayoutSaveManager
        {
            get { return slideLayoutSaveManager; }
        }
        #endregion // property

        private SlideLayoutTargetCreator(SaveManager<Layout> manager)
        {
            // Unlike the master and theme creators, this one takes no prefix; the folder is fixed
            // in CreateName.
            Debug.AssertThrow(null != manager, eErrorCode.ArgumentNull);

            slideLayoutSaveManager = manager;
        }

        #region Creator
        public static SlideLayoutTargetCreator Create(SaveManager<Layout> manager)
        {
            return new SlideLayoutTargetCreator(manager);
        }

        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            // "../slideLayouts/" first steps up out of the source part's folder, so this target
            // resolves correctly only from a part one folder deep next to slideLayouts, such as a
            // slide or a master. typeCount is ignored.
            return "../slideLayouts/" + SlideLayoutSaveManager.GetName(obj as Layout);
        }
        # endregion // instance method
    }

    internal sealed class ThemeOverrideTargetCreator : TargetCreator
    {
        private readonly SaveManager<ThemeOverride> themeOverrideSaveManager;

        private readonly string prefix;

        #region property
        private SaveManager<ThemeOverride> ThemeOverrideSaveManager
        {
            get { return themeOverrideSaveManager; }
        }

        private string Prefix
        {
            get { return prefix; }
        }
        #endregion // property

        private ThemeOverrideTargetCreator(SaveManager<ThemeOverride> manager, string prefix)
        {
            Debug.AssertThrow(null != manager, eErrorCode.ArgumentNull);
            // An empty string passes this check and leaves the override name without a folder.
            Debug.AssertThrow(null != prefix, eErrorCode.ArgumentNull);

            this.themeOverrideSaveManager = manager;
            this.prefix = prefix;
        }

        #region Creator
        public static ThemeOverrideTargetCreator Create(SaveManager<ThemeOverride> manager, string prefix)
        {
            return new ThemeOverrideTargetCreator(manager, prefix);
        }

        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            // Built the same way as the master name. The prefix decides which folder, relative to
            // the source part, the override is looked up in.
            return Prefix + ThemeOverrideSaveManager.GetName(obj as ThemeOverride);
        }
        # endregion // instance method
    }

    internal sealed class ThemeTargetCreator : TargetCreator
    {
        private readonly SaveManager<Theme> themeSaveManager;

        private readonly string prefix;

        #region property
        private SaveManager<Theme> ThemeSaveManager
        {
            get { return themeSaveManager; }
        }

        private string Prefix
        {
            get { return prefix; }
        }
        #endregion // property

        private ThemeTargetCreator(SaveManager<Theme> manager, string prefix)
        {
            Debug.AssertThrow(null != manager, eErrorCode.ArgumentNull);
            // As in the other prefixed creators, only null is rejected.
            Debug.AssertThrow(null != prefix, eErrorCode.ArgumentNull);

            this.themeSaveManager = manager;
            this.prefix = prefix;
        }

        #region Creator
        public static ThemeTargetCreator Create(SaveManager<Theme> manager, string prefix)
        {
            return new ThemeTargetCreator(manager, prefix);
        }

        #endregion // Creator

        # region instance method
        public string CreateName(object obj, int typeCount)
        {
            // A cast that fails passes null to GetName. The prefix must end with a separator if it
            // names a folder, because it is joined to the name directly.
            return Prefix + ThemeSaveManager.GetName(obj as Theme);
        }
        # endregion // instance method
    }
}
