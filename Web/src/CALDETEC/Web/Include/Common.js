// The client scripts the CALDETEC pages' code writes calls to (date boxes, code lists, windows, menus, print).
// A view that uses them loads this file in its head.

var sIncludeFolder = document.currentScript ? document.currentScript.src.replace(/[^\/]*$/, "") : "";

function sTwoDigits(n) {
	return (n < 10 ? "0" : "") + n;
}

// new rlCtrl('RegisteredTime', y, m, d): a date box with that date, written where the call stands and posted as
// "txt" + name (the pages read Request.Params["txt" + name]) in the form yyyy-mm-dd.
function rlCtrl(sName, nYear, nMonth, nDay) {
	var sYear = String(nYear);
	while (sYear.length < 4)
		sYear = "0" + sYear;
	var sValue = sYear + "-" + sTwoDigits(nMonth) + "-" + sTwoDigits(nDay);
	document.write('<input type="text" name="txt' + sName + '" id="txt' + sName + '" value="' + sValue + '" size="10" />');
	this.input = document.getElementById("txt" + sName);
}

// The run-time parameters the login page writes to PublicPage/RunTimeParameter.xml, read once per page.
var oParameters = null, arrParameterCalls = null;

function WithParameters(fCall) {
	if (oParameters) {
		fCall(oParameters);
		return;
	}
	if (arrParameterCalls) {
		arrParameterCalls.push(fCall);
		return;
	}
	arrParameterCalls = [fCall];
	var oRequest = new XMLHttpRequest();
	oRequest.open("GET", sIncludeFolder + "../PublicPage/RunTimeParameter.xml");
	oRequest.onload = function () {
		oParameters = oRequest.responseXML || document.implementation.createDocument("", "RunTimeParameter", null);
		var arrCalls = arrParameterCalls;
		for (var i = 0; i < arrCalls.length; i++)
			arrCalls[i](oParameters);
	};
	oRequest.send();
}

function sParameterField(oParameter, sField) {
	var oNode = oParameter.getElementsByTagName(sField)[0];
	return oNode ? oNode.textContent : "";
}

// The codes (nID, caption) of one parameter group.
function arrParameterGroup(oDoc, sGroup) {
	var arrCodes = [];
	var arrNodes = oDoc.getElementsByTagName("Parameter");
	for (var i = 0; i < arrNodes.length; i++)
		if (sParameterField(arrNodes[i], "sParameterName") == sGroup)
			arrCodes.push({ id: sParameterField(arrNodes[i], "nID"), caption: sParameterField(arrNodes[i], "sParameterCaption"), group: sParameterField(arrNodes[i], "sParameterGroup") });
	return arrCodes;
}

// Adds the codes to the list (those it lacks; an empty list first gets "- -" for none) and selects sValue.
function FillList(oList, arrCodes, sValue) {
	if (oList.options.length == 0)
		oList.options.add(new Option("- -", "0"));
	for (var i = 0; i < arrCodes.length; i++) {
		var bHeld = false;
		for (var j = 0; j < oList.options.length; j++)
			if (oList.options[j].value == arrCodes[i].value)
				bHeld = true;
		if (!bHeld)
			oList.options.add(new Option(arrCodes[i].text, arrCodes[i].value));
	}
	for (var k = 0; k < oList.options.length; k++)
		if (oList.options[k].value == String(sValue))
			oList.selectedIndex = k;
}

// SetValue(value, 'ddlMarriage', 'MarriageID'): the list holds the codes of that parameter group, value chosen.
function SetValue(sValue, sListID, sGroup) {
	WithParameters(function (oDoc) {
		var oList = document.getElementById(sListID);
		if (!oList)
			return;
		var arrCodes = arrParameterGroup(oDoc, sGroup);
		FillList(oList, arrCodes.map(function (c) { return { value: c.id, text: c.caption }; }), sValue);
	});
}

// The customer's information source (group InfoComeType) in ddlInfoComeType; choosing one offers its media.
function loadInfoCome(sType) {
	SetValue(sType, "ddlInfoComeType", "InfoComeType");
	var oList = document.getElementById("ddlInfoComeType");
	if (oList)
		oList.onchange = function () { GetCognizeMedia(oList.value, ""); };
}

// The media (group CognizeMedia, those of the source sType or of none) in ddlCognizeMedia, posted by their name;
// sMedia chosen.
function GetCognizeMedia(sType, sMedia) {
	WithParameters(function (oDoc) {
		var oList = document.getElementById("ddlCognizeMedia");
		if (!oList)
			return;
		for (var i = oList.options.length - 1; i >= 0; i--)
			if (oList.options[i].value != "-1")
				oList.remove(i);
		var arrCodes = arrParameterGroup(oDoc, "CognizeMedia").filter(function (c) { return c.group == "" || c.group == String(sType); });
		FillList(oList, arrCodes.map(function (c) { return { value: c.caption, text: c.caption }; }), sMedia);
	});
}

