<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCRegionDetail" %>
<asp:Label ID="lblsRegionName" runat="server" />
区域名称 <asp:TextBox ID="txtsRegionName" runat="server" />
<asp:Label ID="Label5" runat="server" />
<asp:TextBox ID="txtStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtProject" style="display:none" runat="server" />
项目名称 <asp:TextBox ID="txtProjectName" runat="server" />
<asp:TextBox ID="txtnRegionID" style="display:none" runat="server" />
<asp:Label ID="lblsPeriodNo" runat="server" />
期数编号 <asp:TextBox ID="txtsPeriodNo" runat="server" />
<asp:Label ID="lbldlBuildArea" runat="server" />
建筑面积 <asp:TextBox ID="txtdlBuildArea" runat="server" />
<asp:RegularExpressionValidator ID="revBuildArea" runat="server" ControlToValidate="txtdlBuildArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="建筑面积必须是数字！" />
<asp:Label ID="lblsRegionCode" runat="server" />
区域编码 <asp:TextBox ID="txtsRegionCode" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:Label ID="lbldlUseArea" runat="server" />
套内面积 <asp:TextBox ID="txtdlUseArea" runat="server" />
<asp:RegularExpressionValidator ID="revUserArea" runat="server" ControlToValidate="txtdlUseArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="使用面积必须是数字！" />
<asp:Label ID="lbldtStartTime" runat="server" />
开工时间 <asp:TextBox ID="txtdtStartTime" runat="server" />
<asp:Label ID="lbldlGreenArea" runat="server" />
绿化面积 <asp:TextBox ID="txtdlGreenArea" runat="server" />
<asp:RegularExpressionValidator ID="revGreenArea" runat="server" ControlToValidate="txtdlGreenArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="绿化面积必须是数字！" />
<asp:Label ID="lbldtFinishTime" runat="server" />
竣工时间 <asp:TextBox ID="txtdtFinishTime" runat="server" />
<asp:Label ID="lbldlHouseAmount" runat="server" />
住宅面积 <asp:TextBox ID="txtdlHouseAmount" runat="server" />
<asp:RegularExpressionValidator ID="revHouseAmount" runat="server" ControlToValidate="txtdlHouseAmount" ValidationExpression="\d+(\.\d+)?" ErrorMessage="住宅面积必须是数字！" />
<asp:Label ID="lblsPlace" runat="server" />
地点 <asp:TextBox ID="txtsPlace" runat="server" />
<asp:Label ID="lbldlPriceExpected" runat="server" />
预期价格 <asp:TextBox ID="txtdlPriceExpected" runat="server" />
<asp:RegularExpressionValidator ID="revPriceExpect" runat="server" ControlToValidate="txtdlPriceExpected" ValidationExpression="\d+(\.\d+)?" ErrorMessage="预期价格必须是数字！" />
<asp:Label ID="lblsDescription" runat="server" />
描述 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:Label ID="lblsPlanePicture" runat="server" />
<asp:Image ID="imgPicture1" runat="server" />
<asp:Button ID="btnUpLoad1" runat="server" Text="上传" />
<asp:Button ID="btnClear1" runat="server" Text="清除" />
<asp:ValidationSummary ID="ValidationSummary1" runat="server" />
<asp:RequiredFieldValidator ID="rfvReginName" runat="server" ControlToValidate="txtsRegionName" ErrorMessage="区域名称不能为空！" />
<asp:RequiredFieldValidator ID="rfvRegionCode" runat="server" ControlToValidate="txtsRegionCode" />
<asp:RangeValidator ID="rgvStarttime" runat="server" ControlToValidate="txtdtStartTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开工时间不是有效的日期！" />
<asp:RangeValidator ID="rgvEndtime" runat="server" ControlToValidate="txtdtFinishTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="竣工时间不是有效的日期！" />
<asp:Label ID="Label2" runat="server" />
<asp:ImageButton ID="ibtUpPic" runat="server" AlternateText="上传" />
<asp:ImageButton ID="ibtCnlPic" runat="server" AlternateText="取消" />
<asp:Panel ID="pnlSelPic" runat="server" />
<asp:TextBox ID="txtPicno" style="display:none" runat="server" />
