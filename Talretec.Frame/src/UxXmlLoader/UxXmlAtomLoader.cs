/*
 * Each class turns one element into a control. LoadAttribute records the attributes it knows, then
 * passes every attribute to the base loader, which supplies shared values such as Width, Height,
 * Command and the alignments. Create asks LoaderUtil for the control, stores it in Element,
 * applies optional sizes only for non-empty strings, and returns base.Create(). Container loaders
 * create each child in LoaderList in turn and attach the results, so one outer Create builds the
 * whole subtree. ButtonItemLoader can instead take a Pages tree read from another file.
 */
using System;
using System.Xml;
using System.Collections;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Collections.Generic;
using Talretec.Control;

namespace Talretec.Frame.UxXmlLoader
{
	/// <summary>
	/// 标签加载类
	/// </summary>
	public sealed class LabelLoader : UxXmlControlLoader
	{
		private string caption;
		private string imageSource;
		private string linkPages;
		private string linkTarget;
		private string accessKey;
		private string foreground;
		private double fontSize;
		/// <summary>
		/// Defaults to "middle", which VertContentAlign maps to Center.
		/// </summary>
		private string vertContentAlign = "middle";
		public LabelLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		/// <summary>
		/// 垂直对齐方式
		/// </summary>
		public VerticalAlignment VertContentAlign
		{
			get
			{
				// Maps "top", "middle", "bottom" and "vertStretch" to WPF alignments. Any other
				// value, including a different letter case, falls back to Center.
				if (vertContentAlign == "top")
				{
					return VerticalAlignment.Top;
				}
				else if (vertContentAlign == "middle")
				{
					return VerticalAlignment.Center;
				}
				else if (vertContentAlign == "bottom")
				{
					return VerticalAlignment.Bottom;
				}
				else if (vertContentAlign == "vertStretch")
				{
					return VerticalAlignment.Stretch;
				}
				return VerticalAlignment.Center;
			}
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "caption")
			{
				caption = attribute.Value;
			}
			else if (attribute.Name == "imageSource")
			{
				imageSource = attribute.Value;
			}
			else if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}
			else if (attribute.Name == "linkTarget")
			{
				linkTarget = attribute.Value;
			}
			else if (attribute.Name == "accessKey")
			{
				accessKey = attribute.Value;
			}
			else if (attribute.Name == "fontSize")
			{
				// Parsed while attributes are read, so a non-numeric fontSize throws during
				// loading, not in Create. Parsing uses the current culture.
				fontSize = double.Parse(attribute.Value);
			}
			else if (attribute.Name == "vertContentAlign")
			{
				vertContentAlign = attribute.Value;
			}
			else if (attribute.Name == "foreground")
			{
				foreground = attribute.Value;
			}

			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			Element = Talretec.Frame.Utility.LoaderUtil.CreateLabel(
				"",
				caption,
				accessKey,
				backgroundSource,
				foreground
			);
			//设置宽度和高度
			System.Windows.Controls.Label l = Element as System.Windows.Controls.Label;
			// Sizes and alignment are applied only when the factory returns a WPF Label.
			if (l != null)
			{
				if (Width != null && Width != "") l.Width = double.Parse(Width);
				if (Height != null && Height != "") l.Height = double.Parse(Height);
				// 0 means the attribute was absent, so the label keeps its default font size.
				if (fontSize != 0)
				{
					l.FontSize = fontSize;
				}
				// The field starts as "middle", so this is skipped only when the attribute was
				// given empty.
				if (!String.IsNullOrEmpty(vertContentAlign))
				{
					l.VerticalContentAlignment = VertContentAlign;
				}
				l.VerticalAlignment = VertAlign;
				l.HorizontalAlignment = HorizAlign;
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 按钮加载类
	/// </summary>
	public sealed class ButtonLoader : UxXmlControlLoader
	{
		private string imageWidth;
		/// <summary>
		/// 图标宽度
		/// </summary>
		public string ImageWidth
		{
			get
			{
				return imageWidth;
			}
		}
		private string imageHeight;
		/// <summary>
		/// 图标高度
		/// </summary>
		public string ImageHeight
		{
			get
			{
				return imageHeight;
			}
		}
		private string caption;
		/// <summary>
		/// "0" means no border is set. Any other value is parsed as one uniform thickness; for
		/// example, "2" gives 2 on every edge.
		/// </summary>
		private string borderThickness = "0";
		public ButtonLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "imageWidth")
			{
				imageWidth = attribute.Value;
			}
			else if (attribute.Name == "imageHeight")
			{
				imageHeight = attribute.Value;
			}
			else if (attribute.Name == "caption")
			{
				caption = attribute.Value;
			}
			else if (attribute.Name == "borderThickness")
			{
				borderThickness = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			//创建按钮
			Element = Talretec.Frame.Utility.LoaderUtil.CreateImageTextButton(
				this.Command,
				caption,
				"",
				false,
				false,
				true
			);
			//设置宽度和高度
			ImageButton b = Element as ImageButton;
			// Sizes are applied only when the factory returns an ImageButton. An absent border
			// value keeps the factory's border.
			if (b != null)
			{
				if (Width != null && Width != "")
				{
					b.Width = double.Parse(Width);
				}
				if (Height != null && Height != "")
				{
					b.Height = double.Parse(Height);
				}
				if (ImageWidth != null && ImageWidth != "")
				{
					b.ImageWidth = double.Parse(ImageWidth);
				}
				if (ImageHeight != null && ImageHeight != "")
				{
					b.ImageHeight = double.Parse(ImageHeight);
				}
				if (borderThickness != "0")
				{
					b.BorderThickness = new Thickness(double.Parse(borderThickness));
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 切换按钮加载类
	/// </summary>
	public sealed class ToggleButtonLoader : UxXmlControlLoader
	{
		/// <summary>
		/// Passed to bool.Parse in Create, so it must be "true" or "false" in any case, or Create
		/// throws.
		/// </summary>
		private string isChecked="false";
		private string imageWidth;
		/// <summary>
		/// 图标宽度
		/// </summary>
		public string ImageWidth
		{
			get
			{
				return imageWidth;
			}
		}
		private string imageHeight;
		/// <summary>
		/// 图标高度
		/// </summary>
		public string ImageHeight
		{
			get
			{
				return imageHeight;
			}
		}
		private string checkedImage;
		private string disabledImage;
		/// <summary>
		/// Starts at the enum default, Visible. Only "collapsed", "hidden" or "visible" change it;
		/// other values are ignored.
		/// </summary>
		private Visibility imageVisibility;
		private string caption = string.Empty;
		public ToggleButtonLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "isChecked")
			{
				isChecked = attribute.Value;
			}
			else if (attribute.Name == "imageWidth")
			{
				imageWidth = attribute.Value;
			}
			else if (attribute.Name == "imageHeight")
			{
				imageHeight = attribute.Value;
			}
			else if (attribute.Name == "checkedImage")
			{
                checkedImage = attribute.Value;
			}
			else if (attribute.Name == "disabledImage")
			{
                disabledImage = attribute.Value;
			}
            else if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            else if (attribute.Name == "imageVisibility")
            {
                if (attribute.Value == "collapsed")
                {
                    imageVisibility = Visibility.Collapsed;
                }
                else if (attribute.Value == "hidden")
                {
                    imageVisibility = Visibility.Hidden;
                }
                else if (attribute.Value == "visible")
                {
                    imageVisibility = Visibility.Visible;
                }
            }
			return base.LoadAttribute(attribute);
		}

		public override void Find(string id, IList elements)
		{
			base.Find(id, elements);
		}

		public override object Create()
		{
			//创建按钮
			var button = Talretec.Frame.Utility.LoaderUtil.CreateToggleButton(
				Command,
				caption,
				bool.Parse(isChecked),
				false,
				false,
				imageVisibility);
			Element = button;
			//设置宽度和高度
			if (button != null)
			{
				if (Width != null && Width != "")
				{
					button.Width = double.Parse(Width);
				}
				if (Height != null && Height != "")
				{
					button.Height = double.Parse(Height);
				}
				if (ImageWidth != null && ImageWidth != "")
				{
					button.ImageWidth = double.Parse(ImageWidth);
				}
				if (ImageHeight != null && ImageHeight != "")
				{
					button.ImageHeight = double.Parse(ImageHeight);
				}
				if (!String.IsNullOrEmpty(checkedImage))
				{
					// The image name is appended to the theme's command image directory by plain
					// string concatenation, with no separator added. The attribute is therefore a
					// name relative to that directory.
					button.CheckedImage = ThemeManager.Current.CommandImage.DirectoryPath + checkedImage;
				}
				if (!String.IsNullOrEmpty(disabledImage))
				{
					button.DisabledImage = ThemeManager.Current.CommandImage.DirectoryPath + disabledImage;
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 两段按钮加载类
	/// </summary>
	public sealed class TwoPartButtonLoader : UxXmlControlLoader
	{
		private string linkPages;

		public TwoPartButtonLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}

			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			//创建按钮
			Element = Talretec.Frame.Utility.LoaderUtil.CreateTwoPartButton(Command, linkPages, false, false, true);
			
			// Children are created in document order and added through AddItem. Results that are
			// not a UIElement are dropped.
			TwoPartButton b = Element as TwoPartButton;
			//加载子控件
			foreach (ControlLoader child in LoaderList)
			{
				UIElement control = child.Create() as UIElement;
				if (control != null)
				{
					b.AddItem(control);
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 两段按钮单元加载类
	/// </summary>
	public sealed class TwoPartButtonItemLoader : UxXmlControlLoader
	{
		private string linkPages;
		public TwoPartButtonItemLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}

			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			//创建按钮
			Element = Talretec.Frame.Utility.LoaderUtil.CreateTwoPartButtonItem(Command,linkPages,true,true,false);
			// Like the two-part button, child results that are not a UIElement are not added.
			TwoPartButtonItem b = Element as TwoPartButtonItem;
			//加载子控件
			foreach (ControlLoader child in LoaderList)
			{
				var control = child.Create() as UIElement;
				if (control != null)
				{
					b.AddItem(control);
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 下拉Button加载类
	/// </summary>
	public sealed class ComboButtonLoader : UxXmlControlLoader
	{
		private string caption;
		private string imageSource;
		private string linkPages;
		private string linkTarget;
		private string accessKey;

		public ComboButtonLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "caption")
			{
				caption = attribute.Value;
			}
			else if (attribute.Name == "imageSource")
			{
				imageSource = attribute.Value;
			}
			else if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}
			else if (attribute.Name == "linkTarget")
			{
				linkTarget = attribute.Value;
			}
			else if (attribute.Name == "accessKey")
			{
				accessKey = attribute.Value;
			}

			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			//创建按钮
			Element = Talretec.Frame.Utility.LoaderUtil.CreateComboButton(
				caption,
				imageSource,
				linkPages,
				"",
 				false,
 				true,
 				true
			);
			//设置按钮上的项目
			ComboButton b = Element as ComboButton;
			//加载子控件
			foreach (ControlLoader child in LoaderList)
			{
				UIElement control = child.Create() as UIElement;
				if (control != null)
				{
					b.AddItem(control);
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 下拉按钮单元加载类
	/// </summary>
	public sealed class ComboButtonItemLoader : UxXmlControlLoader
	{
		private string caption;
		private string imageSource;
		private string linkPages;
		private string linkTarget;
		private string accessKey;

		public ComboButtonItemLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "caption")
			{
				caption = attribute.Value;
			}
			else if (attribute.Name == "imageSource")
			{
				imageSource = attribute.Value;
			}
			else if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}
			else if (attribute.Name == "linkTarget")
			{
				linkTarget = attribute.Value;
			}
			else if (attribute.Name == "accessKey")
			{
				accessKey = attribute.Value;
			}

			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			//创建按钮
			Element = Talretec.Frame.Utility.LoaderUtil.CreateComboButtonItem(
				caption,
				imageSource,
				linkPages,
				"",
				false,
				true,
				false
			);
			// Same child handling as ComboButtonLoader.
			ComboButtonItem b = Element as ComboButtonItem;
			//加载子控件
			foreach (ControlLoader child in LoaderList)
			{
				UIElement control = child.Create() as UIElement;
				if (control != null)
				{
					b.AddItem(control);
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 按钮组单元加载类
	/// </summary>
	public sealed class ButtonItemLoader : UxXmlControlLoader
	{
		private string caption;
		private string assessKey;
		private string source;
		public ButtonItemLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "caption")
			{
				caption = attribute.Value;
			}
			else if (attribute.Name == "assessKey")
			{
				assessKey = attribute.Value;
			}
			else if(attribute.Name=="source")
			{
				source = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			// With a source, that file under the theme's UxXml directory is loaded into a new
			// PagesLoader, and its Pages control becomes the element. The caption, access key and
			// command are then not applied. If LoadXmlFile returns false, a normal button item is
			// built instead.
			if (source != null && source != "")
			{
				PagesLoader pl = new PagesLoader();
				if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, pl))
				{
					Element = pl.Create();
					return base.Create();
				}
			}
			Element = Talretec.Frame.Utility.LoaderUtil.CreateButtonItem(
				Command,
				caption,
				assessKey
				);
			return base.Create();
		}
	}

	/// <summary>
	/// 下拉框加载类
	/// </summary>
	public sealed class ComboLoader : UxXmlControlLoader
	{
		private string linkPages;
		/// <summary>
		/// Passed to bool.Parse in Create, so it must be "true" or "false".
		/// </summary>
		private string isEditable = "false";

		public ComboLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}
			else if (attribute.Name == "isEditable")
			{
				isEditable = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			Element = Talretec.Frame.Utility.LoaderUtil.CreateCombo(
				Command,
				linkPages,
				bool.Parse(isEditable)
			);
			var c = Element as Talretec.Control.ComboBox;
			//加载子控件
			foreach (ControlLoader child in LoaderList)
			{
				// Unlike the button containers, any non-null child result goes into Items, whether
				// or not it is a UIElement.
				object control = child.Create();
				if (control != null)
				{
					c.Items.Add(control);
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// 下拉框单元加载类
	/// </summary>
	public sealed class ComboItemLoader : UxXmlControlLoader
	{
		private string text;
		private string imageSource;
		public ComboItemLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "text")
			{
				text = attribute.Value;
			}
			else if (attribute.Name == "imageSource")
			{
				imageSource = attribute.Value;
			}

			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			// Each entry is built from its text and image name; ComboLoader adds it to the combo's
			// Items.
			Element = Talretec.Frame.Utility.LoaderUtil.CreateComboItem(
				Command,
				text,
				imageSource
				);
			return base.Create();
		}
	}

	/// <summary>
	/// 数值框加载类
	/// </summary>
	public sealed class SpinLoader : UxXmlControlLoader
	{
		private string linkPages;
		private string linkTarget;
		private string value;
		private string min;
		private string max;
		private string increment;
		private string unit;

		public SpinLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}
			else if (attribute.Name == "linkTarget")
			{
				linkTarget = attribute.Value;
			}
			else if (attribute.Name == "value")
			{
				value = attribute.Value;
			}
			else if (attribute.Name == "min")
			{
				min = attribute.Value;
			}
			else if (attribute.Name == "max")
			{
				max = attribute.Value;
			}
			else if (attribute.Name == "increment")
			{
				increment = attribute.Value;
			}
			else if (attribute.Name == "unit")
			{
				unit = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			// value, min, max and increment are all required. double.Parse throws on a missing or
			// non-numeric value, and it reads the number in the current culture.
			Element = Talretec.Frame.Utility.LoaderUtil.CreateSpin(
				Command,
				linkPages,
				linkTarget,
				double.Parse(this.value),
				double.Parse(this.min),
				double.Parse(this.max),
				double.Parse(this.increment),
				unit
			);
			return base.Create();
		}
	}

	/// <summary>
	/// 组合数值选择框加载类
	/// </summary>
	public sealed class ComboSpinLoader : UxXmlControlLoader
	{
		private string linkPages;

		private string linkTarget;
		public ComboSpinLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "linkPages")
			{
				linkPages = attribute.Value;
			}
			else if (attribute.Name == "linkTarget")
			{
				linkTarget = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			Element = Talretec.Frame.Utility.LoaderUtil.CreateComboSpin(Command);
			return base.Create();
		}
	}
	
	/// <summary>
	/// 虚拟列表控件加载类
	/// </summary>
	public sealed class VirtualizingListLoader : UxXmlControlLoader
	{
        private string linkPages;
        private string itemWidth;
        private string itemHeight;
		public VirtualizingListLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}
        public string ItemHeight
        {
            get { return itemHeight; }
        }
        public string ItemWidth
        {
            get { return itemWidth; }
        }
		protected override bool LoadAttribute(XmlAttribute attribute)
		{
            if (attribute.Name == "linkPages")
            {
                linkPages = attribute.Value;
            }
            else if (attribute.Name == "itemWidth")
            {
                itemWidth = attribute.Value;
            }
            else if (attribute.Name == "itemHeight")
            {
                itemHeight = attribute.Value;
            }
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
            // The item sizes go to the factory as the raw attribute strings, which stay null when
            // the attribute is absent.
            Element = Talretec.Frame.Utility.LoaderUtil.CreateVirtualizingList(Command, linkPages, itemWidth, itemHeight);
            return base.Create();
		}
    }
}
