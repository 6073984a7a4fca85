<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.StatisticReport.ReportDisplay.UCRPTFieldGroup" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
组名 <asp:TextBox ID="txtGroupName" runat="server" />
<asp:TextBox ID="txtUserID" style="display:none" runat="server" />
<asp:DataGrid ID="dgdGroup" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="Field" /><asp:BoundColumn DataField="FieldName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<div id="Div1" runat="server"></div>
<asp:ImageButton ID="ibtDown" runat="server" AlternateText="下移" />
<asp:ImageButton ID="ibtUp" runat="server" AlternateText="上移" />
<asp:ImageButton ID="ibtClose" runat="server" AlternateText="关闭" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
