<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.ExpandDirection" %>
<html>
<head><title>Expand Direction</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:RadioButtonList id="rbExpandDirection" runat="server" AutoPostBack="true" RepeatDirection="Horizontal">
		<asp:ListItem Value="Auto" Selected="True">Auto</asp:ListItem>
		<asp:ListItem Value="TopToBottom">TopToBottom</asp:ListItem>
		<asp:ListItem Value="BottomToTop">BottomToTop</asp:ListItem>
		<asp:ListItem Value="LeftToRight">LeftToRight</asp:ListItem>
		<asp:ListItem Value="RightToLeft">RightToLeft</asp:ListItem>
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
