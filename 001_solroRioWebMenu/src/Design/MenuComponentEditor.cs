/*
 * Shows the WebMenuDesigner dialog for a WebMenu. When the menu is sited, the edit runs inside a
 * "CreateMenu" designer transaction with change notifications. The transaction commits only when
 * the dialog returns OK and is cancelled otherwise, including on early returns and exceptions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace solroRio.WebMenu.Design
{
	/// <summary>
	/// Shows the menu builder dialog for a WebMenu inside a designer transaction.
	/// </summary>
	internal class MenuComponentEditor :  System.Windows.Forms.Design.WindowsFormsComponentEditor
	{
		internal MenuComponentEditor()
		{
		}

		/// <summary>
		/// Displays a user interface (UI) that can be used to configure 
		/// the specified component.
		/// </summary>
		public override bool EditComponent(ITypeDescriptorContext context, object value, IWin32Window owner)
		{
			IComponentChangeService changeService = null;
			DesignerTransaction trans = null;
			bool retVal = false;
			WebMenu webMenu = (WebMenu)value;
			IServiceProvider provider = webMenu.Site;
			try
			{
				if (provider != null)
				{
					// Assumes the site provides an IDesignerHost; otherwise this line throws.
					trans = ((IDesignerHost) provider.GetService(typeof(IDesignerHost))).CreateTransaction("CreateMenu");
					changeService = (IComponentChangeService) provider.GetService(typeof(IComponentChangeService));
					if (changeService != null)
					{						
						try
						{
							changeService.OnComponentChanging(value, null);
						}
						catch (CheckoutException exception)
						{
							// A cancelled checkout returns false, so the outer finally cancels the
							// transaction. Any other checkout failure is rethrown.
							if (exception == CheckoutException.Canceled)
							{
								return false;
							}
							throw exception;
						}						
					}
				}

				try
				{
					WebMenuDesigner dialog = new WebMenuDesigner(webMenu);
					if(dialog.ShowDialog(owner)==DialogResult.OK)
						retVal=true;
					return retVal;
				}
				finally
				{
					// OnComponentChanged is raised only when the dialog returns OK, so a cancelled
					// dialog raises Changing without Changed.
					if(retVal)
						if (changeService != null)
							changeService.OnComponentChanged(webMenu, null, null, null);
				}
			}
			finally
			{
				if (trans != null)
				{
					if (retVal)
					{
						trans.Commit();
					}
					else
					{
						trans.Cancel();
					}
				}
			}
		}
	}
}
