/*
 * Builds a WPF Grid from a grid element. The rowCount and colCount values create that many default
 * row and column definitions. The child loaders are then walked in document order. ColInfo and
 * RowInfo children never become visual children: they size their column or row and are remembered
 * in colInfos and rowInfos. Every other child is created, added to the grid, placed in its cell,
 * and sized by the remembered infos that match that cell. Matching only sees infos met earlier in
 * the loop, so infos must come before the controls they should affect.
 */
using System;
using System.Xml;
using System.Windows;
using System.Collections.Generic;
using Talretec.Control;
using System.Windows.Controls;

namespace Talretec.Frame.UxXmlLoader
{
	/// <summary>
	/// Grid加载类
	/// </summary>
	public class GridLoader : UxXmlControlLoader
	{
		/// <summary>
		/// 行数
		/// </summary>
		protected string rowCount = null;
		/// <summary>
		/// 列数
		/// </summary>
		protected string colCount = null;
		/// <summary>
		/// 名称
		/// </summary>
		protected string name = null;
		/// <summary>
		/// 外边框样式
		/// </summary>
		protected string outerStyle = null;
		/// <summary>
		/// Infos whose index fell inside the grid, kept in document order as Create meets them.
		/// Later controls look them up by column or row.
		/// </summary>
		protected List<ColInfoLoader> colInfos = new List<ColInfoLoader>();
		protected List<RowInfoLoader> rowInfos = new List<RowInfoLoader>();

