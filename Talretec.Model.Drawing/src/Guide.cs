/*
 * Names a formula used by a shape geometry. The factory chosen, CreateAvLst or CreateGdLst, tags
 * it as an adjust-value entry or a guide entry. The name and formula text are required and fixed.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class Guide
    {
        private readonly eGuideType type;
        private readonly string name;
        private readonly string formula;

        public eGuideType Type { get { return this.type; } }
        public string Name { get { return this.name; } }
        public string Formula { get { return this.formula; } }

        private Guide(eGuideType type, string name, string formula)
        {
            // Both strings are checked with Debug.AssertThrow to be non-null; empty strings are
            // not checked.
            Debug.AssertThrow(name != null);
            Debug.AssertThrow(formula != null);

            this.type = type;
            this.name = name;
            this.formula = formula;
        }

        public static Guide CreateAvLst(string name, string formula)
        {
            return new Guide(eGuideType.avLst, name, formula);
        }
        public static Guide CreateGdLst(string name, string formula)
        {
            return new Guide(eGuideType.gdLst, name, formula);
        }
    }
}
