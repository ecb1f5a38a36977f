/*
 * Declares two enumerations, one with four members and one with forty, that classify items by
 * broad category and by specific control kind.
 */
namespace Talretec.Frame.UxXmlLoader
{
    /// <summary>
    /// None is member 0, so an unset value of this type defaults to None.
    /// </summary>
    public enum UxXmlLoaderType
    {
        None,
        Data,           
        Container,
        Control,
    };

    /// <summary>
    /// Values number implicitly from zero in declaration order (None is 0, Toast is 39), so
    /// inserting a member renumbers every later one.
    /// </summary>
    public enum UxXmlControlType 
    {
        None,
        Window,
        MenuBar,
        MenuItem,
        ToolBox,
        ToolBoxPanel,
        ToolBoxItem,
        ToolBar,
        ToolBarItem,
        StatusBar,
        StatusBarItem,
        Workspace,
        WorkspaceItem,
        Grid,
        RowInfo,
        ColInfo,
        Pages,
        Page,
        Label,
        Button,
        ToggleButton,
        TwoPartButton,
        ComboButton,
        Combo,
        Spin,
        ComboSpin,
        List,
        Group,
        Check,
        Edit,
        Radio,
        Slider,
        Progress,
        Separator,
        TitleBar,
        AppBar,
        AppBarSubPanel,
        ExtListBox,
        PhotoListBox,
        Toast,
    };
}
