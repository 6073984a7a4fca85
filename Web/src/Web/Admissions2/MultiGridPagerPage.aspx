<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions2.MultiGridPagerPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<webdiyer:AspNetPager ID="pager2" runat="server" />
<asp:DataGrid ID="dgData3" runat="server" />
<webdiyer:AspNetPager ID="pager3" runat="server" />
<asp:DataGrid ID="dgData4" runat="server" />
<webdiyer:AspNetPager ID="pager4" runat="server" />
<asp:DataGrid ID="dgData5" runat="server" />
<webdiyer:AspNetPager ID="pager5" runat="server" />
<asp:DataGrid ID="dgData6" runat="server" />
<webdiyer:AspNetPager ID="pager6" runat="server" />
<asp:DataGrid ID="dgData7" runat="server" />
<webdiyer:AspNetPager ID="pager7" runat="server" />
<asp:DataGrid ID="dgData8" runat="server" />
<webdiyer:AspNetPager ID="pager8" runat="server" />
<asp:DataGrid ID="dgData9" runat="server" />
<webdiyer:AspNetPager ID="pager9" runat="server" />
<asp:DataGrid ID="dgData10" runat="server" />
<webdiyer:AspNetPager ID="pager10" runat="server" />
<asp:DataGrid ID="dgData2" runat="server" />
</form>
</body>
</html>
