/*
 * Base view model for a drawing form: it observes a Form model, exposes its transformation, and
 * converts the transformed rectangle from logical to render units. The transformation can be
 * redirected to an internal copy, so that while the flag is set, edits change only this view
 * model. Rect is cached and cleared whenever the transformation source or value changes. When the
 * model reports a Transformation update, Update clears the cache and raises
 * PropertyChanged("Transformation"), which FormSelectItem listens for. Subclasses supply Bounds,
 * Clone and hit testing.
 */
using System;
using System.Runtime.CompilerServices;
using Talretec.Type;
using Talretec.Model.Drawing;
using System.ComponentModel;
using Talretec.Util;

namespace Talretec.ViewModel.Drawing
{
    public abstract class FormViewModel : INotifyPropertyChanged, Observer, System.IDisposable
    {
        private Form form;
        private bool isInternalTransform;
        private FormUnitConverter formUnitConverter = null;
        private RectF cachedRect = null;
        private event PropertyChangedEventHandler propertyChangedEvent;
        #region 프로퍼티

        public abstract RectF Bounds
        {
            get;
        }

        private Form Form
        {
            get { return form; }
            set { Debug.AssertThrow(value != null); form = value; }
        }

        private Transformation InternalTransformation { get; set; }

        public bool IsInternalTransform
        {
            get { return isInternalTransform; }
            // Setting true clones the form's current transformation, discarding any earlier
            // internal edits; setting false leaves the internal copy unused, and reads return the
            // form's own transformation again.
            set
            {
                Debug.AssertThrow(Form.Transformation != null);
                isInternalTransform = value;
                if (isInternalTransform == true)
                {
                    InternalTransformation = Form.Transformation.Clone();
                }
                cachedRect = null;
            }
        }

        public FormUnitConverter FormUnitConverter
        {
            get { return formUnitConverter; }
            set { Debug.AssertThrow(value != null); formUnitConverter = value; }
        }

        public Transformation Transformation
        {
            get
            {
                Debug.AssertThrow(Form.Transformation != null);
                if (IsInternalTransform == true)
                {
                    return InternalTransformation;
                }
                return Form.Transformation;
            }
            // Writes go to whichever transformation the getter would return. No PropertyChanged is
            // raised here; only Update raises it.
            set
            {
                Debug.AssertThrow(value != null);
                if (IsInternalTransform == true)
                {
                    InternalTransformation = value;
                }
                else
                {
                    Form.Transformation = value;
                }
                cachedRect = null;
            }
        }

        public RectF Rect
        {
            get
            {
                // Converts X, Y, Width and Height one by one through LogicalToRender. Every caller
                // receives the same cached instance, so callers must clone it before mutating it.
                if (cachedRect == null)
                {
                    Debug.AssertThrow(Transformation != null);
                    Debug.AssertThrow(Transformation.Rect != null);
                    cachedRect = RectF.Create(
                        FormUnitConverter.LogicalToRender(Transformation.Rect.X),
                        FormUnitConverter.LogicalToRender(Transformation.Rect.Y),
                        FormUnitConverter.LogicalToRender(Transformation.Rect.Width),
                        FormUnitConverter.LogicalToRender(Transformation.Rect.Height)
                    );
                }
                return cachedRect;
            }
        }

        public Degree Angle
        {
            get
            {
                // Falls back to 0 degrees when there is no transformation or no angle.
                if (Transformation == null || Transformation.Angle == null)
                {
                    return Degree.Create(0);
                }
                return Transformation.Angle;
            }
        }
        #endregion

        /// <summary>
        /// The converter goes through its setter, so it must be non-null. Registering as an
        /// observer routes the form's notifications to Update until Dispose.
        /// </summary>
        protected FormViewModel(Form form, FormUnitConverter formUnitConverter)
        {
            Debug.AssertThrow(!(form == null));
            Form = form;
            FormUnitConverter = formUnitConverter;
            Form.AddObserver(this);
        }

        /// <summary>
        /// Shares the Form and converter with other but registers as a separate observer.
        /// </summary>
        protected FormViewModel(FormViewModel other)
        {
            Form = other.Form;
            IsInternalTransform = other.IsInternalTransform;
            // The setter re-cloned from the form; a copy of a view model that works internally
            // keeps the source's internal edits instead, in a clone of its own.
            if (IsInternalTransform == true)
            {
                InternalTransformation = other.InternalTransformation.Clone();
            }
            FormUnitConverter = other.FormUnitConverter;
            Form.AddObserver(this);
        }

        public abstract FormViewModel Clone();
        public abstract bool Contains(Int32 x, Int32 y);

        /// <summary>
        /// Overrides must call this so that the view model stops observing the form.
        /// </summary>
        public virtual void Dispose()
        {
            cachedRect = null;
            Form.RemoveObserver(this);
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { propertyChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { propertyChangedEvent -= value; }
        }

        private void NotifyPropertyChanged(string propertyName)
        {
            Debug.AssertThrow(propertyName != null);
            if (propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Only Transformation is handled here; other names, such as Image, are left to subclasses.
        /// </summary>
        public virtual void Update(ObserverArg arg)
        {
            if (arg.Name == "Transformation")
            {
                cachedRect = null;
                NotifyPropertyChanged("Transformation");
            }
        }
    }
}
