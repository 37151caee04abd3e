// Stand-in for the Visual Studio Web Forms designer host, which is not on these machines (and
// MenuDesigner, whose "Build Menu..." verb opens the menu builder, cannot be constructed on Mono).
// It does the host's part and no more: a WebMenu loaded from the layout XML file named on the
// command line, the builder opened as the verb opens it, through MenuComponentEditor.EditComponent,
// and, when the dialog closes, whether it was confirmed and the menu's layout as XML.
using System;
using System.IO;
using System.Text;
using solroRio.WebMenu;
using solroRio.WebMenu.Design;

namespace WebMenuDesignerHost
{
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: WebMenuDesignerHost.exe <layout.xml>");
				return 2;
			}
			WebMenu menu = new WebMenu();
			menu.LoadLayout(args[0], false);

			bool confirmed = new MenuComponentEditor().EditComponent(menu);

			Console.WriteLine(confirmed ? "confirmed" : "cancelled");
			Stream stream = new MemoryStream();
			menu.SaveLayout(ref stream);
			stream.Position = 0;
			Console.WriteLine(new StreamReader(stream, Encoding.UTF8).ReadToEnd());
			return 0;
		}
	}
}
