/*
 * Turns model values into the strings written to presentation XML: ids for masters, layouts and
 * slides, and names for size and layout enums.
 */
using static Talretec.Filter.Drawing.Relationships;
using Talretec.Model.Drawing;
using Talretec.Model.Presentation;
using Talretec.Type;

namespace Talretec.Filter.Presentation
{
    internal static class PresentationTypeConverter
    {
        public static string ToMasterId(int index)
        {
            // The literal 2147483648 (2^31) is too large for int, so the sum is a long. Index 0
            // gives "2147483648", the lowest id PresentationML accepts for a master.
            return (2147483648 + index).ToString();
        }

        public static string ToLayoutId(int masterCount, int index)
        {
            // Layout ids come after all master ids in the same range. With one master, layout 0
            // gets "2147483649".
            return (2147483648 + masterCount + index).ToString();
        }

        public static string ToSlideId(int index)
        {
            Debug.AssertThrow((256 + index) <= System.Int32.MaxValue, eErrorCode.FailCast);
            // Slide ids start at 256, so index 2 gives "258".
            return (256 + index).ToString();
        }

        public static string ToString(eSizeType type)
        {
            // An enum member cannot start with a digit, so this value is written as "35mm" rather
            // than its member name.
            if (type == eSizeType._35mm)
            {
                return "35mm";
            }

            return type.ToString();
        }

        public static string ToString(eLayoutType val)
        {
            return val.ToString();
        }
    }
}
