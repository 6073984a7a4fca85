<%@ Page Language="C#" AutoEventWireup="false" ClassName="InvoicesManage_aspx" Inherits="CALDETEC.Web.Financial.FinancialOperate.InvoicesManage" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtEnter" runat="server" AlternateText="查询" />
产品类型 <asp:DropDownList ID="ddlProductType" runat="server"><asp:ListItem Value="1">房屋</asp:ListItem><asp:ListItem Value="2">车位</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblProductType" runat="server" />
房间 <asp:DropDownList ID="ddlHouse" runat="server" />
<asp:Label ID="lblHouseNo" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" />
<asp:Label ID="lblUnit" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" />
<asp:Label ID="lblFloor" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
期数 <asp:DropDownList ID="ddlPeriod" runat="server" />
<asp:Label ID="lblPeriod" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
全选 <asp:CheckBox ID="chkSelectAll" runat="server" AutoPostBack="true" />
<asp:DataGrid ID="dgdInvoices" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nInvoiceID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkSelect" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nContractID" /><asp:BoundColumn DataField="sInvoiceCode" /><asp:BoundColumn DataField="dtCreatDate" /><asp:BoundColumn DataField="sInvoiceStatus" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlRegisterMoney" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="lblCompany" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnInvoiceID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="作废" />
<asp:ImageButton ID="ibtMerge" runat="server" AlternateText="合并" />
<asp:Panel ID="pnlMain" runat="server" />
付款人 <asp:TextBox ID="txtsPayer" runat="server" />
开票日期 <asp:TextBox ID="txtdtCreatDate" runat="server" />
开票人 <asp:TextBox ID="txtsCreator" runat="server" />
开票金额 <asp:TextBox ID="txtdlRegisterMoney" runat="server" />
经手人 <asp:TextBox ID="txtsKeeper" runat="server" />
付款单位 <asp:TextBox ID="txtsPayerCompany" runat="server" />
摘要 <asp:TextBox ID="txtsDocket" runat="server" />
<asp:Panel ID="pnlInvoices" runat="server" />
<asp:DataGrid ID="dgdHInvoices" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nInvoiceID" /><asp:BoundColumn DataField="sInvoiceCode" /><asp:BoundColumn DataField="sPayer" /><asp:BoundColumn DataField="dlRegisterMoney" /></Columns></asp:DataGrid>
新发票号 <asp:TextBox ID="txtNewInvoiceCode" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtnProductID" style="display:none" runat="server" />
<asp:TextBox ID="txtnContractID" style="display:none" runat="server" />
<asp:TextBox ID="Textbox8" style="display:none" runat="server" />
<asp:TextBox ID="Textbox10" style="display:none" runat="server" />
<asp:Panel ID="pnlInvoiceDetail" runat="server" />
明细发票号 <asp:TextBox ID="txtInvoiceDetail" runat="server" />
<asp:ImageButton ID="ibtInvoiceClose" runat="server" AlternateText="关闭明细" />
<asp:DataGrid ID="dgdInvoiceDetail" runat="server" />
明细付款人 <asp:TextBox ID="txtPayerDetail" runat="server" />
明细开票日期 <asp:TextBox ID="txtCreatDateDetail" runat="server" />
明细开票人 <asp:TextBox ID="txtCreatorDetail" runat="server" />
明细经手人 <asp:TextBox ID="txtKeeperDetail" runat="server" />
明细摘要 <asp:TextBox ID="txtDocketDetail" runat="server" />
明细付款单位 <asp:TextBox ID="txtCompanyDetail" runat="server" />
明细金额 <asp:TextBox ID="txtMoneyDetail" runat="server" />
发票状态 <asp:RadioButtonList ID="rdoInvoiceStatus" runat="server"><asp:ListItem Selected="True" Value="1">有效</asp:ListItem><asp:ListItem Value="0">作废</asp:ListItem></asp:RadioButtonList>
发票号 <asp:TextBox ID="txtsInvoicesCode" runat="server" />
客户名称 <asp:TextBox ID="txtsCustomerName" runat="server" />
<asp:Label ID="lblProject" runat="server" />
</form>
</body>
</html>
