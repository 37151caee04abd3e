<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebMenuDemo.RunTimeCreate" %>
<html>
<head><title>Run-Time Creation</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<wm:WebMenu id="WebMenu1" runat="server" />
</form>
</body>
</html>
