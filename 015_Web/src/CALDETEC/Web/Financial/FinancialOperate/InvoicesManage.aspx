<%@ Page Language="C#" AutoEventWireup="false" ClassName="InvoicesManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.InvoicesManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtEnter" runat="server" AlternateText="查询" />
<asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblProductType" runat="server" />
<asp:DropDownList ID="ddlHouse" runat="server" />
<asp:Label ID="lblHouseNo" runat="server" />
<asp:DropDownList ID="ddlUnit" runat="server" />
<asp:Label ID="lblUnit" runat="server" />
<asp:DropDownList ID="ddlFloor" runat="server" />
<asp:Label ID="lblFloor" runat="server" />
<asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
<asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblPeriod" runat="server" />
<asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
<asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdInvoices" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nInvoiceID" /><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="sInvoiceCode" /><asp:BoundColumn DataField="dtCreatDate" /><asp:BoundColumn DataField="sInvoiceStatus" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlRegisterMoney" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="lblCompany" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnInvoiceID" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="作废" />
<asp:ImageButton ID="ibtMerge" runat="server" AlternateText="合并" />
<asp:Panel ID="pnlMain" runat="server" />
<asp:TextBox ID="txtsPayer" runat="server" />
<asp:TextBox ID="txtdtCreatDate" runat="server" />
<asp:TextBox ID="txtsCreator" runat="server" />
<asp:TextBox ID="txtdlRegisterMoney" runat="server" />
<asp:TextBox ID="txtsKeeper" runat="server" />
<asp:TextBox ID="txtsPayerCompany" runat="server" />
<asp:TextBox ID="txtsDocket" runat="server" />
<asp:Panel ID="pnlInvoices" runat="server" />
<asp:DataGrid ID="dgdHInvoices" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nInvoiceID" /><asp:BoundColumn DataField="sInvoiceCode" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlRegisterMoney" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtNewInvoiceCode" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtnProductID" runat="server" />
<asp:TextBox ID="txtnContractID" runat="server" />
<asp:TextBox ID="Textbox8" runat="server" />
<asp:TextBox ID="Textbox10" runat="server" />
<asp:Panel ID="pnlInvoiceDetail" runat="server" />
<asp:TextBox ID="txtInvoiceDetail" runat="server" />
<asp:ImageButton ID="ibtInvoiceClose" runat="server" AlternateText="关闭明细" />
<asp:DataGrid ID="dgdInvoiceDetail" runat="server" />
<asp:TextBox ID="txtPayerDetail" runat="server" />
<asp:TextBox ID="txtCreatDateDetail" runat="server" />
<asp:TextBox ID="txtCreatorDetail" runat="server" />
<asp:TextBox ID="txtKeeperDetail" runat="server" />
<asp:TextBox ID="txtDocketDetail" runat="server" />
<asp:TextBox ID="txtCompanyDetail" runat="server" />
<asp:TextBox ID="txtMoneyDetail" runat="server" />
<asp:RadioButtonList ID="rdoInvoiceStatus" runat="server"><asp:ListItem Selected="True" Value="1">有效</asp:ListItem><asp:ListItem Value="0">作废</asp:ListItem></asp:RadioButtonList>
<asp:TextBox ID="txtsInvoicesCode" runat="server" />
<asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:Label ID="lblProject" runat="server" />
</form>
</body>
</html>
