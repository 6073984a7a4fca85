<%@ Page Language="C#" AutoEventWireup="false" ClassName="VerificationSetting_aspx" Inherits="CALDETEC.Web.Financial.FinancialSetting.VerificationSetting" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="Label6" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:Label ID="lblNoRecord" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" AutoPostBack="true" />
<asp:Label ID="Label3" runat="server" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
核算名称 <asp:TextBox ID="txtVerificationName" runat="server" />
核算编码 <asp:TextBox ID="txtVerificationCode" runat="server" />
<asp:TextBox ID="txtState" style="display:none" runat="server" />
<asp:DataGrid ID="dgdHouse" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nID" /><asp:BoundColumn DataField="nTypeID" /><asp:BoundColumn DataField="sTypeName" /><asp:BoundColumn DataField="sProductName" /><asp:BoundColumn DataField="sVerificationCode" /><asp:BoundColumn DataField="sVerificationName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="Label2" runat="server" />
区域 <asp:DropDownList ID="ddlAreaID" runat="server" AutoPostBack="true" />
产品类型 <asp:DropDownList ID="ddlProductType" runat="server" AutoPostBack="true" />
<asp:Label ID="lblCompany" runat="server" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" Visible="false" />
<asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" Visible="false" />
<asp:ImageButton ID="igbCreateCode" runat="server" AlternateText="生成" />
<div id="Div1" runat="server"></div>
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
