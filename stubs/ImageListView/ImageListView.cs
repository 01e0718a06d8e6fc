// Stand-in for Manina.Windows.Forms.ImageListView (a thumbnail list control that no registry
// serves here): only the members that ResourcePanel and TemplateDialog (001) and WeiboUnit (014)
// use, on Windows Forms. The items stand in a grid of thumbnails, made from each item's file, with
// their text below, in the order they were added; the grid scrolls down. A click selects the item
// (with IsClickSelect it toggles the item and leaves the others) and raises ItemClick; a double
// click raises ItemDoubleClick. An item made with a key is virtual and shows DefaultImage until
// its private isVirtualItem field is cleared; a file that can't be read shows ErrorImage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Manina.Windows.Forms
{
    public enum View
    {
        Thumbnails
    }

    public enum ColumnType
    {
        Name,
        FocalLength
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public delegate void ItemDoubleClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ImageListViewItem Item { get; private set; }
        public Point Location { get; private set; }
        public MouseButtons Buttons { get; private set; }

        public ItemClickEventArgs(ImageListViewItem item, Point location, MouseButtons buttons)
        {
            Item = item;
            Location = location;
            Buttons = buttons;
        }
    }

    public class ImageListViewItem
    {
        internal ImageListView owner;
        private bool isVirtualItem;
        private readonly string fileName;
        private bool selected;
        private bool loaded;
        private bool failed;
        private Size dimensions;
        private Image thumbnail;
        private Size thumbnailSize;

        public ImageListViewItem(string filename)
        {
            fileName = filename;
            Text = Path.GetFileName(filename);
        }

        /// <summary>A virtual item, known by its key; it has no image of its own.</summary>
        public ImageListViewItem(object key, string text, string filename)
        {
            // The key argument is dropped; the real library keeps it as the item's key and raises
            // an event asking the host for a virtual item's thumbnail, which this stub never does.
            isVirtualItem = true;
            Text = text;
            fileName = filename;
        }

        public object Tag { get; set; }
        public string Text { get; set; }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                if (owner != null) owner.Invalidate();
            }
        }

        /// <summary>The size of the item's image; empty when it has none.</summary>
        public Size Dimensions
        {
            get
            {
                Load(thumbnailSize.IsEmpty ? new Size(96, 96) : thumbnailSize);
                return dimensions;
            }
        }

        /// <summary>The thumbnail fitting in size, or null (error tells whether the file failed to load).</summary>
        internal Image GetThumbnail(Size size, out bool error)
        {
            // Here the image is decoded and scaled on the painting thread the first time it is
            // drawn, whereas the real control builds thumbnails on a background thread.
            Load(size);
            error = failed;
            return thumbnail;
        }

        private void Load(Size size)
        {
            if (loaded && size == thumbnailSize) return;
            loaded = true;
            thumbnailSize = size;
            failed = false;
            if (thumbnail != null) thumbnail.Dispose();
            thumbnail = null;
            if (isVirtualItem || string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return;
            try
            {
                using (FileStream stream = File.OpenRead(fileName))
                using (Image image = Image.FromStream(stream))
                {
                    dimensions = image.Size;
                    double scale = Math.Min(1.0, Math.Min((double)size.Width / image.Width, (double)size.Height / image.Height));
                    thumbnail = new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                }
            }
            catch (Exception)
            {
                failed = true;
            }
        }
    }

    public class ImageListView : ScrollableControl
    {
        private const int Gap = 6;
        private readonly ImageListViewItemCollection items;
        private Size thumbnailSize = new Size(96, 96);
        private BorderStyle borderStyle = BorderStyle.Fixed3D;

        public event ItemClickEventHandler ItemClick;
        public event ItemDoubleClickEventHandler ItemDoubleClick;

        public ImageListView()
        {
            items = new ImageListViewItemCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
            AutoScroll = true;
            BackColor = SystemColors.Window;
        }

        public ImageListViewItemCollection Items { get { return items; } }
        public Image DefaultImage { get; set; }
        public Image ErrorImage { get; set; }
        /// <summary>
        /// Only stored here; the real control draws column headers with it in its details view.
        /// </summary>
        public Font HeaderFont { get; set; }
        /// <summary>
        /// Only stored: the grid is always drawn as thumbnails, while the real control also lays
        /// out details, gallery and pane views.
        /// </summary>
        public View View { get; set; }
        /// <summary>Kept only: the items stay in the order they were added.</summary>
        public ColumnType SortColumn { get; set; }
        /// <summary>A click toggles the item's selection and leaves the others as they are.</summary>
        public bool IsClickSelect { get; set; }

        public BorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public Size ThumbnailSize
        {
            get { return thumbnailSize; }
            set { thumbnailSize = value; UpdateLayout(); }
        }

        private Size CellSize
        {
            get { return new Size(thumbnailSize.Width + 2 * Gap, thumbnailSize.Height + Font.Height + 3 * Gap); }
        }

        private int Columns
        {
            get { return Math.Max(1, (ClientSize.Width - Gap) / (CellSize.Width + Gap)); }
        }

        private Rectangle CellBounds(int index)
        {
            Size cell = CellSize;
            return new Rectangle(Gap + (index % Columns) * (cell.Width + Gap) + AutoScrollPosition.X,
                Gap + (index / Columns) * (cell.Height + Gap) + AutoScrollPosition.Y, cell.Width, cell.Height);
        }

        internal void UpdateLayout()
        {
            int rows = (items.Count + Columns - 1) / Columns;
            AutoScrollMinSize = new Size(0, Gap + rows * (CellSize.Height + Gap));
            Invalidate();
        }

        private ImageListViewItem HitTest(Point point)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (CellBounds(i).Contains(point)) return items[i];
            }
            return null;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateLayout();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Clicks > 1) return;
            ImageListViewItem item = HitTest(e.Location);
            if (IsClickSelect)
            {
                if (item != null) item.Selected = !item.Selected;
            }
            else
            {
                foreach (ImageListViewItem other in items) other.Selected = other == item;
            }
            if (item != null && ItemClick != null) ItemClick(this, new ItemClickEventArgs(item, e.Location, e.Button));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ImageListViewItem item = HitTest(e.Location);
            if (item != null && ItemDoubleClick != null) ItemDoubleClick(this, new ItemClickEventArgs(item, e.Location, e.Button));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < items.Count; i++)
            {
                Rectangle cell = CellBounds(i);
                if (!cell.IntersectsWith(e.ClipRectangle)) continue;
                ImageListViewItem item = items[i];
                if (item.Selected)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, cell);
                }
                bool error;
                Image image = item.GetThumbnail(thumbnailSize, out error) ?? (error ? ErrorImage : DefaultImage);
                if (image != null)
                {
                    double scale = Math.Min(1.0, Math.Min((double)thumbnailSize.Width / image.Width, (double)thumbnailSize.Height / image.Height));
                    Size size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                    e.Graphics.DrawImage(image, cell.X + (cell.Width - size.Width) / 2, cell.Y + Gap + (thumbnailSize.Height - size.Height) / 2, size.Width, size.Height);
                }
                Rectangle textBounds = new Rectangle(cell.X, cell.Y + 2 * Gap + thumbnailSize.Height, cell.Width, Font.Height + Gap);
                TextRenderer.DrawText(e.Graphics, item.Text, Font, textBounds, item.Selected ? SystemColors.HighlightText : ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            if (borderStyle == BorderStyle.FixedSingle)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }
            else if (borderStyle == BorderStyle.Fixed3D)
            {
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
            }
        }

        public class ImageListViewItemCollection : IEnumerable<ImageListViewItem>
        {
            private readonly ImageListView owner;
            private readonly List<ImageListViewItem> list = new List<ImageListViewItem>();

            internal ImageListViewItemCollection(ImageListView owner)
            {
                this.owner = owner;
            }

            public int Count { get { return list.Count; } }
            public ImageListViewItem this[int index] { get { return list[index]; } }

            public void Add(ImageListViewItem item)
            {
                item.owner = owner;
                list.Add(item);
                owner.UpdateLayout();
            }

            public void Clear()
            {
                foreach (ImageListViewItem item in list) item.owner = null;
                list.Clear();
                owner.UpdateLayout();
            }

            public IEnumerator<ImageListViewItem> GetEnumerator()
            {
                return list.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return list.GetEnumerator();
            }
        }
    }
}
