<%@ Page Language="C#" AutoEventWireup="false" ClassName="STProjectCooperation_aspx" Inherits="CALDETEC.Web.SaleTeam.STProjectCooperation" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
项目 <asp:DropDownList ID="ddlProject" DataTextField="sProjectName" DataValueField="nProjectID" runat="server" AutoPostBack="true" />
阶段 <asp:DropDownList ID="ddlPhase" DataTextField="sPhaseName" DataValueField="nOpportunityPhaseID" runat="server"><asp:ListItem Value="-1">==选择所有==</asp:ListItem></asp:DropDownList>
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
姓名 <asp:TextBox ID="txtName" runat="server" />
电话 <asp:TextBox ID="txtTel" runat="server" />
业务员 <asp:TextBox ID="txtOperator" runat="server" />
<asp:TextBox ID="txtnCurProject" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurCompany" style="display:none" runat="server" />
<asp:DataGrid ID="dgdProject" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nProjectID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData1" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sProjectName" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdCust" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData2" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="sRegisteredAddress" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdC2O" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:TextBox ID="txtnPageType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCustQry" runat="server" AlternateText="客户查询" />
<asp:ImageButton ID="ibtUpdate" runat="server" AlternateText="修改" />
客户 <asp:ListBox ID="lstCust" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
</form>
</body>
</html>
