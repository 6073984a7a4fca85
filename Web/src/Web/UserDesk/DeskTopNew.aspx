<%@ Page Language="C#" AutoEventWireup="true" Inherits="Web.UserDesk.DeskTopNew" %>
<html>
<head id="Head2" runat="server"></head>
<frameset rows="150,*,50">
<frame name="topFrame" src="top.aspx" />
<frameset cols="400,*"><frame name="deskList" src="DeskList.aspx" /><frame name="main" src="mainContent.aspx" /></frameset>
<frame name="bottomFrame" src="bottom.aspx" />
</frameset>
</html>