// The customer analysis query's lists (Toolkit/CheckData): the codes of their parameter group are loaded when the
// pointer first comes over the list; the list posts its own choice.
function beginloadXML(sListID, sGroup) {
	var oList = document.getElementById(sListID);
	if (oList && !oList.bLoaded) {
		oList.bLoaded = true;
		SetValue(oList.value, sListID, sGroup);
	}
}

// The lists' onchange: the page reads the chosen code from the posted list itself (Request.Params), so there is
// nothing to keep on the client.
function GetValue(nIndex, sListID) {
}

// The date box beside its ".." button: the date typed in the dialog (yyyy-mm-dd) goes into the box.
function fPopUpCalendarDlg(oBox) {
	var sDate = window.prompt("yyyy-mm-dd", oBox.value);
	if (sDate !== null)
		oBox.value = sDate;
}

// A page scrolled down to the part its code names.
function ScrollPage(nTop) {
	window.scrollTo(0, nTop);
}

// PopWindow(url, width, height[, field]): the page in a window of its own; what it hands back with SetReturnValue
// goes into the field of that id.
var sPopReturnField = null;

function PopWindow(sUrl, nWidth, nHeight, sReturnField) {
	sPopReturnField = sReturnField || null;
	window.open(sUrl, "_blank", "width=" + nWidth + ",height=" + nHeight + ",resizable=yes,scrollbars=yes");
}

function SetReturnValue(sValue) {
	var oOpener = window.top.opener;
	if (oOpener && oOpener.sPopReturnField) {
		var oField = oOpener.document.getElementById(oOpener.sPopReturnField);
		if (oField)
			oField.value = sValue;
	}
	window.top.close();
}

// The menu shown while the pointer is over its button or itself.
function DisplayMemu(oMenu) {
	oMenu.style.display = "";
	oMenu.style.visibility = "visible";
}

function CloseMenu(oMenu) {
	oMenu.style.visibility = "hidden";
}

function printdoc() {
	window.print();
}

// The pickers PublicPage/County.ascx (province, city, county and region from China.xml) and
// PublicPage/ProjectSelect.ascx (project, region and building from PublicPage/<company>/Project.xml), their ids
// prefixed with sPage: each level's list filled from the file, its choice kept in its box (txtProvince, txtCity,
// txtCounty, txtRegion; txtProject, txtBuildingRegions, txtBuildings; 0 for none). Positions are 1-based, 0 is "- -".
var oPickerDocs = {};

function LoadPicker(sPath, sPage, sFirstList, sCode, sName, fLoaded) {
	oPickerDocs[sPage] = { doc: null, calls: [] };
	var oRequest = new XMLHttpRequest();
	oRequest.open("GET", sPath);
	oRequest.onload = function () {
		var oEntry = oPickerDocs[sPage];
		oEntry.doc = oRequest.responseXML;
		FillArea(sPage, sFirstList, oEntry.doc ? oEntry.doc.documentElement.children : [], sCode, sName);
		if (fLoaded)
			fLoaded();
		for (var i = 0; i < oEntry.calls.length; i++)
			oEntry.calls[i](oEntry.doc);
	};
	oRequest.send();
}

function loadXML(sPath, sPage) {
	LoadPicker(sPath, sPage, "ddlProvince", "Code", "Name");
}

function WithPicker(sPage, fCall) {
	var oEntry = oPickerDocs[sPage];
	if (!oEntry)
		return;
	if (oEntry.doc)
		fCall(oEntry.doc);
	else
		oEntry.calls.push(fCall);
}

function FillArea(sPage, sList, arrNodes, sCode, sName) {
	var oList = document.getElementById(sPage + sList);
	if (!oList)
		return;
	oList.options.length = 0;
	oList.options.add(new Option("- -", "0"));
	for (var i = 0; i < arrNodes.length; i++)
		oList.options.add(new Option(arrNodes[i].getAttribute(sName), arrNodes[i].getAttribute(sCode)));
}

function KeepArea(sPage, sBox, sList) {
	var oBox = document.getElementById(sPage + sBox), oList = document.getElementById(sPage + sList);
	if (oBox)
		oBox.value = oList && oList.selectedIndex > 0 ? oList.value : "0";
}

function AreaNode(oDoc, nFirst, nSecond, nThird) {
	var oNode = oDoc.documentElement;
	var arrPositions = [nFirst, nSecond, nThird];
	for (var i = 0; i < arrPositions.length && oNode; i++) {
		if (arrPositions[i] === undefined)
			break;
		oNode = arrPositions[i] > 0 ? oNode.children[arrPositions[i] - 1] : null;
	}
	return oNode;
}

function setCity(nProvince, sPage) {
	WithPicker(sPage, function (oDoc) {
		var oNode = AreaNode(oDoc, nProvince);
		FillArea(sPage, "ddlCity", oNode ? oNode.children : [], "CityCode", "CityName");
		FillArea(sPage, "ddlCounty", [], "", "");
		FillArea(sPage, "ddlRegion", [], "", "");
		KeepArea(sPage, "txtProvince", "ddlProvince");
		KeepArea(sPage, "txtCity", "ddlCity");
		KeepArea(sPage, "txtCounty", "ddlCounty");
		KeepArea(sPage, "txtRegion", "ddlRegion");
	});
}

