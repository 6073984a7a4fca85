<%@ Control Language="C#" AutoEventWireup="true" Inherits="Web.UserMenu.oBillMenu" %>
<asp:ImageButton ID="oBill_btn_Query" runat="server" AlternateText="查询" />
<asp:ImageButton ID="oBill_imgbtn_Query" runat="server" AlternateText="查询" />
按病人ID <asp:RadioButton ID="radPatientID" runat="server" />
按就诊号 <asp:RadioButton ID="radVisitNo" runat="server" />
<asp:RadioButton ID="RadioButton3" runat="server" />
病人ID <asp:TextBox ID="txt_PatientID" runat="server" />
就诊号 <asp:TextBox ID="txt_VisitNo" runat="server" />
发票号 <asp:TextBox ID="txtInvoiceNo" runat="server" />
<span class="rights"><%= strRights %></span>
