<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.ScoreBrowsePage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" alt="查询" />
<asp:Label ID="lblNum" runat="server" />
<asp:DropDownList ID="FacultyDrop" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="MajorDrop" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" Text="刷新" />
<input type="image" id="Image2" runat="server" alt="刷新" />
<asp:TextBox ID="WrittenScoreFactorBox" runat="server" />
<asp:TextBox ID="WrittenCoefficientBox" runat="server" />
<asp:TextBox ID="InterviewScoreFactorBox" runat="server" />
<asp:TextBox ID="InterviewCoefficientBox" runat="server" />
<asp:TextBox ID="ConversionMethodBox" runat="server" />
<asp:TextBox ID="OralScoreFactorBox" runat="server" />
<asp:TextBox ID="OralCoefficientBox" runat="server" />
<asp:TextBox ID="OralFactorBox" runat="server" />
<asp:TextBox ID="OralScoreCoefficientBox" runat="server" />
<asp:TextBox ID="ListeningCoefficientBox" runat="server" />
<asp:TextBox ID="RemarkFactorBox" runat="server" />
<asp:TextBox ID="ListeningFactorBox" runat="server" />
<asp:TextBox ID="RemarkBox" runat="server" />
<asp:Button ID="btnGx" runat="server" Text="更新" />
<asp:TextBox ID="ListeningScoreFactorBox" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="ExamineeSearchBox" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
</form>
</body>
</html>
