/*
 * Builds the page containers: a Pages control and a single Page. Each creates its child loaders in
 * document order and adds only the children that produce a UIElement.
 */
using System;
using System.Xml;
using System.Windows.Controls;
using System.Windows;
using Talretec.Control;

namespace Talretec.Frame.UxXmlLoader
{
	/// <summary>
	/// Pages加载类
	/// </summary>
	public sealed class PagesLoader : UxXmlControlLoader
	{
		private string source;
		private string dock;
		/// <summary>
		/// 停靠方式
		/// </summary>
		public string Dock
		{
			get { return dock; }
		}
		public PagesLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "source")
			{
				source = attribute.Value;
				// The referenced file under the theme's UxXml directory is loaded into this same
				// loader as soon as the attribute is read. Its content therefore joins this
				// element's own before Create runs.
				Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
			}
			else if (attribute.Name == "dock")
			{
				dock = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			Element =  Talretec.Frame.Utility.LoaderUtil.CreatePages(
				backgroundSource
			);
			var c = Element as Talretec.Control.Pages;
			//加载子控件
			foreach (ControlLoader child in LoaderList)
			{
				UIElement control = child.Create() as UIElement;
				if (control != null)
				{
					c.Children.Add(control);
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// Page加载类
	/// </summary>
	public sealed class PageLoader : UxXmlControlLoader
	{
		public PageLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			Element = Talretec.Frame.Utility.LoaderUtil.CreatePage(
					backgroundSource
			);
			// Same child handling as PagesLoader, for one page.
			var c = Element as Talretec.Control.Page;

			//加载子控件
			foreach (ControlLoader child in LoaderList)
			{
				UIElement control = child.Create() as UIElement;
				if (control != null)
				{
					c.Children.Add(control);
				}
			}
			return base.Create();
		}
	}
}
