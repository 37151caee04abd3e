/*
 * Gives the property grid a modal editor. It finds the designer for the edited component through
 * the designer host, opens the menu builder, and returns ShowEditor's result as the new value.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.UI.Design.WebControls;

namespace solroRio.WebMenu.Design
{
	/// <summary>
	/// Opens the menu builder from the property grid.
	/// </summary>
    public class BuildMenuEditor : UITypeEditor
    {
        public BuildMenuEditor()
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IDesignerHost host = (IDesignerHost)context.GetService(typeof(IDesignerHost));
            IComponent component = (IComponent)context.Instance;

            // The cast throws unless the component's designer is a MenuDesigner.
            MenuDesigner designer = (MenuDesigner)host.GetDesigner(component);
            return designer.ShowEditor();
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
