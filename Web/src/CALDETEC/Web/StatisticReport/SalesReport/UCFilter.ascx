<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.UserControl.UCFilter" %>
<asp:ImageButton ID="ibtnSelect" runat="server" AlternateText="选择" />
<asp:DataGrid ID="dgdProject" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData" runat="server" /></ItemTemplate></asp:TemplateColumn></Columns></asp:DataGrid>
<asp:Button ID="btnSure" runat="server" Text="确定" />
<asp:Button ID="btnCancel" runat="server" Text="取消" />
<asp:TextBox ID="txtValue" style="display:none" runat="server" />
已选 <asp:TextBox ID="txtText" runat="server" />
<div id="div11" runat="server"></div>
<div id="div" runat="server"></div>
<asp:TextBox ID="txtProject" style="display:none" runat="server" />
