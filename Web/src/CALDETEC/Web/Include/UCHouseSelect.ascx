<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.UCHouseSelect" %>
项目 <asp:DropDownList ID="ddlProject" runat="server" AutoPostBack="true" />
区域 <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" />
楼栋 <asp:DropDownList ID="ddlBuilding" runat="server" />
楼层 <asp:TextBox ID="txtFloor" runat="server" />
单元 <asp:TextBox ID="txtUnit" runat="server" />
产品类型 <asp:DropDownList ID="ddlProductType" runat="server" />
