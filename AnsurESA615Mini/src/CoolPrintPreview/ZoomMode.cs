/*
 * The five zoom choices a print preview can take, one of them custom.
 */
namespace CoolPrintPreview
{
    enum ZoomMode
    {
        ActualSize,
        FullPage,
        PageWidth,
        TwoPages,
        Custom
    }
}
