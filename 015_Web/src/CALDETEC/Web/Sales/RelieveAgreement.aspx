<%@ Page Language="C#" AutoEventWireup="false" ClassName="RelieveAgreement_aspx" Inherits="Web.Sales.RelieveAgreement" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtTransactName" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" />
<asp:ImageButton ID="ibtPrint" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" />
<asp:TextBox ID="txtTransactData" runat="server" />
</form>
</body>
</html>
