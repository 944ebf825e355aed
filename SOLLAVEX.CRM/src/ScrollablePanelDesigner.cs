/*
 * Design-time support for ScrollablePanelControl: it lets designers select and edit its inner
 * EditablePanel, so controls dropped there go inside the scrolling area.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace SOLLAVEX.CRM
{
    internal class ScrollablePanelDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            if (this.Control is ScrollablePanelControl)
                EnableDesignMode((((ScrollablePanelControl)this.Control).EditablePanel), "EditablePanel");
        }
    }
}
