/*
 * Provides design-time support for WebMenu. It adds a "Build Menu..." verb that opens the menu
 * builder through MenuComponentEditor. For a menu with items, it renders the menu's own markup
 * plus a stylesheet link as the designer preview. If there are no items or the rendering produces
 * nothing, it shows a placeholder instead.
 */
using System;
using System.IO;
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
	internal class MenuDesigner : ControlDesigner
    {
        internal MenuDesigner()
        {
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
        }

        /// <summary>
        /// The verb collection is created on first access and reused after that.
        /// </summary>
        DesignerVerbCollection verbs;
        public override DesignerVerbCollection Verbs
        {
            get
            {
                if(verbs == null)
                {
                    verbs = new DesignerVerbCollection(new DesignerVerb[] {new DesignerVerb("Build Menu...", new EventHandler(OnBuildMenu))});
                }
                return verbs;
            } 
        }


		/// <summary>
		/// When rendering throws, the exception is turned into error HTML rather than being passed
		/// on to the designer.
		/// </summary>
		public override string GetDesignTimeHtml() 
		{
			WebMenu designerWebMenu = (WebMenu)this.Component;

			if ((designerWebMenu != null) && designerWebMenu.Items.Count>0)

			{
                string dtHtml = null;
                StringWriter sw = new StringWriter();
                HtmlTextWriter dtWriter = new HtmlTextWriter(sw);
                bool restoreVisible = false;
                bool origVisible = true;
 
				try 
				{
                    //Control must be visible, if not get hold of original value,
                    //make the control visible and restore the original value in the
                    //finally block.
					origVisible = designerWebMenu.Visible;
                    // A hidden menu is made visible for rendering, and the finally block restores
                    // its original Visible value even if rendering fails.
                    if (!origVisible) 
					{
                        designerWebMenu.Visible = true;
                        restoreVisible = true;
                    }

                    designerWebMenu.RenderMenu(dtWriter);
					// The stylesheet link is written after the menu markup so the preview picks up
					// the menu's styles.
					dtWriter.AddAttribute(HtmlTextWriterAttribute.Href, designerWebMenu.GetStyleSheetUrl());
					dtWriter.AddAttribute("rel", "stylesheet");
					dtWriter.RenderBeginTag(HtmlTextWriterTag.Link);
					dtWriter.RenderEndTag();
                    
                    dtHtml = sw.ToString();
               }
				catch (Exception e)
				{
					dtHtml = this.GetErrorDesignTimeHtml(e);
				}
				finally
                {
                    if (restoreVisible) 
                    {
                        designerWebMenu.Visible = origVisible;
                    }
                }

                if (dtHtml != null && dtHtml.Length > 0)
                {
                    return dtHtml;
                }
            }

            // This is reached when there are no items, or when rendering produced null or an empty
            // string.
            return GetEmptyDesignTimeHtml();
        }

        protected override string GetEmptyDesignTimeHtml()
        {
            return CreatePlaceHolderDesignTimeHtml("Right-click and select Build Menu to open MenuDesigner.");
        }

        void OnBuildMenu(object sender, EventArgs e) 
        {
			MenuComponentEditor editor = new MenuComponentEditor();
            editor.EditComponent(this.Component);
        }

		/// <summary>
		/// Returns true only when the builder dialog was closed with OK. BuildMenuEditor hands this
		/// value back to the property grid.
		/// </summary>
		internal bool ShowEditor()
		{
				MenuComponentEditor editor = new MenuComponentEditor();
				return editor.EditComponent(this.Component);
		}
    }
}
