// Stand-in for the DevExpress suite (which no registry here serves): the localizer base classes the
// program installs. No stand-in control asks them for text; the base texts are the ids' names.

namespace DevExpress.XtraEditors.Controls
{
    public class Localizer
    {
        public static Localizer Active { get; set; } = new Localizer();

        public virtual string GetLocalizedString(StringId id)
        {
            return id.ToString();
        }
    }
}

namespace DevExpress.XtraBars.Localization
{
    public enum BarString
    {
        None, Custom, Gallery, GalleryFilterClearItem, Reset, ClearAll, Delete, Find, More, Rename, Hide,
        Customize, Add, Static, Floating, TabFormPage, RibbonPageGroupsMenuAddRemove, ShowAbove,
        RecentlyUsedItem, ClearListOGroupItem, ClearListOItem
    }

    public class BarLocalizer
    {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();

        public virtual string GetLocalizedString(BarString id)
        {
            return id.ToString();
        }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { None }

    public class GridLocalizer
    {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();

        public virtual string GetLocalizedString(GridStringId id)
        {
            return id.ToString();
        }
    }
}
