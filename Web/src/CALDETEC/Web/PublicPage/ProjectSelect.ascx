<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PublicPage.Project" %>
项目 <asp:DropDownList ID="ddlProject" runat="server" />
<asp:TextBox ID="txtscript" style="display:none" runat="server" />
<asp:TextBox ID="txtPage" style="display:none" runat="server" />
区域 <asp:DropDownList ID="ddlBuildingRegions" runat="server" />
楼栋 <asp:DropDownList ID="ddlBuildings" runat="server" />
<asp:TextBox ID="txtProject" style="display:none" runat="server" />
<asp:TextBox ID="txtBuildingRegions" style="display:none" runat="server" />
<asp:TextBox ID="txtBuildings" style="display:none" runat="server" />
<div id="pnl" runat="server"></div>
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
项目名称 <asp:TextBox ID="txtName" runat="server" />
