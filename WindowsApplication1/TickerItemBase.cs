/*
 * Contract each ticker entry meets: measure and return its width, report Size, draw itself and
 * respond to a click.
 */
using System.Drawing;

namespace WindowsApplication1
{
    interface TickerItemBase
    {
        SizeF Size
        {
            get;
        }

        void Activate();

        float UpdateSizes(Graphics g, Font font);

        void Draw(Graphics g, Font font, PointF pt);
    }
}
