<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.SystemManage.TutorInfoPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server" enctype="multipart/form-data">
<asp:LinkButton ID="cmdRefresh" runat="server" />
<asp:DataGrid ID="dgData" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:ImageButton ID="btnSearch" runat="server" />
<asp:DropDownList ID="MajorDropDown" runat="server" />
<asp:DropDownList ID="TutorTypeDropDown" runat="server" />
<asp:TextBox ID="SearchTextBox" runat="server" />
<asp:Button ID="FetchTutorsButton" runat="server" />
<asp:ImageButton ID="Imagebutton1" runat="server" />
<input type="file" id="upFile" runat="server" />
</form>
</body>
</html>
