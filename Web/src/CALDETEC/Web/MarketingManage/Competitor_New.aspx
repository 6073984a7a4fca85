<%@ Page Language="C#" AutoEventWireup="false" ClassName="Competitor_New_aspx" Inherits="CALDETEC.Web.MarketingManage.Competitor_New" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc1" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc2" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:Image ID="Image3" runat="server" />
楼盘名称 <asp:TextBox ID="txtObjectName" runat="server" />
联系方式 <asp:TextBox ID="txtTelephone" runat="server" />
项目销售状态 <asp:DropDownList ID="ddlSaleType" runat="server"><asp:ListItem Value="1">期房</asp:ListItem><asp:ListItem Value="2">现房</asp:ListItem></asp:DropDownList>
地点 <asp:TextBox ID="txtLocation" runat="server" />
物业用途 <asp:TextBox ID="txtHouseUse" runat="server" />
开发商 <asp:TextBox ID="txtDeveloper" runat="server" />
规划设计 <asp:TextBox ID="txtPlaner" runat="server" />
建筑设计 <asp:TextBox ID="txtDesigner" runat="server" />
承建公司 <asp:TextBox ID="txtBuilder" runat="server" />
监理公司 <asp:TextBox ID="txtSurveillanceCompany" runat="server" />
物业管理 <asp:TextBox ID="txtHouseManage" runat="server" />
行业主管 <asp:TextBox ID="txtIndustryCharge" runat="server" />
客户来源分析 <asp:TextBox ID="txtCustomerSource" runat="server" />
销售形式分析 <asp:TextBox ID="txtSaleAnalyse" runat="server" />
项目评价 <asp:TextBox ID="txtProjectScore" runat="server" />
调查总结 <asp:TextBox ID="txtInvestigateResult" runat="server" />
调查人 <asp:TextBox ID="txtInvestigater" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Image ID="Image2" runat="server" />
<asp:Image ID="Image4" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:Image ID="Image6" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:Image ID="Image8" runat="server" />
调查时间 <asp:TextBox ID="txtInvestigateDate" runat="server" />
自然环境 <asp:TextBox ID="txtNatureCondition" runat="server" />
交通 <asp:TextBox ID="txtraffic" runat="server" />
教育 <asp:TextBox ID="txtEducation" runat="server" />
商业 <asp:TextBox ID="txtCommerce" runat="server" />
建筑面积 <asp:TextBox ID="txtBuildArea" runat="server" />
总面积 <asp:TextBox ID="txtTotalArea" runat="server" />
总户数 <asp:TextBox ID="txtHouseCount" runat="server" />
绿化率 <asp:TextBox ID="txtVirescenceRate" runat="server" />
容积率 <asp:TextBox ID="txtCapacityRate" runat="server" />
建筑布局 <asp:TextBox ID="txtBulidLayout" runat="server" />
建筑年代 <asp:TextBox ID="txtBulidPeriod" runat="server" />
建筑规模 <asp:TextBox ID="txtBulidSize" runat="server" />
建筑类别 <asp:TextBox ID="txtBulidType" runat="server" />
建筑结构 <asp:TextBox ID="txtBulidStructure" runat="server" />
会所面积 <asp:TextBox ID="txtClubArea" runat="server" />
会所功能 <asp:TextBox ID="txtClubFunction" runat="server" />
会所管理方式 <asp:TextBox ID="txtClubManageType" runat="server" />
车位配置比例 <asp:TextBox ID="txtParkingRate" runat="server" />
车位价格 <asp:TextBox ID="txtParkingPrice" runat="server" />
其他服务设施 <asp:TextBox ID="txtOtherEquipment" runat="server" />
项目周边商业环境描述 <asp:TextBox ID="txtAroundDescription" runat="server" />
户型布局 <asp:TextBox ID="txtHouseTypeLayout" runat="server" />
房型 <asp:TextBox ID="txtHouseType" runat="server" />
户型面积 <asp:TextBox ID="txtHouseArea" runat="server" />
朝向 <asp:TextBox ID="txtHouseFace" runat="server" />
套数及比例 <asp:TextBox ID="txtHouseCountAndRate" runat="server" />
单价 <asp:TextBox ID="txtHouseUnitPrice" runat="server" />
楼层差价 <asp:TextBox ID="txtFloorPriceDfference" runat="server" />
总价差 <asp:TextBox ID="txtTotalPriceDfference" runat="server" />
销售情况 <asp:TextBox ID="txtSaleCondition" runat="server" />
户型评价 <asp:TextBox ID="txtHouseTypeScore" runat="server" />
整体特点 <asp:TextBox ID="txtWholeSpecialty" runat="server" />
外立面装修 <asp:TextBox ID="txtOutsideFitment" runat="server" />
公共部位装修 <asp:TextBox ID="txtCommonFitment" runat="server" />
室内装修 <asp:TextBox ID="txtInsideFitment" runat="server" />
供热方式 <asp:TextBox ID="txtHeatingType" runat="server" />
供冷方式 <asp:TextBox ID="txtCoolType" runat="server" />
生活热水 <asp:TextBox ID="txtHotwater" runat="server" />
直饮水 <asp:TextBox ID="txtDrinkingwater" runat="server" />
电视 <asp:TextBox ID="txtTVType" runat="server" />
通信系统 <asp:TextBox ID="txtCommunicationType" runat="server" />
智能化 <asp:TextBox ID="txtIntelligentize" runat="server" />
其他设备 <asp:TextBox ID="txtOtherDivice" runat="server" />
预售证 <asp:TextBox ID="txtCertificateCondition" runat="server" />
现售证 <asp:TextBox ID="txtSalingCondition" runat="server" />
开盘时间与房号 <asp:TextBox ID="txtSaleTime" runat="server" />
最近开盘价格 <asp:TextBox ID="txtSalePrice" runat="server" />
开盘时间 <asp:TextBox ID="txtBeginSaleDate" runat="server" />
开盘价格 <asp:TextBox ID="txtBeginSalePrice" runat="server" />
开盘价格数据来源及价格策略 <asp:TextBox ID="txtBeginSalePolicy" runat="server" />
当前价格 <asp:TextBox ID="txtCurrentSalePrice" runat="server" />
销售进度表 <asp:TextBox ID="txtSaleSchedule" runat="server" />
按揭成数 <asp:TextBox ID="txtMortgageCondition" runat="server" />
折扣 <asp:TextBox ID="txtDiscount" runat="server" />
价格构成 <asp:TextBox ID="txtPriceAnalyse" runat="server" />
广告 <asp:TextBox ID="txtAdCondition" runat="server" />
售楼处 <asp:TextBox ID="txtSalePlace" runat="server" />
样板间 <asp:TextBox ID="txtTempletCondition" runat="server" />
视觉形象 <asp:TextBox ID="txtVisualCondition" runat="server" />
促销活动 <asp:TextBox ID="txtSalesPromotion" runat="server" />
其他销售情况 <asp:TextBox ID="txtOtherSaleCondition" runat="server" />
<asp:Panel ID="pnl" runat="server" />
<uc1:County ID="UCCounty" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnObjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<uc2:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
