/*
 * Mirrors a Forms model as a list of picture view models and draws that list. FormsViewModel
 * observes the model, rebuilds or extends its list on collection notices, and re-raises
 * Transformation changes from the model and from each child as its own PropertyChanged events.
 * FormsPainter walks the list and places each image with a per-item transform stack.
 */
using System;
using System.Windows.Media;
using System.ComponentModel;

using Talretec.Type;
using Talretec.Util;
using Talretec.Model.Drawing;

namespace Talretec.ViewModel.Drawing
{
	public class FormsViewModel : INotifyPropertyChanged, Observer, IDisposable
	{
		private readonly Forms forms;

		/// <summary>
		/// One entry per Picture in the model; other form kinds get none, so indices need not match
		/// Forms.Collection.
		/// </summary>
		private List<FormViewModel> collection = List<FormViewModel>.Create();
		private Pair<float, float> scale = Pair<float, float>.Create(1.0f, 1.0f);
		private FormSelector formSelector = null;
		
		private Forms Forms { get { return this.forms; } }
		public List<FormViewModel> Collection { get { return this.collection; } }

		public RectF Bounds
		{
			get
			{
				// An empty list yields null, not an empty rectangle.
				if (this.Collection.Count == 0)
				{
					return null;
				}

				RectF dest = null;
				foreach (FormViewModel item in this.Collection)
				{
					if (dest == null)
					{
						// Cloning the first bounds keeps the later Union calls from changing a
						// child's own rectangle.
						dest = item.Bounds.Clone();
					}
					else
					{
						dest.Union(item.Bounds);
					}
				}
				return dest;
			}
		}

		public FormSelector FormSelector
		{
			get
			{
				if (this.formSelector == null)
				{
					this.formSelector = FormSelector.Create(this);
				}
				return this.formSelector;
			}
		}

		public Pair<float, float> Scale
		{
			get { return this.scale; }
			set
			{
				Debug.AssertThrow(null != value, eErrorCode.NullArgument);
				Debug.AssertThrow(0.0f != value.Value1 && 0.0f != value.Value2, eErrorCode.InvalidArgument);
				this.scale = value;
				this.NotifyPropertyChanged("Scale");
			}
		}

		public FormUnitConverter FormUnitConverter { get; private set; }

		private FormsViewModel(Forms forms, FormUnitConverter formUnitConverter)
		{
			Debug.AssertThrow(null != forms, eErrorCode.NullArgument);
			Debug.AssertThrow(null != formUnitConverter, eErrorCode.NullArgument);

			this.forms = forms;
			this.FormUnitConverter = formUnitConverter;
			this.ResetCollection();

			this.Forms.AddObserver(this);
		}

		static public FormsViewModel Create(Forms forms, FormUnitConverter formUnitConverter)
		{
			return new FormsViewModel(forms, formUnitConverter);
		}

		public void Dispose()
		{
			// Model notifications stop first, so no Update reaches the list while it is torn down.
			this.Forms.RemoveObserver(this);

			foreach (FormViewModel item in this.Collection)
			{
				item.PropertyChanged -= this.FormViewModel_PropertyChanged;
			}
			this.Collection.Dispose();
		}

		//! INotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;

		private void NotifyPropertyChanged(string propertyName)
		{
			Debug.AssertThrow(null != propertyName, eErrorCode.NullArgument);

			if (null != this.PropertyChanged)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		//! Observer
		public void Update(ObserverArg arg)
		{
			if (arg.Name == "Collection")
			{
				this.ResetCollection();
				this.NotifyPropertyChanged("Collection");
			}
			else if (arg.Name == "CollectionAdd")
			{
				// The new form is taken to be the last model entry; a non-Picture addition adds
				// nothing but still raises CollectionAdd.
				Debug.AssertThrow(0 < this.Forms.Collection.Count, eErrorCode.OutOfRange);
				if (this.Forms.Collection[this.Forms.Collection.Count - 1] is Picture)
				{
					PictureViewModel formViewModel = PictureViewModel.Create(this.Forms.Collection[this.Forms.Collection.Count - 1] as Picture, this.FormUnitConverter);
					formViewModel.PropertyChanged += this.FormViewModel_PropertyChanged;
					this.Collection.Add(formViewModel);
				}
				this.NotifyPropertyChanged("CollectionAdd");
			}
			else if (arg.Name == "Transformation")
			{
				this.NotifyPropertyChanged("Transformation");
			}
		}

		private void FormViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Debug.AssertThrow(null != e, eErrorCode.NullArgument);
	
			// Only Transformation is relayed; other child changes are not re-raised.
			if (e.PropertyName == "Transformation")
			{
				this.NotifyPropertyChanged("Transformation");
			}
		}

