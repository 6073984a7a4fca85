<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewPersonCustomerRelation_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewPersonCustomerRelation" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRelation" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="RelationName" /><asp:BoundColumn DataField="RelationID" /><asp:BoundColumn DataField="RelationFirstTelephone" /><asp:BoundColumn DataField="RelationTypeName" /><asp:BoundColumn DataField="RelationLeaderID" /></Columns></asp:DataGrid>
姓名 <asp:TextBox ID="txtRelationName" runat="server" />
性别 <asp:RadioButtonList ID="rblRelationSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
证件类别 <asp:DropDownList ID="ddlCertificationName" runat="server" />
证件号码 <asp:TextBox ID="txtCertificationNo" runat="server" />
移动电话 <asp:TextBox ID="txtRelationMobile" runat="server" />
第一联系电话 <asp:TextBox ID="txtRelationFirstTelephone" runat="server" />
传真 <asp:TextBox ID="txtRelationFax" runat="server" />
办公电话 <asp:TextBox ID="txtRelationTelephone" runat="server" />
上级 <asp:DropDownList ID="ddlRelationLeaderID" runat="server"><asp:ListItem Value="1">家人</asp:ListItem><asp:ListItem Value="2">朋友</asp:ListItem><asp:ListItem Value="3">同事</asp:ListItem><asp:ListItem Value="4">其他</asp:ListItem></asp:DropDownList>
电子邮件 <asp:TextBox ID="txtRelationEmail" runat="server" />
备注 <asp:TextBox ID="txtRelationRemark" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Panel ID="pnlRelation" runat="server" />
<uc1:UCButtonList ID="myRelationUCButtonList" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnRelationID" style="display:none" runat="server" />
</form>
</body>
</html>
