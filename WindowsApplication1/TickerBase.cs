/*
 * Scrolls a row of ticker items horizontally inside a window rectangle. RecalculateSizes asks each
 * item for its width and sums them into the total width. Each Draw moves the render point by the
 * scroll offset, wraps it once the row has fully left the window, and draws items from there,
 * repeating the list forward and backward to fill any gap. HitTest and Activate map a click to an
 * item from the same render point. Subclasses supply Update to refresh item data before the sizes
 * are recalculated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;

namespace WindowsApplication1
{
    abstract class TickerBase
    {
        List<TickerItemBase> m_listItems = new List<TickerItemBase>();
        Font m_font;
        /// <summary>
        /// Pixels moved per drawn frame, where a negative value scrolls left; Offset changes the
        /// current speed for a time and ResetOffset restores this value.
        /// </summary>
        float m_fScrollOffsetNormal = -3.0f;
        float m_fScrollOffset;
        Rectangle m_rectWindow;
        float m_fTotalSize;
        float m_fStart;
        PointF m_ptRender;
        bool m_fAllowUpdates = true;

        public TickerBase(Rectangle rect)
        {
            m_rectWindow = rect;

            // Font height is 85% of the window height in pixels, so a 24-pixel window gives 20.4;
            // the Font and FontName setters repeat this sizing, so only the family can change.
            m_font = new Font("Arial", m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel);
            m_fScrollOffset = m_fScrollOffsetNormal;

            m_ptRender = new PointF(m_rectWindow.X, m_rectWindow.Y);
        }

        public abstract void Update(Graphics g);

        /// <summary>
        /// The getter returns the normal speed, not the current offset that the setter changes.
        /// </summary>
        public float Offset
        {
            get { return this.m_fScrollOffsetNormal; }
            set { this.m_fScrollOffset = value; }
        }

        public float ScrollSpeed
        {
            set { this.m_fScrollOffset = this.m_fScrollOffsetNormal = value; }
        }

        public void ResetOffset()
        {
            this.m_fScrollOffset = this.m_fScrollOffsetNormal;
        }

        public Rectangle ViewRect
        {
            get { return m_rectWindow; }
            set { m_rectWindow = value; }
        }

        public List<TickerItemBase> Items
        {
            get { return m_listItems; }
            set { m_listItems = value; }
        }

        public Font Font
        {
            get { return m_font; }
            set { m_font = new Font(value.FontFamily.Name, m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel); }
        }

        public string FontName
        {
            get { return m_font.Name; }
            set { m_font = new Font(value, m_rectWindow.Height * 0.85f, GraphicsUnit.Pixel); }
        }

        public bool AllowUpdates
        {
            get { return this.m_fAllowUpdates; }
            set { m_fAllowUpdates = value; }
        }

        /// <summary>
        /// Swaps the whole list in one atomic exchange; sizes are not recomputed, so
        /// RecalculateSizes is needed before the new items are drawn with correct widths.
        /// </summary>
        public void ReplaceItems(List<TickerItemBase> listItems)
        {
            Interlocked.Exchange(ref m_listItems, listItems);
        }

        // returns the item under the provided point
        public TickerItemBase HitTest(Point point)
        {
            // Walks item widths from the render point over one pass of the list; both edges are
            // exclusive, so a click exactly on a boundary matches no item.
            PointF ptCur = m_ptRender;

            foreach (TickerItemBase item in m_listItems)
            {
                if (point.X > ptCur.X &&
                    point.X < ptCur.X + item.Size.Width)
                {
                    return item;
                }

                ptCur.X += item.Size.Width;
            }

            return null;
        }

        /// <summary>
        /// This is called when the user clicks on a ticker item
        /// </summary>
        /// <param name="point">The screen point where the activation happened</param>
        public void Activate(Point point)
        {
            TickerItemBase item = HitTest(point);

            if (item != null)
            {
                item.Activate();
            }
        }

        // deletes all items from this ticker and resets the size
        public void Clear()
        {
            m_listItems.Clear();
            m_fStart = 0;
            m_fTotalSize = 0;
        }

        // asks each item to update their sizes and totals up the size
        public void RecalculateSizes(Graphics g)
        {
            // m_fAllowUpdates is false while totals are rebuilt so that Draw skips those frames,
            // and finally restores it even if an item throws.
            try
            {
                m_fAllowUpdates = false;
                m_fTotalSize = 0;

                foreach (TickerItemBase item in m_listItems)
                {
                    m_fTotalSize += item.UpdateSizes(g, m_font);
                }
            }
            finally
            {
                m_fAllowUpdates = true;
            }
        }

        void UpdateRenderPoint()
        {
            // Scrolling left with window X 0 and a total of 500, the render point jumps back to 0
            // once it reaches -500. Scrolling right, once it passes the window width, it restarts
            // with the row's right end at that width.
            m_ptRender.X += m_fScrollOffset;

            if (m_fScrollOffset < 0)
            {
                if (m_ptRender.X + m_fTotalSize <= m_rectWindow.X)
                {
                    m_ptRender.X = m_rectWindow.X;
                }
            }
            else
            {
                if (m_ptRender.X >= m_rectWindow.Width)
                {
                    m_ptRender.X = m_rectWindow.Width - m_fTotalSize;
                }
            }
        }

        /// <summary>
        /// Renders the items.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="fUpdatePosition">true if we refresh the position of the items, 
        /// false if we redraw them without updating their position (used for snapshot scrolling only)</param>
        public void Draw(Graphics g, bool fUpdatePosition)
        {
            // Skips drawing while RecalculateSizes is running or when there are no items.
            if (m_fAllowUpdates && m_listItems.Count > 0)
            {
                if (fUpdatePosition)
                {
                    UpdateRenderPoint();
                }

                PointF ptCur = m_ptRender;

                foreach (TickerItemBase item in m_listItems)
                {
                    // Items wholly left of the window are not drawn but still move the position
                    // on.
                    if (ptCur.X + item.Size.Width > m_rectWindow.X)
                    {
                        item.Draw(g, m_font, ptCur);
                    }

                    ptCur.X += item.Size.Width;
                }

                int iCurItem = 0;

                // Fills the rest of the width by repeating the list from its first item with a
                // wrapping index. With render X 0, a 300-pixel row and an 800-pixel window, the
                // first pass ends at 300 and this loop adds items until it passes 800.
                while (ptCur.X < m_rectWindow.Width)
                {
                    if (iCurItem >= m_listItems.Count)
                    {
                        iCurItem = 0;
                    }

                    TickerItemBase item = m_listItems[iCurItem];

                    item.Draw(g, m_font, ptCur);
                    ptCur.X += item.Size.Width;
                    iCurItem++;
                }

                // Then fills the space left of the render point, walking backward from the last
                // item until the position reaches 0 or less.
                ptCur.X = m_ptRender.X;

                int iLastItem = m_listItems.Count - 1;

                while (ptCur.X > 0)
                {
                    if (iLastItem < 0)
                    {
                        iLastItem = m_listItems.Count - 1;
                    }

                    TickerItemBase item = m_listItems[iLastItem];

                    ptCur.X -= item.Size.Width;
                    item.Draw(g, m_font, ptCur);
                    iLastItem--;
                }
            }
        }
    }
}
