<%@ Page Language="C#" %>
<html>
<head><title>Office 2003</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<wm:WebMenu id="WebMenu1" runat="server" StyleSheetPath="Office2003.css" Width="330px" Height="24px"
		SubMenuSettings-ItemFlow="Horizontal" SubMenuSettings-cssClass="TopGroup">
		<Items>
			<wm:MenuItem Text="Behavior" Width="100px" DefaultStyle="TopItem" FocusStyle="TopItemFocus" ClickStyle="TopItemFocus" SubMenuSettings-Width="170px">
				<Items>
					<wm:MenuItem Text="Server Event" NavigateUrl="../../../../ServerEvent.aspx" />
					<wm:MenuItem Text="Add, Remove, Disable" NavigateUrl="../../../../AddRemoveDisable.aspx" />
					<wm:MenuItem Text="Run-Time Creation" NavigateUrl="../../../../RunTimeCreate.aspx" />
					<wm:MenuItem Text="Load From XML" NavigateUrl="../../../../LoadFromXml.aspx" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Layout" Width="100px" DefaultStyle="TopItem" FocusStyle="TopItemFocus" ClickStyle="TopItemFocus" SubMenuSettings-Width="170px">
				<Items>
					<wm:MenuItem Text="Animation" NavigateUrl="../../../../Animation.aspx" />
					<wm:MenuItem Text="Expand Direction" NavigateUrl="../../../../ExpandDirection.aspx" />
					<wm:MenuItem Text="Item Flow" NavigateUrl="../../../../ItemFlow.aspx" />
					<wm:MenuItem Text="Sub-Menu Location" NavigateUrl="../../../../SubMenuLocation.aspx" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Styles" Width="100px" DefaultStyle="TopItem" FocusStyle="TopItemFocus" ClickStyle="TopItemFocus" SubMenuSettings-Width="170px">
				<Items>
					<wm:MenuItem Text="Office 2007" NavigateUrl="../../../../Office2007.aspx" />
					<wm:MenuItem Text="Windows Vista" NavigateUrl="../../../../WinVista.aspx" />
					<wm:MenuItem Text="All Image Menu" NavigateUrl="../../../../AllImageMenu.aspx" />
				</Items>
			</wm:MenuItem>
		</Items>
	</wm:WebMenu>
</form>
</body>
</html>
