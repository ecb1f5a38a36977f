/*
 * Wraps one Graphic as a Form so it can sit in a shape list. Id, Name, Hidden, Desc,
 * Transformation, Locks and Dispose all pass straight through to the wrapped graphic. The frame
 * keeps no state of its own, so ids assigned by Forms.Add land on the graphic.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class GraphicFrame : Form
    {
        private readonly Graphic graphic;
        public override int Id
        {
            get { return Graphic.Id; }
            set { Graphic.Id = value; }
        }
        public override string Name
        {
            get { return Graphic.Name; }
            set { Graphic.Name = value; }
        }
        public override bool? Hidden
        {
            get { return Graphic.Hidden; }
            set { Graphic.Hidden = value; }
        }
        public override string Desc
        {
            get { return Graphic.Desc; }
            set { Graphic.Desc = value; }
        }
        public override Transformation Transformation
        {
            get { return Graphic.Transformation; }
            set { Graphic.Transformation = value; }
        }
        public override void Dispose()
        {
            Graphic.Dispose();
        }

        public Flag<eLockType> Locks
        {
            get { return Graphic.Locks; }
            set { Graphic.Locks = value; }
        }
        public Graphic Graphic { get { return graphic; } }

        private GraphicFrame(Graphic graphic)
        {
            // The wrapped graphic is required, is checked with Debug.AssertThrow to be non-null,
            // and cannot be swapped later.
            Debug.AssertThrow(graphic != null);
            this.graphic = graphic;
        }
        public static GraphicFrame Create(Graphic graphic)
        {
            return new GraphicFrame(graphic);
        }
    }
}
