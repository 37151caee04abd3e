<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.ItemFlow" %>
<html>
<head><title>Item Flow</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:RadioButtonList id="rblItemFlow" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
		<asp:ListItem Value="Vertical" Selected="True">Vertical</asp:ListItem>
		<asp:ListItem Value="Horizontal">Horizontal</asp:ListItem>
	</asp:RadioButtonList>
	<div style="padding:150px;">
	<wm:WebMenu id="WebMenu1" runat="server" Height="70px">
		<Items>
			<wm:MenuItem Text="Products" Width="80px">
				<Items>
					<wm:MenuItem Text="Menus" />
					<wm:MenuItem Text="Trees" />
					<wm:MenuItem Text="Grids" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Support" Width="80px">
				<Items>
					<wm:MenuItem Text="Forum" />
					<wm:MenuItem Text="Mail" />
				</Items>
			</wm:MenuItem>
		</Items>
	</wm:WebMenu>
	</div>
</form>
</body>
</html>