		private void ResetCollection()
		{
			// Old children are disposed before clearing, then one PictureViewModel is made per
			// Picture in model order.
			foreach (FormViewModel item in this.Collection)
			{
				item.Dispose();
			}
			this.Collection.Clear();
			foreach (Form form in this.Forms.Collection)
			{
				if (form is Picture)
				{
					PictureViewModel formViewModel = PictureViewModel.Create(form as Picture, this.FormUnitConverter);
					formViewModel.PropertyChanged += this.FormViewModel_PropertyChanged;
					this.Collection.Add(formViewModel);
				}
			}
		}
	}

	public static class FormsPainter
	{
		static public void Draw(DrawingContext drawingContext, FormsViewModel formsViewModel, Pair<float, float> scale)
		{
			Debug.AssertThrow(null != drawingContext, eErrorCode.NullArgument);
			Debug.AssertThrow(null != formsViewModel, eErrorCode.NullArgument);
			Debug.AssertThrow(null != scale, eErrorCode.NullArgument);

			foreach (FormViewModel formViewModel in formsViewModel.Collection)
			{
				FormsPainter.Draw(drawingContext, formViewModel, scale);
			}
		}

		static public void Draw(DrawingContext drawingContext, FormViewModel formViewModel, Pair<float, float> scale)
		{
			Debug.AssertThrow(null != scale, eErrorCode.NullArgument);

			// A normalized clone is used so the negative width or height in the original Rect
			// stays available for the mirroring checks below.
			RectF formRect = formViewModel.Rect.Clone();
			formRect.Normalize();

			float scaleX = scale.Value1;
			float scaleY = scale.Value2;
			Degree degree = formViewModel.Angle;
			// Near 90 or 270 degrees the image width runs vertically on screen, so the axis
			// factors swap; angle 90 with scale (2, 1) gives scaleX 1, scaleY 2. Angles outside 0
			// to 360 are not swapped.
			if (45 <= degree.Value && degree.Value < 135 || 225 <= degree.Value && degree.Value < 315)
			{
				float t = scaleX; scaleX = scaleY; scaleY = t;
			}
			// A negative width or height mirrors that axis; width -10 with scaleX 1 gives -1.
			if (formViewModel.Rect.Width < 0)
			{
				scaleX = -scaleX;
			}
			if (formViewModel.Rect.Height < 0)
			{
				scaleY = -scaleY;
			}
			// 좌표계 이동
			drawingContext.PushTransform(new TranslateTransform((float)(formRect.X + formRect.Width / 2) * scale.Value1, (float)(formRect.Y + formRect.Height / 2) * scale.Value2));
			// The last push applies first: the image is centred on the origin, scaled, rotated,
			// then moved to the scaled centre of the normalized rect, e.g. X 10, width 20, scale 2
			// puts the centre at 40.
			drawingContext.PushTransform(new RotateTransform((float)formViewModel.Angle.Value, 0, 0));
			drawingContext.PushTransform(new ScaleTransform((float)scaleX, (float)scaleY));
			// These offsets are in unscaled units because the scale pushed above applies to them.
			drawingContext.PushTransform(new TranslateTransform(-formRect.Width / 2.0f, -formRect.Height / 2.0f));

			if (formViewModel is PictureViewModel)
			{
				PictureViewModel pictureViewModel = formViewModel as PictureViewModel;
				// Sizes are absolute because mirroring is carried by the scale transform.
				drawingContext.DrawImage(pictureViewModel.Image, new System.Windows.Rect(0, 0, MathUtil.Abs(formRect.Width), MathUtil.Abs(formRect.Height)));
			}

			// 적용한 변환 되돌리기
			drawingContext.Pop(); // Translate - 좌표계 되돌리기
			// All four pushes must be popped to restore the context for the next form.
			drawingContext.Pop(); // Scale
			drawingContext.Pop(); // Rotate
			drawingContext.Pop(); // Translate - 좌표계 되돌리기
		}
	}
}
