<%@ Page Language="C#" AutoEventWireup="false" ClassName="NewCompanyCustomerRelation_aspx" Inherits="CALDETEC.Web.CustomerInfo.NewCompanyCustomerRelation" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdRelation" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="RelationName" /><asp:BoundColumn DataField="RelationID" /><asp:BoundColumn DataField="RelationFirstTelephone" /><asp:BoundColumn DataField="RelationLeaderName" /><asp:BoundColumn DataField="RelationHeadshipName" /><asp:BoundColumn DataField="RelationLeaderID" /></Columns></asp:DataGrid>
<asp:DropDownList ID="ddlCertificationName" runat="server" />
<asp:DropDownList ID="ddlRelationLeaderID" runat="server" DataTextField="RelationName" DataValueField="RelationID" />
<asp:TextBox ID="txtCertificationNo" runat="server" />
<asp:TextBox ID="txtHeadShip" runat="server" />
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnRelationID" runat="server" />
<asp:Label ID="lblRelationFrame" runat="server" />
<asp:Label ID="lblRelationLeaderID" runat="server" />
<asp:Panel ID="pnlRelation" runat="server" />
<asp:TextBox ID="txtRelationEmail" runat="server" />
<asp:TextBox ID="txtRelationFax" runat="server" />
<asp:TextBox ID="txtRelationFirstTelephone" runat="server" />
<asp:TextBox ID="txtRelationMobile" runat="server" />
<asp:TextBox ID="txtRelationName" runat="server" />
<asp:TextBox ID="txtRelationRemark" runat="server" />
<asp:TextBox ID="txtRelationTelephone" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<uc1:UCButtonList ID="myRelationUCButtonList" runat="server" />
<asp:RadioButtonList ID="rblRelationSex" runat="server"><asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList>
</form>
</body>
</html>
