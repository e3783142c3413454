/*
 * Shows a print preview of a PrintDocument and can send it to a printer. RenderPages prints the
 * document once into page images and their physical sizes, LayoutPages turns those into scaled,
 * positioned rectangles for the current zoom mode and panel size, and Panel_Paint draws them with
 * the scroll offset applied. Zoom changes and panel resizes only lay the pages out again. The view
 * button and a new Document while visible render everything again. The page images are owned here
 * and disposed when pages are cleared or the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace CoolPrintPreview
{
    /// <summary>
    /// Print preview window. The pages of <see cref="Document"/> are rendered once through a
    /// <see cref="PreviewPrintController"/> and drawn, scaled by the selected <see cref="ZoomMode"/>,
    /// in a scrollable panel. The view button raises <see cref="ViewChanged"/> and renders the
    /// pages again, because the owner's page handler draws differently after the change.
    /// </summary>
    public class CoolPrintPreviewDialog : Form
    {
        /// <summary>
        /// Pixels between pages and around the content edge, used both when positioning pages and
        /// when sizing the scroll area.
        /// </summary>
        private const int PageGap = 16;

        /// <summary>
        /// Kept in the same order as ZoomTexts, because the combo box index picks the mode from
        /// this array.
        /// </summary>
        private static readonly ZoomMode[] ZoomModes = { ZoomMode.FullPage, ZoomMode.PageWidth, ZoomMode.ActualSize, ZoomMode.TwoPages };
        private static readonly string[] ZoomTexts = { "Full page", "Page width", "Actual size", "Two pages" };

        private PrintDocument _doc;
        /// <summary>
        /// _pages, _pageSizes and _pageRects share one index per page.
        /// </summary>
        private readonly PageImageList _pages = new PageImageList();
        private readonly List<SizeF> _pageSizes = new List<SizeF>();       // page sizes in 1/100 inch
        private readonly List<Rectangle> _pageRects = new List<Rectangle>(); // layout, content coordinates
        private ZoomMode _zoomMode = ZoomMode.FullPage;
        private bool _combinedView;   // false: split view (one result per page), the owner's initial state

        private ToolStrip _toolStrip;
        private ToolStripButton _btnPrint;
        private ToolStripComboBox _cmbZoom;
        private ToolStripButton _btnView;
        private ToolStripLabel _lblPages;
        private ToolStripButton _btnClose;
        private PreviewPanel _panel;

        /// <summary>Raised when the user switches between combined and split view.</summary>
        public event EventHandler ViewChanged;

        public CoolPrintPreviewDialog()
        {
            InitializeComponent();
        }

        /// <summary>The document to preview and print.</summary>
        public PrintDocument Document
        {
            get { return _doc; }
            set
            {
                _doc = value;
                // Before the form is shown the document is only stored; OnShown does the first
                // render.
                if (Visible)
                    RenderPages();
            }
        }

        protected virtual void OnViewChanged(EventArgs e)
        {
            // Copying to a local means a handler that unsubscribes between the null check and the
            // call cannot cause a null call.
            EventHandler handler = ViewChanged;
            if (handler != null)
                handler(this, e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Update();   // paint the empty window before the (possibly slow) rendering
            RenderPages();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Escape closes the preview whichever toolbar item has focus, and the key is reported
            // as handled.
            if (keyData == Keys.Escape)
            {
                Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            // Page images are disposed only on an explicit Dispose, not from the finalizer path.
            if (disposing)
                ClearPages();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _btnPrint = new ToolStripButton(Caption("22093::&Print"), null, BtnPrint_Click);
            _cmbZoom = new ToolStripComboBox();
            _cmbZoom.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbZoom.Items.AddRange(ZoomTexts);
            _cmbZoom.SelectedIndex = Array.IndexOf(ZoomModes, _zoomMode);
            _cmbZoom.SelectedIndexChanged += CmbZoom_SelectedIndexChanged;
            _btnView = new ToolStripButton(string.Empty, null, BtnView_Click);
            _lblPages = new ToolStripLabel();
            _btnClose = new ToolStripButton("Close", null, delegate { Close(); });
            _btnClose.Alignment = ToolStripItemAlignment.Right;

            _toolStrip = new ToolStrip();
            _toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            _toolStrip.Items.AddRange(new ToolStripItem[] {
                _btnPrint, new ToolStripSeparator(), _cmbZoom, new ToolStripSeparator(),
                _btnView, new ToolStripSeparator(), _lblPages, _btnClose });

            _panel = new PreviewPanel();
            _panel.Dock = DockStyle.Fill;
            _panel.AutoScroll = true;
            _panel.BackColor = SystemColors.AppWorkspace;
            _panel.Paint += Panel_Paint;
            _panel.Resize += delegate { LayoutPages(); };

            SuspendLayout();
            Controls.Add(_panel);
            Controls.Add(_toolStrip);
            Text = "Print preview";
            ClientSize = new Size(800, 600);
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
            UpdateViewButton();
        }

        /// <summary>Translated caption; falls back to the English text when no translation comes back.</summary>
        private static string Caption(string key)
        {
            string text = null;
            // Any failure of the translation lookup is swallowed and treated like an empty result.
            try { text = AnsurESA615Mini.GTranslate2.Translate(key); }
            catch { }
            if (string.IsNullOrEmpty(text))
            {
                // For "22093::&Print" this yields "&Print"; a key without "::" is returned whole.
                int pos = key.IndexOf("::", StringComparison.Ordinal);
                text = pos >= 0 ? key.Substring(pos + 2) : key;
            }
            return text;
        }

        private void UpdateViewButton()
        {
            // The button caption names the view the user would switch to, not the current one.
            _btnView.Text = Caption(_combinedView ? "27165::Split view" : "27164::Combined view");
            _btnView.ToolTipText = Caption(_combinedView
                ? "27167::Click on 'Split view' to view all the results in separate page"
                : "27166::Click on 'Combine view' to view all the results continuously");
        }

        private void ClearPages()
        {
            foreach (Image image in _pages)
                image.Dispose();
            _pages.Clear();
            _pageSizes.Clear();
        }

        /// <summary>Prints the document through a PreviewPrintController and keeps the page images.</summary>
        private void RenderPages()
        {
            // Previous images are disposed first, so with a null document the preview ends up
            // empty and shows "Pages: 0".
            ClearPages();
            if (_doc != null)
            {
                // The controller is restored in finally, so a later Print from the print button
                // goes to the printer rather than into a preview.
                PrintController oldController = _doc.PrintController;
                Cursor oldCursor = Cursor;
                Cursor = Cursors.WaitCursor;
                try
                {
                    PreviewPrintController preview = new PreviewPrintController();
                    preview.UseAntiAlias = true;
                    _doc.PrintController = preview;
                    // This runs the document's own print handlers, which draw each page into the
                    // preview controller.
                    _doc.Print();
                    foreach (PreviewPageInfo info in preview.GetPreviewPageInfo())
                    {
                        _pages.Add(info.Image);
                        Size size = info.PhysicalSize;
                        // Sizes are in hundredths of an inch; for example, an image 1700 px wide
                        // at 200 dpi falls back to 850.
                        if (size.Width <= 0 || size.Height <= 0)   // fall back to the image's own size
                            size = new Size((int)(info.Image.Width * 100 / info.Image.HorizontalResolution),
                                            (int)(info.Image.Height * 100 / info.Image.VerticalResolution));
                        _pageSizes.Add(size);
                    }
                }
                catch (Exception ex)
                {
                    // Pages collected before the failure stay in the lists and are still laid out.
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    _doc.PrintController = oldController;
                    Cursor = oldCursor;
                }
            }
            _lblPages.Text = "Pages: " + _pages.Count;
            _btnPrint.Enabled = _doc != null;
            // After a render the view goes back to the top-left.
            _panel.AutoScrollPosition = Point.Empty;
            LayoutPages();
        }

        /// <summary>Computes the page rectangles for the current zoom mode and panel size.</summary>
        private void LayoutPages()
        {
            _pageRects.Clear();
            // With no pages, or a panel of zero width such as when minimized, the scroll area is
            // cleared instead.
            if (_pages.Count == 0 || _panel.ClientSize.Width <= 0)
            {
                _panel.AutoScrollMinSize = Size.Empty;
                _panel.Invalidate();
                return;
            }

            float dpiX, dpiY;
            // Screen DPI converts hundredths of an inch to pixels; 850 at 96 dpi gives 816 px.
            using (Graphics g = _panel.CreateGraphics())
            {
                dpiX = g.DpiX;
                dpiY = g.DpiY;
            }
            // Largest page in screen pixels at 100 %.
            float maxW = 0, maxH = 0;
            foreach (SizeF s in _pageSizes)
            {
                maxW = Math.Max(maxW, s.Width * dpiX / 100f);
                maxH = Math.Max(maxH, s.Height * dpiY / 100f);
            }
            // TwoPages with a single page falls back to one column.
            int columns = _zoomMode == ZoomMode.TwoPages && _pages.Count > 1 ? 2 : 1;
            // Ceiling division: 5 pages in 2 columns gives 3 rows.
            int rows = (_pages.Count + columns - 1) / columns;
            float availW = _panel.ClientSize.Width - (columns + 1) * PageGap;
            float availH = _panel.ClientSize.Height - 2 * PageGap;
            if (rows > 1 || _zoomMode == ZoomMode.PageWidth)   // leave room for the vertical scroll bar
                availW -= SystemInformation.VerticalScrollBarWidth;
            float zoom;
            switch (_zoomMode)
            {
                case ZoomMode.PageWidth:
                    zoom = availW / maxW;
                    break;
                case ZoomMode.ActualSize:
                case ZoomMode.Custom:
                    zoom = 1f;
                    break;
                default: // FullPage, TwoPages
                    // Example: an 800x600 panel with one 816x1056 page gives availW 768 and availH
                    // 568, so zoom = min(0.94, 0.538) = 0.538.
                    zoom = Math.Min(availW / (columns * maxW), availH / maxH);
                    break;
            }
            // The lower bound keeps the page sizes positive when the panel is very small.
            zoom = Math.Max(zoom, 0.05f);

            // Cells are sized by the largest page, so smaller pages sit at the top-left of their
            // cell.
            int cellW = (int)(maxW * zoom), cellH = (int)(maxH * zoom);
            int contentW = columns * cellW + (columns + 1) * PageGap;
            // Content narrower than the panel is centred; wider content starts at 0 and scrolls.
            int left = Math.Max(0, (_panel.ClientSize.Width - contentW) / 2);
            for (int i = 0; i < _pages.Count; i++)
            {
                int w = (int)(_pageSizes[i].Width * dpiX / 100f * zoom);
                int h = (int)(_pageSizes[i].Height * dpiY / 100f * zoom);
                int x = left + PageGap + (i % columns) * (cellW + PageGap);
                int y = PageGap + (i / columns) * (cellH + PageGap);
                _pageRects.Add(new Rectangle(x, y, w, h));
            }
            // The scroll area covers every row, each followed by a gap, plus the top gap.
            _panel.AutoScrollMinSize = new Size(contentW, rows * (cellH + PageGap) + PageGap);
            _panel.Invalidate();
        }

        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            Point scroll = _panel.AutoScrollPosition;
            // Rectangles are in content coordinates, and AutoScrollPosition is negative when
            // scrolled, so offsetting by it gives client coordinates. Both counts are checked in
            // case the layout lags behind the pages.
            for (int i = 0; i < _pageRects.Count && i < _pages.Count; i++)
            {
                Rectangle r = _pageRects[i];
                r.Offset(scroll);
                if (!r.IntersectsWith(e.ClipRectangle))
                    continue;
                // The shadow is drawn first, so the page covers all of it except a 3 px rim at the
                // bottom and right.
                Rectangle shadow = r;
                shadow.Offset(3, 3);
                e.Graphics.FillRectangle(SystemBrushes.ControlDarkDark, shadow);
                // The white fill shows through any transparent parts of the page image.
                e.Graphics.FillRectangle(Brushes.White, r);
                e.Graphics.DrawImage(_pages[i], r);
                e.Graphics.DrawRectangle(Pens.Black, r);
            }
        }

        private void CmbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, meaning nothing is selected, is ignored.
            if (_cmbZoom.SelectedIndex >= 0)
            {
                _zoomMode = ZoomModes[_cmbZoom.SelectedIndex];
                _panel.AutoScrollPosition = Point.Empty;
                LayoutPages();
            }
        }

        private void BtnView_Click(object sender, EventArgs e)
        {
            // Order matters: the owner is notified before re-rendering so that its page handler
            // already draws the new view when the pages are printed again.
            _combinedView = !_combinedView;
            UpdateViewButton();
            OnViewChanged(EventArgs.Empty);
            RenderPages();
        }

        private void BtnPrint_Click(object sender, EventArgs e)
        {
            if (_doc == null)
                return;
            try
            {
                using (PrintDialog dlg = new PrintDialog())
                {
                    dlg.Document = _doc;
                    dlg.UseEXDialog = true;
                    // Print goes through the document's own controller, which RenderPages put back
                    // after previewing.
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        _doc.Print();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Panel that paints without flicker and repaints fully on resize.</summary>
        private class PreviewPanel : Panel
        {
            public PreviewPanel()
            {
                // Double buffering and redraw-on-resize stop the flicker and stale areas while
                // scrolling or resizing.
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }
    }
}
