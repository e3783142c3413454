/*
 * Holds rendered page images for print preview as a list.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CoolPrintPreview
{
    internal class PageImageList : List<Image>
    {
        public PageImageList()
        { }
    }
}
