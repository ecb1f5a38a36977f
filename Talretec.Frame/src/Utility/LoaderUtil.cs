/*
 * Turns attribute strings read from UX XML files into WPF values and builds the framework's
 * controls from them. The converters parse brush specifications, thickness lists, number lists and
 * enum names. The factory methods each create one control, then fill in its caption, shortcut text
 * and image through the CommandsManager, StringsManager, ShortcutsManager and CommandImagesManager
 * singletons. Most of them attach a tooltip through CreateToolTip and bind an ActorUICommand
 * through BindCommand. CreateSpecialCommandControl picks a factory by the control name registered
 * in SpecialCommandsManager and calls it with fixed defaults; the menu, toolbox, toolbar, status
 * bar and button-item factories try it first and fall back to plain buttons. Several factories
 * that receive linkPages instead load a separate XML file, found under ThemeManager's UxXml
 * directory, through a UxXmlLoader and return what that loader creates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Talretec.Control;
using Talretec.Frame.Manager;
using Talretec.Frame.Input;

namespace Talretec.Frame.Utility
{
    /// <summary>
    /// XML파일을 로딩할 때 사용할 수 있는 공통 메소드 유틸리티 클래스 입니다.
    /// </summary>
    public static class LoaderUtil
    {
        /// <summary>
        /// # 커맨드 이미지 경로를 ImageSource로 변환합니다.
        /// </summary>
        /// <example>
        /// <code>
        /// LoaderUtil.ConvertImageSource("Resources/Images/default_image.png");
        /// </code>
        /// </example>
        /// <param name="source">변환할 ImageSource.</param>
        /// <returns>변환된 ImageSource</returns>
        public static ImageSource ConvertImageSource(string source)
        {
            // A null or empty source returns null before any theme lookup, so CreateImage called
            // with string.Empty (as CreateSpecialCommandControl does) yields an Image with no
            // Source.
            if (string.IsNullOrEmpty(source) == true)
            {
                return null;
            }

            // The path is built by plain string concatenation, so DirectoryPath must end with a
            // separator for "Resources/Images/a.png" to land inside it. new Uri(string) needs an
            // absolute result and throws UriFormatException if the combined path is relative.
            string path = ThemeManager.Current.CommandImage.DirectoryPath + source;

            // No File.Exists check is made here, unlike in ConvertBackgroundSource, so a missing
            // file is not turned into a null result by this method.
            return new BitmapImage(new Uri(path));
        }

        /// <summary>
        /// # 세 종류의 기본 Background Source를 변환합니다.
        /// </summary>
        /// <example>
        /// <code>
        /// LoaderUtil.ConvertSource("{Color:Blue}");
        /// OR
        /// LoaderUtil.ConvertSource("{Image:Resources/Images/default_image.png}");
        /// OR
        /// LoaderUtil.ConvertSource("{Tile:Resources/Images/default_image.png}");
        /// </code>
        /// </example>
        /// <param name="backgroundSource">변환할 Background Source.</param>
        public static Brush ConvertBackgroundSource(string backgroundSource)
        {
            // Null or empty gives null; the Create* methods below treat null as "use a transparent
            // brush", and CreateToast and CreateAppBar skip the call for empty input.
            if(backgroundSource == null || backgroundSource == string.Empty)
            {
                return null;
            }

            // TrimStart and TrimEnd strip every leading and trailing brace, so "{Image:a.png}" and
            // "{{Image:a.png}}" both become "Image:a.png"; input without braces passes through
            // unchanged.
            char[] trim = { '{', '}' };
            string sourceType = backgroundSource.TrimStart(trim);
            sourceType = sourceType.TrimEnd(trim);

            // IndexOf finds the prefix anywhere in the string, and Remove(value2Start, 6) cuts out
            // exactly the six characters of "Image:", turning "Image:a.png" into "a.png".
            int value2Start = sourceType.IndexOf("Image:");
            if (value2Start != -1)
            {//Source Type이 Image Type 일 경우
                sourceType = sourceType.Remove(value2Start, 6);
                // The brush is built only when the file exists under the command image directory.
                // If it does not, control falls through to the Tile and Color checks on the
                // already stripped "a.png", which contain neither prefix, so the method returns
                // null and callers fall back to transparent.
                if (System.IO.File.Exists(ThemeManager.Current.CommandImage.DirectoryPath + sourceType) == true)
                {
                    string path = ThemeManager.Current.CommandImage.DirectoryPath + sourceType;
                    Uri backgroundSourceUri = new Uri(path);
                    BitmapImage backgroundImageSource = new BitmapImage(backgroundSourceUri);
                    // Stretch.Fill scales the image to the full size of whatever it paints,
                    // without keeping its aspect ratio.
                    ImageBrush bgImage = new ImageBrush
                    {
                        ImageSource = backgroundImageSource,
                        Stretch = Stretch.Fill,
                    };
                    return bgImage;
                }
            }

            // Reached when no "Image:" prefix was found or when the image file was missing.
            value2Start = sourceType.IndexOf("Tile:");
            if (value2Start != -1)
            {//Source Type이 Tile Type 일 경우
                // Remove(value2Start, 5) cuts the five characters of "Tile:", so
                // "Tile:pattern.png" becomes "pattern.png".
                sourceType = sourceType.Remove(value2Start, 5);
                if (System.IO.File.Exists(ThemeManager.Current.CommandImage.DirectoryPath + sourceType) == true)
                {
                    string path = ThemeManager.Current.CommandImage.DirectoryPath + sourceType;
                    Uri backgroundSourceUri = new Uri(path);
                    BitmapImage backgroundImageSource = new BitmapImage(backgroundSourceUri);
                    // With ViewportUnits set to Absolute, the Viewport is the size of one tile in
                    // absolute units; taking it from the bitmap's pixel size, e.g. a 32 by 32
                    // image, makes every tile 32 by 32 and repeats it from the origin across the
                    // painted area.
                    ImageBrush bgImage = new ImageBrush
                    {
                        ImageSource = backgroundImageSource,
                        TileMode = TileMode.Tile,
                        Viewport = new Rect(0, 0, backgroundImageSource.PixelWidth, backgroundImageSource.PixelHeight),
                        ViewportUnits = System.Windows.Media.BrushMappingMode.Absolute,
                    };
                    return bgImage;
                }
            }

            // A Color spec carries the colour text after the six-character "Color:" prefix, e.g.
            // "Color:Blue" becomes "Blue" or "Color:#FF336699" becomes "#FF336699".
            value2Start = sourceType.IndexOf("Color:");
            if (value2Start != -1)
            {//Source Type이 Color Type 일 경우
                sourceType = sourceType.Remove(value2Start, 6);
                // ColorConverter.ConvertFromString accepts named colours and hex forms; an
                // unrecognised name throws an exception instead of returning null, so a bad Color
                // spec stops the caller.
                Color bgColor = (Color)ColorConverter.ConvertFromString(sourceType);
                SolidColorBrush bgSolidColorBrush = new SolidColorBrush(bgColor);
                return bgSolidColorBrush;
            }
            // Strings carrying none of the three prefixes, e.g. "{Gradient:x}", end here with
            // null.
            return null;
        }

        /// <summary>
        /// # DoubleCollection으로 변환합니다.
        /// </summary>
        /// <example>
        /// <code>
        /// LoaderUtil.ConvertDoubleCollection("15 20");
        /// </code>
        /// </example>
        /// <param name="collection">변환할 double형의 인스턴스 문자열.</param>
        /// <returns>DoubleCollection 개체.</returns>
        public static DoubleCollection ConvertDoubleCollection(string collection)
        {
            // A new collection is built on each call, so callers never share one DoubleCollection
            // instance.
            DoubleCollection dc = new DoubleCollection();

            // Splitting is on single spaces only, so "15 20" gives [15, 20]. Two spaces in a row,
            // or an empty string, produce an empty element that double.Parse rejects with
            // FormatException, and a null argument throws at Split. Numbers are parsed with the
            // current culture.
            string[] values = collection.Split(' ');
            foreach (string value in values)
            {
                dc.Add(double.Parse(value));
            }

            if(dc.Count == 0)
            {
                return null;
            }

            return dc;
        }

        /// <summary>
        /// # Dock Enumeration으로 변환합니다.
        /// </summary>
        /// <param name="value">독 위치를 나타내는 문자열.</param>
        /// <returns>Dock Enumeration</returns>
        public static Dock ConvertDockString(string value)
        {
            // Matching is case-insensitive through ToLower, so "Bottom" and "BOTTOM" both give
            // Dock.Bottom; any unknown text, including an empty string, falls back to Dock.Top,
            // while null throws at ToLower.
            string valueLower = value.ToLower();
            switch (valueLower)
            {
                case "top":
                    return Dock.Top;
                case "bottom":
                    return Dock.Bottom;
                case "left":
                    return Dock.Left;
                case "right":
                    return Dock.Right;
                default:
                    return Dock.Top;
            }
        }

        /// <summary>
        /// # Value 값을 Orientation Enumeration 값으로 변환합니다.
        /// </summary>
        /// <param name="value">조합 방향 문자열.</param>
        /// <returns>Orientation Enumeration</returns>
        public static Orientation ConvertOrientationString(string value)
        {
            // Case-insensitive; anything other than "horizontal" or "vertical", including
            // string.Empty as passed by the ToggleSwitch default, gives Horizontal. Null throws at
            // ToLower.
            switch (value.ToLower())
            { 
					case "horizontal": 
						return Orientation.Horizontal; 
					case "vertical": 
						return Orientation.Vertical; 
					default: 
						return Orientation.Horizontal; 
            }
        }

        /// <summary>
        /// # Value 값을 SelectionMode Enumeration 값으로 변환합니다.
        /// </summary>
        /// <param name="value">조합 모드 문자열.</param>
        /// <returns>SelectionMode Enumeration</returns>
        public static SelectionMode ConvertSelectionMode(string value)
        {
            // Case-insensitive; unknown names fall back to Single, and null throws at ToLower.
            switch (value.ToLower())
            {
                case "single":
                    return SelectionMode.Single;
                case "multiple":
                    return SelectionMode.Multiple;
                case "extended":
                    return SelectionMode.Extended;
                default:
                    return SelectionMode.Single;
            }
        }

        /// <summary>
        /// # Value 값을 Thickness 값으로 변환합니다.
        /// </summary>
        /// <example>
        /// <code>
        /// LoaderUtil.ConvertThickness("15, 10");
        /// OR
        /// LoaderUtil.ConvertThickness("15, 10, 15, 10");
        /// </code>
        /// </example>
        /// <param name="value">문자열</param>
        /// <returns>Thickness 개체.</returns>
        public static Thickness ConvertThickness(string value)
        {
            // Spaces are removed before splitting, so "15, 10" becomes ["15", "10"]. Thickness
            // takes left, top, right, bottom, so two values give Thickness(15, 10, 15, 10): left
            // and right 15, top and bottom 10. Four values map in that order, e.g. "0,5,0,5" gives
            // top and bottom 5.
            string[] thickness = value.Replace(" ", "").Split(',');

            if (thickness.Length == 2)
            {
                return new Thickness(double.Parse(thickness[0]), double.Parse(thickness[1]), double.Parse(thickness[0]), double.Parse(thickness[1]));
            }
            else if (thickness.Length == 4)
            {
                return new Thickness(double.Parse(thickness[0]), double.Parse(thickness[1]), double.Parse(thickness[2]), double.Parse(thickness[3]));
            }
            // Any other count, such as one value, three values or an empty string, gives a zero
            // thickness instead of throwing; a non-numeric part in a two- or four-value list still
            // throws FormatException.
            return new Thickness(0, 0, 0, 0);
        }

        /// <summary>
        /// # Window 개체를 생성합니다.
        /// </summary>
        /// <returns>Window 인스턴스.</returns>
        public static Window CreateMainWindow()
        {
            Window mainWindow = new Window();
            return mainWindow;
        }

        /// <summary>
        /// # Tooltip 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">툴팁 캡션.</param>
        /// <param name="element">부착할 UI 컨트롤.</param>
        /// <returns>툴팁 인스턴스.</returns>
        public static Control.ToolTip CreateToolTip(string command, string caption, DependencyObject element)
        {
            // 생성된 UI 요소의 ToolTipService 클래스의 InitialShowDelay 속성을 설정합니다.
            ToolTipService.SetInitialShowDelay(element, 1000);

            // 생성된 UI 요소의 ToolTipService 클래스의 ShowOnDisabled 속성을 설정합니다.
            ToolTipService.SetShowOnDisabled(element, true);

            // The two ToolTipService settings above are applied to element even when no tooltip
            // text is found and null is returned; the delay of 1000 is in milliseconds, and
            // ShowOnDisabled lets the tooltip appear on a disabled control.
            Control.ToolTip toolTip = null;
            // An explicit caption takes priority: the text is looked up with an empty command and
            // the caption, and a ToolTip is returned with that text even if the lookup gives an
            // empty string.
            if (caption != null && caption != string.Empty)
            {
                toolTip = new Control.ToolTip();

                string tooltipString = CommandsManager.Instance.GetTooltipString(string.Empty, caption);
                toolTip.Content = tooltipString;
                return toolTip;
            }

            // Without a caption the text is looked up by command name; a null or empty result
            // leaves toolTip null, and every caller here assigns ToolTip only when the result is
            // not null.
            string toolTipString = CommandsManager.Instance.GetTooltipString(command, string.Empty);
            if (toolTipString != null && toolTipString != string.Empty)
            {
                toolTip = new Control.ToolTip();
                toolTip.Content = toolTipString;
                return toolTip;
            }
            return toolTip;
        }

        /// <summary>
        /// # 메뉴바 개체를 생성합니다.
        /// </summary>
        /// <returns>메뉴바 인스턴스.</returns>
        public static MenuBar CreateMenuBar()
        {
            MenuBar menubar = new MenuBar
                                  {
                                      IsEnableToolbox = true
                                  };
            return menubar;
        }

        /// <summary>
        /// # 메뉴바 탑메뉴 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <returns>메뉴바 탑메뉴 아이템 인스턴스.</returns>
        public static MenuBarItem CreateTopMenuItem(string command, string caption, string accessKey)
        {
            MenuBarItem item = new MenuBarItem();
            // The caption is first resolved through StringsManager, then combined with the command
            // and access key by GetMnemonicCaption to form the header text.
            item.Header = CommandsManager.Instance.GetMnemonicCaption(command, StringsManager.Instance.GetResourceString(caption), accessKey);
            // InputGestureText is set only when the command has a non-empty shortcut string, so
            // items without a shortcut keep the control's default gesture text.
            if (ShortcutsManager.Instance.GetShortcutString(command) != string.Empty)
            {
                item.InputGestureText = ShortcutsManager.Instance.GetShortcutString(command);
            }

            // BindCommand receives the item and its type; when it returns null the item keeps no
            // Command, so an unknown command name leaves a menu item that does nothing when
            // clicked.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, item, typeof(MenuBarItem));
            if (commandContext != null)
            {
                item.Command = commandContext;
            }

            return item;
        }

        /// <summary>
        /// # 메뉴바 서브 메뉴 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <returns>메뉴바 서브 메뉴 인스턴스.</returns>
        public static object CreateSubMenuItem(string command, string caption, string accessKey)
        {
            MenuBarItem item = new MenuBarItem();
            // isMenu is true here, so TwoPartButton and ComboButton specials come back as their
            // item variants instead of stand-alone buttons.
            object specialCommand = CreateSpecialCommandControl(command, true);
            if (specialCommand != null)
            {
                // specialCommand가 TwoPartButton과 같다면
                if (specialCommand is TwoPartButton
                    || specialCommand is TwoPartButtonItem
                    || specialCommand is ComboButtonItem
                    || specialCommand is ComboButtonItem)
                {
                    return specialCommand;
                }

                item.Header = specialCommand;

                return item;
            }

            // Without a special control the entry is an image-text button that shows the shortcut
            // text and mnemonic caption but gets no tooltip (flags true, true, false).
            ImageButton button = CreateImageTextButton(command, caption, accessKey, true, true, false);
            item.Header = button;

            return item;
        }

        /// <summary>
        /// # 툴박스 개체를 생성합니다.
        /// </summary>
        /// <returns>툴박스 인스턴스.</returns>
        public static ToolBox CreateToolBox()
        {
            ToolBox toolBox = new ToolBox();
            return toolBox;
        }

        /// <summary>
        /// # 툴박스 패널 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <returns>툴박스 패널 아이템 인스턴스.</returns>
        public static ToolBoxItem CreateToolBoxPanel(string caption)
        {
            // The header is set only for a non-empty caption, so a panel created with null or ""
            // keeps the ToolBoxItem default header.
            ToolBoxItem toolBoxitem = new ToolBoxItem(100);
            if (caption != null && caption != string.Empty)
            {
                toolBoxitem.Header = caption;
            }

            return toolBoxitem;
        }

        /// <summary>
        /// # 툴박스 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <returns>툴박스 아이템 인스턴스.</returns>
        public static UIElement CreateToolBoxItem(string command, string caption, string accessKey)
        {
            // A registered special command wins; otherwise the toolbox gets an image-text button
            // with a tooltip but without shortcut text or mnemonic (flags false, false, true).
            UIElement element = CreateSpecialCommandControl(command, false);
            if (element != null)
            {
                return element;
            }

            return CreateImageTextButton(command, caption, accessKey, false, false, true);
        }

        /// <summary>
        /// # 툴바 개체를 생성합니다.
        /// </summary>
        /// <returns>툴바 인스턴스.</returns>
        public static Control.ToolBar CreateToolBar()
        {
            Control.ToolBar toolBar = new Control.ToolBar();
            return toolBar;
        }

        /// <summary>
        /// # 툴바 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <returns>툴바 아이템 인스턴스.</returns>
        public static UIElement CreateToolBarItem(string command)
        {
            // Toolbar entries fall back to an image-only button, so a command with no image yields
            // a bare ImageButton from CreateImageButton.
            UIElement element = CreateSpecialCommandControl(command, false);
            if (element != null)
            {
                return element;
            }

            return CreateImageButton(command);
        }

        /// <summary>
        /// # 상태바 개체를 생성합니다.
        /// </summary>
        /// <param name="isShow">허용/비허용 할 문자열.</param>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <returns>상태바 인스턴스.</returns>
        public static StatusBar CreateStatusBar(string isShow, string backgroundSource)
        {
            StatusBar statusBar = new StatusBar();
            // A spec that ConvertBackgroundSource cannot turn into a brush, or a missing image
            // file, ends in a transparent background.
            Brush bgBrush = ConvertBackgroundSource(backgroundSource);
            if (bgBrush != null)
            {
                statusBar.Background = bgBrush;
            }
            else
            {
                statusBar.Background = new SolidColorBrush(Colors.Transparent);
            }

            // An empty or null isShow leaves Visibility at the control's default; otherwise
            // bool.Parse accepts "true" or "false" in any letter case and throws FormatException
            // for anything else, such as "yes".
            if (isShow != null && isShow != string.Empty)
            {
                if (bool.Parse(isShow))
                {
                    statusBar.Visibility = Visibility.Visible;
                }
                else
                {
                    statusBar.Visibility = Visibility.Collapsed;
                }
            }

            return statusBar;
        }

        /// <summary>
        /// # 상태바 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <returns>상태바 아이템 인스턴스.</returns>
        public static StatusBarItem CreateStatusBarItem(string command)
        {
            StatusBarItem item = new StatusBarItem();
            // A special control is wrapped as the item's Content rather than returned, so the
            // status bar always receives a StatusBarItem.
            UIElement element = CreateSpecialCommandControl(command, false);
            if (element != null)
            {
                item.Content = element;
                return item;
            }

            // The fallback is a text-only button with no caption override or access key, showing
            // the command's own caption and a tooltip (flags false, false, true).
            item.Content = CreateTextButton(command, string.Empty, string.Empty, false, false, true);
            
            return item;
        }

        /// <summary>
        /// # 워크스페이스 개체를 생성합니다.
        /// </summary>
        /// <returns>워크스페이스 인스턴스.</returns>
        public static WorkSpace CreateWorkSpace()
        {
            WorkSpace workSpace = new WorkSpace();
            return workSpace;
        }

        /// <summary>
        /// # 워크스페이스 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <returns>워크스페이스 아이템 인스턴스.</returns>
        public static WorkSpaceItem CreateWorkSpaceItemFromXmlFile(string command)
        {
            WorkSpaceItem workSpaceItem = null;
            // The caption is fetched before the image check, so it is looked up even for commands
            // that end up returning null.
            string caption = CommandsManager.Instance.GetMnemonicCaption(command, string.Empty, string.Empty);
            string commandImage = CommandImagesManager.Instance.GetCommandImage(command);
            // A command with no image yields null; a workspace item is only created for commands
            // that have a command image.
            if (commandImage == null || commandImage == string.Empty)
            {
                return workSpaceItem;
            }

            // GetLinkPages is called twice, once for the test and once for the path; the path is
            // passed to LoadXmlFile as given, without the UxXml directory prefix that the other
            // loaders in this class add.
            if (SpecialCommandsManager.Instance.GetLinkPages(command) != string.Empty)
            {
                UxXmlLoader.PagesLoader pagesLoader = new UxXmlLoader.PagesLoader();
                if (Loader.LoadXmlFile(SpecialCommandsManager.Instance.GetLinkPages(command), pagesLoader) == true)
                {
                    System.Windows.Controls.Grid background = new System.Windows.Controls.Grid();
                    // When the loader creates nothing, the item is still built around an empty
                    // Grid; a failed load or an empty link path returns null instead.
                    object pages = pagesLoader.Create();
                    if (pages != null)
                    {
                        background.Children.Add(pages as UIElement);
                    }

                    workSpaceItem = new WorkSpaceItem(commandImage, caption, background);
                    return workSpaceItem;
                }
            }

            return workSpaceItem;
        }

        /// <summary>
        /// # 페이지 목록 개체를 생성합니다.
        /// </summary>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <returns>페이지 목록 인스턴스.</returns>
        public static Control.Pages CreatePages(string backgroundSource)
        {
            Control.Pages pages = new Control.Pages();
            // Same background rule as CreateStatusBar: a usable spec gives its brush, anything
            // else gives Transparent.
            Brush bgBrush = ConvertBackgroundSource(backgroundSource);
            if (bgBrush != null)
            {
                pages.Background = bgBrush;
            }
            else
            {
                pages.Background = new SolidColorBrush(Colors.Transparent);
            }

            return pages;
        }

        /// <summary>
        /// # 페이지 개체를 생성합니다.
        /// </summary>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <returns>페이지 인스턴스.</returns>
        public static Control.Page CreatePage(string backgroundSource)
        {
            Control.Page page = new Control.Page();
            // Same background rule as CreatePages, applied to a single page.
            Brush bgBrush = ConvertBackgroundSource(backgroundSource);
            if (bgBrush != null)
            {
                page.Background = bgBrush;
            }
            else
            {
                page.Background = new SolidColorBrush(Colors.Transparent);
            }

            return page;
        }

        /// <summary>
        /// # 그리드 개체를 생성합니다.
        /// </summary>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <returns>그리드 인스턴스.</returns>
        public static System.Windows.Controls.Grid CreateGrid(string backgroundSource)
        {
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            // A transparent brush, unlike a null Background, still lets the Grid receive mouse
            // hits over its empty areas.
            Brush bgBrush = ConvertBackgroundSource(backgroundSource);
            if (bgBrush != null)
            {
                grid.Background = bgBrush;
            }
            else
            {
                grid.Background = new SolidColorBrush(Colors.Transparent);
            }

            return grid;
        }

        /// <summary>
        /// # 라벨 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <param name="foreground">전경에 적용할 색상문자열.</param>
        /// <returns>라벨 컨트롤 인스턴스.</returns>
        public static System.Windows.Controls.Label CreateLabel(string command, string caption, string accessKey, string backgroundSource, string foreground)
        {
            System.Windows.Controls.Label lable = new System.Windows.Controls.Label();
            // The caption goes through StringsManager and then GetMnemonicCaption together with
            // the command and access key, the same path used for menu headers.
            lable.Content = CommandsManager.Instance.GetMnemonicCaption(command, StringsManager.Instance.GetResourceString(caption), accessKey);
            Brush bgBrush = ConvertBackgroundSource(backgroundSource);
            if (bgBrush != null)
            {
                lable.Background = bgBrush;
            }
            else
            {
                lable.Background = new SolidColorBrush(Colors.Transparent);
            }

            // The foreground is parsed with ColorConverter, which throws on an unrecognised
            // colour; null or empty keeps the default foreground.
            if (string.IsNullOrEmpty(foreground) == false)
            {
                Color fgColor = (Color)ColorConverter.ConvertFromString(foreground);
                lable.Foreground = new SolidColorBrush(fgColor);
            }

            // The tooltip is looked up by command only, since an empty caption is passed.
            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, lable);
            if (toolTip != null)
            {
                lable.ToolTip = toolTip;
            }

            return lable;
        }

        /// <summary>
        /// # 이미지-텍스트 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <param name="viewShortcutText">바로가기 텍스트 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>이미지-텍스트 버튼 컨트롤 인스턴스.</returns>
        public static ImageButton CreateImageTextButton(string command, string caption, string accessKey, bool viewShortcutText, bool viewMnemonic, bool viewToolTip)
        {
            // Three outcomes are possible: no command image gives a text-only button, an image
            // with an empty caption gives an image-only button, and only when both exist does the
            // code below build a combined image-and-text button.
            if (CommandImagesManager.Instance.GetCommandImage(command) == null || CommandImagesManager.Instance.GetCommandImage(command) == string.Empty)
            {
                return CreateTextButton(command, caption, accessKey, viewShortcutText, viewMnemonic, viewToolTip);
            }

            if (CommandsManager.Instance.GetCaption(command, caption) == null || CommandsManager.Instance.GetCaption(command, caption) == string.Empty)
            {
                return CreateImageButton(command);
            }

            ImageButton button = new ImageButton();
            button.ImageMargin = 0;

            // The image path from CommandImagesManager is used as returned, not prefixed with the
            // theme directory, and is loaded only if File.Exists finds it; a missing file leaves
            // the button with text but no visible image.
            string commandImage = CommandImagesManager.Instance.GetCommandImage(command);
            if (commandImage != null && commandImage != string.Empty)
            {
                if (System.IO.File.Exists(commandImage) == true)
                {
                    button.ImageSource = new BitmapImage(new Uri(commandImage, UriKind.RelativeOrAbsolute));
                    button.ImageVisibility = Visibility.Visible;
                }
            }

            // viewMnemonic chooses between GetMnemonicCaption, fed the resource-resolved caption
            // and access key, and GetCaption with the raw caption; in both cases Text is set only
            // for a non-empty result.
            if (viewMnemonic == true)
            {
                string mnemonicCaption = CommandsManager.Instance.GetMnemonicCaption(command, StringsManager.Instance.GetResourceString(caption), accessKey);
                if (mnemonicCaption != null && mnemonicCaption != string.Empty)
                {
                    button.Text = mnemonicCaption;
                }
            }
            else
            {
                string normalCaption = CommandsManager.Instance.GetCaption(command, caption);
                if (normalCaption != null && normalCaption != string.Empty)
                {
                    button.Text = normalCaption;
                }
            }

            // Shortcut text needs both the viewShortcutText flag and a non-empty shortcut string;
            // the string is then fetched again and checked for null before it is shown.
            if (viewShortcutText == true && ShortcutsManager.Instance.GetShortcutString(command) != string.Empty)
            {
                string shortcutString = ShortcutsManager.Instance.GetShortcutString(command);
                if (shortcutString != null && shortcutString != string.Empty)
                {
                    button.InputGestureText = shortcutString;
                }
            }

            // With viewToolTip false no CreateToolTip call is made, so neither the tooltip nor the
            // ToolTipService delay settings are applied to this button.
            if (viewToolTip == true)
            {
                Control.ToolTip toolTip = CreateToolTip(command, string.Empty, button);
                if (toolTip != null)
                {
                    button.ToolTip = toolTip;
                }
            }

            // 커맨드 함수를 바인드합니다.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, button, typeof(ImageButton));
            // Command is assigned only when BindCommand returns a context, so an unbound command
            // name gives a button that does nothing when clicked.
            if (commandContext != null)
            {
                button.Command = commandContext;
            }

            return button;
        }

        /// <summary>
        /// # 텍스트 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <param name="viewShortcutText">바로가기 텍스트 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>텍스트 버튼 컨트롤 인스턴스.</returns>
        public static ImageButton CreateTextButton(string command, string caption, string accessKey, bool viewShortcutText, bool viewMnemonic, bool viewToolTip)
        {
            // The text button never sets an image and zeroes its margin and padding, which keeps
            // it compact inside status bar items and image-text fallbacks.
            ImageButton button = new ImageButton();
            button.ImageMargin = 0;
            button.Margin = new Thickness(0, 0, 0, 0);
            button.Padding = new Thickness(0, 0, 0, 0);

            // The caption rules match CreateImageTextButton: mnemonic form with resource-resolved
            // caption and access key, or the plain caption, set only when non-empty.
            if (viewMnemonic == true)
            {
                string mnemonicCaption = CommandsManager.Instance.GetMnemonicCaption(command, StringsManager.Instance.GetResourceString(caption), accessKey);
                if (mnemonicCaption != null && mnemonicCaption != string.Empty)
                {
                    button.Text = mnemonicCaption;
                }
            }
            else
            {
                string normalCaption = CommandsManager.Instance.GetCaption(command, caption);
                if (normalCaption != null && normalCaption != string.Empty)
                {
                    button.Text = normalCaption;
                }
            }

            // GetShortcutString is called twice; the text is shown only when the flag is set and
            // the shortcut is not empty.
            if (viewShortcutText == true && ShortcutsManager.Instance.GetShortcutString(command) != string.Empty)
            {
                button.InputGestureText = ShortcutsManager.Instance.GetShortcutString(command);
            }

            if (viewToolTip == true)
            {
                Control.ToolTip toolTip = CreateToolTip(command, string.Empty, button);
                if (toolTip != null)
                {
                    button.ToolTip = toolTip;
                }
            }

            // 커맨드 함수를 바인드합니다.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, button, typeof(ImageButton));
            if (commandContext != null)
            {
                button.Command = commandContext;
            }

            return button;
        }

        /// <summary>
        /// # 이미지 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <returns>이미지 버튼 컨트롤 인스턴스.</returns>
        public static ImageButton CreateImageButton(string command)
        {
            // Only an exactly empty image path returns a bare ImageButton with no tooltip or
            // command; a null path continues below and still gets a tooltip and command binding,
            // just without an image.
            if (CommandImagesManager.Instance.GetCommandImage(command) == string.Empty)
            {
                return new ImageButton();
            }

            ImageButton button = new ImageButton();
            button.ImageMargin = 0;

            string commandImage = CommandImagesManager.Instance.GetCommandImage(command);
            if (commandImage != null && commandImage != string.Empty)
            {
                if (System.IO.File.Exists(commandImage) == true)
                {
                    // When the image file exists, text and gesture text are collapsed so only the
                    // image shows; if the file is missing, the text settings are left at their
                    // defaults.
                    button.ImageSource = new BitmapImage(new Uri(commandImage, UriKind.RelativeOrAbsolute));
                    button.ImageVisibility = Visibility.Visible;
                    button.TextVisibility = Visibility.Collapsed;
                    button.InputGestureTextVisibility = Visibility.Collapsed;
                }
            }

            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, button);
            if (toolTip != null)
            {
                button.ToolTip = toolTip;
            }

            // 커맨드 함수를 바인드합니다.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, button, typeof(ImageButton));
            if (commandContext != null)
            {
                button.Command = commandContext;
            }
            return button;
        }

        /// <summary>
        /// # 토글 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="isChecked">초기값 설정.</param>
        /// <param name="viewShortcutText">바로가기 텍스트 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="imageVisibility">이미지 보기/숨기기.</param>
        /// <returns>토글 버튼 컨트롤 개체.</returns>
        public static ImageToggleButton CreateToggleButton(string command, string caption, bool isChecked, bool viewShortcutText, bool viewMnemonic, Visibility imageVisibility)
        {
            ImageToggleButton button = new ImageToggleButton();
            button.ImageMargin = 0;
            // ImageSource takes the command image path string as returned by CommandImagesManager,
            // with no directory prefix and no existence check.
            if (CommandImagesManager.Instance.GetCommandImage(command) != string.Empty)
            {
                button.ImageSource =  CommandImagesManager.Instance.GetCommandImage(command);
            }

            if (viewMnemonic == true)
            {
                // In mnemonic mode the caption and access key arguments are empty, so the text
                // comes from the command's own caption and the caption parameter is ignored; the
                // plain branch uses caption.
                string mnemonicCaption = CommandsManager.Instance.GetMnemonicCaption(command, string.Empty, string.Empty);
                if (mnemonicCaption != null && mnemonicCaption != string.Empty)
                {
                    button.Text = mnemonicCaption;
                }
            }
            else
            {
                string normalCaption = CommandsManager.Instance.GetCaption(command, caption);
                if (normalCaption != null && normalCaption != string.Empty)
                {
                    button.Text = normalCaption;
                }
            }

            if (viewShortcutText == true && ShortcutsManager.Instance.GetShortcutString(command) != string.Empty)
            {
                button.InputGestureText = ShortcutsManager.Instance.GetShortcutString(command);
            }

            // The tooltip is created regardless of any flag, so every toggle button gets the
            // ToolTipService delay settings.
            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, button);
            if (toolTip != null)
            {
                button.ToolTip = toolTip;
            }

            // 커맨드 함수를 바인드합니다.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, button, typeof(ImageToggleButton));
            if (commandContext != null)
            {
                button.Command = commandContext;
            }

            // IsChecked and ImageVisibility are assigned after the command is bound, so the
            // initial state is set on the fully configured button.
            button.IsChecked = isChecked;
            button.ImageVisibility = imageVisibility;

            return button;
        }

        /// <summary>
        /// # 투 파트 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="viewShortcutText">바로가기 텍스트 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>투 파트 버튼 컨트롤 개체.</returns>
        public static TwoPartButton CreateTwoPartButton(string command, string linkPages, bool viewShortcutText, bool viewMnemonic, bool viewToolTip)
        {
            // With linkPages the whole button comes from the XML file under the UxXml directory; a
            // failed load returns null, and a loaded object of another type also becomes null
            // through the as cast. No command, caption or tooltip from this method is applied in
            // that case.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.TwoPartButtonLoader twoPartButtonLoader = new UxXmlLoader.TwoPartButtonLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, twoPartButtonLoader) == true)
                {
                    return twoPartButtonLoader.Create() as TwoPartButton;
                }
                return null;
            }

            TwoPartButton button = new TwoPartButton();
            // The image path string is assigned unchanged whenever it is not exactly empty.
            if (CommandImagesManager.Instance.GetCommandImage(command) != string.Empty)
            {
                button.ImageSource = CommandImagesManager.Instance.GetCommandImage(command);
            }

            // In mnemonic mode Text takes whatever GetMnemonicCaption returns, even an empty
            // string; otherwise it is set only for a non-empty caption.
            if (viewMnemonic == true)
            {
                button.Text = CommandsManager.Instance.GetMnemonicCaption(command, string.Empty, string.Empty);
            }
            else if (CommandsManager.Instance.GetCaption(command, string.Empty) != string.Empty)
            {
                button.Text = CommandsManager.Instance.GetCaption(command, string.Empty);
            }

            if (viewToolTip == true)
            {
                Control.ToolTip toolTip = CreateToolTip(command, string.Empty, button);
                if (toolTip != null)
                {
                    button.ToolTip = toolTip;
                }
            }

            // Command is attached only when BindCommand returns a context.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, button, typeof(TwoPartButton));
            if (commandContext != null)
            {
                button.Command = commandContext;
            }

            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.PagesLoader pagesLoader = new UxXmlLoader.PagesLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, pagesLoader) == true)
                {
                    button.AddItem(pagesLoader.Create());
                }
            }

            return button;
        }

        /// <summary>
        /// # 투 파트 버튼 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="viewShortcutText">바로가기 텍스트 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>투 파트 버튼 아이템 개체.</returns>
        public static TwoPartButtonItem CreateTwoPartButtonItem(string command, string linkPages, bool viewShortcutText, bool viewMnemonic, bool viewToolTip)
        {
            // Unlike CreateTwoPartButton, a failed load here does not return null: control falls
            // through and builds a default item from the command, with the same linkPages file
            // then loaded again below through a PagesLoader.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.TwoPartButtonItemLoader twoPartButtonItemLoader = new UxXmlLoader.TwoPartButtonItemLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, twoPartButtonItemLoader) == true)
                {
                    return twoPartButtonItemLoader.Create() as TwoPartButtonItem;
                }
            }

            TwoPartButtonItem item = new TwoPartButtonItem();

            item.ImageMargin = 0;
            if (CommandImagesManager.Instance.GetCommandImage(command) != string.Empty)
            {
                // The command image path is assigned unchanged when it is not exactly empty.
                item.ImageSource = (CommandImagesManager.Instance.GetCommandImage(command));
            }

            if (viewMnemonic == true)
            {
                item.Text = CommandsManager.Instance.GetMnemonicCaption(command, string.Empty, string.Empty);
            }
            else if (CommandsManager.Instance.GetCaption(command, string.Empty) != string.Empty)
            {
                item.Text = CommandsManager.Instance.GetCaption(command, string.Empty);
            }

            // The shortcut text is shown only when requested and when the command has a non-empty
            // shortcut string.
            if (viewShortcutText == true && ShortcutsManager.Instance.GetShortcutString(command) != string.Empty)
            {
                item.InputGestureText = ShortcutsManager.Instance.GetShortcutString(command);
            }

            // Command is attached only when BindCommand returns a context.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, item, typeof(TwoPartButtonItem));
            if (commandContext != null)
            {
                item.Command = commandContext;
            }

            // Reached with a non-empty linkPages only when the item loader failed above; the same
            // file is then read as pages and the result is added through AddItem.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.PagesLoader pagesLoader = new UxXmlLoader.PagesLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, pagesLoader) == true)
                {
                    item.AddItem(pagesLoader.Create());
                }
            }

            return item;
        }

        /// <summary>
        /// # 콤보 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="imageSource">이미지 경로 문자열.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <param name="viewShortcutText">바로가기 텍스트 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>콤보 버튼 컨트롤 개체.</returns>
        public static ComboButton CreateComboButton(
            string caption, 
            string imageSource, 
            string linkPages, 
            string accessKey, 
            bool viewShortcutText, 
            bool viewMnemonic, 
            bool viewToolTip)
        {
            // With linkPages the button comes entirely from the XML file; a failed load or a wrong
            // type returns null. This method takes no command, so it never binds an
            // ActorUICommand.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.ComboButtonLoader comboButtonLoader = new UxXmlLoader.ComboButtonLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, comboButtonLoader) == true)
                {
                    return comboButtonLoader.Create() as ComboButton;
                }
                return null;
            }

            ComboButton button = new ComboButton();

            // imageSource is taken as relative to the command image directory and prefixed with
            // it, with no existence check.
            if (imageSource != null && imageSource != string.Empty)
            {
                button.ImageSource = ThemeManager.Current.CommandImage.DirectoryPath + imageSource;
            }

            if (viewMnemonic == true)
            {
                // The mnemonic caption is built with an empty command, so only the
                // resource-resolved caption and accessKey shape the text.
                button.Text = CommandsManager.Instance.GetMnemonicCaption(string.Empty, StringsManager.Instance.GetResourceString(caption), accessKey);
            }
            else if (caption != null && caption != string.Empty)
            {
                button.Text = caption;
            }

            if (viewToolTip == true)
            {
                // The tooltip is looked up by caption rather than by command, since the command
                // argument is empty.
                Control.ToolTip toolTip = CreateToolTip(string.Empty, caption, button);
                if (toolTip != null)
                {
                    button.ToolTip = toolTip;
                }
            }

            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.PagesLoader pagesLoader = new UxXmlLoader.PagesLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, pagesLoader) == true)
                {
                    button.AddItem(pagesLoader.Create());
                }
            }

            return button;
        }

        /// <summary>
        /// # 콤보 버튼 아이템 개체를 생성합니다.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="imageSource">이미지 경로 문자열.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <param name="viewShortcutText">바로가기 텍스트 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>콤보 버튼 아이템 컨트롤 개체.</returns>
        public static ComboButtonItem CreateComboButtonItem(
            string caption,
            string imageSource, 
            string linkPages, 
            string accessKey, 
            bool viewShortcutText, 
            bool viewMnemonic,
            bool viewToolTip)
        {
            // Same structure as CreateComboButton: a linked file replaces the whole item, and a
            // failed load returns null.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.ComboButtonItemLoader comboButtonItemLoader = new UxXmlLoader.ComboButtonItemLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, comboButtonItemLoader) == true)
                {
                    return comboButtonItemLoader.Create() as ComboButtonItem;
                }
                return null;
            }

            ComboButtonItem item = new ComboButtonItem();

            item.ImageMargin = 0;
            if (imageSource != null && imageSource != string.Empty)
            {
               // The relative imageSource is prefixed with the command image directory.
               item.ImageSource = ThemeManager.Current.CommandImage.DirectoryPath + imageSource;
            }

            if (viewMnemonic == true)
            {
                // As in CreateComboButton, the mnemonic text uses an empty command; no tooltip or
                // command binding is attached to combo button items.
                item.Text = CommandsManager.Instance.GetMnemonicCaption(string.Empty, StringsManager.Instance.GetResourceString(caption), accessKey);
            }
            else if (caption != null && caption != string.Empty)
            {
                item.Text = caption;
            }

            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.PagesLoader pagesLoader = new UxXmlLoader.PagesLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, pagesLoader) == true)
                {
                    item.AddItem(pagesLoader.Create());
                }
            }

            return item;
        }

        /// <summary>
        /// # 버튼 아이템 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <returns>버튼 아이템 컨트롤 개체.</returns>
        public static UIElement CreateButtonItem(string command, string caption, string accessKey)
        {
            // A special command wins; otherwise an image-text button with shortcut text, mnemonic
            // and tooltip all enabled is built, passing string.Empty in place of accessKey.
            UIElement element = CreateSpecialCommandControl(command, false);
            if (element != null)
            {
                return element;
            }

            return CreateImageTextButton(command, caption, string.Empty, true, true, true);
        }

        /// <summary>
        /// # 콤보박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="isEditable">텍스트 편집 허용 여부.</param>
        /// <returns>콤보박스 컨트롤 개체.</returns>
        public static Control.ComboBox CreateCombo(string command, string linkPages, bool isEditable)
        {
            // A failed load falls through to a new ComboBox rather than returning null; a
            // successful load of another type still gives null through the cast.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.ComboLoader comboLoader = new UxXmlLoader.ComboLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, comboLoader) == true)
                {
                    return comboLoader.Create() as Control.ComboBox;
                }
            }

            Control.ComboBox combo = new Control.ComboBox();
            // The default combo gets only the editable flag and a command tooltip; no command is
            // bound to it here.
            combo.IsEditable = isEditable;

            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, combo);
            if (toolTip != null)
            {
                combo.ToolTip = toolTip;
            }

            return combo;
        }

        /// <summary>
        /// # 콤보박스 아이템 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="text">텍스트.</param>
        /// <param name="imageSource">이미지 소스.</param>
        /// <returns>콤보박스 아이템 컨트롤 개체.</returns>
        public static Control.ComboBoxItem CreateComboItem(string command, string text, string imageSource)
        {
            // A non-empty imageSource is prefixed with the command image directory; without one
            // the item carries text only.
            if (imageSource != null && imageSource != string.Empty)
            {
                return new Control.ComboBoxItem(text, ThemeManager.Current.CommandImage.DirectoryPath + imageSource);
            }

            return new Control.ComboBoxItem(text);
        }

        /// <summary>
        /// # 회전 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="linkTarget">바인드 타겟 이름.</param>
        /// <param name="value">값.</param>
        /// <param name="min">최소값.</param>
        /// <param name="max">최대값.</param>
        /// <param name="increment">증가값.</param>
        /// <param name="unit">단위.</param>
        /// <returns>회전 버튼 컨트롤 개체.</returns>
        public static Control.Spin CreateSpin(string command, string linkPages, string linkTarget, double value, double min, double max, double increment, string unit)
        {
            // As with CreateCombo, a failed load falls through to the default Spin built from the
            // numeric arguments.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.SpinLoader spinLoader = new UxXmlLoader.SpinLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, spinLoader) == true)
                {
                    return spinLoader.Create() as Control.Spin;
                }
            }

            Control.Spin spin = new Control.Spin();

            // The special-command default passes value 0, range 0 to 100, step 0.1 and unit "pt".
            spin.Value = value;
            spin.Max = max;
            spin.Min = min;
            spin.Increment = increment;
            spin.Unit = unit;

            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, spin);
            if (toolTip != null)
            {
                spin.ToolTip = toolTip;
            }

            return spin;
        }

        /// <summary>
        /// # 복합 회전 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <returns>복합 회전 버튼 컨트롤 개체.</returns>
        public static ComboSpin CreateComboSpin(string command)
        {
            ComboSpin comboSpin = new ComboSpin();

            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, comboSpin);
            if (toolTip != null)
            {
                comboSpin.ToolTip = toolTip;
            }

            return comboSpin;
        }

        /// <summary>
        /// # 가상화 리스트박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="itemWidth">아이템 넓이.</param>
        /// <param name="itemHeight">아이템 높이.</param>
        /// <returns>가상화 리스트박스 컨트롤 개체.</returns>
        public static Control.VirtualizingListBox CreateVirtualizingList(string command, string linkPages, string itemWidth, string itemHeight)
        {
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.VirtualizingListLoader vListLoader = new UxXmlLoader.VirtualizingListLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, vListLoader) == true)
                {
                    return vListLoader.Create() as Control.VirtualizingListBox;
                }
            }
            Control.VirtualizingListBox vList = new Control.VirtualizingListBox();
            if (vList != null)
            {
                // The BindCommand result is not assigned anywhere; the call itself registers the
                // list with the command.
                CommandsManager.Instance.BindCommand(command, vList, typeof(Control.VirtualizingListBox));

                // Width and height are parsed independently; a missing one stays 0, so itemWidth
                // "120" with no height gives Size(120, 0). SetItemSize is called only if at least
                // one of them was supplied.
                bool isChanged = false;
                Size itemSize = new Size(0, 0);
                if (itemWidth != null && itemWidth != string.Empty)
                {
                    itemSize.Width = double.Parse(itemWidth);
                    isChanged = true;
                }

                if (itemHeight != null && itemHeight != string.Empty)
                {
                    itemSize.Height = double.Parse(itemHeight);
                    isChanged = true;
                }

                if (isChanged == true)
                {
                    vList.SetItemSize(itemSize);
                }
            }

            return vList;
        }

        /// <summary>
        /// # 리스트박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="listItems">리스트 아이템 리스트.</param>
        /// <param name="isImageList">이미지 리스트 보기/숨기기.</param>
        /// <param name="imageVisibility">이미지 보기/숨기기.</param>
        /// <param name="textVisibility">텍스트 보기/숨기기.</param>
        /// <param name="itemWidth">아이템 넓이.</param>
        /// <param name="itemHeight">아이템 높이.</param>
        /// <param name="orientation">조합 방향.</param>
        /// <param name="groupingStyle">그룹화 스타일.</param>
        /// <param name="width">넓이.</param>
        /// <param name="height">높이.</param>
        /// <param name="isSelectable">선택 여부.</param>
        /// <param name="isFlickable">플릭 여부.</param>
        /// <returns>리스트박스 컨트롤 개체.</returns>
        public static Control.ListBox CreateList(
            string command, 
            string linkPages, 
            ObservableCollection<ListItem> listItems, 
            bool isImageList, 
            Visibility imageVisibility,
            Visibility textVisibility,
            string itemWidth, 
            string itemHeight,
            Orientation orientation,
            GroupingStyle groupingStyle,
            string width, 
            string height,
            bool isSelectable,
            bool isFlickable)
        {
            // As with the other loaders, a failed load falls through to building the list from the
            // arguments.
            if (linkPages != null && linkPages != string.Empty)
            {
                UxXmlLoader.ListLoader listLoader = new UxXmlLoader.ListLoader();
                if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, listLoader) == true)
                {
                    return listLoader.Create() as Control.ListBox;
                }
            }
            // listItems may be null; CreateSpecialCommandControl passes null for the default list.
            Control.ListBox list = new Control.ListBox(listItems);
            if (list != null)
            {
                list.IsImageList = isImageList;
                list.ImageVisibility = imageVisibility;
                list.TextVisibility = textVisibility;

                // Each size string is parsed only when non-empty, so null leaves ItemWidth,
                // ItemHeight, Width and Height at their defaults; a non-numeric value throws
                // FormatException.
                if (itemWidth != null && itemWidth != string.Empty)
                {
                    list.ItemWidth = double.Parse(itemWidth);
                }

                if (itemHeight != null && itemHeight != string.Empty)
                {
                    list.ItemHeight = double.Parse(itemHeight);
                }

                list.Orientation = orientation;
                list.AddGroupStyle(groupingStyle);

                if (width != null && width != string.Empty)
                {
                    list.Width = double.Parse(width);
                }

                if (height != null && height != string.Empty)
                {
                    list.Height = double.Parse(height);
                }

                list.SetSelectable(isSelectable);
                list.IsFlickable = isFlickable;

                // The command is bound after all properties are set, and its result is not kept.
                CommandsManager.Instance.BindCommand(command, list, typeof(Control.ListBox));
            }

            return list;
        }

        /// <summary>
        /// # 리스트박스 아이템 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="text">텍스트.</param>
        /// <param name="imageSource">이미지 소스.</param>
        /// <param name="groupName">그룹 이름.</param>
        /// <returns>리스트박스 아이템 컨트롤 개체.</returns>
        public static Control.ListItem CreateListBoxItem(string command, string text, string imageSource, string groupName)
        {
            // The text comes from GetCaption with the given text as the caption argument.
            string itemText = CommandsManager.Instance.GetCaption(command, text);
            string itemImage;
            // An explicit imageSource is made absolute with the command image directory; without
            // one the command's registered image path is used as returned.
            if (imageSource == null || imageSource == string.Empty)
            {
                itemImage = CommandImagesManager.Instance.GetCommandImage(command);
            }
            else
            {
                itemImage = ThemeManager.Current.CommandImage.DirectoryPath + imageSource;
            }

            Control.ListItem newLisBoxItem = new Control.ListItem(itemText, itemImage, groupName);
            return newLisBoxItem;
        }

        /// <summary>
        /// # 그룹박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="caption">캡션.</param>
        /// <param name="accessKey">액세스 키.</param>
        /// <param name="isBorder">보더 보기/숨기기.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>그룹박스 컨트롤 개체.</returns>
        public static GroupBox CreateGroup(string caption, string accessKey, bool isBorder, bool viewMnemonic, bool viewToolTip)
        {
            GroupBox group = new GroupBox();
            group.Header = caption;
            // In mnemonic mode the header is built from the resource-resolved caption and access
            // key with an empty command; otherwise the raw caption is shown.
            if (viewMnemonic == true)
            {
                group.Header = CommandsManager.Instance.GetMnemonicCaption(string.Empty, StringsManager.Instance.GetResourceString(caption), accessKey);
            }
            else
            {
                group.Header = caption;
            }

            if (viewToolTip == true)
            {
                // The caption is passed as the command name, so the tooltip is looked up under the
                // caption text.
                Control.ToolTip toolTip = CreateToolTip(caption, string.Empty, group);
                if (toolTip != null)
                {
                    group.ToolTip = toolTip;
                }
            }

            return group;
        }

        /// <summary>
        /// # 체크박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="isChecked">초기값 설정.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>체크 버튼 컨트롤 개체.</returns>
        public static CheckBox CreateCheck(string command, string caption, bool isChecked, bool viewMnemonic, bool viewToolTip)
        {
            CheckBox check = new CheckBox();
            // The mnemonic form is built without an access key, and the plain form uses GetCaption
            // with the given caption.
            if (viewMnemonic == true)
            {
                check.Content = CommandsManager.Instance.GetMnemonicCaption(command, StringsManager.Instance.GetResourceString(caption), string.Empty);
            }
            else
            {
                check.Content = CommandsManager.Instance.GetCaption(command, caption);
            }

            if (viewToolTip == true)
            {
                Control.ToolTip toolTip = CreateToolTip(command, string.Empty, check);
                if (toolTip != null)
                {
                    check.ToolTip = toolTip;
                }
            }

            // Command is attached only when BindCommand returns a context, and IsChecked is set
            // after it.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, check, typeof(CheckBox));
            if (commandContext != null)
            {
                check.Command = commandContext;
            }

            check.IsChecked = isChecked;

            return check;
        }

        /// <summary>
        /// # 텍스트박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="text">텍스트.</param>
        /// <param name="fontSize">폰트 사이즈.</param>
        /// <param name="isEnabled">활성화 여부.</param>
        /// <param name="isPassword">패스워드 여부.</param>
        /// <param name="isNumeric">숫자 여부.</param>
        /// <param name="minimum">최소값.</param>
        /// <param name="maximum">최대값.</param>
        /// <param name="limitLength">최대 입력 길이.</param>
        /// <returns>텍스트 입력 컨트롤.</returns>
        public static System.Windows.Controls.Control CreateEdit(string command, string text, string fontSize, string isEnabled, string isPassword, string isNumeric, string minimum, string maximum, string limitLength)
        {
            System.Windows.Controls.Control edit = null;
            // isPassword must not be null, since ToLower is called on it; "true" in any case gives
            // a PasswordBox and any other value a TextBox.
            if ("true".Equals(isPassword.ToLower()))
            {
                // The PasswordBox branch never parses isNumeric, minimum, maximum or limitLength,
                // so those strings are read only for a TextBox.
                edit = new PasswordBox();
                (edit as PasswordBox).Password = StringsManager.Instance.GetResourceString(text);
            }
            else
            {
                // The TextBox branch parses all four with the current culture; an empty or
                // non-numeric value throws, e.g. limitLength "255" sets MaxLength to 255 while ""
                // throws FormatException.
                edit = new Control.TextBox();
                (edit as Control.TextBox).Text = StringsManager.Instance.GetResourceString(text);
                (edit as Control.TextBox).IsNumeric = bool.Parse(isNumeric);
                (edit as Control.TextBox).Minimum = double.Parse(minimum);
                (edit as Control.TextBox).Maximum = double.Parse(maximum);
                (edit as Control.TextBox).MaxLength = int.Parse(limitLength);
            }

            // The font size is parsed with the invariant culture, as its default "15.0" is written;
            // the other arguments with the current culture. All throw on empty or invalid input.
            edit.FontSize = double.Parse(fontSize, System.Globalization.CultureInfo.InvariantCulture);
            // bool.Parse accepts "true" or "false" in any letter case and throws for null or other
            // text.
            edit.IsEnabled = bool.Parse(isEnabled);

            CommandsManager.Instance.BindCommand(command, edit, typeof(CheckBox));

            // The tooltip is looked up by command, since the caption argument is empty.
            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, edit);
            if (toolTip != null)
            {
                edit.ToolTip = toolTip;
            }

            return edit;
        }

        /// <summary>
        /// # 라디오 버튼 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="caption">캡션.</param>
        /// <param name="isChecked">초기값 설정.</param>
        /// <param name="viewMnemonic">니모닉 보기/숨기기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <returns>라디오 버튼 컨트롤 개체.</returns>
        public static RadioButton CreateRadio(string command, string caption, bool isChecked, bool viewMnemonic, bool viewToolTip)
        {
            RadioButton radio = new RadioButton();
            // The caption rules match CreateCheck: mnemonic form without an access key, or
            // GetCaption with the given caption.
            if (viewMnemonic == true)
            {
                radio.Content = CommandsManager.Instance.GetMnemonicCaption(command, StringsManager.Instance.GetResourceString(caption), string.Empty);
            }
            else
            {
                radio.Content = CommandsManager.Instance.GetCaption(command, caption);
            }

            if (viewToolTip == true)
            {
                Control.ToolTip toolTip = CreateToolTip(command, string.Empty, radio);
                if (toolTip != null)
                {
                    radio.ToolTip = toolTip;
                }
            }

            // Command is attached only when BindCommand returns a context, and IsChecked is set
            // after it.
            ActorUICommand commandContext = CommandsManager.Instance.BindCommand(command, radio, typeof(RadioButton));
            if (commandContext != null)
            {
                radio.Command = commandContext;
            }

            radio.IsChecked = isChecked;
            return radio;
        }

        /// <summary>
        /// # 슬라이더 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="orientation">조합 방향.</param>
        /// <param name="tickPlacement">슬라이더 눈금 모양.</param>
        /// <param name="maximum">최대값.</param>
        /// <param name="minimum">최소값.</param>
        /// <param name="tickFrequency">눈금 간격 크기.</param>
        /// <param name="viewToolTip">툴팁 보기/숨기기.</param>
        /// <param name="animationEnabled">애니메이션 활성/비활성화.</param>
        /// <param name="focusable">포커스 가능/불가능.</param>
        /// <returns>슬라이더 컨트롤 개체.</returns>
        public static Control.Slider CreateSlider(string command, Orientation orientation, TickPlacement tickPlacement, double maximum, double minimum, string tickFrequency, bool viewToolTip, bool animationEnabled, bool focusable)
        {
            Control.Slider slider = new Control.Slider();
            slider.TickPlacement = tickPlacement;
            slider.Orientation = orientation;
            // Maximum is assigned before Minimum; the special-command default uses 0 to 100.
            slider.Maximum = maximum;
            slider.Minimum = minimum;
            slider.AnimationEnabled = animationEnabled;
            slider.Focusable = focusable;

            // A tick frequency turns on snapping and an auto tooltip at the top left; an empty
            // string leaves both off, as in the special-command default.
            if (string.IsNullOrEmpty(tickFrequency) == false)
            {
                slider.TickFrequency = double.Parse(tickFrequency);
                slider.IsSnapToTickEnabled = true;
                slider.AutoToolTipPlacement = AutoToolTipPlacement.TopLeft;
                // The tooltip shows as many decimals as the frequency text has after its last dot:
                // "0.25" has Length 4 and dot index 1, giving 4 - (1 + 1) = 2 decimals, while "5"
                // gives 0.
                if (tickFrequency.Contains(@".") == true)
                {
                    slider.AutoToolTipPrecision = tickFrequency.Length - (tickFrequency.LastIndexOf(@".") + 1);
                }
                else
                {
                    slider.AutoToolTipPrecision = 0;
                }
            }

            // With viewToolTip false no ToolTipService settings are applied to the slider.
            if (viewToolTip == true)
            {
                Control.ToolTip toolTip = CreateToolTip(command, string.Empty, slider);
                if (toolTip != null)
                {
                    slider.ToolTip = toolTip;
                }
            }

            // The command is bound after all slider properties are set; its result is not kept.
            CommandsManager.Instance.BindCommand(command, slider, typeof(Control.Slider));

            return slider;
        }

        /// <summary>
        /// # 플렉시블 탭 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <returns>플렉시블 탭 컨트롤 개체.</returns>
        public static Control.FlexibleTab CreateTab(string command)
        {
            Control.FlexibleTab tab = new Control.FlexibleTab();
            // Only a tooltip is added; the tab gets no command binding.
            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, tab);
            if (toolTip != null)
            {
                tab.ToolTip = toolTip;
            }

            return tab;
        }

        /// <summary>
        /// # 플렉시블 탭 아이템 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="isCloseable">닫기 버튼 활성/비활성화.</param>
        /// <returns>플렉시블 탭 아이템 컨트롤 개체.</returns>
        public static Control.FlexibleTabItem CreateTabItem(string command, bool isCloseable)
        {
            Control.FlexibleTabItem tabItem = new Control.FlexibleTabItem();
            // The close button setting is applied before the tooltip; the special-command default
            // makes tab items closeable.
            tabItem.IsCloseable = isCloseable;
            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, tabItem);
            if (toolTip != null)
            {
                tabItem.ToolTip = toolTip;
            }

            return tabItem;
        }

        /// <summary>
        /// # 프로그레스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <returns>프로그레스 컨트롤 개체.</returns>
        public static Progress CreateProgress(string command)
        {
            Progress progress = new Progress();
            // Only a tooltip is added; the progress control gets no command binding.
            Control.ToolTip toolTip = CreateToolTip(command, string.Empty, progress);
            if (toolTip != null)
            {
                progress.ToolTip = toolTip;
            }

            return progress;
        }

        /// <summary>
        /// # 세퍼레이터 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <returns>세퍼레이터 컨트롤 개체.</returns>
        public static Separator CreateSeparator()
        {
            Separator separator = new Separator();
            return separator;
        }

        /// <summary>
        /// # 타이틀바 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="linkPages">페이지 XML 파일 위치.</param>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <param name="title">제목.</param>
        /// <returns>타이틀바 컨트롤 개체.</returns>
        public static Control.TitleBar CreateTitleBar(string linkPages, string backgroundSource, string title)
        {
            Control.TitleBar titleBar = new Control.TitleBar();
            // Same background rule as the other panels: a usable spec gives its brush, anything
            // else gives Transparent.
            Brush bgBrush = ConvertBackgroundSource(backgroundSource);
            if (bgBrush != null)
            {
                titleBar.Background = bgBrush;
            }
            else
            {
                titleBar.Background = new SolidColorBrush(Colors.Transparent);
            }

            return titleBar;
        }

        /// <summary>
        /// # 타이틀바 그리드 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <returns>타이틀바 그리드 컨트롤 개체.</returns>
        public static System.Windows.Controls.Grid CreateTitleBarGrid(string backgroundSource)
        {
            System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
            // Built the same way as CreateGrid, with a transparent fallback so empty areas still
            // receive mouse hits.
            Brush bgBrush = ConvertBackgroundSource(backgroundSource);
            if (bgBrush != null)
            {
                grid.Background = bgBrush;
            }
            else
            {
                grid.Background = new SolidColorBrush(Colors.Transparent);
            }

            return grid;
        }

        /// <summary>
        /// # 토스트 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="isOpen">초기에 오픈여부.</param>
        /// <param name="width">넓이.</param>
        /// <param name="height">높이.</param>
        /// <param name="borderThickness">보더 두께.</param>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <param name="floatType">플로팅 위치.</param>
        /// <param name="horizontalOffset">가로축 오프셋 조정.</param>
        /// <param name="verticalOffset">세로축 오프셋 조정.</param>
        /// <returns>토스트 컨트롤 개체.</returns>
        public static Control.Toast CreateToast(string isOpen, string width, string height, string borderThickness, string backgroundSource, string floatType, string horizontalOffset, string verticalOffset)
        {
            Control.Toast toast = new Control.Toast();
            // isOpen is parsed strictly, so null or any text other than "true" or "false" throws.
            toast.IsOpen = bool.Parse(isOpen);
            // An empty width or height becomes NaN, which WPF treats as automatic sizing; "300"
            // gives a fixed 300.
            toast.Width = string.IsNullOrEmpty(width) ? double.NaN : double.Parse(width);
            toast.Height = string.IsNullOrEmpty(height) ? double.NaN : double.Parse(height);
            // A single number is used on all four sides, so "2" gives Thickness(2, 2, 2, 2); empty
            // gives 0.
            toast.BorderThickness = new Thickness(string.IsNullOrEmpty(borderThickness) ? 0.0 : double.Parse(borderThickness));

            // A non-empty but unrecognised spec makes ConvertBackgroundSource return null, which
            // is then assigned as the background.
            if (string.IsNullOrEmpty(backgroundSource) == false)
            {
                toast.Background = ConvertBackgroundSource(backgroundSource);
            }

            // floatType must not be null, since ToLower is called on it; an unlisted name leaves
            // FloatType at the toast's default, and combined names such as "leftbottom" map to
            // LowerLeft.
            switch (floatType.ToLower())
            {
                case "center":
                    toast.FloatType = Control.Toast.FloatPosition.Center;
                    break;
                case "left":
                    toast.FloatType = Control.Toast.FloatPosition.Left;
                    break;
                case "right":
                    toast.FloatType = Control.Toast.FloatPosition.Right;
                    break;
                case "top":
                    toast.FloatType = Control.Toast.FloatPosition.Top;
                    break;
                case "bottom":
                    toast.FloatType = Control.Toast.FloatPosition.Bottom;
                    break;
                case "leftbottom":
                    toast.FloatType = Control.Toast.FloatPosition.LowerLeft;
                    break;
                case "rightbottom":
                    toast.FloatType = Control.Toast.FloatPosition.LowerRight;
                    break;
                case "lefttop":
                    toast.FloatType = Control.Toast.FloatPosition.UpperLeft;
                    break;
                case "righttop":
                    toast.FloatType = Control.Toast.FloatPosition.UpperRight;
                    break;
            }

            // Empty offsets default to 0; others are parsed and throw on non-numeric text.
            toast.HorizontalOffset = string.IsNullOrEmpty(horizontalOffset) ? 0.0 : double.Parse(horizontalOffset);
            toast.VerticalOffset = string.IsNullOrEmpty(verticalOffset) ? 0.0 : double.Parse(verticalOffset);

            return toast;
        }

        /// <summary>
        /// # AppBar 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="name">이름.</param>
        /// <param name="dockType">도킹 타입.</param>
        /// <param name="isOpen">초기에 오픈 여부.</param>
        /// <param name="width">넓이.</param>
        /// <param name="height">높이.</param>
        /// <param name="isOverlapped">오버랩 여부.</param>
        /// <param name="backgroundSource">배경에 적용할 문자열.</param>
        /// <returns>AppBar 컨트롤 개체.</returns>
        public static AppBar CreateAppBar(string name, string dockType, string isOpen, string width, string height, string isOverlapped, string backgroundSource)
        {
            // The dock string is converted twice, once to get the workspace grid for that dock
            // from FrameManager and once for DockType; unknown text docks to Top in both.
            AppBar appBar = new AppBar(FrameManager.Instance.GetWSGridFromDockPanel(ConvertDockString(dockType)));
            appBar.Name = name;
            appBar.DockType = ConvertDockString(dockType);
            // isOverlapped and isOpen are parsed strictly with bool.Parse and throw on null or
            // other text.
            appBar.IsOverlapped = bool.Parse(isOverlapped);
            if (string.IsNullOrEmpty(backgroundSource) == false)
            {
                appBar.Background = ConvertBackgroundSource(backgroundSource);
            }

            if (string.IsNullOrEmpty(width) == false)
            {
                appBar.Width = double.Parse(width);
            }

            if (string.IsNullOrEmpty(height) == false)
            {
                appBar.Height = double.Parse(height);
            }

            // ConvertDockString returns only these four values, so one alignment is always set:
            // vertical for Top and Bottom, horizontal for Left and Right.
            if (appBar.DockType == Dock.Top)
            {
                appBar.VerticalAlignment = VerticalAlignment.Top;
            }
            else if (appBar.DockType == Dock.Bottom)
            {
                appBar.VerticalAlignment = VerticalAlignment.Bottom;
            }
            else if (appBar.DockType == Dock.Left)
            {
                appBar.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else if (appBar.DockType == Dock.Right)
            {
                appBar.HorizontalAlignment = HorizontalAlignment.Right;
            }

            // IsOpen is assigned last, after name, dock, size and alignment are in place.
            appBar.IsOpen = bool.Parse(isOpen);

            return appBar;
        }

        /// <summary>
        /// # AppBar SubPanel 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <returns>AppBar SubPanel 컨트롤 개체.</returns>
        public static AppBarSubPanel CreateAppBarSubPanel()
        {
            AppBarSubPanel appBarSubPanel = new AppBarSubPanel();
            return appBarSubPanel;
        }

        /// <summary>
        /// # Ext 리스트박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="style">스타일.</param>
        /// <param name="selectionMode">조합 모드.</param>
        /// <param name="orientation">조합 방향.</param>
        /// <returns>Ext 리스트박스 컨트롤 개체.</returns>
        public static ExtListBox CreateExtListBox(string command, string style, string selectionMode, string orientation)
        {
            ExtListBox extListBox = new ExtListBox();

            // style must not be null; an unlisted style such as "grid" leaves ItemStyle at the
            // control's default.
            switch (style.ToLower())
            {
                case "underline":
                    extListBox.ItemStyle = ExtListBox.ItemStyles.Underline;
                    break;
                case "toggle":
                    extListBox.ItemStyle = ExtListBox.ItemStyles.Toggle;
                    break;
                case "keyvaluepair":
                    extListBox.ItemStyle = ExtListBox.ItemStyles.KeyValuePair;
                    break;
                case "text":
                    extListBox.ItemStyle = ExtListBox.ItemStyles.Text;
                    break;
            }

            // Selection mode and orientation use the lenient converters above, so unknown names
            // give Single and Horizontal.
            extListBox.SelectionMode = ConvertSelectionMode(selectionMode);
            extListBox.Orientation = ConvertOrientationString(orientation);
            // The list is bound as a standard ListBox type; the result of BindCommand is not kept.
            CommandsManager.Instance.BindCommand(command, extListBox, typeof(System.Windows.Controls.ListBox));

            return extListBox;
        }

        /// <summary>
        /// # Photo 리스트박스 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="style">스타일.</param>
        /// <param name="selectionMode">조합 모드.</param>
        /// <param name="autoScroll">자동 스크롤 여부.</param>
        /// <param name="isEnableToggle">토글 활성/비활성화.</param>
        /// <param name="itemWidth">아이템 넓이.</param>
        /// <param name="itemHeight">아이템 높이.</param>
        /// <param name="itemMargin">아이템 마진.</param>
        /// <param name="itemsSource">아이템 리스트.</param>
        /// <param name="isRemovableItem">삭제 가능 여부.</param>
        /// <param name="orientation">조합 방향.</param>
        /// <returns>Photo 리스트박스 컨트롤 개체.</returns>
        public static PhotoListBox CreatePhotoListBox(string command, string style, string selectionMode, string autoScroll, string isEnableToggle, string itemWidth, string itemHeight, string itemMargin, ObservableCollection<PhotoListBoxItem> itemsSource, string isRemovableItem, string orientation)
        {
            PhotoListBox photoListBox = new PhotoListBox();
            // style must not be null; an unlisted style keeps the control's default ItemStyle.
            switch (style.ToLower())
            {
                case "simple":
                    photoListBox.ItemStyle = PhotoListBox.ItemStyles.Simple;
                    break;
                case "border":
                    photoListBox.ItemStyle = PhotoListBox.ItemStyles.Border;
                    break;
                case "check":
                    photoListBox.ItemStyle = PhotoListBox.ItemStyles.Check;
                    break;
            }

            photoListBox.SelectionMode = ConvertSelectionMode(selectionMode);
            // Unlike style, these arguments have no fallback: each is parsed strictly and throws
            // on null or invalid text, e.g. itemWidth "" throws FormatException.
            photoListBox.AutoScroll = bool.Parse(autoScroll);
            photoListBox.IsEnableToggle = bool.Parse(isEnableToggle);
            photoListBox.ItemWidth = double.Parse(itemWidth);
            photoListBox.ItemHeight = double.Parse(itemHeight);
            // The margin goes through ConvertThickness, so the special-command default "0,5,0,5"
            // gives 5 above and below each item, and a one-value string gives a zero margin.
            photoListBox.ItemMargin = ConvertThickness(itemMargin);
            photoListBox.IsRemovableItem = bool.Parse(isRemovableItem);
            photoListBox.Orientation = ConvertOrientationString(orientation);

            // ItemsSource is assigned only for a non-null, non-empty collection, so null or empty
            // leaves the list's own items untouched.
            if ((itemsSource != null) && (itemsSource.Count != 0))
            {
                photoListBox.ItemsSource = itemsSource;
            }

            CommandsManager.Instance.BindCommand(command, photoListBox, typeof(System.Windows.Controls.ListBox));
            return photoListBox;
        }

        /// <summary>
        /// # Photo 리스트박스 아이템 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="itemId">아이템 아이디.</param>
        /// <param name="source">이미지 경로.</param>
        /// <param name="label">라벨.</param>
        /// <param name="labelHeight">라벨 높이.</param>
        /// <returns>Photo 리스트박스 아이템 컨트롤 개체.</returns>
        public static PhotoListBoxItem CreatePhotoListBoxItem(string itemId, string source, string label, string labelHeight)
        {
            // The two RenderOptions hints are attached to the bitmap itself before it is
            // initialised, asking for cached, low-quality scaling.
            BitmapImage itemImageSource = new BitmapImage();
            RenderOptions.SetCachingHint(itemImageSource, CachingHint.Cache);
            RenderOptions.SetBitmapScalingMode(itemImageSource, BitmapScalingMode.LowQuality);
            // UriSource, CacheOption and CreateOptions can only be set between BeginInit and
            // EndInit, so their order around these calls matters.
            itemImageSource.BeginInit();
            itemImageSource.UriSource = new Uri(ThemeManager.Current.CommandImage.DirectoryPath + source, UriKind.RelativeOrAbsolute);
            // OnLoad reads the whole image into memory when it loads, so the file is not kept
            // open; DelayCreation postpones that load until the image is first needed, and
            // IgnoreColorProfile skips any embedded colour profile.
            itemImageSource.CacheOption = BitmapCacheOption.OnLoad;
            itemImageSource.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile;
            RenderOptions.SetEdgeMode(itemImageSource, EdgeMode.Aliased);
            itemImageSource.EndInit();

            System.Windows.Controls.Image itemImage = new System.Windows.Controls.Image();
            itemImage.Source = itemImageSource;
            // Freeze makes the bitmap read-only, so it can no longer be changed and can be used
            // from other threads.
            itemImage.Source.Freeze();

            itemImage.Stretch = Stretch.UniformToFill;
            itemImage.HorizontalAlignment = HorizontalAlignment.Center;
            itemImage.VerticalAlignment = VerticalAlignment.Center;

            // A label is added only when both the label and its height are non-empty; the label
            // text is resolved through StringsManager and the height parsed strictly.
            if (string.IsNullOrEmpty(label) == true || string.IsNullOrEmpty(labelHeight) == true)
            {
                return new PhotoListBoxItem(itemId, itemImage);
            }

            return new PhotoListBoxItem(itemId, itemImage, StringsManager.Instance.GetResourceString(label), double.Parse(labelHeight));
        }

        /// <summary>
        /// # 토글 스위치 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="isChecked">초기값 설정.</param>
        /// <param name="orientation">조합 방향.</param>
        /// <returns>토글 스위치 컨트롤 개체.</returns>
        public static ToggleSwitch CreateToggleSwitch(string command, string isChecked, string orientation)
        {
            ToggleSwitch toggleSwitch = new ToggleSwitch();
            // isChecked is parsed strictly, while an empty or unknown orientation falls back to
            // Horizontal.
            toggleSwitch.IsChecked = bool.Parse(isChecked);
            toggleSwitch.Orientation = ConvertOrientationString(orientation);
            CommandsManager.Instance.BindCommand(command, toggleSwitch, typeof(ToggleSwitch));

            return toggleSwitch;
        }

        /// <summary>
        /// # 이미지 컨트롤 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="source">이미지 경로.</param>
        /// <returns>이미지 컨트롤 개체.</returns>
        public static System.Windows.Controls.Image CreateImage(string command, string source)
        {
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            // An empty source leaves the image without a Source; a non-empty one is resolved under
            // the command image directory.
            image.Source = ConvertImageSource(source);
            CommandsManager.Instance.BindCommand(command, image, typeof(System.Windows.Controls.Image));
            return image;
        }

        /// <summary>
        /// # 특수한 UI 커맨드를 가진 UI 개체를 생성합니다.
        /// </summary>
        /// <param name="command">UI 커맨드 이름.</param>
        /// <param name="isMenu">메뉴인지 여부.</param>
        /// <returns>파싱된 UI 개체.</returns>
        public static UIElement CreateSpecialCommandControl(string command, bool isMenu)
        {
            // A null command or one not registered as special returns null, and the callers above
            // then build their own default button instead.
            if (command == null || SpecialCommandsManager.Instance.SpecialCommands.ContainsKey(command) == false)
            {
                return null;
            }

            UIElement element = null;

            // These three values are computed once and reused by the cases below, so the caption
            // passed on is already in mnemonic form.
            string caption = CommandsManager.Instance.GetMnemonicCaption(command, string.Empty, string.Empty);
            string commandImage = CommandImagesManager.Instance.GetCommandImage(command);
            string linkPages = SpecialCommandsManager.Instance.SpecialCommands[command].LinkPages;

            // The control name must match one of these cases exactly, including letter case;
            // "None" and any unlisted name leave element null, so the caller falls back to its
            // default control.
            switch (SpecialCommandsManager.Instance.SpecialCommands[command].Control)
            {
                case "None":
                    break;
                case "Label":
                    // The mnemonic caption is passed as caption and goes through StringsManager
                    // and GetMnemonicCaption again inside CreateLabel.
                    element = CreateLabel(command, caption, string.Empty, string.Empty, string.Empty);
                    break;
                case "Button":
                    element = CreateImageTextButton(command, caption, string.Empty, false, false, true);
                    break;
                case "ToggleButton":
                    element = CreateToggleButton(command, caption, false, false, false, Visibility.Collapsed);
                    break;
                case "TwoPartButton":
                    // In menus the TwoPartButton becomes a TwoPartButtonItem with shortcut text
                    // and mnemonic; elsewhere it is a full button with mnemonic and tooltip.
                    if (isMenu == true)
                    {
                        element = CreateTwoPartButtonItem(command, linkPages, true, true, false);
                    }
                    else
                    {
                        element = CreateTwoPartButton(command, linkPages, false, true, true);
                    }

                    break;
                case "TwoPartButtonItem":
                    element = CreateTwoPartButtonItem(command, linkPages, false, true, false);
                    break;
                case "ComboButton":
                    // Menus get a ComboButtonItem, other hosts a ComboButton with a tooltip; the
                    // command image path is passed as imageSource, which those factories prefix
                    // with the command image directory.
                    if (isMenu == true)
                    {
                        element = CreateComboButtonItem(caption, commandImage, linkPages, string.Empty, false, true, false);
                    }
                    else
                    {
                        element = CreateComboButton(caption, commandImage, linkPages, string.Empty, false, true, true);
                    }

                    break;
                case "ComboButtonItem":
                    element = CreateComboButtonItem(caption, commandImage, linkPages, string.Empty, false, true, false);
                    break;
                case "Combo":
                    // The combo is created without a linked file and not editable.
                    element = CreateCombo(command, string.Empty, false);
                    break;
                case "Spin":
                    // Spin defaults: value 0, range 0 to 100, step 0.1, unit "pt".
                    element = CreateSpin(command, string.Empty, string.Empty, 0.0, 0.0, 100.0, 0.1, "pt");
                    break;
                case "ComboSpin":
                    element = CreateComboSpin(command);
                    break;
                case "VirtualizingList":
                    element = CreateVirtualizingList(command, linkPages, null, null);
                    break;
                case "List":
                    // List defaults: no items, images and text collapsed, horizontal layout with
                    // headered grouping, no sizes, not selectable and not flickable.
                    element = CreateList(command, linkPages, null, false, Visibility.Collapsed, Visibility.Collapsed, null, null, Orientation.Horizontal, GroupingStyle.HeaderedItems, null, null, false, false);
                    break;
                case "Group":
                    // The group uses the caption as header with mnemonic, border flag and tooltip
                    // all on.
                    element = CreateGroup(caption, string.Empty, true, true, true);
                    break;
                case "Check":
                    element = CreateCheck(command, string.Empty, false, true, true);
                    break;
                case "Edit":
                    // Edit defaults give a TextBox with font size 15, enabled, not numeric, range
                    // 0 to 100 and a maximum length of 255.
                    element = CreateEdit(command, string.Empty, @"15.0", @"true", @"false", @"false", @"0", @"100", @"255");
                    break;
                case "Radio":
                    element = CreateRadio(command, string.Empty, false, true, true);
                    break;
                case "Slider":
                    // Slider defaults: horizontal, no ticks, range 0 to 100, no snapping, tooltip
                    // and animation on, not focusable.
                    element = CreateSlider(command, Orientation.Horizontal, System.Windows.Controls.Primitives.TickPlacement.None, 100.0, 0.0, string.Empty, true, true, false);
                    break;
                case "Tab":
                    element = CreateTab(command);
                    break;
                case "TabItem":
                    element = CreateTabItem(command, true);
                    break;
                case "Progress":
                    element = CreateProgress(command);
                    break;
                case "Separator":
                    element = CreateSeparator();
                    break;
                case "TitleBar":
                    element = CreateTitleBar(linkPages, string.Empty, string.Empty);
                    break;
                case "AppBar":
                    // The AppBar is named after the command and is docked at the bottom, open and
                    // overlapped, with no size or background.
                    element = CreateAppBar(command, "bottom", "true", string.Empty, string.Empty, "true", string.Empty);
                    break;
                case "ExtListBox":
                    element = CreateExtListBox(command, "text", "single", "horizontal");
                    break;
                case "PhotoListBox":
                    // PhotoListBox defaults: simple style, multiple selection, no auto scroll,
                    // toggling on, 100 by 100 items, vertical layout and items that cannot be
                    // removed.
                    element = CreatePhotoListBox(command, "simple", "multiple", "false", "true", "100", "100", "0,5,0,5", null, "false", "vertical");
                    break;
                case "Toast":
                    // The toast starts closed, centred and automatically sized, with no border,
                    // background or offset.
                    element = CreateToast("false", string.Empty, string.Empty, string.Empty, string.Empty, "center", string.Empty, string.Empty);
                    break;
                case "ToggleSwitch":
                    // The toggle switch starts unchecked; the empty orientation falls back to
                    // Horizontal.
                    element = CreateToggleSwitch(command, "false", string.Empty);
                    break;
                case "Image":
                    // The image is created without a source, so only the command binding is
                    // applied.
                    element = CreateImage(command, string.Empty);
                    break;
            }

            return element;
        }
    }
}
