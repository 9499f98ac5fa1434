/*
 * Placeholder ticker with one fixed downloading message; its Update only remeasures that item and
 * fetches no data.
 */
using System.Drawing;

namespace WindowsApplication1
{
    class DownloadingTicker : TickerBase
    {
        public DownloadingTicker(Rectangle rect)
            : base(rect)
        {
            this.Items.Add(new DownloadingTickerItem("Downloading data..."));
        }

        public override void Update(Graphics g)
        {
            RecalculateSizes(g);
        }
    }
}