		public GridLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "rowCount")
			{
				this.rowCount = attribute.Value;
			}
			else if (attribute.Name == "colCount")
			{
				this.colCount = attribute.Value;
			}
			else if (attribute.Name == "name")
			{
				this.name = attribute.Value;
			}
			else if (attribute.Name == "outerStyle")
			{
				this.outerStyle = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			this.Element = Frame.Utility.LoaderUtil.CreateGrid(backgroundSource);
			System.Windows.Controls.Grid grid = this.Element as System.Windows.Controls.Grid;
			// Both counts are required, since int.Parse throws on a missing or non-numeric value.
			// A count of 0 creates no definitions, so every later index check fails. Children are
			// then still added, but they stay in the default cell.
			int rowCount= int.Parse(this.rowCount);
			int colCount= int.Parse(this.colCount);
			for (int i = 0; i < rowCount; i++)
			{
				grid.RowDefinitions.Add(new RowDefinition());
			}
			for (int i = 0; i < colCount; i++)
			{
				grid.ColumnDefinitions.Add(new ColumnDefinition());
			}
			// Each child is created here, including info loaders, whose created result is not
			// used.
			foreach (ControlLoader loader in LoaderList)
			{
				object control = loader.Create();
				if (loader is ColInfoLoader)
				{
					// An info with no Col is skipped. So is one whose index is not below the
					// column count, and it is not recorded in colInfos either.
					if (((ColInfoLoader)loader).Col!=null && ((ColInfoLoader)loader).Col!="")
					{
						int col = int.Parse(((ColInfoLoader)loader).Col);
						if (grid.ColumnDefinitions.Count > col)
						{
							colInfos.Add(loader as ColInfoLoader);
							// Width words map as follows: "auto" or empty gives star sizing, "fit"
							// gives Auto sizing, and anything else is parsed as a pixel size.
							// ColInfoLoader.Width starts as "" and ignores empty values, so an
							// info without a width makes its column star-sized.
							if (((ColInfoLoader)loader).Width == "" || ((ColInfoLoader)loader).Width == "auto")
							{
								grid.ColumnDefinitions[col].Width = (GridLength)new GridLengthConverter().ConvertFromString("*");
							}
							else if (((ColInfoLoader)loader).Width == "fit")
							{
								grid.ColumnDefinitions[col].Width = (GridLength)new GridLengthConverter().ConvertFromString("auto");
							}
							else if(((ColInfoLoader)loader).Width!=null && ((ColInfoLoader)loader).Width != "")
							{
								grid.ColumnDefinitions[col].Width = new GridLength(double.Parse(((ColInfoLoader)loader).Width));
							}
						}
					}
				}
				else if (loader is RowInfoLoader)
				{
					// Rows follow the same rules as columns: a missing or out-of-range Row skips
					// the info, and Height uses the same word mapping.
					if (((RowInfoLoader)loader).Row!=null && ((RowInfoLoader)loader).Row!="")
					{
						int row = int.Parse(((RowInfoLoader)loader).Row);
						if (grid.RowDefinitions.Count > row)
						{
							rowInfos.Add(loader as RowInfoLoader);
							if (((RowInfoLoader)loader).Height == "" || ((RowInfoLoader)loader).Height == "auto")
							{
								grid.RowDefinitions[row].Height = (GridLength)new GridLengthConverter().ConvertFromString("*");
							}
							else if (((RowInfoLoader)loader).Height == "fit")
							{
								grid.RowDefinitions[row].Height = (GridLength)new GridLengthConverter().ConvertFromString("auto");
							}
							else if (((RowInfoLoader)loader).Height != null && ((RowInfoLoader)loader).Height != "")
							{
								grid.RowDefinitions[row].Height = new GridLength(double.Parse(((RowInfoLoader)loader).Height));
							}
						}
					}
				}
				else
				{
					// The control is added before its position is checked. A child with a missing
					// or out-of-range Row or Col still appears, placed in row 0, column 0.
					grid.Children.Add(control as UIElement);
					UxXmlControlLoader br = loader as UxXmlControlLoader;
					if (br.Col != null && br.Col != "" && br.Row != null && br.Row != "")
					{
						int col = int.Parse(br.Col);
						int row = int.Parse(br.Row);
						if (grid.ColumnDefinitions.Count > col && grid.RowDefinitions.Count > row)
						{
							Grid.SetRow(control as UIElement, row);
							Grid.SetColumn(control as UIElement, col);

							// Matching infos are applied in list order. With several infos for one
							// column, the last one wins for span, margin and width.
							foreach (ColInfoLoader colInfo in colInfos)
							{
								// An info without a Row applies to every control in its column. An
								// info with a Row applies only to that one cell.
								if (colInfo.Col != null && colInfo.Col != "" && int.Parse(colInfo.Col) == col)
								{
									if (colInfo.Row == null || colInfo.Row == "" || int.Parse(colInfo.Row) == row)
									{
										if (colInfo.ColSpan != null && colInfo.ColSpan != "")
										{
											int span = int.Parse(colInfo.ColSpan);
											// Only spans above 1 are set; a value of 1 or less
											// keeps the default span.
											if (span > 1)
											{
												Grid.SetColumnSpan(control as UIElement, span);
											}
										}
										ThicknessConverter ct = new ThicknessConverter();
										// ColInfoLoader.Margin starts as "0" and ignores empty
										// values, so this branch always runs and the control's
										// Margin is always replaced.
										Thickness thickness=(Thickness)ct.ConvertFromString("0");
										if (colInfo.Margin != null && colInfo.Margin != "")
										{
											thickness = (Thickness)ct.ConvertFromString(colInfo.Margin);
											(control as FrameworkElement).Margin = thickness;
										}
										(control as FrameworkElement).VerticalAlignment = br.VertAlign;
										(control as FrameworkElement).HorizontalAlignment = br.HorizAlign;
										// A Width on the control itself wins over the info's
										// width. The column only ever grows. Example: a star
										// column has Width.Value 1, so a control 80 wide with
										// margin "5" makes it 80 + 5 + 5 = 90 pixels. A column
										// already 120 wide stays 120.
										if (br.Width!=null && br.Width!="")
										{
											double value = double.Parse(br.Width);
											(control as FrameworkElement).Width = value;
											if (grid.ColumnDefinitions[col].Width.Value < value)
											{
												grid.ColumnDefinitions[col].Width = new GridLength(value + thickness.Left + thickness.Right);
											}
										}
										else if (colInfo.Width == "" || colInfo.Width == "auto")
										{
											grid.ColumnDefinitions[col].Width = (GridLength)new GridLengthConverter().ConvertFromString("*");
										}
										else if (colInfo.Width == "fit")
										{
											grid.ColumnDefinitions[col].Width = (GridLength)new GridLengthConverter().ConvertFromString("auto");
										}
										else if (colInfo.Width != null && colInfo.Width != "")
										{
											double value = double.Parse(colInfo.Width);
											// A numeric info width was already applied in the
											// first pass, so Value usually equals it and nothing
											// changes. The margin is added only if the column had
											// dropped below that width.
											if (grid.ColumnDefinitions[col].Width.Value < value)
											{
												grid.ColumnDefinitions[col].Width = new GridLength(value + thickness.Left + thickness.Right);
											}
										}
									}
								}
							}
							// Rows use the same grow-only rules as columns, but no span is set.
							// The margin is read from the control, as possibly just set from a
							// ColInfo margin.
							foreach (RowInfoLoader rowInfo in rowInfos)
							{
								if (rowInfo.Row != null && rowInfo.Row != "" && int.Parse(rowInfo.Row) == row)
								{
									ThicknessConverter ct = new ThicknessConverter();
									Thickness thickness = (Thickness)ct.ConvertFromString("0");
									thickness = (control as FrameworkElement).Margin;
									// Example: a control 30 high with a top and bottom margin of 2
									// each, in a star row (Value 1), makes the row 30 + 2 + 2 = 34
									// pixels.
									if (br.Height != null && br.Height != "")
									{
										double value = double.Parse(br.Height);
										(control as FrameworkElement).Height = value;
										if (grid.RowDefinitions[row].Height.Value < value)
										{
											grid.RowDefinitions[row].Height = new GridLength(value + thickness.Top + thickness.Bottom);
										}
									}
									else if (rowInfo.Height == "" || rowInfo.Height == "auto")
									{
										grid.RowDefinitions[row].Height = (GridLength)new GridLengthConverter().ConvertFromString("*");
									}
									else if (rowInfo.Height == "fit")
									{
										grid.RowDefinitions[row].Height = (GridLength)new GridLengthConverter().ConvertFromString("auto");
									}
									else if (rowInfo.Height != null && rowInfo.Height != "")
									{
										double value = double.Parse(rowInfo.Height);
										if (grid.RowDefinitions[row].Height.Value < value)
										{
											grid.RowDefinitions[row].Height = new GridLength(value + thickness.Top + thickness.Bottom);
										}
									}
								}
							}
						}
					}
				}
			}
			return base.Create();
		}
	}

	/// <summary>
	/// RowInfo加载类
	/// </summary>
	public sealed class RowInfoLoader : ControlLoader
	{
		/// <summary>
		/// Starts as "" and keeps that when the attribute is empty, which GridLoader turns into a
		/// star row.
		/// </summary>
		private string height = "";
		/// <summary>
		/// 高度
		/// </summary>
		public string Height
		{
			get
			{ 
				return this.height;
			}
		}
		/// <summary>
		/// Stays null unless a non-empty value is given; GridLoader ignores row infos without one.
		/// </summary>
		private string row;
		/// <summary>
		/// 行号
		/// </summary>
		public string Row
		{
			get { return row; }
		}

		private string isGroupStart;
		/// <summary>
		/// 是否集合最前
		/// </summary>
		public string IsGroupStart
		{
			get { return this.isGroupStart; }
		}

		public RowInfoLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			// Empty height and row values are skipped so the defaults survive. Every attribute
			// still goes on to the base loader.
			if (attribute.Name == "height")
			{
				if (attribute.Value != "")
				{
					this.height = attribute.Value;
				}
			}
			else if (attribute.Name == "row")
			{
				if (attribute.Value != "")
				{
					this.row = attribute.Value;
				}
			}
			else if (attribute.Name == "isGroupStart")
			{
				this.isGroupStart = attribute.Value;
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			return base.Create();
		}
	}

	/// <summary>
	/// ColInfo加载类
	/// </summary>
	public sealed class ColInfoLoader : ControlLoader
	{
		/// <summary>
		/// Starts as "", which GridLoader turns into a star column; only a non-empty attribute
		/// replaces it.
		/// </summary>
		private string width = "";
		/// <summary>
		/// 宽度
		/// </summary>
		public string Width
		{
			get 
			{
				return this.width; 
			}
		}
		private string name;
		/// <summary>
		/// 名称
		/// </summary>
		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Optional. Without it, GridLoader applies this info to every control in the column.
		/// </summary>
		private string row;
		/// <summary>
		/// 行号
		/// </summary>
		public string Row
		{
			get { return row; }
		}

		private string col;
		/// <summary>
		/// 列号
		/// </summary>
		public string Col
		{
			get { return col; }
		}

		private string isGroupStart;
		/// <summary>
		/// 是否集合最前
		/// </summary>
		public string IsGroupStart
		{
			get { return this.isGroupStart; }
		}

		/// <summary>
		/// Stays null unless set; GridLoader uses only values above 1.
		/// </summary>
		private string colSpan;
		/// <summary>
		/// 占用列数
		/// </summary>
		public string ColSpan
		{
			get { return this.colSpan; }
		}

		/// <summary>
		/// Starts as "0", so GridLoader always has a margin string to convert.
		/// </summary>
		private string margin = "0";
		/// <summary>
		/// 外边距
		/// </summary>
		public string Margin
		{
			get { return this.margin; }
		}

		public ColInfoLoader()
		{
			this.Type = UxXmlLoaderType.Control;
		}

		/// <summary>
		/// Empty values for width, row, col, colSpan and margin are ignored, keeping the defaults
		/// above. The name and isGroupStart values are stored as given.
		/// </summary>
		protected override bool LoadAttribute(XmlAttribute attribute)
		{
			if (attribute.Name == "width")
			{
				if (attribute.Value != "")
				{
					this.width = attribute.Value;
				}
			}
			else if (attribute.Name == "name")
			{
				this.name = attribute.Value;
			}
			else if (attribute.Name == "row")
			{
				if (attribute.Value != "")
				{
					this.row = attribute.Value;
				}
			}
			else if (attribute.Name == "col")
			{
				if (attribute.Value != "")
				{
					this.col = attribute.Value;
				}
			}
			else if (attribute.Name == "isGroupStart")
			{
				this.isGroupStart = attribute.Value;
			}
			else if (attribute.Name == "colSpan")
			{
				if (attribute.Value != "")
				{
					this.colSpan = attribute.Value;
				}
			}
			else if (attribute.Name == "margin")
			{
				if (attribute.Value != "")
				{
					this.margin = attribute.Value;
				}
			}
			return base.LoadAttribute(attribute);
		}

		public override object Create()
		{
			return base.Create();
		}
	}
}
