<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.UCReportSelect" %>
<asp:Label ID="lblProject" runat="server" />
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
<asp:Label ID="lblRegion" runat="server" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
<asp:Label ID="lblBuilding" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" AutoPostBack="true" />
<asp:Label ID="lblUnit" runat="server" />
单元 <asp:DropDownList ID="ddlUnit" runat="server" />
<asp:Label ID="lblFloor" runat="server" />
楼层 <asp:DropDownList ID="ddlFloor" runat="server" />
<asp:Label ID="lblHouseNo" runat="server" />
房号 <asp:TextBox ID="txtHouseNO" runat="server" />
<asp:Label ID="lblCustomerName" runat="server" />
客户名称 <asp:TextBox ID="txtCustomerName" runat="server" />
<asp:Label ID="lblStatContact" runat="server" />
开始日期 <asp:TextBox ID="txtdtBeginDate" runat="server" />
<asp:ImageButton ID="ibtGO" runat="server" AlternateText="查询" />
<asp:ImageButton ID="ibtConcertToExcel" runat="server" AlternateText="导出" />
结束日期 <asp:TextBox ID="txtdtEndDate" runat="server" />
<asp:ValidationSummary ID="vdsSaleStat" runat="server" />
<asp:RangeValidator ID="rgvBeginDate" runat="server" ControlToValidate="txtdtBeginDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开始日期不是有效的日期！" />
<asp:RangeValidator ID="rgvEndDate" runat="server" ControlToValidate="txtdtEndDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="结束日期不是有效的日期！" />
开盘结束日期 <asp:TextBox ID="txtBeginSaleEndDate" runat="server" />
开盘开始日期 <asp:TextBox ID="txtBeginSaleStartDate" runat="server" />
<asp:Label ID="lblSaleDate" runat="server" />
<asp:Label ID="lblTo" runat="server" />
<asp:Label ID="lblCompany" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
