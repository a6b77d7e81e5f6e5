// Replacement of the maker's Controls library: the skinned file list and the two-line preset box.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DVDVideoSoft.Utils;

namespace DVDVideoSoft.Controls
{
    /// <summary>A list view that can show a clip of the form's background behind its rows.</summary>
    public class SkinListView : ListView
    {
        private Bitmap background;
        private bool drawBackgroundImage;

        public bool DrawBackgroundImage
        {
            get { return drawBackgroundImage; }
            set
            {
                drawBackgroundImage = value;
                BackgroundImage = value ? background : null;
            }
        }

        public void SetBackground(Bitmap image)
        {
            background = image;
            DrawBackgroundImage = drawBackgroundImage;
        }

        /// <summary>Repaints now when full, else asks for a repaint.</summary>
        public void Refresh(bool full)
        {
            if (full)
                Refresh();
            else
                Invalidate();
        }
    }

    /// <summary>A drop-down list whose items have two lines, each in its own font.</summary>
    public class DoubleCombo : ComboBox
    {
        public Font Line1Font { get; set; }
        public Font Line2Font { get; set; }
        public bool DynamicItemHeight { get; set; }
        public int PreciseHeight { get; set; }

        public void SetItems(IEnumerable<CustomListItem<CustomListItemRow>> items)
        {
            BeginUpdate();
            Items.Clear();
            Items.AddRange(items.Cast<object>().ToArray());
            EndUpdate();
        }

        public void AdjustTheme()
        {
            BackColor = SystemColors.Window;
            ForeColor = SystemColors.WindowText;
        }

        public void OnSystemThemeChanged(bool visualStylesEnabled)
        {
            AdjustTheme();
            Invalidate();
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = DynamicItemHeight && PreciseHeight > 0 ? PreciseHeight : ItemHeight;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            CustomListItem<CustomListItemRow> item = e.Index < 0 ? null : Items[e.Index] as CustomListItem<CustomListItemRow>;
            if (item != null)
            {
                Font font1 = Line1Font ?? Font, font2 = Line2Font ?? Font;
                bool inEdit = (e.State & DrawItemState.ComboBoxEdit) != 0;
                TextRenderer.DrawText(e.Graphics, item.Row.Line1, font1, new Point(e.Bounds.X + 2, e.Bounds.Y + 1), e.ForeColor);
                if (!inEdit || e.Bounds.Height >= font1.Height + font2.Height)
                    TextRenderer.DrawText(e.Graphics, item.Row.Line2, font2, new Point(e.Bounds.X + 2, e.Bounds.Y + 1 + font1.Height), e.ForeColor);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public static class GuiLib
    {
        /// <summary>Items of the preset box: title over description.</summary>
        public static IList<CustomListItem<CustomListItemRow>> CreateCustomItemsList(IEnumerable<Preset> presets)
        {
            return presets.Select(p => new CustomListItem<CustomListItemRow>(new CustomListItemRow(p.Title, p.Description), p)).ToList();
        }
    }
}