function setCounty(nProvince, nCity, sPage) {
	WithPicker(sPage, function (oDoc) {
		var oNode = AreaNode(oDoc, nProvince, nCity);
		FillArea(sPage, "ddlCounty", oNode ? oNode.children : [], "CountyCode", "CountyName");
		FillArea(sPage, "ddlRegion", [], "", "");
		KeepArea(sPage, "txtCity", "ddlCity");
		KeepArea(sPage, "txtCounty", "ddlCounty");
		KeepArea(sPage, "txtRegion", "ddlRegion");
	});
}

function setRegion(nProvince, nCity, nCounty, sPage) {
	WithPicker(sPage, function (oDoc) {
		var oNode = AreaNode(oDoc, nProvince, nCity, nCounty);
		FillArea(sPage, "ddlRegion", oNode ? oNode.children : [], "RegionCode", "RegionName");
		KeepArea(sPage, "txtCounty", "ddlCounty");
		KeepArea(sPage, "txtRegion", "ddlRegion");
	});
}

function ChangeRegion(sValue, sPage) {
	WithPicker(sPage, function () {
		var oBox = document.getElementById(sPage + "txtRegion");
		if (oBox)
			oBox.value = sValue;
	});
}

function ShowArea(sPage, sList, sBox, nPosition) {
	WithPicker(sPage, function () {
		var oList = document.getElementById(sPage + sList);
		if (oList && nPosition < oList.options.length)
			oList.selectedIndex = nPosition;
		KeepArea(sPage, sBox, sList);
	});
}

function ShowProvince(nPosition, sPage) { ShowArea(sPage, "ddlProvince", "txtProvince", nPosition); }
function ShowCity(nPosition, sPage) { ShowArea(sPage, "ddlCity", "txtCity", nPosition); }
function ShowCounty(nPosition, sPage) { ShowArea(sPage, "ddlCounty", "txtCounty", nPosition); }
function ShowRegion(nPosition, sPage) { ShowArea(sPage, "ddlRegion", "txtRegion", nPosition); }

function loadProjectXML(sPage, sPath) {
	LoadPicker(sPath, sPage, "ddlProject", "ProjectID", "ProjectName");
}

// A user who works in one project: the list starts on it (nIndex is its Index in the file).
function loadWithProjectXML(sPage, sPath, nIndex) {
	LoadPicker(sPath, sPage, "ddlProject", "ProjectID", "ProjectName", function () {
		ShowArea(sPage, "ddlProject", "txtProject", parseInt(nIndex, 10) + 1);
	});
}

function setBuildingRegions(nProject, sPage) {
	WithPicker(sPage, function (oDoc) {
		var oNode = AreaNode(oDoc, nProject);
		FillArea(sPage, "ddlBuildingRegions", oNode ? oNode.children : [], "RegionID", "RegionName");
		FillArea(sPage, "ddlBuildings", [], "", "");
		KeepArea(sPage, "txtProject", "ddlProject");
		KeepArea(sPage, "txtBuildingRegions", "ddlBuildingRegions");
		KeepArea(sPage, "txtBuildings", "ddlBuildings");
		var oList = document.getElementById(sPage + "ddlProject"), oName = document.getElementById(sPage + "txtName");
		if (oList && oName && oList.selectedIndex > 0)
			oName.value = oList.options[oList.selectedIndex].text;
	});
}

function setBuildings(nProject, nRegion, sPage) {
	WithPicker(sPage, function (oDoc) {
		var oNode = AreaNode(oDoc, nProject, nRegion);
		FillArea(sPage, "ddlBuildings", oNode ? oNode.children : [], "BuildingID", "BuildingName");
		KeepArea(sPage, "txtBuildingRegions", "ddlBuildingRegions");
		KeepArea(sPage, "txtBuildings", "ddlBuildings");
	});
}

function ChangeBuildings(sValue, sPage) {
	WithPicker(sPage, function () {
		var oBox = document.getElementById(sPage + "txtBuildings");
		if (oBox)
			oBox.value = sValue;
	});
}

function ShowProject(nPosition, sPage) { ShowArea(sPage, "ddlProject", "txtProject", nPosition); }
function ShowBuildingRegions(nPosition, sPage) { ShowArea(sPage, "ddlBuildingRegions", "txtBuildingRegions", nPosition); }
function ShowBuildings(nPosition, sPage) { ShowArea(sPage, "ddlBuildings", "txtBuildings", nPosition); }

// The calls a page's code leaves in its txtScript box (and a picker in its txtscript) run once the page has
// loaded, each on its own.
window.addEventListener("load", function () {
	var arrBoxes = document.querySelectorAll("input");
	for (var i = 0; i < arrBoxes.length; i++)
		if (/(^|_)txtscript$/i.test(arrBoxes[i].id) && arrBoxes[i].value)
			window.setTimeout(arrBoxes[i].value, 0);
});
