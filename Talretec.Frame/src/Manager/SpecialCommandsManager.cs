/*
 * Maps special command names to the UI control kind and the linked pages recorded for them. One
 * process-wide instance holds a dictionary from command string to SpecialCommandLoader; callers
 * fill it through SpecialCommands and then query it by command. Both lookups test the key first,
 * so an unregistered command gives a neutral result (None or an empty string) rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Talretec.Control;
using Talretec.Frame.UxXmlLoader;


namespace Talretec.Frame.Manager
{
	public sealed class SpecialCommandsManager
	{
        /// <summary>
        /// The constructor is private and the class is sealed, so this eagerly created field is the
        /// only instance and Instance always returns it.
        /// </summary>
        private static readonly SpecialCommandsManager instance = new SpecialCommandsManager(); 

        public static SpecialCommandsManager Instance
        { get { return instance; } }

		/// <summary>
		/// This dictionary is exposed directly and is mutable, so entries are added and replaced by
		/// whoever holds the property, not by this class. Keys use the default string comparer, so
		/// command names are case-sensitive.
		/// </summary>
		private Dictionary<String, SpecialCommandLoader> specialCommands = new Dictionary<String, SpecialCommandLoader>();
		public Dictionary<String, SpecialCommandLoader> SpecialCommands
		{
			get { return specialCommands; }
		}

		private SpecialCommandsManager()
		{

		}

		/// <summary>
		/// Resolves a command in two steps: the command must be registered, and its loader's
		/// Control text must match one of the cases below. Example: a Control of "ToolBarItem"
		/// gives UxXmlControlType.ToolBarItem, while "toolbaritem" reaches default and gives None,
		/// because a string switch compares ordinally.
		/// </summary>
		public UxXmlControlType GetControlType(String command)
		{
			// A null command throws ArgumentNullException here, as Dictionary.ContainsKey does; an
			// unregistered command returns None without reading any loader.
			if (SpecialCommands.ContainsKey(command) == false)
			{
				return UxXmlControlType.None;
			}

			UxXmlControlType type = UxXmlControlType.None;

			// A null Control string matches no case and also reaches default.
			switch (SpecialCommands[command].Control)
			{
				case "None":
					{
						type = UxXmlControlType.None;
						break;
					}
				case "Window":
					{
						type = UxXmlControlType.Window;
						break;
					}

				case "MenuBar":
					{
						type = UxXmlControlType.MenuBar;
						break;
					}
				case "MenuItem":
					{
						type = UxXmlControlType.MenuItem;
						break;
					}

				case "ToolBox":
					{
						type = UxXmlControlType.ToolBox;
						break;
					}
				case "ToolBoxPanel":
					{
						type = UxXmlControlType.ToolBoxPanel;
						break;
					}
				case "ToolBoxItem":
					{
						type = UxXmlControlType.ToolBoxItem;
						break;
					}
				case "ToolBar":
					{
						type = UxXmlControlType.ToolBar;
						break;
					}
				case "ToolBarItem":
					{
						type = UxXmlControlType.ToolBarItem;
						break;
					}

				case "StatusBar":
					{
						type = UxXmlControlType.StatusBar;
						break;
					}
				case "StatusBarItem":
					{
						type = UxXmlControlType.StatusBarItem;
						break;
					}

				case "Workspace":
					{
						type = UxXmlControlType.Workspace;
						break;
					}
				case "WorkspaceItem":
					{
						type = UxXmlControlType.WorkspaceItem;
						break;
					}

				case "Grid":
					{
						type = UxXmlControlType.Grid;
						break;
					}
				case "RowInfo":
					{
						type = UxXmlControlType.RowInfo;
						break;
					}
				case "ColInfo":
					{
						type = UxXmlControlType.ColInfo;
						break;
					}

				case "Pages":
					{
						type = UxXmlControlType.Pages;
						break;
					}
				case "Page":
					{
						type = UxXmlControlType.Page;
						break;
					}


				case "Label":
					{
						type = UxXmlControlType.Label;
						break;
					}
				case "Button":
					{
						type = UxXmlControlType.Button;
						break;
					}
				case "ToggleButton":
					{
						type = UxXmlControlType.ToggleButton;
						break;
					}
				case "TwoPartButton":
					{
						type = UxXmlControlType.TwoPartButton;
						break;
					}

				case "ComboButton":
					{
						type = UxXmlControlType.ComboButton;
						break;
					}
				case "Combo":
					{
						type = UxXmlControlType.Combo;
						break;
					}
				case "Spin":
					{
						type = UxXmlControlType.Spin;
						break;
					}
				case "ComboSpin":
					{
						type = UxXmlControlType.ComboSpin;
						break;
					}

				case "List":
					{
						type = UxXmlControlType.List;
						break;
					}
				case "Group":
					{
						type = UxXmlControlType.Group;
						break;
					}
				case "Check":
					{
						type = UxXmlControlType.Check;
						break;
					}
				case "Edit":
					{
						type = UxXmlControlType.Edit;
						break;
					}
				case "Radio":
					{
						type = UxXmlControlType.Radio;
						break;
					}
				case "Slider":
					{
						type = UxXmlControlType.Slider;
						break;
					}
				case "Progress":
					{
						type = UxXmlControlType.Progress;
						break;
					}
				case "Separator":
					{
						type = UxXmlControlType.Separator;
						break;
					}

                case "TitleBar":
                    {
                        type = UxXmlControlType.TitleBar;
                        break;
                    }

                case "AppBar":
                    {
                        type = UxXmlControlType.AppBar;
                        break;
                    }
                case "AppBarSubPanel":
                    {
                        type = UxXmlControlType.AppBarSubPanel;
                        break;
                    }
                case "Toast":
                    {
                        type = UxXmlControlType.Toast;
                        break;
                    }


                case "ExtListBox":
                    {
                        type = UxXmlControlType.ExtListBox;
                        break;
                    }

                case "PhotoListBox":
                    {
                        type = UxXmlControlType.PhotoListBox;
                        break;
                    }

				// An unlisted name, such as a misspelled Control value, yields None, the same
				// result as an unregistered command, so callers cannot tell the two apart.
				default:
					{
						type = UxXmlControlType.None;
						break;
					}
			}

			return type;
		}

		/// <summary>
		/// Returns the stored LinkPages value unchanged for a registered command and an empty
		/// string otherwise; a null command throws from ContainsKey.
		/// </summary>
		public String GetLinkPages(String command)
		{
			if (SpecialCommands.ContainsKey(command) == false)
			{
				return "";
			}

			return SpecialCommands[command].LinkPages;
		}
	}
}
