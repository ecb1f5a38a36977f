/*
 * Builds a blank presentation document from a theme. PresetDoc.Blank gets a master from
 * MasterFactory, which adds the blank layout from LayoutFactory, and then creates the first slide
 * from that master's first layout.
 */
using Talretec.Model.Drawing;

namespace Talretec.Model.Presentation
{
    public static class PresetDoc
    {
        public static Doc Blank(Theme theme)
        {
            var doc = Doc.Create();

            var master = MasterFactory.Blank(theme);
            doc.SlideMasters.Add(master);

            // Index 0 relies on MasterFactory.Blank having added its layout first.
            doc.Slides.Add(Slide.Create(master.Layouts[0]));

            return doc;
        }
    }

    static internal class MasterFactory
    {
        public static SlideMaster Blank(Theme theme)
        {
            var master = SlideMaster.Create(theme);

            master.Layouts.Add(LayoutFactory.Blank);

            // 어차피 하드 코딩으로 정의된게 맞으니까.. 
            master.Background = SlideBackground.Create(StyleRef.Create(eFormatSchemeType.bgSubtle, Color.Bg1));
            // Remaps theme colour slots so accent1 and accent2 resolve to dk2 and lt2, while the
            // hyperlink colours point at accent1 and accent2.
            master.ColorMap[eColorSchemeType.accent1] = eColorSchemeType.dk2; 
            master.ColorMap[eColorSchemeType.accent2] = eColorSchemeType.lt2; 
            master.ColorMap[eColorSchemeType.hlink] = eColorSchemeType.accent1; 
            master.ColorMap[eColorSchemeType.folHlink] = eColorSchemeType.accent2; 

            return master;
        }
    }

    static internal class LayoutFactory
    {
        static public Layout Blank
        {
            // Each read builds a new Layout, so masters never share one instance.
            get
            {
                var layout = Layout.Create();
                layout.Type = eLayoutType.blank;
                return layout;
            }
        }
    }

}
