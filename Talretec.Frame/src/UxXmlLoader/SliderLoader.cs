/*
 * Builds a slider from markup. Attributes stay as strings until Create, which maps orientation and
 * tick placement by exact string match, parses the bounds with the invariant culture and the two
 * flags with Boolean.Parse, and passes tickFrequency on as text to LoaderUtil.CreateSlider.
 * Unknown orientation or placement text falls back to horizontal and no ticks.
 */
using System;
using System.Globalization;
using System.Xml;
using Talretec.Frame.Utility;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class SliderLoader : UxXmlControlLoader
    {
        string orientation = "horizontal";
        string tickPlacement = "none";
        /// <summary>
        /// Bounds need a dot as decimal separator. With the invariant culture a comma counts as a
        /// thousands separator, so "1,5" reads as 15.
        /// </summary>
        string maximum = "100.0";
        string minimum = "0.0";
        /// <summary>
        /// animationEnabled and focusable have to be true or false when Create parses them; other
        /// text makes Boolean.Parse throw.
        /// </summary>
        string animationEnabled = "true";
        string focusable = "false";
        /// <summary>
        /// Empty by default and passed on as a string, so converting it is left to CreateSlider.
        /// </summary>
        string tickFrequency = "";

        public SliderLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "orientation")
            {
                orientation = attribute.Value;
            }
            else if (attribute.Name == "tickPlacement")
            {
                tickPlacement = attribute.Value;
            }
            else if (attribute.Name == "maximum")
            {
                maximum = attribute.Value;
            }
            else if (attribute.Name == "minimum")
            {
                minimum = attribute.Value;
            } 
            else if (attribute.Name == "animationEnabled")
            {
                animationEnabled = attribute.Value;
            }
            else if (attribute.Name == "focusable")
            {
                focusable = attribute.Value;
            }
            else if (attribute.Name == "tickFrequency")
            {
                tickFrequency = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // 가로, 세로 방향
            Orientation realOrientation = Orientation.Horizontal;
            // Only the lowercase "vertical" switches the orientation.
            if (orientation == "vertical")
                realOrientation = Orientation.Vertical;
            // 눈금 표시
            TickPlacement realTickPlacement = TickPlacement.None;
            // Unmatched values, the default "none" included, leave TickPlacement.None.
            switch (tickPlacement)
            {
                case "topLeft":
                    realTickPlacement = TickPlacement.TopLeft;
                    break;
                case "bottomRight":
                    realTickPlacement = TickPlacement.BottomRight;
                    break;
                case "both":
                    realTickPlacement = TickPlacement.Both;
                    break;
            }

            // Bounds are parsed with the invariant culture, so "100.0" reads the same under any
            // current culture. Min and max are not checked against each other here.
            Element = LoaderUtil.CreateSlider(Command, realOrientation, realTickPlacement,
                                            Double.Parse(maximum, CultureInfo.InvariantCulture), 
                                            Double.Parse(minimum, CultureInfo.InvariantCulture),
                                            tickFrequency,
                                            true,
                                            Boolean.Parse(animationEnabled),
                                            Boolean.Parse(focusable));

            return base.Create();
        }
    }
}
