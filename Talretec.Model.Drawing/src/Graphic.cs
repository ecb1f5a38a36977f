/*
 * Abstract Form that adds lock flags and a URI, both left to subclasses.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public abstract class Graphic : Form
    {
        public abstract Flag<eLockType> Locks { get; set; }
        public abstract string Uri { get; set; }

        protected Graphic() { }
    }
}
