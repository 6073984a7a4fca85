-- gmis: the school's graduate management system, another database on the same server, as far as the
-- admission pages read it (gmis.dbo.<table>): the supervisors (bmxxprint2, the registration form's print), the
-- graduate school's name for that form, the student-number rules and length (xls_xhbh) and the student roll
-- (StudentTransferPage). Its own screens are not part of this project; the rows after its tables stand in
-- for its data. SQL Server (T-SQL).
CREATE TABLE xk_dsxx (
	dsbh nvarchar(100) NULL,
	dsxm nvarchar(100) NULL
);
GO

CREATE TABLE zs_bszsbmsz1 (
	dwmc nvarchar(100) NULL
);
GO

CREATE TABLE dm_xhbpdmb (
	xslbm nvarchar(100) NULL,
	xhbm nvarchar(100) NULL
);
GO

CREATE TABLE syspara (
	xhlen nvarchar(100) NULL
);
GO

CREATE TABLE xj (
	xh nvarchar(100) NULL
);
GO

-- The stand-in of the graduate management system's data (no screen here keeps it): one supervisor, the
-- graduate school's name, and the student number's settings xls_xhbh checks before p_xj_xhbp numbers the
-- year's admitted masters: the masters' prefix (xslbm 2) '2', no longer than the total length, 11 (the year,
-- the prefix, the department's three-digit code, a three-digit serial).
INSERT INTO xk_dsxx (dsbh, dsxm) VALUES ('D0001', N'导师甲');
INSERT INTO zs_bszsbmsz1 (dwmc) VALUES (N'研究生院');
INSERT INTO dm_xhbpdmb (xslbm, xhbm) VALUES ('2', '2');
INSERT INTO syspara (xhlen) VALUES ('11');
GO
