/*
 * A geometry value that is either a fixed integer or the name of a guide, never both.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class Variable
    {
        private readonly int? constant;
        private readonly string guideName;

        public int? Constant { get { return this.constant; } }
        public string GuideName { get { return this.guideName; } }

        private Variable(int? constant, string name)
        {
            // A constant takes priority: the name is ignored and guideName stays null.
            if (constant != null)
            {
                this.constant = constant;
            }
            else
            {
                // Without a constant the name is required; Create(string) reaches this check
                // through Debug.AssertThrow.
                Debug.AssertThrow(name != null);
                this.guideName = name;
            }
        }

        public static Variable Create(int val)
        {
            return new Variable(val, null);
        }
        public static Variable Create(string name)
        {
            return new Variable(null, name);
        }
    }
}
