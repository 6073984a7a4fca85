-- Admissions5: the rows without which nobody can act. SQL Server (T-SQL).

-- The first administrator (password admin; UserManager/UseEdit change it), of every college
-- (ssyx empty), in the group 01 that holds every module.
INSERT INTO sys_user (userid, username, passwd, ssyx, role, status) VALUES ('admin', N'系统管理员', 'admin', '', '', '0');
INSERT INTO t_comm_usergroup (groupcode, groupdesc) VALUES ('01', N'系统管理员');
INSERT INTO t_comm_useringroup (userid, groupcode) VALUES ('admin', '01');
GO

-- The modules: one per area (level 1) and its screens (level 2, filename relative to Web/, where the
-- staff login lists the modules of the user's groups).
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('10', N'系统设置', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1001', N'用户管理', 2, '10', 'SystemManage/UserManager.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1002', N'用户组', 2, '10', 'SystemManage/UserGroupList.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1003', N'本校招生设置', 2, '10', 'SystemManage/UnitInfoPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1004', N'硕士专业', 2, '10', 'SystemManage/MajorManagePage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1005', N'博士专业', 2, '10', 'SystemManage/MajorManagePage2.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1006', N'硕士院系', 2, '10', 'SystemManage/dmwh_yx.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1007', N'博士院系', 2, '10', 'SystemManage/dmwh_yx_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1008', N'报名点', 2, '10', 'SystemManage/RegistrationPointPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1009', N'年度初始化', 2, '10', 'SystemManage/systeminit.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('20', N'报名管理', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('2001', N'硕士报名录入', 2, '20', 'Enrollment/bmgladd_ss.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('2002', N'博士报名管理', 2, '20', 'Enrollment/bmgl_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('2003', N'硕士考试时间', 2, '20', 'Enrollment/kssjsz_ss.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('2004', N'博士考试时间', 2, '20', 'Enrollment/kssjsz_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('2005', N'报名点统计', 2, '20', 'Enrollment/RegistrationStatsPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('30', N'网上报名审核', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('3001', N'网报数据审核', 2, '30', 'Bswb/wbsjsh.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('3002', N'报名材料与报名费', 2, '30', 'Bswb/ApplicantRegistrationPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('40', N'招生目录与科目', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('4001', N'硕士考试科目', 2, '40', 'Admissions2/SubjectPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('4002', N'博士考试科目', 2, '40', 'Admissions2/SubjectCodePage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('4003', N'复试科目', 2, '40', 'Admissions2/RetestSubjectPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('4004', N'硕士招生目录', 2, '40', 'Admissions2/zsml_ss.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('4005', N'博士招生目录', 2, '40', 'Admissions2/zsml_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('50', N'考场与名册', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('5001', N'考场安排', 2, '50', 'Admissions3/ExamRoomAssignmentPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('5002', N'监考安排', 2, '50', 'Admissions3/InvigilatorAssignmentPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('5003', N'报名点统计', 2, '50', 'Admissions3/RegistrationListPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('5004', N'复试名册', 2, '50', 'Admissions3/RetestRosterPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('60', N'成绩管理', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6001', N'成绩录入', 2, '60', 'Scores/ScoreEntryPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6002', N'成绩导入', 2, '60', 'Scores/ScoreImportPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6003', N'成绩修改', 2, '60', 'Scores/ScoreEditPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6004', N'成绩查询', 2, '60', 'Scores/ScoreListPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6005', N'成绩分布', 2, '60', 'Scores/ScoreDistributionPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('70', N'复试管理', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7001', N'复试分数线', 2, '70', 'Retest/RetestLinePage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7002', N'硕士复试名单', 2, '70', 'Retest/Fsmdqd_ss.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7003', N'博士复试名单', 2, '70', 'Retest/fsmdqd_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7004', N'复试通知', 2, '70', 'Retest/RetestNoticePage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7005', N'复试成绩录入', 2, '70', 'Retest/jscjlr_ss.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('80', N'录取管理', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('8001', N'硕士拟录取', 2, '80', 'Admissions/AdmissionManagementPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('8002', N'博士拟录取', 2, '80', 'Admissions/nlqgl_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('8003', N'录取名单', 2, '80', 'Admissions/AdmissionListPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('8004', N'博士录取审批', 2, '80', 'Admissions/AdmissionReviewPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('90', N'推免生管理', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('9001', N'申请审核', 2, '90', 'Tmsgl/ApplicationReviewPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('9002', N'面试通知', 2, '90', 'Tmsgl/PublishInterviewPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('9003', N'拟录取', 2, '90', 'Tmsgl/tmsnlqgl.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('95', N'通知公告', 1, '0', NULL, NULL, NULL, 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('9501', N'发布通知', 2, '95', 'tzgg/tzgg_add.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1010', N'导师', 2, '10', 'SystemManage/TutorInfoPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1011', N'博士导师', 2, '10', 'SystemManage/dmwh_dsxx_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('1012', N'学科门类', 2, '10', 'SystemManage/dmwh_Ml.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('2006', N'博士准考证号', 2, '20', 'Enrollment/UndergraduateTicketArrangementPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('4006', N'博士院系招生信息', 2, '40', 'Admissions2/DoctoralDepartmentPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6006', N'硕士成绩一次录入', 2, '60', 'Scores/cscjlrtmp1_ss.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6007', N'硕士成绩校验转入', 2, '60', 'Scores/ScoreTransferPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6008', N'博士成绩一次录入', 2, '60', 'Scores/cscjlrtmp1_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6009', N'博士成绩二次录入', 2, '60', 'Scores/cscjlrtmp2_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('6010', N'博士成绩校验转入', 2, '60', 'Scores/ScoreReviewPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7006', N'校复试线', 2, '70', 'Retest/RetestStandardPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7007', N'博士复试线', 2, '70', 'Retest/XxfsbzkSettingsPage.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('7008', N'博士复试成绩录入', 2, '70', 'Retest/Fscjlr_bs.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_module (modulecode, moduledesc, levelid, toplevelid, filename, imagename, target, state, visible) VALUES ('8005', N'硕士录取审批', 2, '80', 'Admissions/AdmissionReviewPage2.aspx', NULL, '_blank', 0, '1');
INSERT INTO t_comm_groupmodule (groupcode, modulecode) SELECT '01', modulecode FROM t_comm_module;
GO

-- The current year of the school's admissions (UnitInfoPage keeps the rest of the row, which its save
-- finds by the school's code, empty until then) and the
-- current term of the doctoral online registration, open through the year, its intake in autumn (the code's seasons
-- are 1 spring and 2 autumn: the lists of GraduateAdmissionPage and dylqspb_bs, the print dynlqmd_print_bs).
INSERT INTO zs_dwxx (dwdm, zsnd) VALUES ('', CONVERT(varchar(4), YEAR(GETDATE())));
INSERT INTO zs_bszsbmsz (currentxq, zsnd, rxjj, wbksrq, wbjzrq)
	VALUES ('1', CONVERT(varchar(4), YEAR(GETDATE())), '2',
		CONVERT(datetime, CONVERT(varchar(4), YEAR(GETDATE())) + '0101', 112), CONVERT(datetime, CONVERT(varchar(4), YEAR(GETDATE())) + '-12-31 23:59:59', 120));
GO

-- National code lists the forms choose from (no screen keeps them): ID types, ethnic groups (GB 3304), political status (GB/T 4762).
INSERT INTO dm_zjlxm (zjlxm, zjlx) VALUES ('01', N'居民身份证');
INSERT INTO dm_zjlxm (zjlxm, zjlx) VALUES ('02', N'军官证');
INSERT INTO dm_zjlxm (zjlxm, zjlx) VALUES ('03', N'港澳台居民身份证');
INSERT INTO dm_zjlxm (zjlxm, zjlx) VALUES ('04', N'护照');
INSERT INTO dm_mz (mzm, mz) VALUES ('01', N'汉族');
INSERT INTO dm_mz (mzm, mz) VALUES ('02', N'蒙古族');
INSERT INTO dm_mz (mzm, mz) VALUES ('03', N'回族');
INSERT INTO dm_mz (mzm, mz) VALUES ('04', N'藏族');
INSERT INTO dm_mz (mzm, mz) VALUES ('05', N'维吾尔族');
INSERT INTO dm_mz (mzm, mz) VALUES ('06', N'苗族');
INSERT INTO dm_mz (mzm, mz) VALUES ('07', N'彝族');
INSERT INTO dm_mz (mzm, mz) VALUES ('08', N'壮族');
INSERT INTO dm_mz (mzm, mz) VALUES ('09', N'布依族');
INSERT INTO dm_mz (mzm, mz) VALUES ('10', N'朝鲜族');
INSERT INTO dm_mz (mzm, mz) VALUES ('11', N'满族');
INSERT INTO dm_mz (mzm, mz) VALUES ('12', N'侗族');
INSERT INTO dm_mz (mzm, mz) VALUES ('13', N'瑶族');
INSERT INTO dm_mz (mzm, mz) VALUES ('14', N'白族');
INSERT INTO dm_mz (mzm, mz) VALUES ('15', N'土家族');
INSERT INTO dm_mz (mzm, mz) VALUES ('16', N'哈尼族');
INSERT INTO dm_mz (mzm, mz) VALUES ('17', N'哈萨克族');
INSERT INTO dm_mz (mzm, mz) VALUES ('18', N'傣族');
INSERT INTO dm_mz (mzm, mz) VALUES ('19', N'黎族');
INSERT INTO dm_mz (mzm, mz) VALUES ('20', N'傈僳族');
INSERT INTO dm_mz (mzm, mz) VALUES ('21', N'佤族');
INSERT INTO dm_mz (mzm, mz) VALUES ('22', N'畲族');
INSERT INTO dm_mz (mzm, mz) VALUES ('23', N'高山族');
INSERT INTO dm_mz (mzm, mz) VALUES ('24', N'拉祜族');
INSERT INTO dm_mz (mzm, mz) VALUES ('25', N'水族');
INSERT INTO dm_mz (mzm, mz) VALUES ('26', N'东乡族');
INSERT INTO dm_mz (mzm, mz) VALUES ('27', N'纳西族');
INSERT INTO dm_mz (mzm, mz) VALUES ('28', N'景颇族');
INSERT INTO dm_mz (mzm, mz) VALUES ('29', N'柯尔克孜族');
INSERT INTO dm_mz (mzm, mz) VALUES ('30', N'土族');
INSERT INTO dm_mz (mzm, mz) VALUES ('31', N'达斡尔族');
INSERT INTO dm_mz (mzm, mz) VALUES ('32', N'仫佬族');
INSERT INTO dm_mz (mzm, mz) VALUES ('33', N'羌族');
INSERT INTO dm_mz (mzm, mz) VALUES ('34', N'布朗族');
INSERT INTO dm_mz (mzm, mz) VALUES ('35', N'撒拉族');
INSERT INTO dm_mz (mzm, mz) VALUES ('36', N'毛南族');
INSERT INTO dm_mz (mzm, mz) VALUES ('37', N'仡佬族');
INSERT INTO dm_mz (mzm, mz) VALUES ('38', N'锡伯族');
INSERT INTO dm_mz (mzm, mz) VALUES ('39', N'阿昌族');
INSERT INTO dm_mz (mzm, mz) VALUES ('40', N'普米族');
INSERT INTO dm_mz (mzm, mz) VALUES ('41', N'塔吉克族');
INSERT INTO dm_mz (mzm, mz) VALUES ('42', N'怒族');
INSERT INTO dm_mz (mzm, mz) VALUES ('43', N'乌孜别克族');
INSERT INTO dm_mz (mzm, mz) VALUES ('44', N'俄罗斯族');
INSERT INTO dm_mz (mzm, mz) VALUES ('45', N'鄂温克族');
INSERT INTO dm_mz (mzm, mz) VALUES ('46', N'德昂族');
INSERT INTO dm_mz (mzm, mz) VALUES ('47', N'保安族');
INSERT INTO dm_mz (mzm, mz) VALUES ('48', N'裕固族');
INSERT INTO dm_mz (mzm, mz) VALUES ('49', N'京族');
INSERT INTO dm_mz (mzm, mz) VALUES ('50', N'塔塔尔族');
INSERT INTO dm_mz (mzm, mz) VALUES ('51', N'独龙族');
INSERT INTO dm_mz (mzm, mz) VALUES ('52', N'鄂伦春族');
INSERT INTO dm_mz (mzm, mz) VALUES ('53', N'赫哲族');
INSERT INTO dm_mz (mzm, mz) VALUES ('54', N'门巴族');
INSERT INTO dm_mz (mzm, mz) VALUES ('55', N'珞巴族');
INSERT INTO dm_mz (mzm, mz) VALUES ('56', N'基诺族');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('01', N'中共党员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('02', N'中共预备党员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('03', N'共青团员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('04', N'民革会员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('05', N'民盟盟员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('06', N'民建会员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('07', N'民进会员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('08', N'农工党党员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('09', N'致公党党员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('10', N'九三学社社员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('11', N'台盟盟员');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('12', N'无党派民主人士');
INSERT INTO dm_zzmm (zzmmm, zzmm) VALUES ('13', N'群众');
GO

-- The applicants' source (考生来源), masters and doctoral (the pages compare two-digit codes).
INSERT INTO dm_ksly (kslym, ksly) VALUES ('11', N'应届本科毕业生');
INSERT INTO dm_ksly (kslym, ksly) VALUES ('12', N'科学研究人员');
INSERT INTO dm_ksly (kslym, ksly) VALUES ('13', N'高校教师');
INSERT INTO dm_ksly (kslym, ksly) VALUES ('14', N'中等学校教师');
INSERT INTO dm_ksly (kslym, ksly) VALUES ('15', N'其他在职人员');
INSERT INTO dm_ksly (kslym, ksly) VALUES ('16', N'其他人员');
INSERT INTO dm_ksly_bs (kslym, ksly) VALUES ('11', N'应届硕士毕业生');
INSERT INTO dm_ksly_bs (kslym, ksly) VALUES ('12', N'科学研究人员');
INSERT INTO dm_ksly_bs (kslym, ksly) VALUES ('13', N'高校教师');
INSERT INTO dm_ksly_bs (kslym, ksly) VALUES ('14', N'中等学校教师');
INSERT INTO dm_ksly_bs (kslym, ksly) VALUES ('15', N'其他在职人员');
INSERT INTO dm_ksly_bs (kslym, ksly) VALUES ('16', N'其他人员');
-- The last education and degree (最后学历, 最后学位).
INSERT INTO dm_zhxl (xlm, xl) VALUES ('1', N'研究生');
INSERT INTO dm_zhxl (xlm, xl) VALUES ('2', N'本科');
INSERT INTO dm_zhxl (xlm, xl) VALUES ('3', N'高职高专');
INSERT INTO dm_zhxl (xlm, xl) VALUES ('4', N'其他');
INSERT INTO dm_zhxl_bs (xlm, xl) VALUES ('1', N'研究生');
INSERT INTO dm_zhxl_bs (xlm, xl) VALUES ('2', N'本科');
INSERT INTO dm_zhxl_bs (xlm, xl) VALUES ('3', N'高职高专');
INSERT INTO dm_zhxl_bs (xlm, xl) VALUES ('4', N'其他');
INSERT INTO dm_zhxw (xwm, xw) VALUES ('1', N'博士');
INSERT INTO dm_zhxw (xwm, xw) VALUES ('2', N'硕士');
INSERT INTO dm_zhxw (xwm, xw) VALUES ('3', N'学士');
INSERT INTO dm_zhxw (xwm, xw) VALUES ('4', N'无');
-- How the last education and the master's degree were taken, the kind of the applicant's unit.
INSERT INTO dm_bkxxxs_ss (dm, dmmc) VALUES ('1', N'普通全日制');
INSERT INTO dm_bkxxxs_ss (dm, dmmc) VALUES ('2', N'成人教育');
INSERT INTO dm_bkxxxs_ss (dm, dmmc) VALUES ('3', N'自学考试');
INSERT INTO dm_bkxxxs_ss (dm, dmmc) VALUES ('4', N'网络教育');
INSERT INTO dm_bkxxxs_ss (dm, dmmc) VALUES ('5', N'获境外学历');
INSERT INTO dm_bkxxxs_bs (dm, dmmc) VALUES ('1', N'普通全日制');
INSERT INTO dm_bkxxxs_bs (dm, dmmc) VALUES ('2', N'成人教育');
INSERT INTO dm_bkxxxs_bs (dm, dmmc) VALUES ('3', N'自学考试');
INSERT INTO dm_bkxxxs_bs (dm, dmmc) VALUES ('4', N'网络教育');
INSERT INTO dm_bkxxxs_bs (dm, dmmc) VALUES ('5', N'获境外学历');
INSERT INTO dm_xwfs_bs (xwfsm, xwfs) VALUES ('1', N'全日制研究生');
INSERT INTO dm_xwfs_bs (xwfsm, xwfs) VALUES ('2', N'在职攻读');
INSERT INTO dm_xwfs_bs (xwfsm, xwfs) VALUES ('3', N'同等学力申请');
INSERT INTO dm_dwxz_bs (dwxzm, dwxz) VALUES ('1', N'高等学校');
INSERT INTO dm_dwxz_bs (dwxzm, dwxz) VALUES ('2', N'科研单位');
INSERT INTO dm_dwxz_bs (dwxzm, dwxz) VALUES ('3', N'中初教单位');
INSERT INTO dm_dwxz_bs (dwxzm, dwxz) VALUES ('4', N'国家机关');
INSERT INTO dm_dwxz_bs (dwxzm, dwxz) VALUES ('5', N'企业');
INSERT INTO dm_dwxz_bs (dwxzm, dwxz) VALUES ('6', N'其他');
-- The exam types the pages name: 21 the national exam (whose lines RetestStandardPage checks), 22
-- exempt (listed as 免研生), 23 the school's own (masters); 11 ordinary, 12 master-doctor, 13 early
-- doctoral (doctoral). Serving soldiers as the pages show them.
INSERT INTO dm_ksfs (ksfsm, ksfs) VALUES ('21', N'全国统考');
INSERT INTO dm_ksfs (ksfsm, ksfs) VALUES ('22', N'推荐免试');
INSERT INTO dm_ksfs (ksfsm, ksfs) VALUES ('23', N'单独考试');
INSERT INTO dm_ksfs_bs (dm, dmmc) VALUES ('11', N'普通招考');
INSERT INTO dm_ksfs_bs (dm, dmmc) VALUES ('12', N'硕博连读');
INSERT INTO dm_ksfs_bs (dm, dmmc) VALUES ('13', N'提前攻博');
INSERT INTO dm_xyjr (xyjrdm, xyjrmc) VALUES ('0', N'否');
INSERT INTO dm_xyjr (xyjrdm, xyjrmc) VALUES ('1', N'军队在职干部');
INSERT INTO dm_xyjr (xyjrdm, xyjrmc) VALUES ('2', N'军校学员');
-- The doctoral registration categories and the special programme the registration form checks:
-- 12 directed (定向) and 21 commissioned (委培), the only ones programme 4 takes.
INSERT INTO dm_bklbm_bs (bklbm, bklb) VALUES ('11', N'非定向');
INSERT INTO dm_bklbm_bs (bklbm, bklb) VALUES ('12', N'定向');
INSERT INTO dm_bklbm_bs (bklbm, bklb) VALUES ('21', N'委培');
INSERT INTO dm_bklbm_bs (bklbm, bklb) VALUES ('24', N'自筹');
INSERT INTO dm_zxjh (zxjhm, zxjh) VALUES ('4', N'少数民族骨干计划');
GO

-- The categories of the retest lines (RetestStandardPage: 01 the school's line; XxfsbzkSettingsPage:
-- 05 the doctoral line), the admission categories the admission screens check (11 non-directed, 12
-- directed, 23 commissioned, 24 self-financed; the masters' registration categories the same) and the
-- scholarship grades they choose from (05 special, 01 to 03 first to third, the codes ScholarshipAwardPage
-- counts).
INSERT INTO dm_hxlb (hxlbdm, hxmc) VALUES ('01', N'校复试线');
INSERT INTO dm_hxlb (hxlbdm, hxmc) VALUES ('05', N'博士复试线');
INSERT INTO dm_lqlb (lqlbm, lqlbmc) VALUES ('11', N'非定向');
INSERT INTO dm_lqlb (lqlbm, lqlbmc) VALUES ('12', N'定向');
INSERT INTO dm_lqlb (lqlbm, lqlbmc) VALUES ('23', N'委培');
INSERT INTO dm_lqlb (lqlbm, lqlbmc) VALUES ('24', N'自筹');
-- The proposed admission's state (AdmissionListPage2: 1 yes, 2 no, as its lists show them).
INSERT INTO lqzt (dm, dmmc) VALUES ('1', N'是');
INSERT INTO lqzt (dm, dmmc) VALUES ('2', N'否');
-- The applicants' functions SystemManage/ExamAccessSettingsPage opens and closes (lb 2, xh 1 to 6, the names its
-- list gives them), closed until it opens them (AdmissionQueryPage reads xh 5).
INSERT INTO zs_ss_kfsz (lb, xh, kfzt) VALUES ('2', '1', '0');
INSERT INTO zs_ss_kfsz (lb, xh, kfzt) VALUES ('2', '2', '0');
INSERT INTO zs_ss_kfsz (lb, xh, kfzt) VALUES ('2', '3', '0');
INSERT INTO zs_ss_kfsz (lb, xh, kfzt) VALUES ('2', '4', '0');
INSERT INTO zs_ss_kfsz (lb, xh, kfzt) VALUES ('2', '5', '0');
INSERT INTO zs_ss_kfsz (lb, xh, kfzt) VALUES ('2', '6', '0');
INSERT INTO dm_bklbm (bklbm, bklb) VALUES ('11', N'非定向');
INSERT INTO dm_bklbm (bklbm, bklb) VALUES ('12', N'定向');
INSERT INTO dm_bklbm (bklbm, bklb) VALUES ('23', N'委培');
INSERT INTO dm_bklbm (bklbm, bklb) VALUES ('24', N'自筹');
INSERT INTO zs_dm_jxjlb (lbdm, lbmc) VALUES ('05', N'特等奖学金');
INSERT INTO zs_dm_jxjlb (lbdm, lbmc) VALUES ('01', N'一等奖学金');
INSERT INTO zs_dm_jxjlb (lbdm, lbmc) VALUES ('02', N'二等奖学金');
INSERT INTO zs_dm_jxjlb (lbdm, lbmc) VALUES ('03', N'三等奖学金');
INSERT INTO zs_bs_jxjlb (lbdm, lbmc, px) VALUES ('1', N'一等奖学金', 1);
INSERT INTO zs_bs_jxjlb (lbdm, lbmc, px) VALUES ('2', N'二等奖学金', 2);
GO
