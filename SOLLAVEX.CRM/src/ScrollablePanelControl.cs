/*
 * Implements a custom vertical scrollbar over a content panel: the thumb (scrollAt) moves within
 * the track (scrollContainter) by dragging or by clicking the track. Every move goes through
 * calculateScrollPanel, which turns the thumb's place in the track into a negative Y offset for
 * scrollPanel. The drag handlers share isMouseDown and lastMouseMove, so MouseDown must come
 * before MouseMove has any effect.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SOLLAVEX.CRM
{
    [global::System.Windows.Forms.Docking(global::System.Windows.Forms.DockingBehavior.Ask)]
    [global::System.ComponentModel.Designer(typeof(ScrollablePanelDesigner))]
    public partial class ScrollablePanelControl : UserControl
    {
        /// <summary>
        /// Screen position at the previous drag step; each move applies only the difference from
        /// it.
        /// </summary>
        private Point lastMouseMove;
        private bool isMouseDown;

        /// <summary>
        /// Content serialization makes the designer save the controls placed inside scrollPanel,
        /// not just a reference to it.
        /// </summary>
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.Category("Appearance")]
        public Panel EditablePanel
        {
            get { return this.scrollPanel; }
        }

        public ScrollablePanelControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only the difference between two calls is used, so any fixed offset from PointToScreen
        /// cancels out.
        /// </summary>
        private Point getMousePosition()
        {
            return this.PointToScreen(Control.MousePosition);
        }

        /// <summary>
        /// The usable track is its height minus the thumb and a 2-pixel gap at each end. With the
        /// designer sizes (track 367, thumb 250), that is 113 pixels. A thumb at track top + 2
        /// gives 0%, and at +115 gives 100%. With a 580-high panel in a 394-high control, 100%
        /// moves the panel to Y = -186.
        /// </summary>
        private void calculateScrollPanel()
        {
            float scrollLength = scrollContainter.Height - scrollAt.Height - 4;

            float currentPositionPercent;
            currentPositionPercent = ((scrollAt.Location.Y - scrollContainter.Location.Y - 2) / scrollLength) * 100;

            float scrollRange;
            scrollRange = this.scrollPanel.Height - this.Height;

            this.scrollPanel.Location = new Point(this.scrollPanel.Location.X, Convert.ToInt32((scrollRange / 100) * currentPositionPercent) * -1);
        }

        /// <summary>
        /// The thumb is reset to the top before hiding, so the panel returns to Y = 0 and no
        /// content stays scrolled out of reach.
        /// </summary>
        public void HideScrollbar()
        {
            this.scrollAt.Location = new Point(this.scrollAt.Location.X, this.scrollContainter.Location.Y + 2);
            this.calculateScrollPanel();
            this.scrollContainter.Visible = false;
            this.scrollAt.Visible = false;
            this.upArrowPicture.Visible = false;
            this.downArrowPicture.Visible = false;
            this.scrollPanel.Width = this.Width;
        }

        public void ShowScrollbar()
        {
            this.scrollAt.Location = new Point(this.scrollAt.Location.X, this.scrollContainter.Location.Y + 2);
            this.calculateScrollPanel();
            this.scrollContainter.Visible = true;
            this.scrollAt.Visible = true;
            this.upArrowPicture.Visible = true;
            this.downArrowPicture.Visible = true;
            // Leaves room for the 10-pixel track plus a small margin.
            this.scrollPanel.Width = this.Width - this.scrollContainter.Width - 3;
        }

        private void scrollAt_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.isMouseDown)
            {
                this.isMouseDown = true;
                this.lastMouseMove = this.getMousePosition();
            }
        }

        private void scrollAt_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.isMouseDown)
            {
                Point newMouseMove = this.getMousePosition();

                if (this.lastMouseMove != newMouseMove)
                {
                    // The thumb moves by the mouse delta, clamped to track top + 2 and track
                    // bottom - thumb height - 2, the same limits calculateScrollPanel maps to 0%
                    // and 100%.
                    if (this.scrollAt.Location.Y + (newMouseMove.Y - this.lastMouseMove.Y) < this.scrollContainter.Location.Y + 2)
                    {
                        this.scrollAt.Location = new Point(this.scrollAt.Location.X, this.scrollContainter.Location.Y + 2);
                    }
                    else 
                    {
                        if (this.scrollAt.Location.Y + (newMouseMove.Y - this.lastMouseMove.Y) > (this.scrollContainter.Height + this.scrollContainter.Location.Y) - this.scrollAt.Height - 2)
                            this.scrollAt.Location = new Point(this.scrollAt.Location.X, (this.scrollContainter.Height + this.scrollContainter.Location.Y) - this.scrollAt.Height - 2);
                        else
                            this.scrollAt.Location = new Point(this.scrollAt.Location.X, this.scrollAt.Location.Y + (newMouseMove.Y - this.lastMouseMove.Y));
                    }

                    this.calculateScrollPanel();
                }

                // Updated on every move so the next delta is measured from here.
                this.lastMouseMove = this.getMousePosition();
            }
        }

        private void scrollAt_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.isMouseDown)
            {
                this.isMouseDown = false;
            }
        }

        /// <summary>
        /// Pages by one thumb height toward the click. A click below the thumb's centre moves it
        /// down, and anything else moves it up. Each result is clamped to the same track limits.
        /// </summary>
        private void scrollContainter_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Y > scrollAt.Location.Y + (this.scrollAt.Height / 2))
            {
                this.scrollAt.Location = new Point(this.scrollAt.Location.X, Math.Min((this.scrollContainter.Height + this.scrollContainter.Location.Y) - this.scrollAt.Height - 2, this.scrollAt.Location.Y + this.scrollAt.Height));
            }
            else
            {
                this.scrollAt.Location = new Point(this.scrollAt.Location.X, Math.Max(scrollContainter.Location.Y + 2, scrollAt.Location.Y - this.scrollAt.Height));
            }
            this.calculateScrollPanel();
        }

        private void scrollAt_MouseLeave(object sender, EventArgs e)
        {
            this.scrollAt.BackColor = Color.FromArgb(87, 87, 87);
        }

        private void scrollAt_MouseEnter(object sender, EventArgs e)
        {
            this.scrollAt.BackColor = Color.FromArgb(245, 245, 245);
        }
    }
}
