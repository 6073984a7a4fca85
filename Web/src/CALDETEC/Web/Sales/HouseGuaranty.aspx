<%@ Page Language="C#" AutoEventWireup="false" ClassName="HouseGuaranty_aspx" Inherits="Web.Sales.HouseGuaranty" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtProcessID" style="display:none" runat="server" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:TextBox ID="txtHouseID" style="display:none" runat="server" />
<asp:TextBox ID="txtID" style="display:none" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ImgBtnClose" runat="server" AlternateText="关闭" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
电话 <asp:TextBox ID="txtTelephone" runat="server" />
完成日期 <asp:TextBox ID="txtFinishDate" runat="server" />
身份证号 <asp:TextBox ID="txtIDCard" runat="server" />
地址 <asp:TextBox ID="txtLocation" runat="server" />
抵押人 <asp:TextBox ID="txtHypothecMan" runat="server" />
抵押人地址 <asp:TextBox ID="txtHypothecManLocation" runat="server" />
抵押权人 <asp:TextBox ID="txtHypothecUser" runat="server" />
抵押权人电话 <asp:TextBox ID="txtHypothecUserTelephone" runat="server" />
抵押物地址 <asp:TextBox ID="txtHypothecLocation" runat="server" />
抵押权人证件号 <asp:TextBox ID="txtHypothecUserIDCard" runat="server" />
<asp:Image ID="Image2" runat="server" />
经办人 <asp:DropDownList ID="ddlSaleActor" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
抵押登记日期 <asp:TextBox ID="txtGuarantyRecordDate" runat="server" />
预售合同送律师行日期 <asp:TextBox ID="txtPresellContractToBarDate" runat="server" />
预售合同送银行日期 <asp:TextBox ID="txtPresellContractToBankDate" runat="server" />
抵押份数 <asp:TextBox ID="txtGuarantyScount" runat="server" />
送银行日期 <asp:TextBox ID="txtDiliverToBank" runat="server" />
</form>
</body>
</html>
