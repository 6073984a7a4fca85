<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Admissions.dylqspb_bs" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:HyperLink ID="lnkExit" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:DataGrid ID="dgData" runat="server" AllowSorting="true" />
<asp:LinkButton ID="linkPrint" runat="server" Text="打印" />
院系 <asp:DropDownList ID="drpyx" runat="server" AutoPostBack="true" />
专业 <asp:DropDownList ID="drpzy" runat="server" />
录取类别 <asp:DropDownList ID="drplqlb" runat="server" />
考生编号 <asp:TextBox ID="txtksbh" runat="server" />
开始编号 <asp:TextBox ID="txtksdm" runat="server" />
结束编号 <asp:TextBox ID="txtjsdm" runat="server" />
入学季节 <asp:DropDownList ID="drprxjj" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="1">春季入学</asp:ListItem><asp:ListItem Value="2">秋季入学</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="btnSearch" runat="server" AlternateText="查询" />
</form>
</body>
</html>
