<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.Animation" %>
<html>
<head><title>Animation</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<table>
		<tr><td>Duration (ms)</td><td>
			<asp:TextBox id="tbxAniDuration" runat="server" Text="600" />
			<asp:RequiredFieldValidator id="rfvAniDuration" runat="server" ControlToValidate="tbxAniDuration" ErrorMessage="Enter a duration." />
			<asp:CompareValidator id="cvAniDuration" runat="server" ControlToValidate="tbxAniDuration" Operator="DataTypeCheck" Type="Integer" ErrorMessage="The duration must be a whole number." />
		</td></tr>
		<tr><td>Type</td><td>
			<asp:DropDownList id="ddlAniType" runat="server">
				<asp:ListItem>None</asp:ListItem>
				<asp:ListItem Selected="True">Slide</asp:ListItem>
			</asp:DropDownList>
		</td></tr>
		<tr><td>Time scale</td><td>
			<asp:DropDownList id="ddlAniTimeScale" runat="server">
				<asp:ListItem>Linear</asp:ListItem>
				<asp:ListItem>ExpoAccelerate</asp:ListItem>
				<asp:ListItem>ExpoDecelerate</asp:ListItem>
				<asp:ListItem>QuadAccelerate</asp:ListItem>
				<asp:ListItem>QuadDecelerate</asp:ListItem>
			</asp:DropDownList>
		</td></tr>
	</table>
	<asp:Button id="cbApply" runat="server" Text="Apply" />
	<wm:WebMenu id="WebMenu1" runat="server" Height="70px">
		<Items>
			<wm:MenuItem Text="Products">
				<Items>
					<wm:MenuItem Text="Menus">
						<Items>
							<wm:MenuItem Text="Horizontal" />
							<wm:MenuItem Text="Vertical" />
						</Items>
					</wm:MenuItem>
					<wm:MenuItem Text="Trees" />
				</Items>
			</wm:MenuItem>
			<wm:MenuItem Text="Support">
				<Items>
					<wm:MenuItem Text="Forum" />
					<wm:MenuItem Text="Mail" />
				</Items>
			</wm:MenuItem>
		</Items>
	</wm:WebMenu>
</form>
</body>
</html>
