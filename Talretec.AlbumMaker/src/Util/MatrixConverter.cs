/*
 * Scales positions and sizes from an origin area to a target area, rounding each result to a whole
 * number. X and Width share the horizontal ratio and Y and Height the vertical one, with no
 * offset.
 */
using System;
using Talretec.Type;

namespace Talretec.AlbumMaker.Util
{
    internal sealed class MatrixConverter
    {
        private double originWidth;
        private double originHeight;
        private double targetWidth;
        private double targetHeight;

        public MatrixConverter(double originWidth, double originHeight, double targetWidth, double targetHeight)
        {
            // All four sizes must be positive, which keeps the divisions below away from zero.
            Debug.AssertThrow(originWidth > 0, eErrorCode.ArgumentOutOfRange);
            Debug.AssertThrow(originHeight > 0, eErrorCode.ArgumentOutOfRange);
            Debug.AssertThrow(targetWidth > 0, eErrorCode.ArgumentOutOfRange);
            Debug.AssertThrow(targetHeight > 0, eErrorCode.ArgumentOutOfRange);

            this.originWidth = originWidth;
            this.originHeight = originHeight;
            this.targetWidth = targetWidth;
            this.targetHeight = targetHeight;
        }

        public int X(double x)
        {
            // For origin width 1000 and target width 200, X(333) gives Round(66.6) = 67;
            // Math.Round rounds halves to even, so 2.5 becomes 2.
            return (int)Math.Round(targetWidth * x / originWidth);
        }

        public int Y(double y)
        {
            return (int)Math.Round(targetHeight * y / originHeight);
        }

        public int Width(double width)
        {
            return (int)Math.Round(targetWidth * width / originWidth);
        }

        public int Height(double height)
        {
            return (int)Math.Round(targetHeight * height / originHeight);
        }
    }
}
